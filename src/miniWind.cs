/*
 * Drives one pop-up message window. Each public mode method resets the resend state, switches
 * which child icons are visible, and fills the title, body and button texts from miniWindtrans on
 * the same object. A press of the single button runs bt. Outside the two network-failure modes, bt
 * asks crossAndSoc to destroy the window; in those modes it resends the stored form through send_.
 * A failed resend brings the button back for another try. A successful one hands the reply to the
 * stored delegate if one was requested, then destroys the window. When the count runs out, the
 * application quits.
 */
using UnityEngine;
using System.Collections;

public class miniWind : MonoBehaviour
{
	/// <summary>
	/// url and form are set by netFailed and netFailed_ini, and every resend in send_ reuses them
	/// unchanged.
	/// </summary>
	string url =string.Empty;
    bool is_serv; //это надо если с сервером связаны сообщения
	bool is_resp;
    WWWForm form;
	/// <summary>
	/// count_serv holds the presses left in network modes: netFailed sets it to 10 and
	/// netFailed_ini to 100. Every other mode sets 0, which bt ignores because is_serv is false
	/// there.
	/// </summary>
	int count_serv;
    /// <summary>
    /// This is assigned only when resp is true. Otherwise it keeps any delegate stored earlier, and
    /// send_ ignores that delegate because is_resp is false.
    /// </summary>
    crossAndSoc.delegate_netFailed _delegate_netFailed;
    
    /// <summary>
    /// The button is hidden first, so a second press cannot start a parallel request while send_
    /// runs; send_ shows it again on failure. The three count branches all call serv_resp, so in
    /// network modes a count of 1 or more resends and 0 or less quits. Example from netFailed: the
    /// first press takes 10 to 9 and resends. The ninth press leaves 1, so serv_resp switches to
    /// the exit wording. If that resend fails, the tenth press drops the count to 0 and
    /// Application.Quit runs.
    /// </summary>
    public void bt ()
	{   count_serv--;
		GameObject buttonGo = transform.Find("ButtonGo").gameObject;
		buttonGo.SetActive(false);
		
		if(!is_serv) //если сообщения которые нужно нажатием закрыть то need destroy
		{ GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_miniWindBay();
		}

		else if(count_serv>2) serv_resp();

		else if(count_serv==2) serv_resp();

		else if(count_serv==1) serv_resp();

		else Application.Quit();




	}

	/// <summary>
	/// At count_serv 1 this is the last resend, so the body and button texts switch to the exit
	/// strings before sending. The next press then goes to Application.Quit.
	/// </summary>
	void serv_resp()
	{    if (count_serv==1) 
		{ transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButtonNetTextExit();
		  transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButtonNetExit();
		}

		StartCoroutine(send_());
	}
	
	IEnumerator send_() //повтор коннекта
	{   WWW www = new WWW(url,form);
		yield return www;
		
      // A non-empty error means the resend failed. The button hidden in bt is shown again so the
      // player can press once more, and count_serv stays where bt left it.
      if (!string.IsNullOrEmpty(www.error))
		{      GameObject buttonGo = transform.Find("ButtonGo").gameObject;
			   buttonGo.SetActive(true);
			    yield break;
		}
		
		else
		{   if(is_resp) _delegate_netFailed(www.text); //вызвать если надо что то ответить сработку делегата, после ответа нужно закрывать
		    // is_resp is cleared so the reply reaches the delegate at most once for each netFailed
		    // setup.
		    is_resp=false;

			// On success the window is removed through crossAndSoc, the same route bt takes in
			// non-network modes.
			GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_miniWindBay();
		    yield break;
		}

	}

	/// <summary>
	/// Unlike the other mode methods, this leaves is_resp and the button label as they were, so the
	/// button keeps the label written by an earlier mode. is_resp is read only in send_, which
	/// cannot start while is_serv is false.
	/// </summary>
	public void helpAdd() {
		count_serv = 0;
		is_serv = false;
		// Children are found by name on each call; Transform.Find returns null for a renamed or
		// missing child, and .gameObject then throws. Every mode sets all six icon children, so no
		// icon from an earlier mode stays visible.
		transform.Find("coinsAdd").gameObject.SetActive(true);
		transform.Find("ButtonGo").gameObject.SetActive(true);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(false);
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleCoinsHelp();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextCoinsHelp();
	}

	/// <summary>
	/// This has the same icon layout as helpAdd, plus the label from getTextButton and the purchase
	/// texts.
	/// </summary>
	public void coinsAdd()
	{   count_serv = 0;
		is_serv = false;
		is_resp = false;
		transform.Find("coinsAdd").gameObject.SetActive(true);
		transform.Find("ButtonGo").gameObject.SetActive(true);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(false);
	    transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButton();
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleCoinsAdd();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextCoinsAdd();
	}

	/// <summary>
	/// Shows only the flagAdd icon, and the button closes the window.
	/// </summary>
	public void pinsAdd()
	{  count_serv = 0;
		is_serv = false;
		is_resp = false;
		transform.Find("coinsAdd").gameObject.SetActive(false);
		transform.Find("ButtonGo").gameObject.SetActive(true);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(true);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(false);
	    transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButton();
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleFlagAdd();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextFlagAdd();
	}

	/// <summary>
	/// The failure modes share the failed icon and differ only in their title and body terms.
	/// </summary>
	public void coinsFailed()
	{  count_serv = 0;
		is_serv = false;
		is_resp = false;
		transform.Find("coinsAdd").gameObject.SetActive(false);
		transform.Find("ButtonGo").gameObject.SetActive(true);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(true);
	    transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButton();
	    transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleCoinsFailed();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextCoinsFailed();
	}
	
	public void pinsFailed()
	{   count_serv = 0;
		is_serv = false;
		is_resp = false;
		transform.Find("coinsAdd").gameObject.SetActive(false);
		transform.Find("ButtonGo").gameObject.SetActive(true);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(true);
	    transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButton();
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleFlagFailed();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextFlagFailed();
	}

	/// <summary>
	/// No button label is set here, so the button shows the text left by the previous mode.
	/// </summary>
	public void RemoveAddFailed()
	{  count_serv = 0;
		is_serv = false;
		is_resp = false;
		transform.Find("coinsAdd").gameObject.SetActive(false);
		transform.Find("ButtonGo").gameObject.SetActive(true);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(true);
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleRemove();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextRemove();
	}
	
	public void RemoveAdd()
	{   count_serv = 0;
		is_serv = false;
		is_resp = false;
		transform.Find("coinsAdd").gameObject.SetActive(false);
		transform.Find("ButtonGo").gameObject.SetActive(true);
		transform.Find("removeAdd").gameObject.SetActive(true);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(false);
	    transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButton();
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleRemoveOK();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextRemoveOK();
	}

	public void maxxPinsFailed()
	{  count_serv = 0;
		is_serv = false;
		is_resp = false;
		transform.Find("coinsAdd").gameObject.SetActive(false);
		transform.Find("ButtonGo").gameObject.SetActive(true);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(true);
	    transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButton();
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleMaxxPins();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextMaxxPins();
	}
	
	public void maxxPins()
	{count_serv = 0;
		is_serv = false;
		is_resp = false;
		transform.Find("coinsAdd").gameObject.SetActive(false);
		transform.Find("ButtonGo").gameObject.SetActive(true);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(true);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(false);
	    transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButton();
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleMaxxPinsOK();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextMaxxPinsOK();
	}

	/// <summary>
	/// Enters network-failure mode: is_serv sends a button press to a resend, and a count of 10
	/// allows nine resends before the tenth press quits, as traced at bt. WWWForm is a reference
	/// type, so later changes the caller makes to _form reach the resends.
	/// </summary>
	public void netFailed(WWWForm _form,string _url, bool resp, crossAndSoc.delegate_netFailed f)
	{   count_serv = 10;
		is_serv = true;
		url = _url;
		form = _form;
		is_resp = resp;
			// When resp is true, f must be non-null, because send_ invokes it with no null check.
			if(is_resp) _delegate_netFailed = f;
		transform.Find("coinsAdd").gameObject.SetActive(false);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(true);
		transform.Find("ButtonGo").gameObject.SetActive(true);
	    transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButtonNetReplay();
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleNet();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextNet();
	}

	/// <summary>
	/// Works like netFailed except that count_serv starts at 100, giving 99 resends before the
	/// hundredth press quits.
	/// </summary>
	public void netFailed_ini(WWWForm _form,string _url, bool resp, crossAndSoc.delegate_netFailed f)
	{   count_serv = 100;
		is_serv = true;
		url = _url;
		form = _form;
		is_resp = resp;
			if(is_resp) _delegate_netFailed = f;
		transform.Find("coinsAdd").gameObject.SetActive(false);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(false);
		transform.Find("failed").gameObject.SetActive(true);
		transform.Find("ButtonGo").gameObject.SetActive(true);
	    transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextButtonNetReplay();
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleNet();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTextNet();
	}

	/// <summary>
	/// Waiting has no button, so the player cannot close it. It stays until another mode method
	/// runs or the window is destroyed from outside. The body text is blank.
	/// </summary>
	public void waiting()
	{   count_serv = 0;
		is_serv = false;
		is_resp = false;
		transform.Find("coinsAdd").gameObject.SetActive(false);
		transform.Find("ButtonGo").gameObject.SetActive(false);
		transform.Find("removeAdd").gameObject.SetActive(false);
		transform.Find("maxxpinAdd").gameObject.SetActive(false);
		transform.Find("flagAdd").gameObject.SetActive(false);
		transform.Find("waiting").gameObject.SetActive(true);
		transform.Find("failed").gameObject.SetActive(false);
		transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.miniWindtrans>().getTextTitleWait();
		transform.Find("textGL").GetComponent<tk2dTextMesh>().text = string.Empty;
	}
}
