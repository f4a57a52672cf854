/*
 * closeBt calls destroy_notOneDeviseFB on crossAndSoc with calbeak, which calls
 * coreGame.calbeakLEVEL at /gameMC/coreGame.
 */
using UnityEngine;

public class twoDevise : MonoBehaviour {

	public void closeBt() {

		GameObject.Find ("/CrossAndSoc").GetComponent<crossAndSoc> ().destroy_notOneDeviseFB (calbeak);

	}

	public void calbeak() {
		
		GameObject.Find ("/gameMC/coreGame").GetComponent<coreGame> ().calbeakLEVEL ();
		
	}
	
}
