/*
 * Holds an array of dataL records that the Inspector can edit. Each record has two numeric fields,
 * two 2D string arrays, and four groups of strings with one field per language for ten languages.
 * No code here reads or fills the array.
 */
using UnityEngine;

public class yrovni : MonoBehaviour {

	/// <summary>
	/// The initializer gives 511 default entries; an array serialized on the component replaces
	/// this size when it loads.
	/// </summary>
	public dataL[] dataArr = new dataL[511];

	
	void Awake() {
	}

	[System.Serializable]
	public struct dataL {

		public float max_dlina;
		public int dlina_podskazok;
		/// <summary>
		/// Unity's serializer skips multidimensional arrays, so arr and arrKubik are not saved with
		/// the component and start as null unless set at runtime.
		/// </summary>
		public string[,] arr;
		public string[,] arrKubik;
		/// <summary>
		/// The otvet, zagadka, adress and server_url groups each have ten fields, one per language
		/// in the same order; in the last group the Portuguese field is spelled
		/// server_url_Portugues.
		/// </summary>
		public string otvet_Russia;
		public string otvet_English;
		public string otvet_Spanish;
		public string otvet_French;
		public string otvet_German;
		public string otvet_Italian;
		public string otvet_Dutch;
		public string otvet_Danish;
		public string otvet_Portuguese;
		public string otvet_Hungarian;
		public string zagadka_Russia;
		public string zagadka_English;
		public string zagadka_Spanish;
		public string zagadka_French;
		public string zagadka_German;
		public string zagadka_Italian;
		public string zagadka_Dutch;
		public string zagadka_Danish;
		public string zagadka_Portuguese;
		public string zagadka_Hungarian;
		

		public string adress_Russia;
		public string adress_English;
		public string adress_Spanish;
		public string adress_French;
		public string adress_German;
		public string adress_Italian;
		public string adress_Dutch;
		public string adress_Danish;
		public string adress_Portuguese;
		public string adress_Hungarian;

		public string server_url_Russia;
		public string server_url_English;
		public string server_url_Spanish;
		public string server_url_French;
		public string server_url_German;
		public string server_url_Italian;
		public string server_url_Dutch;
		public string server_url_Danish;
		public string server_url_Portugues;
		public string server_url_Hungarian;

	}

}
