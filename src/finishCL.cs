/*
 * Sells four support purchases. Start must run first, because it caches crossAndSoc and statics
 * and writes each button's label from a translated term, with {SUM} replaced by money_price
 * entries 10 to 13. Each buy method shows the waiting window, records its price in summ and calls
 * apiScript.buyNEW with buyResponse as the callback.
 */
using System;
using UnityEngine;

public class finishCL : MonoBehaviour
{
	private crossAndSoc _crossAndSoc;

	/// <summary>
	/// Price of the last purchase started. buyResponse reports this value, so a second buy made
	/// before the first one answers overwrites it.
	/// </summary>
	private string summ;

	private statics st;

	public finishCL()
	{
	}

	/// <summary>
	/// Closes the waiting window first in every case. A completed status passes the product id to
	/// bankHelpSuccees only for the four known ids, so a completed answer with any other id just
	/// closes the window. Every other status goes to error_add.
	/// </summary>
	public void buyResponse(string status, string id, string message)
	{
		this._crossAndSoc.destroy_miniWindBay();
		if (status.Equals("completed"))
		{
			if (id.Equals("support_1"))
			{
				this._crossAndSoc.bankHelpSuccees("support_1", string.Empty, id, this.summ, message);
			}
			else if (id.Equals("support_9"))
			{
				this._crossAndSoc.bankHelpSuccees("support_9", string.Empty, id, this.summ, message);
			}
			else if (id.Equals("support_29"))
			{
				this._crossAndSoc.bankHelpSuccees("support_29", string.Empty, id, this.summ, message);
			}
			else if (id.Equals("support_49"))
			{
				this._crossAndSoc.bankHelpSuccees("support_49", string.Empty, id, this.summ, message);
			}
		}
		else
		{
			this._crossAndSoc.error_add(status, string.Empty, id, this.summ, message);
		}
	}

	public void buy_support_1()
	{
		this._crossAndSoc.bankWaiting();
		// Index 10 pairs with support_1, and 11, 12 and 13 pair with support_9, support_29 and
		// support_49, matching the button labels set in Start.
		this.summ = this.st.money_price[10];
		GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("support_1", new apiScript.delegate_buy(this.buyResponse));
	}

	public void buy_support_2()
	{
		this._crossAndSoc.bankWaiting();
		this.summ = this.st.money_price[11];
		GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("support_9", new apiScript.delegate_buy(this.buyResponse));
	}

	public void buy_support_3()
	{
		this._crossAndSoc.bankWaiting();
		this.summ = this.st.money_price[12];
		GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("support_29", new apiScript.delegate_buy(this.buyResponse));
	}

	public void buy_support_4()
	{
		this._crossAndSoc.bankWaiting();
		this.summ = this.st.money_price[13];
		GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("support_49", new apiScript.delegate_buy(this.buyResponse));
	}

	private void Start()
	{
		this._crossAndSoc = GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>();
		this.st = GameObject.Find("/mainCore").GetComponent<statics>();
		base.transform.Find("Button1/Text").GetComponent<tk2dTextMesh>().text = I2.Loc.LocalizationManager.GetTermTranslation("Уровни кончились кнопки", false).Replace("{SUM}", this.st.money_price[10].ToString());
		base.transform.Find("Button2/Text").GetComponent<tk2dTextMesh>().text = I2.Loc.LocalizationManager.GetTermTranslation("Уровни кончились кнопки", false).Replace("{SUM}", this.st.money_price[11].ToString());
		base.transform.Find("Button3/Text").GetComponent<tk2dTextMesh>().text = I2.Loc.LocalizationManager.GetTermTranslation("Уровни кончились кнопки", false).Replace("{SUM}", this.st.money_price[12].ToString());
		base.transform.Find("Button4/Text").GetComponent<tk2dTextMesh>().text = I2.Loc.LocalizationManager.GetTermTranslation("Уровни кончились кнопки", false).Replace("{SUM}", this.st.money_price[13].ToString());
	}
}
