/*
 * Shows aptitude for a PlayerDataXhq passed in by the caller. It draws the same four value / max
 * bars, grade sprite and title as the network panel, but reads data.ZzTr and data.PH and applies
 * no mode check. UpdateAptitudePanel fills everything, then calls CheckNameAndColor with the same
 * data. The static instance is set in Awake, and Start hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using ChatApp.Shared;
using ATM;
public class AptitudePanelXHQ : MonoBehaviour
{
    public Image hp, att, fireRate, range;
    public Text hp_text, att_text, fireRate_text, range_text;
    public Image apImage;
    public Sprite orange, purple, red, green, blue;
    public Text apTitleText;

    public  static AptitudePanelXHQ instance;
    public Text 天赋Text;
    public Text 数值Text;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start runs once, on the panel's first active frame, and hides it. Any showing that
        // should last has to happen after that frame.
        transform.gameObject.SetActive(false);
    }

    public void UpdateAptitudePanel(PlayerDataXhq data)
    {

        // The fill is value / max, divided before the cast to float. The label scales both numbers
        // by 1000 and prints one decimal.
        hp.fillAmount = (float)(data.ZzTr.Hp / data.ZzTr.HpMax);
        hp_text.text = ((float)(data.ZzTr.Hp * 1000)).ToString("F1") + " / " + ((float)(data.ZzTr.HpMax * 1000)).ToString("F1");
        att.fillAmount = (float)(data.ZzTr.Atk / data.ZzTr.AtkMax);
        att_text.text = ((float)(data.ZzTr.Atk * 1000)).ToString("F1") + " / " + ((float)(data.ZzTr.AtkMax * 1000)).ToString("F1");
        fireRate.fillAmount = (float)(data.ZzTr.AtkSP / data.ZzTr.AtkSPMax);
        fireRate_text.text = ((float)(data.ZzTr.AtkSP * 1000)).ToString("F1") + " / " + ((float)(data.ZzTr.AtkSPMax * 1000)).ToString("F1");
        range.fillAmount = (float)(data.ZzTr.AtkRG / data.ZzTr.AtkRGMax);
        range_text.text = ((float)(data.ZzTr.AtkRG * 1000)).ToString("F1") + " / " + ((float)(data.ZzTr.AtkRGMax * 1000)).ToString("F1");
        CheckNameAndColor(data);

        // The localized captions are reapplied on every refresh.
        天赋Text.text=Singleton<TextDataManger>.Instance.LocalLanguageDesc(482);
        数值Text.text=Singleton<TextDataManger>.Instance.LocalLanguageDesc(483);

    }

    public void CloseAptitudePanel()
    {
        transform.gameObject.SetActive(false);
    }

    public void CheckNameAndColor(PlayerDataXhq data)
    {
           
            // Only exact PH values of 0.8 to 1.2 in steps of 0.1 change the sprite; any other
            // value keeps the previous one.
            switch (data.PH)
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

            // Same tiers as the network panel, with inclusive upper bounds: 500 gives 471, 500.1
            // gives 472, and anything over 10000 gives 477.
            double allAPNum =ATM.ATMTools.XHQAPAllNum(data);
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
