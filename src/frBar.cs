/*
 * Shows up to nine of the player's friends from statics.userInfo.freandsArr in a fixed row of
 * avatar slots and pages through the list with an offset. Start clears every slot to its invite
 * state and then fills the slots. addFriends repaints all nine slots for the current offset, and
 * the shift methods change the offset by one and repaint. Each filled slot downloads its avatar in
 * a coroutine. The invite path first asks apiScript on mainCore for a confirmation and opens the
 * friend invite only when that callback reports true.
 */
using UnityEngine;
using System.Collections;
using System;
using I2.Loc;
using Facebook.MiniJSON;

public class frBar : MonoBehaviour
{
	public Transform[] avasTransform;
    public GameObject ButtonMaxxNext;
    public GameObject ButtonMaxxBack;
	public statics _statics;
	/// <summary>
	/// Index into freandsArr of the friend shown in slot 0; slot i shows entry i + count_i.
	/// </summary>
	private int count_i = 0;

	void Start ()
	{
        _statics = GameObject.Find("mainCore").GetComponent<statics>();

		for(int f=0;f<9;f++) {
            deletteFriends(f);
		}

		this.addFriends();
        
		sart_arr();
	}

	void deletteFriends(int itemId)
	{
		avasTransform[itemId].Find("buttoninvfr/invaite_tx").GetComponent<tk2dTextMesh>().text = LocalizationManager.GetTermTranslation("Френдсбар пригласи");
        avasTransform[itemId].Find("level_tx").GetComponent<tk2dTextMesh>().text = string.Empty;
		avasTransform[itemId].Find("star_sp").gameObject.SetActive(false);
		avasTransform[itemId].Find("all_user").gameObject.SetActive(false);
		avasTransform[itemId].Find("user").gameObject.SetActive(false);
		avasTransform[itemId].Find("buttoninvfr").gameObject.SetActive(true);
		avasTransform[itemId].Find("name_tx").GetComponent<tk2dTextMesh>().text = string.Empty;
	}

	string[,] sort (string[,] obj)
	{
		return obj;
	}

	void addFriends()
	{
		int length = statics.userInfo.freandsArr.Count;
		// Avatars still loading for the slots' previous friends are dropped.
		StopAllCoroutines();

        for(int i=0;i<9;i++) {

            if (i + count_i < length)
            {
                avasTransform[i].Find("name_tx").GetComponent<tk2dTextMesh>().text = Json.Deserialize(statics.userInfo.freandsArr[i + count_i]["name"].ToString()).ToString();
                avasTransform[i].Find("level_tx").GetComponent<tk2dTextMesh>().text = statics.userInfo.freandsArr[i + count_i]["level"].str;
                // The entry whose uid equals the current user's id gets the user marker; every
                // other entry gets the all_user marker.
                if (statics.userInfo.freandsArr[i + count_i]["uid"].str != statics.userInfo.id.ToString())
                {
                    avasTransform[i].Find("user").gameObject.SetActive(false);
                    avasTransform[i].Find("all_user").gameObject.SetActive(true);
                }
                else {
                    avasTransform[i].Find("user").gameObject.SetActive(true);
                    avasTransform[i].Find("all_user").gameObject.SetActive(false);
                }
                avasTransform[i].Find("buttoninvfr/invaite_tx").GetComponent<tk2dTextMesh>().text = string.Empty;
                avasTransform[i].Find("star_sp").gameObject.SetActive(true);
                avasTransform[i].Find("buttoninvfr").gameObject.SetActive(false);
                
                // Backslashes are stripped from the photo URL before the download starts.
                avatarload(statics.userInfo.freandsArr[i + count_i]["photo"].str.Replace("\\", string.Empty), i);
                // The Next button is set once per slot, so the last slot decides its state: with
                // 12 friends, Next shows for count_i 0 to 3 (8 + 3 = 11 < 12) and hides at 4.
                ButtonMaxxNext.SetActive(true);
            }
            else
            {
                deletteFriends(i);
                ButtonMaxxNext.SetActive(false);
            }
            if (count_i != 0)
            {
                ButtonMaxxBack.SetActive(true);
            }
            else {
                ButtonMaxxBack.SetActive(false);
            }
            
        }
	}

    /// <summary>
    /// Moves the window by one friend, not by a page of nine.
    /// </summary>
    void LeftSdvig()
    {
        count_i--;
        this.addFriends();
    }

    void RightSdvig()
    {
        count_i++;
        this.addFriends();
    }

	void avatarload (string url, int i)
	{
		StartCoroutine(requestHandler(url, i));
	}

	void sart_arr ()
	{}

	IEnumerator requestHandler (string url, int i)
	{
		WWW www = new WWW(url);
		yield return www;
		// On a download error nothing changes, and the slot keeps its previous picture.
		if (!string.IsNullOrEmpty(www.error))
		{}
		else
		{
			// The 1x1 texture only serves as a target; LoadImageIntoTexture resizes it to the
			// downloaded image.
			avasTransform[i].Find("ava").GetComponent<Renderer>().material.mainTexture = new Texture2D(1, 1, TextureFormat.PVRTC_RGBA4, false);
			www.LoadImageIntoTexture(
				(avasTransform[i].Find("ava").GetComponent<Renderer>().material.mainTexture) as Texture2D
				                      );
			www.Dispose();
			www = null;
		}
	}

    void onChallengeClicked()
    {
        GameObject.Find("/mainCore").GetComponent<apiScript>().takeParentNew(new apiScript.delegate_takeParent(next_f));
    }

    void next_f(bool resp)
    {
        // The invite dialog opens only when the confirmation callback reports true; api_invate_fr
        // ignores its result.
        if (resp)
        {
            GameObject.Find("/mainCore").GetComponent<apiScript>().invaite_frends(new apiScript.delegate_invaite_frends(api_invate_fr), LocalizationManager.GetTermTranslation("АПИ текст пригласить из окна почта"), string.Empty, null);
        }
    }

    void api_invate_fr(bool resp, string str)
    { }
}
