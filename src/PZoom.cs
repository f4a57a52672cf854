using UnityEngine;

/// <summary>
/// Zoom state of the picture (holst). While is_blochim_vse is set the picture takes no guesses;
/// isScalePros marks a zoom gesture, so the release that ends it plants nothing.
/// </summary>
public class PZoom : MonoBehaviour {

	public bool is_blochim_vse;
	public bool isScalePros;
	private Vector3 startScale;
	private Vector3 startPosition;

	void Awake () {
		startScale = transform.localScale;
		startPosition = transform.localPosition;
	}

	/// <summary>
	/// Puts the picture back to its unzoomed scale and place.
	/// </summary>
	public void kubik_scale () {
		transform.localScale = startScale;
		transform.localPosition = startPosition;
	}
}
