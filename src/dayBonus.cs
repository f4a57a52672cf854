/*
 * Fills in the five day slots of a daily-bonus window from the current day, and passes the OK
 * press to statics.removeDayBonus on /mainCore.
 */
using UnityEngine;

public class dayBonus : MonoBehaviour {


	/// <summary>
	/// StartWind
	/// </summary>
	public void StartWind(int day){
		// Handles slots 1 to 5: earlier slots keep mc1, the current slot keeps mc0 and later ones
		// keep mc2. For day = 3, slot 1 shows today minus 2 days and slot 2 shows today minus 1 as
		// dd/MM, slot 3 shows today, and slots 4 and 5 show a translated label.
		for (int i=1; i<6; i++) {
			if(day > i){
				transform.Find("Day" + i + "/podtekst/mc0").gameObject.SetActive(false);
				transform.Find("Day" + i + "/podtekst/mc2").gameObject.SetActive(false);
				transform.Find("Day" + i + "/podtekst/tx").GetComponent<tk2dTextMesh>().text = System.DateTime.Now.AddDays(-(day-i)).ToString("dd/MM");
			}else if(day == i){
				transform.Find("Day" + i + "/podtekst/mc1").gameObject.SetActive(false);
				transform.Find("Day" + i + "/podtekst/mc2").gameObject.SetActive(false);
				transform.Find("Day" + i + "/podtekst/tx").GetComponent<tk2dTextMesh>().text = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day).ToString("dd/MM");
			}else{
				transform.Find("Day" + i + "/podtekst/mc1").gameObject.SetActive(false);
				transform.Find("Day" + i + "/podtekst/mc0").gameObject.SetActive(false);
				transform.Find("Day" + i + "/podtekst/tx").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.dayBonusTranslete>().getDay(i);
				// White at 0.6 alpha fades the sunduk sprite of slots not yet reached.
				Color color1 = new Color();
				color1.r = 1;
				color1.g = 1;
				color1.b = 1;
				color1.a = 0.6f;
				Debug.Log(transform.Find("Day" + i + "/sunduk").GetComponent<tk2dSprite>().color + " " + i);
				transform.Find("Day" + i + "/sunduk").GetComponent<tk2dSprite>().color = color1;
			}
		}
	}


	/// <summary>
	/// okBT
	/// </summary>
	public void okBT(){
		GameObject.Find ("/mainCore").GetComponent<statics> ().removeDayBonus ();
	}




}
