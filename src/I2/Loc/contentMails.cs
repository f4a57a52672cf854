/*
 * Builds the mailbox list from statics.userInfo.messageArr: one prefab row per message, stacked
 * downward, each with its own avatar download. all_rows holds the rows in the same order as
 * messageArr, and send, isExit and load_photo pair the two by index. For checked unanswered
 * messages, send accepts "send" gifts at once, crediting flags and posting mail_send. It collects
 * "ask" requests for the social API, and the rows the API confirms are then marked answered and
 * posted with mail_ask. chek_all ticks or unticks every visible checkbox together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace I2.Loc
{
    public class contentMails : MonoBehaviour
    {
        /// <summary>
        /// Holds the row most recently created in addContents; the other methods go through
        /// all_rows instead.
        /// </summary>
        private GameObject _level;
        /// <summary>
        /// Uids of checked, unanswered ask messages gathered in send. api_fb reads them later, when
        /// the takeParentNew callback arrives, and the next send replaces them.
        /// </summary>
        private string[] str_ask;
        /// <summary>
        /// Row objects in messageArr order, so index i of both lists refers to the same message as
        /// long as messageArr is not replaced after Start.
        /// </summary>
        private ArrayList all_rows = new ArrayList();
        /// <summary>
        /// State of the check-all toggle. It starts false and is flipped on each chek_all call.
        /// </summary>
        private bool chekAll;
        /// <summary>
        /// Hides the check-all tick. With messages it builds the rows and hides the empty-mailbox
        /// elements; with none it shows them instead.
        /// </summary>
        void Start()
        {

            GameObject.Find("yourMessages/Check_all/Galka").gameObject.SetActive(false);
            if (statics.userInfo.messageArr.Count > 0)
            {
                no_mess(false);
                addContents();
            }
            else
            {
                no_mess(true);
            }
        }
        private void addContents()
        {
            for (int i = 0; i < statics.userInfo.messageArr.Count; i++)
            {
                _level = Instantiate(Resources.Load("your_mess_plaha", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
                _level.transform.parent = transform;

                // Rows are spaced 132 units downward from 277: i=0 is at 277, i=1 at 145, i=2 at
                // 13.
                _level.transform.localPosition = new Vector3(0, 277 - 132 * i, 0);
                // The stored name is itself JSON text, so it is deserialized again and converted
                // to a string before display.
                _level.transform.Find("nameTX").GetComponent<tk2dTextMesh>().text = Facebook.MiniJSON.Json.Deserialize(statics.userInfo.messageArr[i]["name"].ToString()).ToString();
                _level.transform.Find("pin").gameObject.SetActive(false);
                _level.transform.Find("galka").gameObject.SetActive(false);
                _level.transform.Find("priz").gameObject.SetActive(false);
                _level.transform.Find("CheckboxControl").gameObject.SetActive(false);

                // The row is named after the message uid; responseSEND finds rows by comparing
                // this name with the uids the API returns.
                _level.name = statics.userInfo.messageArr[i]["uid"].str;
                _level.transform.Find("askTX").gameObject.SetActive(false);
                _level.transform.Find("sendTX").gameObject.SetActive(false);
                // vid "ask" shows the ask text and pin icon. Any other value is handled as a gift
                // and shows the send text and prize icon.
                if (statics.userInfo.messageArr[i]["vid"].str.Equals("ask"))
                {
                    _level.transform.Find("askTX").gameObject.SetActive(true);
                    _level.transform.Find("pin").gameObject.SetActive(true);
                }
                else
                {
                    _level.transform.Find("sendTX").gameObject.SetActive(true);
                    _level.transform.Find("priz").gameObject.SetActive(true);
                }

                // Status "no" marks an unanswered message and shows its checkbox. Any other status
                // hides both icons, shows the tick, and leaves the checkbox hidden.
                if (statics.userInfo.messageArr[i]["status"].str.Equals("no"))
                {
                    _level.transform.Find("CheckboxControl").gameObject.SetActive(true);
                }
                else
                {
                    _level.transform.Find("priz").gameObject.SetActive(false);
                    _level.transform.Find("pin").gameObject.SetActive(false);
                    _level.transform.Find("galka").gameObject.SetActive(true);
                }

                all_rows.Add(_level);
                // The row index is passed so the coroutine can find its row in all_rows once the
                // download finishes.
                StartCoroutine(load_photo(i, statics.userInfo.messageArr[i]["photo"].str));

            }
            // Scroll length is 132 per row minus 340; for example, 5 messages give 660 - 340 =
            // 320.
            transform.parent.GetComponent<tk2dUIScrollableArea>().ContentLength = ((132) * statics.userInfo.messageArr.Count) - 340;
        }

        //загржаем картинки

        IEnumerator load_photo(int i, string foto)
        {
            // Downloads one avatar. On error it logs and leaves the row's material as it was. On
            // success it assigns a new 1x1 texture to the "ava" renderer, and LoadImageIntoTexture
            // then fills that texture with the downloaded image.
            WWW www = new WWW(foto);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("cm " + www.error);
                www.Dispose();
            }
            else
            {
                (all_rows[i] as GameObject).transform.Find("ava").GetComponent<Renderer>().material.mainTexture = new Texture2D(1, 1, TextureFormat.PVRTC_RGBA4, false);
                www.LoadImageIntoTexture((Texture2D)((all_rows[i] as GameObject).transform.Find("ava").GetComponent<Renderer>().material.mainTexture));
                www.Dispose();
                www = null;
            }
        }

        /// <summary>
        /// Shows or hides the five empty-mailbox elements three levels up the hierarchy; Start
        /// passes true only when there are no messages.
        /// </summary>
        void no_mess(bool val)
        {
            transform.parent.parent.parent.Find("tittle3").gameObject.SetActive(val);
            transform.parent.parent.parent.Find("tittle4").gameObject.SetActive(val);
            transform.parent.parent.parent.Find("ButtonFR").gameObject.SetActive(val);
            transform.parent.parent.parent.Find("Close_chek").gameObject.SetActive(val);
            transform.parent.parent.parent.Find("Close_bt").gameObject.SetActive(val);
        }

        /// <summary>
        /// Closes the mail window and hides the "moyak" marker on the start location's mail button.
        /// </summary>
        public void exit()
        {
            GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().destroy_mailWind();
            GameObject.Find("mainCore").GetComponent<statics>()._StartLocation_.transform.Find("ButtonMAIL/moyak").gameObject.SetActive(false);
        }
        //пригласить из пустого ящика
        public void invate_fr()
        {
            // Runs takeParentNew first; only a true result in next_f opens the invite dialog with
            // localized text and shows the login button.
            GameObject.Find("/mainCore").GetComponent<apiScript>().takeParentNew(next_f);
        }

        void next_f(bool resp)
        {
            if (resp)
            {
                GameObject.Find("/mainCore").GetComponent<apiScript>().invaite_frends(api_invate_fr, LocalizationManager.GetTermTranslation("АПИ текст пригласить из окна почта", false), string.Empty, null);

                GameObject.Find("/mainCore").GetComponent<statics>().visible_button_loggin(true);
            }
        }

        void api_invate_fr(bool resp, string str)
        {

        }
        //отправить флажки
        public void send()
        {
            // Walks every row in messageArr order and looks only at checked ones, splitting
            // unanswered messages by vid into requests and gifts.
            ArrayList str_ask_list = new ArrayList();
            ArrayList str_pin = new ArrayList();
            for (int i = 0; i < statics.userInfo.messageArr.Count; i++)
            {
                if ((all_rows[i] as GameObject).transform.Find("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn)
                {
                    // Ask messages are only collected here. Their status and row change later in
                    // responseSEND, once the API returns confirmed uids.
                    if (statics.userInfo.messageArr[i]["vid"].str.Equals("ask") && statics.userInfo.messageArr[i]["status"].str.Equals("no"))
                    {
                        str_ask_list.Add(statics.userInfo.messageArr[i]["uid"].str);
                    }
                    else if (statics.userInfo.messageArr[i]["vid"].str.Equals("send") && statics.userInfo.messageArr[i]["status"].str.Equals("no"))
                    {
                        str_pin.Add(statics.userInfo.messageArr[i]["uid"].str);
                        // Gifts are accepted at once: the shared message gets status "ok" and the
                        // row shows the tick, so later checks treat it as answered.
                        statics.userInfo.messageArr[i]["status"] = JSONObject.CreateStringObject("ok");
                        (all_rows[i] as GameObject).transform.Find("CheckboxControl").gameObject.SetActive(false);
                        (all_rows[i] as GameObject).transform.Find("pin").gameObject.SetActive(false);
                        (all_rows[i] as GameObject).transform.Find("priz").gameObject.SetActive(false);
                        (all_rows[i] as GameObject).transform.Find("galka").gameObject.SetActive(true);
                    }
                }
            }
            // Copied into a string array because send_frends receives str_ask later in api_fb.
            str_ask = new string[str_ask_list.Count];
            for (int i = 0; i < str_ask_list.Count; i++)
            {
                str_ask.SetValue(str_ask_list[i], i);
            }

            if (str_pin.Count > 0)
            {
                string[] arr_pin = new string[str_pin.Count];
                for (int i = 0; i < str_pin.Count; i++)
                {
                    arr_pin[i] = str_pin[i].ToString();
                }
                // One flag per accepted gift. For example, three checked gifts call flag_plus(3),
                // and mail_send posts "a,b,c". The coroutine builds its form before its first
                // yield, so the "pins" field already includes these flags.
                GameObject.Find("/mainCore").GetComponent<statics>().flag_plus(str_pin.Count);
                StartCoroutine(mail_send(string.Join(",", arr_pin)));
            }
            if (str_ask_list.Count > 0)
            {
                // Requests wait for takeParentNew to succeed before api_fb sends them.
                GameObject.Find("/mainCore").GetComponent<apiScript>().takeParentNew(api_fb);
            }

        }
        void api_fb(bool resp)
        {
            if (resp) {
                // Sends the collected request uids with localized text; responseSEND handles the
                // reply.
                GameObject.Find("/mainCore").GetComponent<apiScript>().send_frends(responseSEND, LocalizationManager.GetTermTranslation("АПИ текст для отправить флажки", false), string.Empty, str_ask);
            }
        }
        /// <summary>
        /// str is split on commas into uids. Each uid is compared with every row name, and matching
        /// rows and messages are marked answered. The whole string is then posted by mail_ask.
        /// </summary>
        void responseSEND(bool resp, string str)
        {
            if (resp)
            {
                string[] uids = str.Split(',');
                for (int i = 0; i < uids.Length; i++)
                {
                    for (int j = 0; j < all_rows.Count; j++)
                    {
                        if ((all_rows[j] as GameObject).name.Equals(uids[i]))
                        {
                            status_ok_in_send_message(uids[i]);
                            (all_rows[j] as GameObject).transform.Find("CheckboxControl").gameObject.SetActive(false);
                            (all_rows[j] as GameObject).transform.Find("pin").gameObject.SetActive(false);
                            (all_rows[j] as GameObject).transform.Find("priz").gameObject.SetActive(false);
                            (all_rows[j] as GameObject).transform.Find("galka").gameObject.SetActive(true);
                        }
                    }
                }
                StartCoroutine(mail_ask(str));
            }
        }

        //оправить флажки



        IEnumerator mail_send(string uids)
        {
            WWWForm form = new WWWForm();
            form.AddField("do", "mail_send");
            // The request is sent under idParent when it is non-empty, otherwise under the user's
            // own id; mail_ask uses the same rule.
            if (statics.userInfo.idParent.Equals(string.Empty))
            {
                form.AddField("uid", statics.userInfo.id);
            }
            else
            {
                form.AddField("uid", statics.userInfo.idParent);
            }

            form.AddField("uids", uids);
            form.AddField("pins", statics.userInfo.flag);
            // The same URL is built separately so that, on a network error, netFailed receives it
            // together with the form.
            string url_php = statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php";
            WWW www = new WWW(statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php", form);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                statics._crossAndSoc.netFailed(form, url_php, false);
            }
        }

        /// <summary>
        /// Finds no checked row whose message is still unanswered; in that case it empties
        /// messageArr and closes the window through exit.
        /// </summary>
        void isExit()
        {
            bool isEx = true;

            for (int i = 0; i < statics.userInfo.messageArr.Count; i++)
            {
                if ((all_rows[i] as GameObject).transform.Find("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn && statics.userInfo.messageArr[i]["status"].str.Equals("no"))
                {
                    isEx = false;
                    break;
                }
            }
            if (isEx)
            {
                statics.userInfo.messageArr = new JSONObject();
                exit();
            }

        }
        /// <summary>
        /// Sets every unanswered ask entry from this uid to "ok", so duplicate requests from one
        /// sender are all answered at once.
        /// </summary>
        void status_ok_in_send_message(string str)
        {
            for (int i = 0; i < statics.userInfo.messageArr.Count; i++)
            {
                if (statics.userInfo.messageArr[i]["vid"].str.Equals("ask") && statics.userInfo.messageArr[i]["status"].str.Equals("no") && statics.userInfo.messageArr[i]["uid"].str.Equals(str))
                {
                    statics.userInfo.messageArr[i]["status"] = JSONObject.CreateStringObject("ok");
                }
            }
        }

        //оправить запросы

        IEnumerator mail_ask(string uids)
        {
            // Posts the confirmed uids along with the user's full name and picture, using the same
            // uid rule as mail_send.
            WWWForm form = new WWWForm();
            form.AddField("do", "mail_ask");
            if (statics.userInfo.idParent.Equals(string.Empty))
            {
                form.AddField("uid", statics.userInfo.id);
            }
            else
            {
                form.AddField("uid", statics.userInfo.idParent);
            }
            form.AddField("uids", uids);
            form.AddField("name", statics.userInfo.fulName);
            form.AddField("photo", statics.userInfo.picture);
            string url_php = statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php";
            WWW www = new WWW(statics.userOptions._url_server + "php/" + statics.userOptions._url_server_vers_php + "/ini.php", form);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                statics._crossAndSoc.netFailed(form, url_php, false);
            }
        }

        /// <summary>
        /// Each call flips chekAll and the tick, then changes only rows whose checkbox is active.
        /// Answered rows, which have no visible checkbox, are left alone.
        /// </summary>
        public void chek_all()
        {
            if (!chekAll)
            {
                transform.parent.parent.parent.Find("Check_all/Galka").gameObject.SetActive(true);
                chekAll = true;
                for (int i = 0; i < all_rows.Count; i++)
                {
                    if (!(all_rows[i] as GameObject).transform.Find("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn && (all_rows[i] as GameObject).transform.Find("CheckboxControl").gameObject.activeSelf)
                    {
                        (all_rows[i] as GameObject).transform.Find("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn = true;
                    }
                }
            }
            else
            {
                transform.parent.parent.parent.Find("Check_all/Galka").gameObject.SetActive(false);
                chekAll = false;
                for (int i = 0; i < all_rows.Count; i++)
                {
                    if ((all_rows[i] as GameObject).transform.Find("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn && (all_rows[i] as GameObject).transform.Find("CheckboxControl").gameObject.activeSelf)
                    {
                        (all_rows[i] as GameObject).transform.Find("CheckboxControl").GetComponent<tk2dUIToggleControl>().IsOn = false;
                    }
                }
            }
        }


    }
}
