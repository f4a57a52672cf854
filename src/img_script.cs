/*
 * At Start, stores the object's current x and y, with z set to -1, in _targetPosition.
 */
using UnityEngine;

public class img_script : MonoBehaviour {

	public Vector3 _targetPosition;
	public float targetPosY;
	public float targetPosX;
	public float scaleY;
	// Use this for initialization
	void Start () {
		_targetPosition = new Vector3(transform.position.x, transform.position.y, -1);
	}

}
