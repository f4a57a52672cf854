// Stand-in for the web page's social API (OdnoklassnikiWebplayerAPI): calls into the page are
// printed; what they answer comes back through the callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class OdnoklassnikiWebplayerAPI : MonoBehaviour {

	protected void LogToConsole(string message) { Debug.Log(message); }

	protected void CallApiMethod(Dictionary<string, string> arguments) { }

	protected void JSshowNotification(string text, string args, string uids) { }

	protected void JSshowInvite(string text, string args, string uids) { }

	protected void JSshowPayment(string name, string description, string code, int price, string options, string attributes, string currency, string callback) { }

	protected virtual void APIMethodCallback(String param) { }

	protected virtual void JSMethodCallback(String param) { }
}
