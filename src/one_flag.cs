/*
 * Each flag icon keeps its own x and y with its parent's z as a target, and a tap passes its
 * transform to coreGame four parents up.
 */
using UnityEngine;

//CONSIST
public class one_flag : MonoBehaviour {
	public Vector3 _targetPosition;
	public float targetPosY;
	public float targetPosX;
	public float scaleY;
	//CONSIST

	// Use this for initialization
	void Start () {
		_targetPosition			= new Vector3(transform.position.x,transform.position.y,transform.parent.position.z);
	}

	//CONSIST
	public void klac() {
		transform.gameObject.transform.parent.parent.parent.parent.Find("coreGame").GetComponent<coreGame>().button_help_flag_one(transform);
	}
	//CONSIST
}
