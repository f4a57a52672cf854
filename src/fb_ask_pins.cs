using UnityEngine;

public class fb_ask_pins : MonoBehaviour
{
	private fb_ask_pins.functionDelegate1 function_response;

	private string[] strASK;

	public fb_ask_pins()
	{
	}

	/// <summary>
	/// Runs after the social login; the ask request is sent only if the login succeeded, and a
	/// failed login answers as a failed ask.
	/// </summary>
	private void next_f(bool resp)
	{
		if (resp)
		{
			GameObject.Find("/mainCore").GetComponent<apiScript>().ask_frends(new apiScript.delegate_ask_frends(this.responseASK), I2.Loc.LocalizationManager.GetTermTranslation("АПИ текст для спросить флажки", false), string.Empty, this.strASK);
		}
		else
		{
			this.responseASK(false, string.Empty);
		}
	}

	/// <summary>
	/// The callback gets the response string, or "error" on failure. It is cleared after this
	/// single use.
	/// </summary>
	private void responseASK(bool resp, string str)
	{
		if (resp)
		{
			this.function_response(str);
		}
		else
		{
			this.function_response("error");
		}
		this.function_response = null;
	}

	/// <summary>
	/// Stores the callback and the uid list first, because next_f and responseASK read them later.
	/// </summary>
	public void send_re(string[] arr, fb_ask_pins.functionDelegate1 f1)
	{
		this.function_response = f1;
		this.strASK = arr;
		GameObject.Find("/mainCore").GetComponent<apiScript>().takeParentNew(new apiScript.delegate_takeParent(this.next_f));
	}

	public delegate void functionDelegate1(string uids);
}
