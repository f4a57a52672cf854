/*
 * stop() disables this object's Animator, then calls sundukAnimStop on the sunducCL at /SundukMc.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class stopSunduk : MonoBehaviour {

	
	public void stop() {
		GetComponent<Animator>().enabled = false;
		GameObject.Find("/SundukMc").GetComponent<sunducCL>().sundukAnimStop();
	}
	
}
