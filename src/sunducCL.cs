/*
 * Manages the chest view. Start hides three buttons, and sundukAnimStop, called from
 * stopSunduk.stop, shows them again and hides the SundukAnim child. Clicks go to coreGame at
 * /gameMC/coreGame.
 */
using UnityEngine;
using tk2dRuntime.TileMap;

public class sunducCL : MonoBehaviour {

	void Start() {

		Debug.Log ("sunducCL Start");
		transform.Find("Button1").gameObject.SetActive(false);
		transform.Find("Button2").gameObject.SetActive(false);
		transform.Find("Button3").gameObject.SetActive(false);
		
	}

	public void sundukAnimStop(){

		Debug.Log ("sunducCL sundukAnimStop");
		transform.Find("Button1").gameObject.SetActive(true);
		transform.Find("Button2").gameObject.SetActive(true);
		transform.Find("Button3").gameObject.SetActive(true);
		
		transform.Find("SundukAnim").gameObject.SetActive(false);

	}

	
	public void clikc_sunduk() {
		
		GameObject.Find ("/gameMC/coreGame").GetComponent<coreGame>().clikcSunduk ();
		
	}
	
}
