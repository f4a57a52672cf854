/*
 * Drives a five-page help window. reloadHelp shows the title, text and art of one page, and button
 * moves through the pages or closes the window through statics on mainCore. button_reload sets the
 * mode: in next mode the button reads next and pages through, and otherwise it closes after the
 * shown page, with pages 2 to 4 getting their own labels. All texts come from the transHelp
 * component on the same object.
 */
using UnityEngine;
using I2.Loc;

public class helpWind : MonoBehaviour {

    /// <summary>
    /// Read by reloadHelp for the button label; button_reload(true) also relabels at once, but a
    /// switch to false only shows after the next reloadHelp.
    /// </summary>
    private bool _isNext;
    private int count_str = 0;

    /// <summary>
    /// Hides all five art objects so that only the chosen page's art ends up visible.
    /// </summary>
    public void reloadHelp(int i)
    {
        count_str = i;
        transform.Find("Art1").gameObject.SetActive(false);
        transform.Find("Art2").gameObject.SetActive(false);
        transform.Find("Art3").gameObject.SetActive(false);
        transform.Find("Art4").gameObject.SetActive(false);
        transform.Find("Art5").gameObject.SetActive(false);

        // Every page starts with the next label, and later branches overwrite it.
        transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getButtonNext();
        if (i == 1)
        {
            transform.Find("levelOkTx").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getTittle1();
            transform.Find("levelOkTxArray").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getText1();
            transform.Find("Art1").gameObject.SetActive(true);
        }
        else if (i == 2)
        {
            transform.Find("levelOkTx").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getTittle2();
            transform.Find("levelOkTxArray").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getText2();
            transform.Find("Art2").gameObject.SetActive(true);
            if (_isNext == false)
            {
                transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getButtonHas();
            }
        }
        else if (i == 3)
        {
            transform.Find("levelOkTx").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getTittle3();
            transform.Find("levelOkTxArray").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getText3();
            transform.Find("Art3").gameObject.SetActive(true);
            if (_isNext == false)
            {
                transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getButtonOk();
            }
        }
        else if (i == 4)
        {
            transform.Find("levelOkTx").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getTittle4();
            transform.Find("levelOkTxArray").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getText4();
            transform.Find("Art4").gameObject.SetActive(true);
            if (_isNext == false)
            {
                transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getButtonOk();
            }
        }
        else
        {
            // Any page number other than 1 to 4, such as 0 or 6, shows page 5, and its button
            // always reads ok.
            transform.Find("levelOkTx").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getTittle5();
            transform.Find("levelOkTxArray").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getText5();
            transform.Find("Art5").gameObject.SetActive(true);
            transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getButtonOk();
        }
    }

    public void button_reload(bool isNext)
    {
        _isNext = isNext;
        if (_isNext == true)
        {
            transform.Find("ButtonGo/TextMesh").GetComponent<tk2dTextMesh>().text = GetComponent<transHelp>().getButtonNext();
        }
    }

    public void button()
    {
        if (_isNext == true)
        {
            // On WEB, next mode skips pages 3 and 4, giving 1, 2, 5 and then close, against 1, 2,
            // 3, 4, 5 and then close on other devices.
            if (count_str == 2 || count_str == 3)
            {
                if (statics.userOptions.DEVISE.Equals("WEB"))
                {
                    count_str = 5;
                    reloadHelp(count_str);
                    return;
                }
            }
            if (count_str != 5)
            {
                count_str++;
                reloadHelp(count_str);
            }
            else
            {
                GameObject.Find("/mainCore").GetComponent<statics>().removeHelp();
            }
        }
        else
        {
            // Outside next mode the button closes the window: page 2 uses removeHelpInGameKubik,
            // and every other page uses removeHelpInGame.
            if (count_str == 2)
            {
                GameObject.Find("/mainCore").GetComponent<statics>().removeHelpInGameKubik();
            }
            else
            {
                GameObject.Find("/mainCore").GetComponent<statics>().removeHelpInGame();
            }
        }
    }
}
