/*
 * Runs a language-picker panel. Start caches statics from the mainCore object, hides the open and
 * closeALL objects and shows the stored language name. open_l shows both objects and close_l hides
 * them. Each remaining method also hides them, writes one language display name into the shared
 * statics.TekLocalization, and echoes it to tek_local.
 */
using UnityEngine;

public class lokalizMc : MonoBehaviour {

	public tk2dTextMesh tek_local;
	public statics _statics; 
	public GameObject open;
	public GameObject closeALL;

	/// <summary>
	/// statics must be looked up before TekLocalization is read. If no mainCore object exists,
	/// GameObject.Find returns null and the GetComponent call throws.
	/// </summary>
	void Start () 
	{   _statics = GameObject.Find("mainCore").GetComponent<statics>();
	    open.SetActive(false);
		closeALL.SetActive(false);
		tek_local.text = _statics.TekLocalization;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void open_l()
	{  open.SetActive(true); 
	   closeALL.SetActive(true);
	}

	void close_l()
	{ open.SetActive(false); 
	  closeALL.SetActive(false);
	}

	void close_rus()
	{
	  open.SetActive(false); 
	  closeALL.SetActive(false);
	  // The display name is stored exactly as written, so anything that compares TekLocalization
	  // with these names must use the same spelling and accents.
	  _statics.TekLocalization = "Русский";
	  tek_local.text = _statics.TekLocalization;
	}

	void close_eng()
	{   open.SetActive(false); 
	    closeALL.SetActive(false);
	    _statics.TekLocalization = "English";
	    tek_local.text = _statics.TekLocalization;
	}

	void close_esp()
	{ open.SetActive(false); 
	  closeALL.SetActive(false);
	  _statics.TekLocalization = "Español";
	  tek_local.text = _statics.TekLocalization;
	}

	void close_fra()
	{ open.SetActive(false); 
	  closeALL.SetActive(false);
	  _statics.TekLocalization = "Français";
	  tek_local.text = _statics.TekLocalization;
	}

    void close_Deu ()
{ 
		open.SetActive(false); 
		closeALL.SetActive(false);
		_statics.TekLocalization = "Deutsch";
		tek_local.text = _statics.TekLocalization;
	}

	void close_Ita ()
	{ 
		open.SetActive(false); 
		closeALL.SetActive(false);
		_statics.TekLocalization = "Italiano";
		tek_local.text = _statics.TekLocalization;

}

	void close_Ned ()
	{ open.SetActive(false); 
	  closeALL.SetActive(false);
	  _statics.TekLocalization = "Nederlands";
	  tek_local.text = _statics.TekLocalization;
}

	void close_Dan ()
	{ open.SetActive(false); 
	  closeALL.SetActive(false);
	  _statics.TekLocalization = "Dansk";
	  tek_local.text = _statics.TekLocalization;
}

	void close_Por ()
	{ open.SetActive(false); 
	  closeALL.SetActive(false);
	  _statics.TekLocalization = "Português";
	  tek_local.text = _statics.TekLocalization;
}

void close_Mag ()
	{ open.SetActive(false); 
	  closeALL.SetActive(false);
	  _statics.TekLocalization = "Magyar";
	  tek_local.text = _statics.TekLocalization;
}
}
