/*
 * Routes social, sharing and payment calls to a component on the same GameObject, chosen by
 * statics.userOptions.DEVISE ("WEB", "IOS", "ANDROID") and soc ("FB", "VK", "OK"). The network
 * components are iniFB, iniVK and iniOK, and iniMOBILLE handles sharing, buying and billing on
 * mobile. Some calls skip any component and call the callback at once with true, as takeParentNew,
 * isHasResponseSocNEW and StartGameNEW do on one platform and takeBillingNEW does for FB on WEB.
 * When DEVISE or soc matches none of the listed values, nothing runs and the callback is never
 * called. The delegates at the end fix each callback's signature.
 */
using UnityEngine;

public class apiScript : MonoBehaviour {			// этот класс вызывается на движковой платформе ВЕБ, а также нативной IOS/ANDROID

	/// <summary>
	/// On WEB the target depends on soc, but on mobile iniMOBILLE is used whatever soc holds.
	/// </summary>
	public void shareIMG(delegate_shareIMG funk, string message = "", WWWForm form = null, Texture2D textures = null) {
		if (statics.userOptions.DEVISE == "WEB") {
			if (statics.userOptions.soc == "FB") {
				GetComponent<iniFB>().send_shareIMG(funk, message, form, textures);
			}
			if (statics.userOptions.soc == "VK") {
				GetComponent<iniVK>().send_shareIMG(funk, message, form, textures);
			}
			if (statics.userOptions.soc == "OK") {
				GetComponent<iniOK>().send_shareIMG(funk, message, form, textures);
			}
		}
		else if (statics.userOptions.DEVISE == "IOS" || statics.userOptions.DEVISE == "ANDROID") {
			GetComponent<iniMOBILLE>().send_shareIMG(funk, message, form, textures);
		}
	}
	/// <summary>
	/// Always goes to iniFB, ignoring DEVISE and soc.
	/// </summary>
	public void shareIMGSOC(delegate_shareIMG funk, string message = "", WWWForm form = null, Texture2D textures = null) {
		GetComponent<iniFB>().send_shareIMG(funk, message, form, textures);
	}

	/// <summary>
	/// Both branches route by soc to the same network components, so mobile goes to iniFB, iniVK or
	/// iniOK and not to iniMOBILLE.
	/// </summary>
	public void invaite_frends(delegate_invaite_frends funk, string message = "", string uids_str = "", string[] uids_arr = null) {
		if (statics.userOptions.DEVISE == "WEB") {
			if (statics.userOptions.soc == "FB") {
				GetComponent<iniFB>().send_invaite_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "VK") {
				GetComponent<iniVK>().send_invaite_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "OK") {
				GetComponent<iniOK>().send_invaite_frends(funk, message, uids_str, uids_arr);
			}
		}
		else if (statics.userOptions.DEVISE == "IOS" || statics.userOptions.DEVISE == "ANDROID") {
			if (statics.userOptions.soc == "FB") {
				GetComponent<iniFB>().send_invaite_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "VK") {
				GetComponent<iniVK>().send_invaite_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "OK") {
				GetComponent<iniOK>().send_invaite_frends(funk, message, uids_str, uids_arr);
			}
		}
	}

	/// <summary>
	/// Same routing as invaite_frends, where both platforms pick the component by soc alone.
	/// </summary>
	public void send_frends(delegate_send_frends funk, string message = "", string uids_str = "", string[] uids_arr = null) {
		if (statics.userOptions.DEVISE == "WEB") {
			if (statics.userOptions.soc == "FB") {
				GetComponent<iniFB>().send_send_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "VK") {
				GetComponent<iniVK>().send_send_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "OK") {
				GetComponent<iniOK>().send_send_frends(funk, message, uids_str, uids_arr);
			}
		}
		else if (statics.userOptions.DEVISE == "IOS" || statics.userOptions.DEVISE == "ANDROID") {
			if (statics.userOptions.soc == "FB") {
				GetComponent<iniFB>().send_send_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "VK") {
				GetComponent<iniVK>().send_send_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "OK") {
				GetComponent<iniOK>().send_send_frends(funk, message, uids_str, uids_arr);
			}
		}
	}

	/// <summary>
	/// Same routing as invaite_frends; ask_pins.next_f calls it with an empty uids_str and the
	/// ticked ids in uids_arr.
	/// </summary>
	public void ask_frends(delegate_ask_frends funk, string message = "", string uids_str = "", string[] uids_arr = null) {
		if (statics.userOptions.DEVISE == "WEB") {
			if (statics.userOptions.soc == "FB") {
				GetComponent<iniFB>().send_ask_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "VK") {
				GetComponent<iniVK>().send_ask_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "OK") {
				GetComponent<iniOK>().send_ask_frends(funk, message, uids_str, uids_arr);
			}
		}
		else if (statics.userOptions.DEVISE == "IOS" || statics.userOptions.DEVISE == "ANDROID") {
			if (statics.userOptions.soc == "FB") {
				GetComponent<iniFB>().send_ask_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "VK") {
				GetComponent<iniVK>().send_ask_frends(funk, message, uids_str, uids_arr);
			}
			if (statics.userOptions.soc == "OK") {
				GetComponent<iniOK>().send_ask_frends(funk, message, uids_str, uids_arr);
			}
		}
	}

	/// <summary>
	/// On WEB the soc checks are chained with else-if, so exactly one component is asked or none;
	/// mobile always uses iniMOBILLE.
	/// </summary>
	public void buyNEW( string id, delegate_buy f3 ) {
		if (statics.userOptions.DEVISE == "WEB") {
			if (statics.userOptions.soc == "FB") {
				GetComponent<iniFB>().buy(id, f3);
			} else if (statics.userOptions.soc == "VK") {
				GetComponent<iniVK>().buy(id, f3);
			} else if (statics.userOptions.soc == "OK") {
				GetComponent<iniOK>().buy(id, f3);
			}
		} else if (statics.userOptions.DEVISE == "IOS" || statics.userOptions.DEVISE == "ANDROID") {
				GetComponent<iniMOBILLE>().buy(id, f3);
		}
	}
	
	/// <summary>
	/// On WEB the callback runs synchronously with true, so a caller's continuation runs before
	/// this method returns; on mobile the soc component's SetParent receives the callback.
	/// </summary>
	public void takeParentNew(delegate_takeParent funk) {
		if (statics.userOptions.DEVISE == "WEB") {
			if (statics.userOptions.soc == "FB") {
				funk(true);
			} else if (statics.userOptions.soc == "VK") {
				 funk(true);
			} else if (statics.userOptions.soc == "OK") {
				 funk(true);
			}
		} else if (statics.userOptions.DEVISE == "IOS" || statics.userOptions.DEVISE == "ANDROID") {
			if (statics.userOptions.soc == "FB") {
				 GetComponent<iniFB>().SetParent(funk);
			} else if (statics.userOptions.soc == "VK") {
				 GetComponent<iniVK>().SetParent(funk);
			} else if (statics.userOptions.soc == "OK") {
				 GetComponent<iniOK>().SetParent(funk);
			}
		}
	}

	/// <summary>
	/// Same shape as takeParentNew: WEB answers true at once, and mobile asks the soc component.
	/// </summary>
	public void isHasResponseSocNEW(delegate_isHasResponseSoc funk) {
		if (statics.userOptions.DEVISE == "WEB") {
			if (statics.userOptions.soc == "FB") {
				funk(true);
			} else if (statics.userOptions.soc == "VK") {
				 funk(true);
			} else if (statics.userOptions.soc == "OK") {
				 funk(true);
			}
		} else if (statics.userOptions.DEVISE == "IOS" || statics.userOptions.DEVISE == "ANDROID") {
			if (statics.userOptions.soc == "FB") {
				 GetComponent<iniFB>().sendisHasResponseSoc(funk);
			} else if (statics.userOptions.soc == "VK") {
				 GetComponent<iniVK>().sendisHasResponseSoc(funk);
			} else if (statics.userOptions.soc == "OK") {
				 GetComponent<iniOK>().sendisHasResponseSoc(funk);
			}
		}
	}

	/// <summary>
	/// The reverse of takeParentNew: WEB starts the soc component through StartApi, and mobile
	/// answers true at once.
	/// </summary>
	public void StartGameNEW(delegate_StartGame funk) {
		if (statics.userOptions.DEVISE == "WEB") {
			if (statics.userOptions.soc == "FB") {
				GetComponent<iniFB>().StartApi(funk);
			} else if (statics.userOptions.soc == "VK") {
				 GetComponent<iniVK>().StartApi(funk);
			} else if (statics.userOptions.soc == "OK") {
				 GetComponent<iniOK>().StartApi(funk);
			}
		} else if (statics.userOptions.DEVISE == "IOS" || statics.userOptions.DEVISE == "ANDROID") {
			if (statics.userOptions.soc == "FB") {
				 funk(true);
			} else if (statics.userOptions.soc == "VK") {
				 funk(true);
			} else if (statics.userOptions.soc == "OK") {
				funk(true);
			}
		}
	}

	/// <summary>
	/// FB on WEB answers true at once, VK and OK on WEB ask their component, and mobile asks
	/// iniMOBILLE.
	/// </summary>
	public void takeBillingNEW(delegate_takeBilling funk) {
		if (statics.userOptions.DEVISE == "WEB") {
			if (statics.userOptions.soc == "FB") {
				funk(true);
			} else if (statics.userOptions.soc == "VK") {
				 GetComponent<iniVK>().sendTakeBilling(funk);
			} else if (statics.userOptions.soc == "OK") {
				 GetComponent<iniOK>().sendTakeBilling(funk);
			}
		} else if (statics.userOptions.DEVISE == "IOS" || statics.userOptions.DEVISE == "ANDROID") {
				GetComponent<iniMOBILLE>().sendTakeBilling(funk);
		}
	}


	public delegate void delegate_shareIMG(bool resp);
	public delegate void delegate_StartGame(bool resp);
	public delegate void delegate_isHasResponseSoc(bool resp);
	public delegate void delegate_invaite_frends(bool resp, string str);
	public delegate void delegate_send_frends(bool resp, string str);
	public delegate void delegate_ask_frends(bool resp, string str);
	/// <summary>
	/// Purchase results come back as three strings (status, id and message) rather than a bool.
	/// </summary>
	public delegate void delegate_buy(string status, string id, string message);
	public delegate void delegate_takeBilling(bool resp);
	public delegate void delegate_takeParent(bool resp);
}
