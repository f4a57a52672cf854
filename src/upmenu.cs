/*
 * Shows the player's flag, money and level in three text meshes, and toggles the buttons/exit
 * child of up_menu. exitGame hands control to statics.GameFalseMapTrue on /mainCore.
 */
using UnityEngine;

public class upmenu : MonoBehaviour {

	public tk2dTextMesh flag_tx;
	public tk2dTextMesh monye_tx;
	public tk2dTextMesh level_tx;
	public GameObject up_menu;

	void Start() {

	}

	/// <summary>
	/// This runs every frame, so the labels follow statics.userInfo without any notification. The
	/// three text fields must be assigned in the Inspector for it to run.
	/// </summary>
	void Update () {

		flag_tx.text = statics.userInfo.flag.ToString();
		monye_tx.text = statics.userInfo.money.ToString();
		level_tx.text = statics.userInfo.level.ToString();

	}

	public void exitGame() {

		statics _statics = GameObject.Find ("/mainCore").GetComponent<statics>();
		_statics.GameFalseMapTrue();

	}

	public void false_exit() {

		up_menu.transform.Find ("buttons/exit").gameObject.SetActive (false);

	}

	public void true_exit() {

		up_menu.transform.Find ("buttons/exit").gameObject.SetActive (true);

	}

	private void help_bt() {

	}

	private void bank_bt() {

	}

	private void flag_bt() {

	}

	private void otpravitNaServer() {

	}



}
