/*
 * Shows the aptitude of the tower GameData.tid from DF.playerData.ZzTrList. It draws four bars
 * with "value / max" labels for hp, attack, fire rate and range, plus a grade sprite and a title.
 * UpdateAptitudePanel fills the bars and labels, then calls CheckNameAndColor. CheckNameAndColor
 * works only in network mode, picking the sprite from DF.playerData.PH at
 * ScrUIRightPanle.Instance.TrID and the title from the total ATM.ATMTools.APAllNum. The static
 * instance is set in Awake, so other code can reach the panel once it has woken.
 */
using UnityEngine;
using UnityEngine.UI;
using ChatApp.Shared;

public class AptitudePanel : MonoBehaviour
{
    public Image hp, att, fireRate, range;
    public Text hp_text, att_text, fireRate_text, range_text;
    public Image apImage;
    public Sprite orange, purple, red, green, blue;
    public Text apTitleText;

    public  static AptitudePanel instance;
    public Text 天赋Text;
    public Text 数值Text;

    private void Awake()
    {
        instance = this;
    }

    public void UpdateAptitudePanel()
    {

            // Each bar's fill is value / max, divided before the cast to float. Each label scales
            // both numbers by 1000 and prints one decimal, so a max of 2 shows as "2000.0".
            hp.fillAmount = (float)(DF.playerData.ZzTrList[GameData.tid].Hp / DF.playerData.ZzTrList[GameData.tid].HpMax);
            hp_text.text = ((float)(DF.playerData.ZzTrList[GameData.tid].Hp * 1000)).ToString("F1") + " / " + ((float)(DF.playerData.ZzTrList[GameData.tid].HpMax * 1000)).ToString("F1");
            att.fillAmount = (float)(DF.playerData.ZzTrList[GameData.tid].Atk / DF.playerData.ZzTrList[GameData.tid].AtkMax);
            att_text.text = ((float)(DF.playerData.ZzTrList[GameData.tid].Atk * 1000)).ToString("F1") + " / " + ((float)(DF.playerData.ZzTrList[GameData.tid].AtkMax * 1000)).ToString("F1");
            fireRate.fillAmount = (float)(DF.playerData.ZzTrList[GameData.tid].AtkSP / DF.playerData.ZzTrList[GameData.tid].AtkSPMax);
            fireRate_text.text = ((float)(DF.playerData.ZzTrList[GameData.tid].AtkSP * 1000)).ToString("F1") + " / " + ((float)(DF.playerData.ZzTrList[GameData.tid].AtkSPMax * 1000)).ToString("F1");
            range.fillAmount = (float)(DF.playerData.ZzTrList[GameData.tid].AtkRG / DF.playerData.ZzTrList[GameData.tid].AtkRGMax);
            range_text.text = ((float)(DF.playerData.ZzTrList[GameData.tid].AtkRG * 1000)).ToString("F1") + " / " + ((float)(DF.playerData.ZzTrList[GameData.tid].AtkRGMax * 1000)).ToString("F1");
            CheckNameAndColor();

        // These two captions are rewritten with localized text on every refresh.
        天赋Text.text=Singleton<TextDataManger>.Instance.LocalLanguageDesc(482);
        数值Text.text=Singleton<TextDataManger>.Instance.LocalLanguageDesc(483);
     
    }

    public void CloseAptitudePanel()
    {
        // Only hides the panel; the data stays and is redrawn on the next UpdateAptitudePanel.
        transform.gameObject.SetActive(false);
    }

    public void CheckNameAndColor()
    {

        // Outside network mode both the sprite and the title keep whatever they showed before.
        if (DF.XHQ_1网络_2单机 == 1)
        {
            // A switch on a float matches exact values only. For example, a PH of 1.05 matches no
            // case and leaves the previous sprite.
            switch (DF.playerData.PH[ScrUIRightPanle.Instance.TrID])
            {
                case 0.8f:
                    apImage.sprite = green;
                    break;
                case 0.9f:
                    apImage.sprite = blue;
                    break;
                case 1f:
                    apImage.sprite = orange;
                    break;
                case 1.1f:
                    apImage.sprite = purple;
                    break;
                case 1.2f:
                    apImage.sprite = red;
                    break;
                default:
                    break;
            }

            // Each tier includes its upper bound. For example, 2000 gives text 472 and 2000.5
            // gives 473; anything over 10000 gives 477.
            double allAPNum =ATM.ATMTools.APAllNum();
            if(allAPNum<=500)
            {
                apTitleText.text =Singleton<TextDataManger>.Instance.LocalLanguageDesc(471);
            
            }else
            if(500<allAPNum&&allAPNum<=2000)
            {
                apTitleText.text =Singleton<TextDataManger>.Instance.LocalLanguageDesc(472);
            }else
            if(2000<allAPNum&&allAPNum<=6000)
            {
                apTitleText.text =Singleton<TextDataManger>.Instance.LocalLanguageDesc(473);
            }else
            if(6000<allAPNum&&allAPNum<=8000)
            {
                apTitleText.text =Singleton<TextDataManger>.Instance.LocalLanguageDesc(474);
            }else
            if(8000<allAPNum&&allAPNum<=9000)
            {
                apTitleText.text =Singleton<TextDataManger>.Instance.LocalLanguageDesc(475);
            }else
            if(9000<allAPNum&&allAPNum<=10000)
            {
                apTitleText.text =Singleton<TextDataManger>.Instance.LocalLanguageDesc(476);
            }else{
                apTitleText.text =Singleton<TextDataManger>.Instance.LocalLanguageDesc(477);
            }
        }
    }
}
