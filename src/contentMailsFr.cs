/*
 * Closes the mail window and hides the ButtonMAIL/moyak marker under the start location object.
 */
using UnityEngine;

public class contentMailsFr : MonoBehaviour
{
	public contentMailsFr()
	{
	}

	private void Start()
	{
	}

	public void exit()
	{
		GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_mailWind();
		GameObject.Find("mainCore").GetComponent<statics>()._StartLocation_.transform.Find("ButtonMAIL/moyak").gameObject.SetActive(false);
	}
}
