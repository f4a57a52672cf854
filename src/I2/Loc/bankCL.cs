/*
 * Runs the in-game bank panel, which has a coins mode and a points (pins) mode. starSelect must be
 * called first: it caches the statics and crossAndSoc components, and every buy method and
 * buyResponse use them. Each buy method saves its price in summ, shows a waiting window, and asks
 * apiScript.buyNEW for a product id with buyResponse as the callback. buyResponse then credits the
 * purchase and reports it through crossAndSoc. The panel also offers a rewarded video that grants
 * flags and a remove-ads purchase. banktrans supplies the localized titles and button labels.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class bankCL : MonoBehaviour {
    /// <summary>
    /// Price of the purchase most recently started, saved by each buy method just before buyNEW and
    /// passed to every crossAndSoc report in buyResponse; starting another purchase overwrites it.
    /// </summary>
    private string summ;
    /// <summary>
    /// Assigned only in starSelect, as is _crossAndSoc, so a buy or response method called before
    /// starSelect works with null references.
    /// </summary>
    private statics _statics;
    private crossAndSoc _crossAndSoc;

    /// <summary>
    /// Shows ButtonAsk only when the rewarded video zone is ready. It then sets the radio group to
    /// index 1 for points or 0 for coins and fills in the matching panel.
    /// </summary>
    public void starSelect(bool isPoints)
    {
        _statics = GameObject.Find("/mainCore").GetComponent<statics>();
        _crossAndSoc = GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>();
        try
        {
            // If IsReady throws, the exception is only logged and ButtonAsk keeps whatever active
            // state it had.
            if (Advertisement.IsReady("rewardedVideoZone"))
            {
                transform.Find("ButtonAsk").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("ButtonAsk").gameObject.SetActive(false);
            }
        }
        catch (System.Exception)
        {
            Debug.Log("Advertisement IsReady ");
        }

        if (isPoints)
        {
            transform.Find("RadioButtonGroup").GetComponent<tk2dUIToggleButtonGroup>().SelectedIndex = 1;
            selectPoints();
        }
        else
        {
            transform.Find("RadioButtonGroup").GetComponent<tk2dUIToggleButtonGroup>().SelectedIndex = 0;
            selectCoins();
        }
    }

    /// <summary>
    /// Points mode hides the four coin rows cmc1..cmc4, shows mc1..mc4, and fills their price and
    /// amount labels. Visibility of the rewarded video button is checked again here.
    /// </summary>
    public void selectPoints() {
        transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.banktrans>().getTextTitlePoints();
        transform.Find("cmc4").gameObject.SetActive(false);
        transform.Find("cmc3").gameObject.SetActive(false);
        transform.Find("cmc2").gameObject.SetActive(false);
        transform.Find("cmc1").gameObject.SetActive(false);

        transform.Find("mc4").gameObject.SetActive(true);
        transform.Find("mc3").gameObject.SetActive(true);
        transform.Find("mc2").gameObject.SetActive(true);
        transform.Find("mc1").gameObject.SetActive(true);

        // Row mcN shows money_price[N+3], so mc1..mc4 use indices 4..7. These are the same indices
        // buyPoints1..buyPoints4 save in summ.
        transform.Find("mc1/Button/TextMesh").GetComponent<tk2dTextMesh>().text = GameObject.Find("/mainCore").GetComponent<statics>().money_price[4].ToString();
        transform.Find("mc2/Button/TextMesh").GetComponent<tk2dTextMesh>().text = GameObject.Find("/mainCore").GetComponent<statics>().money_price[5].ToString();
        transform.Find("mc3/Button/TextMesh").GetComponent<tk2dTextMesh>().text = GameObject.Find("/mainCore").GetComponent<statics>().money_price[6].ToString();
        transform.Find("mc4/Button/TextMesh").GetComponent<tk2dTextMesh>().text = GameObject.Find("/mainCore").GetComponent<statics>().money_price[7].ToString();
        // Fixed amount labels. The first three match the flag_plus amounts in buyResponse, and 10
        // matches the maxFlag increase for "10_max_pins_shop".
        transform.Find("mc1/summtx").GetComponent<tk2dTextMesh>().text = "150";
        transform.Find("mc2/summtx").GetComponent<tk2dTextMesh>().text = "1000";
        transform.Find("mc3/summtx").GetComponent<tk2dTextMesh>().text = "4500";
        transform.Find("mc4/summtx").GetComponent<tk2dTextMesh>().text = "10";
        try
        {
            if (Advertisement.IsReady("rewardedVideoZone"))
            {
                transform.Find("ButtonAsk").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("ButtonAsk").gameObject.SetActive(false);
            }
        }
        catch (System.Exception)
        {
            Debug.Log("Advertisement IsReady ");
        }
        // The remove-ads button is always hidden in points mode; only selectCoins can show it.
        transform.Find("ButtonADS").gameObject.SetActive(false);

    }
    /// <summary>
    /// Coins mode mirrors selectPoints. Row cmcN shows money_price[N-1] (indices 0..3, matching
    /// buyCoints1..4), and the amounts match the mony_plus values in buyResponse.
    /// </summary>
    public void selectCoins() {
        transform.Find("tittle").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.banktrans>().getTextTitleCoins();
        transform.Find("cmc4").gameObject.SetActive(true);
        transform.Find("cmc3").gameObject.SetActive(true);
        transform.Find("cmc2").gameObject.SetActive(true);
        transform.Find("cmc1").gameObject.SetActive(true);

        transform.Find("cmc1/Button/TextMesh").GetComponent<tk2dTextMesh>().text = GameObject.Find("/mainCore").GetComponent<statics>().money_price[0].ToString();
        transform.Find("cmc2/Button/TextMesh").GetComponent<tk2dTextMesh>().text = GameObject.Find("/mainCore").GetComponent<statics>().money_price[1].ToString();
        transform.Find("cmc3/Button/TextMesh").GetComponent<tk2dTextMesh>().text = GameObject.Find("/mainCore").GetComponent<statics>().money_price[2].ToString();
        transform.Find("cmc4/Button/TextMesh").GetComponent<tk2dTextMesh>().text = GameObject.Find("/mainCore").GetComponent<statics>().money_price[3].ToString();
        transform.Find("cmc1/summtx").GetComponent<tk2dTextMesh>().text = "250";
        transform.Find("cmc2/summtx").GetComponent<tk2dTextMesh>().text = "1500";
        transform.Find("cmc3/summtx").GetComponent<tk2dTextMesh>().text = "3000";
        transform.Find("cmc4/summtx").GetComponent<tk2dTextMesh>().text = "7000";
        transform.Find("mc4").gameObject.SetActive(false);
        transform.Find("mc3").gameObject.SetActive(false);
        transform.Find("mc2").gameObject.SetActive(false);
        transform.Find("mc1").gameObject.SetActive(false);
        // The rewarded video button is hidden here without any check, so the video offer appears
        // only on the points tab.
        transform.Find("ButtonAsk").gameObject.SetActive(false);

        
        // ButtonADS appears only while userInfo.add_ads is true. A completed "remove_add" purchase
        // clears that flag, so the button stays hidden on later visits.
        if (statics.userInfo.add_ads)
        {
            transform.Find("ButtonADS").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("ButtonADS").gameObject.SetActive(false);
        }
        // The label includes money_price[9], which is also the price ads() saves in summ.
        transform.Find("ButtonADS/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<I2.Loc.banktrans>().getTextButtonADS();
    }
    /// <summary>
    /// Callback for buyNEW. It first closes the waiting mini window. With status "completed" it
    /// matches the product id: coin ids call mony_plus, pin ids call flag_plus, "10_max_pins_shop"
    /// raises maxFlag, and "remove_add" clears add_ads. Each case then sends its own success
    /// report. A completed status with an unrecognized id credits and reports nothing. Any other
    /// status sends a per-group failure notice and then error_add.
    /// </summary>
    public void buyResponse(string status, string id, string message)
    {     

        _crossAndSoc.destroy_miniWindBay();

        // Example: after buyCoints2, a response ("completed", "1500_coins_shop", msg) calls
        // mony_plus(1500) and reports amount "1500" with summ equal to money_price[1].
        if (status.Equals("completed"))
        {
            if (id.Equals("250_coins_shop"))
            {
                _statics.mony_plus(250);
                _crossAndSoc.bankCoinsSuccees("coins_shop", "250", id, summ, message);
            }
            else if (id.Equals("1500_coins_shop"))
            {
                _statics.mony_plus(1500);
                _crossAndSoc.bankCoinsSuccees("coins_shop", "1500", id, summ, message);
            }
            else if (id.Equals("3000_coins_shop"))
            {
                _statics.mony_plus(3000);
                _crossAndSoc.bankCoinsSuccees("coins_shop", "3000", id, summ, message);
            }
            else if (id.Equals("7000_coins_shop"))
            {
                _statics.mony_plus(7000);
                _crossAndSoc.bankCoinsSuccees("coins_shop", "7000", id, summ, message);
            }
            else if (id.Equals("150_pins_shop"))
            {
                _statics.flag_plus(150);
                _crossAndSoc.bankPinsSuccees("pins_shop", "150", id, summ, message);
            }
            else if (id.Equals("1000_pins_shop"))
            {
                _statics.flag_plus(1000);
                _crossAndSoc.bankPinsSuccees("pins_shop", "1000", id, summ, message);
            }
            else if (id.Equals("4500_pins_shop"))
            {
                _statics.flag_plus(4500);
                _crossAndSoc.bankPinsSuccees("pins_shop", "4500", id, summ, message);
            }
            else if (id.Equals("10_max_pins_shop"))
            {
                // Only the limit userInfo.maxFlag grows, by 10; flag_plus is not called, so the
                // current flag count stays the same.
                _crossAndSoc.max_pins_shop("10_max_pins_shop", string.Empty, id, summ, message);
                statics.userInfo.maxFlag += 10;
            }
            else if (id.Equals("remove_add"))
            {
                // Hides the button and clears add_ads so a later selectCoins call does not show
                // the offer again.
                transform.Find("ButtonADS").gameObject.SetActive(false);
                statics.userInfo.add_ads =false;
                _crossAndSoc.remove_add("remove_add", string.Empty, id, summ, message);                
            }
        }
        else
        {
            if (id.Equals("250_coins_shop") || id.Equals("1500_coins_shop") || id.Equals("3000_coins_shop") || id.Equals("7000_coins_shop"))
            {
                _crossAndSoc.bankCoinsFailed();
            }
            else if (id.Equals("150_pins_shop") || id.Equals("1000_pins_shop") || id.Equals("4500_pins_shop"))
            {
                _crossAndSoc.bankPinsFailed();
            }
            else if (id.Equals("remove_add"))
            {
                _crossAndSoc.bankRemoveAddFailed();
            }
            else if (id.Equals("10_max_pins_shop"))
            {
                _crossAndSoc.bankmaxxPinsFailed();
            }
            // Runs for every non-completed status, including ids that matched no group above, and
            // passes the raw status string along.
            _crossAndSoc.error_add(status, string.Empty, id, summ, message);
        }


    }

    /// <summary>
    /// Each buy method follows the same three steps: show the waiting window, save the price,
    /// request the product. Points products use price indices 4..7 in the order 150, 1000, 4500 and
    /// "10_max_pins_shop".
    /// </summary>
    public void buyPoints1() {
        _crossAndSoc.bankWaiting();       
        summ = _statics.money_price[4];
        GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("150_pins_shop",  buyResponse);
    }
    public void buyPoints2() {
        _crossAndSoc.bankWaiting();
        summ = _statics.money_price[5];
        GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("1000_pins_shop", buyResponse);
    }
    public void buyPoints3() {
        _crossAndSoc.bankWaiting();
        summ = _statics.money_price[6];
        GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("4500_pins_shop", buyResponse);
    }
    public void buyPoints4() {
        _crossAndSoc.bankWaiting();
        summ = _statics.money_price[7];
        GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("10_max_pins_shop", buyResponse);
    }

    /// <summary>
    /// Coin products use price indices 0..3 for the 250, 1500, 3000 and 7000 coin ids.
    /// </summary>
    public void buyCoints1() {
        _crossAndSoc.bankWaiting();
        summ = _statics.money_price[0];
        GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("250_coins_shop", buyResponse);
    }
    public void buyCoints2() {
        _crossAndSoc.bankWaiting();
        summ = _statics.money_price[1];
        GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("1500_coins_shop", buyResponse);
    }
    public void buyCoints3() {
        _crossAndSoc.bankWaiting();
        summ = _statics.money_price[2];
        GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("3000_coins_shop", buyResponse);
    }
    public void buyCoints4() {
        _crossAndSoc.bankWaiting();
        summ = _statics.money_price[3];
        GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("7000_coins_shop", buyResponse);
    }
    /// <summary>
    /// Closes the mini window in every case. Only when resp is true does it also close the bank,
    /// open the ask-pins window and call visible_button_loggin(true).
    /// </summary>
    public void askResponse(bool resp) {
        
        _crossAndSoc.destroy_miniWindBay();
        if(resp){
            _crossAndSoc.destroy_bank();
            _crossAndSoc.askPinsWind();
            _statics.visible_button_loggin(true);               
        }
    }

    /// <summary>
    /// Plays the rewarded video only if the zone is ready; otherwise nothing happens.
    /// userOptions.isExit is false while the video plays. Only a Finished result grants 10 flags
    /// and hides ButtonAsk.
    /// </summary>
    public void ask() {

        try
        {
            if (Advertisement.IsReady("rewardedVideoZone"))
            {
                statics.userOptions.isExit = false;
                Advertisement.Show("rewardedVideoZone", new ShowOptions
                {
                    resultCallback = result =>
                    {
                        // Reset to true for every result, including skipped or failed views,
                        // before the result is checked.
                        statics.userOptions.isExit = true;
                        Debug.Log("result " + result);
                        if (result == ShowResult.Finished)
                        {
                            Debug.Log("result==ShowResult.Finished");
                            _statics.flag_plus(10);

                            transform.Find("ButtonAsk").gameObject.SetActive(false);
                        }

                    }
                });
            }
        }
        catch (System.Exception)
        {
            Debug.Log("Advertisement IsReady ");
        }
    }

    /// <summary>
    /// Remove-ads purchase. It follows the same steps as the buy methods, using price index 9 and
    /// the "remove_add" id that buyResponse handles.
    /// </summary>
    public void ads() {
        _crossAndSoc.bankWaiting();
        summ = _statics.money_price[9];
        GameObject.Find("/mainCore").GetComponent<apiScript>().buyNEW("remove_add", buyResponse);
    }

    /// <summary>
    /// Closes the bank only while crossAndSoc.isCklicBank is set; otherwise the call does nothing.
    /// </summary>
    public void exit() {
        if(_crossAndSoc.isCklicBank){
            _crossAndSoc.destroy_bank();
        }
    }
	
}
namespace I2.Loc{
    /// <summary>
    /// Localization helpers for the bank. Each one looks up an I2 Localization term by its exact
    /// name, so renaming a term in the localization data would change what these methods return.
    /// </summary>
    public class banktrans : MonoBehaviour
    {
        public string getTextTitleCoins()
        {
            return LocalizationManager.GetTermTranslation("Заголовок купить монеты", false);
        }
        public string getTextTitlePoints()
        {
            return LocalizationManager.GetTermTranslation("Заголовок купить флажки", false);
        }
        public string getTextButtonADS()
        {
            // The {STRING_SUMM} placeholder in the translation is replaced with money_price[9]. A
            // translation without that placeholder is returned unchanged.
            return LocalizationManager.GetTermTranslation("Убрать рекламу", false).Replace("{STRING_SUMM}", GameObject.Find("/mainCore").GetComponent<statics>().money_price[9].ToString());
        }

        /// <summary>
        /// The buy-button helpers all use the same "Купить за" term and put a fixed string into its
        /// {SUM} placeholder, not a price read from statics.
        /// </summary>
        public string getTextButtonBuyPoints1()
        {
            string summ = "1";
            return LocalizationManager.GetTermTranslation("Купить за", false).Replace("{SUM}", summ);
        }
        public string getTextButtonBuyPoints2()
        {
            string summ = "2";
            return LocalizationManager.GetTermTranslation("Купить за", false).Replace("{SUM}", summ);
        }
        public string getTextButtonBuyPoints3()
        {
            string summ = "3";
            return LocalizationManager.GetTermTranslation("Купить за", false).Replace("{SUM}", summ);
        }
        public string getTextButtonBuyPoints4()
        {
            string summ = "4";
            return LocalizationManager.GetTermTranslation("Купить за", false).Replace("{SUM}", summ);
        }

        public string getTextButtonBuyCoint1()
        {
            string summ = "11";
            return LocalizationManager.GetTermTranslation("Купить за", false).Replace("{SUM}", summ);
        }
        public string getTextButtonBuyCoint2()
        {
            string summ = "22";
            return LocalizationManager.GetTermTranslation("Купить за", false).Replace("{SUM}", summ);
        }
        public string getTextButtonBuyCoint3()
        {
            string summ = "33";
            return LocalizationManager.GetTermTranslation("Купить за", false).Replace("{SUM}", summ);
        }
        public string getTextButtonBuyCoint4()
        {
            string summ = "44";
            return LocalizationManager.GetTermTranslation("Купить за", false).Replace("{SUM}", summ);
        }
      
    }
}
