/*
 * Popup with two buttons: exit asks coreGame to remove the popup, and ok opens a store page only
 * when DEVISE is ANDROID.
 */
using UnityEngine;

public class coolGame : MonoBehaviour
{
	public coolGame()
	{
	}

	public void button_exit()
	{
		GameObject.Find("gameMC/coreGame").GetComponent<coreGame>().removeCoolGame();
	}

	public void button_ok()
	{
		if (statics.userOptions.DEVISE.Equals("ANDROID"))
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.peltatix.hotcold");
		}
	}

	private void Start()
	{
	}
}
