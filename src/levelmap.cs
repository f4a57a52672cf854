/*
 * Lays out one map page of 30 level checkpoints around the player's current level when the scene
 * starts. Each checkpoint first has its level_tek, level_sunduk, level_old, level_new and ava
 * sprites hidden. Exactly one of the first four is then shown, chosen by comparing the
 * checkpoint's level number with statics.userInfo.level. An avatar sprite is shown, and its
 * picture downloaded in a coroutine, only where searchFreands returns a non-empty URL.
 */
using System.Collections;

public class levelmap : UnityEngine.MonoBehaviour {
 

	public UnityEngine.GameObject levelmap_mc;

	public tk2dTextMesh level_tx;
	/// <summary>
	/// Needs at least 30 entries, each with the named children that Start looks up.
	/// </summary>
	public UnityEngine.Transform[] chekPoint;

	// Use this for initialization
	void Start () {

		// Page index, current slot and first level on the page: for level 47, (47-1)/30 = 1, slot
		// 47-30-1 = 16 and first level 31, so checkpoint 16 shows 47.
		int nomerAl=(statics.userInfo.level-1)/30;

		int plusLevel=statics.userInfo.level-(nomerAl*30)-1;
		
		int levelAL=(nomerAl*30)+1;

		for(int i=0;i<30;i++){


			((UnityEngine.Component)((UnityEngine.Component)chekPoint[i].Find("level_tek")).GetComponent<tk2dBaseSprite> ()).gameObject.SetActive(false);
			((UnityEngine.Component)((UnityEngine.Component)chekPoint[i].Find("level_sunduk")).GetComponent<tk2dBaseSprite> ()).gameObject.SetActive(false);
			((UnityEngine.Component)((UnityEngine.Component)chekPoint[i].Find("level_old")).GetComponent<tk2dBaseSprite> ()).gameObject.SetActive(false);
			((UnityEngine.Component)((UnityEngine.Component)chekPoint[i].Find("level_new")).GetComponent<tk2dBaseSprite> ()).gameObject.SetActive(false);
			((UnityEngine.Component)((UnityEngine.Component)chekPoint[i].Find("ava")).GetComponent<tk2dBaseSprite> ()).gameObject.SetActive(false);

			int lev = levelAL + i;

			// Multiples of 10 take precedence over every other state, so at level 50 slot 19 shows
			// level_sunduk instead of level_tek.
			if(lev%10==0){
				((UnityEngine.Component)((UnityEngine.Component)chekPoint[i].Find("level_sunduk")).GetComponent<tk2dBaseSprite> ()).gameObject.SetActive(true);
			}else if(i==plusLevel){
				((UnityEngine.Component)((UnityEngine.Component)chekPoint[i].Find("level_tek")).GetComponent<tk2dBaseSprite> ()).gameObject.SetActive(true);
				((UnityEngine.Component)chekPoint[i].Find("level_tek/text")).GetComponent<tk2dTextMesh>().text=statics.userInfo.level.ToString();
			}else if(levelAL+i<statics.userInfo.level){
				((UnityEngine.Component)((UnityEngine.Component)chekPoint[i].Find("level_old")).GetComponent<tk2dBaseSprite> ()).gameObject.SetActive(true);
				((UnityEngine.Component)chekPoint[i].Find("level_old/text")).GetComponent<tk2dTextMesh>().text=lev.ToString();
			}else{
				((UnityEngine.Component)((UnityEngine.Component)chekPoint[i].Find("level_new")).GetComponent<tk2dBaseSprite> ()).gameObject.SetActive(true);
			}

			// searchFreands is called twice, once to test the URL and once to pass it to
			// avatarload.
			if(searchFreands(i)!="")
			{
				((UnityEngine.Component)((UnityEngine.Component)chekPoint[i].Find("ava")).GetComponent<tk2dBaseSprite> ()).gameObject.SetActive(true);
				
				avatarload(searchFreands(i),i);
			}


		}

		upmenu upMenu=UnityEngine.GameObject.Find ("/upMenuMc/core").GetComponent<upmenu> ();
		upMenu.false_exit ();

	}

	
	void avatarload(string url,int i){
		UnityEngine.WWW www = new UnityEngine.WWW(url);

		StartCoroutine(requestHandler(www,i));

	}

	/// <summary>
	/// Waits for the download, gives the checkpoint's avatar renderer a new 1x1 texture, and lets
	/// LoadImageIntoTexture resize that texture to the downloaded image before the request is
	/// disposed.
	/// </summary>
	IEnumerator requestHandler(UnityEngine.WWW wArg,int i) {
		yield return wArg;

		((UnityEngine.Component)chekPoint[i].Find ("ava/avatar")).GetComponent<UnityEngine.Renderer>().material.mainTexture = new UnityEngine.Texture2D(1,1,UnityEngine.TextureFormat.DXT1, false);
		wArg.LoadImageIntoTexture((((UnityEngine.Component)chekPoint[i].Find ("ava/avatar")).GetComponent<UnityEngine.Renderer>().material.mainTexture as UnityEngine.Texture2D));
		wArg.Dispose();
		wArg = null;
	}

	string searchFreands(int level){
		level=level+1;

		string _stretuidOut="";

		return _stretuidOut;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void CloseLevel(){
		UnityEngine.GameObject.Find("mainCore").GetComponent<statics>().levelMapFalse();
	}
}
