/*
 * Moves the object down 1000 units in world space at 1800 units per second. Once it arrives, or as
 * soon as upal is false, it runs a single time: it clears PZoom.is_blochim_vse on holst, sets upal
 * false, hides Bolvanki and calls coreGame.smena_kraba.
 */
using UnityEngine;

public class flag : MonoBehaviour {

	public Vector3 _targetPosition;
	public int currentFrame = 0;
	public float targetPosY = 0.0f;
	public float targetPosX = 0.0f;
	public float scaleY =0.0f;
	public bool upal = true;
	private bool First = true;

	void Awake(){
		targetPosY = transform.localPosition.y;
		float targetPosiY = transform.position.y - 1000;
		// The z comes from the parent; e.g. starting at y 200, the target is y -800, reached in
		// about 0.56 s.
		_targetPosition = new Vector3(transform.position.x, targetPosiY, transform.parent.position.z);
	}

	// Update is called once per frame
	void Update () {
		if (Vector3.Distance (transform.position, _targetPosition) > 0.01f && upal == true) {
			transform.position = Vector3.MoveTowards(transform.position, _targetPosition, Time.deltaTime * 1800);
		} else if(First == true){
			First = false;
			gameObject.transform.parent.parent.parent.Find("holst").GetComponent<PZoom>().is_blochim_vse = false;
			upal = false;

			transform.parent.Find("Bolvanki").gameObject.SetActive(false);
			gameObject.transform.parent.parent.parent.parent.Find("coreGame").GetComponent<coreGame>().smena_kraba();
		}

	}
}
