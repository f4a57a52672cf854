using UnityEngine;

public class helpConnectFB : MonoBehaviour
{
	public helpConnectFB()
	{
	}

	public void exit()
	{
		GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_add_fb_help();
	}

	/// <summary>
	/// Hides ButtonGo while the login is pending, shows the waiting window, then starts the social
	/// login.
	/// </summary>
	public void fbconnect()
	{
		base.gameObject.transform.Find("ButtonGo").gameObject.SetActive(false);
		GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().bankWaiting();
		GameObject.Find("/mainCore").GetComponent<apiScript>().takeParentNew(new apiScript.delegate_takeParent(this.null_fun));
	}

	/// <summary>
	/// The waiting window always closes. The help popup closes only on success; otherwise it stays
	/// open with ButtonGo shown again, so the login can be retried.
	/// </summary>
	private void null_fun(bool resp)
	{
		GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_miniWindBay();
		if (resp)
		{
			GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_add_fb_help();
		}
		else
		{
			base.gameObject.transform.Find("ButtonGo").gameObject.SetActive(true);
		}
	}
}
