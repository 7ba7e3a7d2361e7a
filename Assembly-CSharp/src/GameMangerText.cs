/*
 * Holds the scene's localized labels and result-panel title images and applies them through
 * Language when the object starts. The static instance lets other code reach it to reapply them.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMangerText : MonoBehaviour
{
    public Text BY;//各种portrality

    public Image 结算PanelTitle;
    public Sprite chinese结算Title;
    public Sprite english结算Title;
    public Text 结算PanelAgainBtnText;//重来
    public Text 结算PanelNextBtnText;//下一个

    public Image 胜利结算PanelTitle;
    public Sprite chinese胜利Title;
    public Sprite english胜利Title;

    public Text adsX2BtnText;//双倍

    public Text vectoryText;
    public Text loadingText;
    public Text messageBoxTip;//提示

    /// <summary>
    /// Assigned in Awake; if more than one GameMangerText exists, the last to wake wins.
    /// </summary>
    public static GameMangerText instance;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Language();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Public so it can run again after DF.language changes. DF.language 0 selects the chinese
    /// sprites, and any other value selects the english ones.
    /// </summary>
    public void Language()
    {
        messageBoxTip.text = TextDataManger.Instance.LocalLanguageDesc(881);
        loadingText.text = TextDataManger.Instance.LocalLanguageDesc(224);
        BY.text = TextDataManger.Instance.LocalLanguageDesc(641);
        结算PanelAgainBtnText.text = TextDataManger.Instance.LocalLanguageDesc(724);
        结算PanelNextBtnText.text = TextDataManger.Instance.LocalLanguageDesc(725);
        adsX2BtnText.text = TextDataManger.Instance.LocalLanguageDesc(723);
        vectoryText.text = TextDataManger.Instance.LocalLanguageDesc(772);
        if (DF.language == 0)
        {
            结算PanelTitle.sprite = chinese结算Title;
            // SetNativeSize follows each sprite swap so the Image matches the new sprite's pixel
            // size.
            结算PanelTitle.SetNativeSize();

            胜利结算PanelTitle.sprite = chinese胜利Title;
            胜利结算PanelTitle.SetNativeSize();

        }
        else
        {
            结算PanelTitle.sprite = english结算Title;
            结算PanelTitle.SetNativeSize();

            胜利结算PanelTitle.sprite = english胜利Title;
            胜利结算PanelTitle.SetNativeSize();
        }

    }
}
