/*
 * Controls the activity window. A static Instance lets row components reach it. Start clears the
 * sign-in red dot, starts its data requests and builds one product row per product. The page field
 * selects which of five content nodes is shown: UpdateActivityInfo switches visibility and
 * refreshes that page's rows, while UpdateInfoData refreshes the current page's rows without
 * touching visibility. Pages 1, 2 and 4 are filled by child index, so each list must already hold
 * at least as many children as its data has entries.
 */
using System;
using System.Collections.Generic;
using ChatApp.Shared;
using UnityEngine;
using UnityEngine.UI;
using MagicOnion;

public class ActivityPanel : MonoBehaviour
{
    public Transform tipNode;
	public Transform contentNode;
	public Text dateRange;
	public Button gotoGetDiamond;
    public Button quiteBtn;
    public Text titleTip;
    public Text tipText;
    public Text timeText;
	//temp
	public GameObject tip;
	public GameObject actInfo_ad;
	public GameObject actInfo_iteam;
	public GameObject actInfo_time;
    public GameObject actInfo_np;
    public GameObject actInfo_lb;

    public Transform skillsACNode;
    public Transform npDataACNode;
    public Transform npTimeACNode;
    public Transform onlineACNode;
    public Transform giftACNode;

    public Transform skillsACSP;
    public Transform npDataACSP;
    public Transform npTimeACSP;
    public Transform onlineACSP;
    public Transform giftACSP;

    public Text 技能书仓库TipText;
    public Text 新人嘉年华TipText;
    public Text 萌新大放送TipText;
    public Text 在线奖励TipText;

    public int page;
    public int typeNum;  
    public int index;
    public int 累计时间 = 900;
    public List<int> 每个广告的状态 = new List<int>();
    public static ActivityPanel Instance;
    public Image titleText;
    public Sprite chineseActivity;
    public Sprite englishActivity;
    public GameObject skillBookDepositoryBtn;
    public Toggle cuteNewToggle;
    void Awake()
    {
        // Set in Awake so it is in place before this object's own Start runs; each new panel
        // overwrites it.
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // The sign-in entry is removed from the left panel's red-dot set; if that leaves the set
        // empty, RedPotManger.activityBtnNum is incremented once per Start.
        if(ScrUILeftPanle.Instance.ActivityRedPotType.Contains(ActivityRedPot.SignDays))
        {
            ScrUILeftPanle.Instance.ActivityRedPotType.Remove(ActivityRedPot.SignDays);
        }
        if(ScrUILeftPanle.Instance.ActivityRedPotType.Count==0)
        {
            RedPotManger.activityBtnNum++;
        }
        GameManager.Instance.AdsStart();
        gotoGetDiamond.onClick.AddListener(() => {
            UIManager.Instance.OpenUICloseOthers(EnumUIType.ShopPanel);
        });

        quiteBtn.onClick.AddListener(() => {
            UIManager.Instance.CloseUIAll();
        });

        // Turns on the first tab's toggle so the panel opens with it selected, matching page 1 set
        // below.
        tipNode.GetChild(0).GetComponent<Toggle>().isOn = true;
        // None of these three calls is awaited here; GetProductList is async void, so Start
        // carries on and the product rows appear once its response arrives.
        GameManager.Instance.SendGetDayStageGift();
        GameManager.Instance.GetHasBuyACItemList();
        GetProductList();
        page = 1;
        skillBookDepositoryBtn.gameObject.SetActive(true);
        skillsACNode.gameObject.SetActive(true);
        titleTip.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(462);
        tipText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(463);
        timeText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(464);
        技能书仓库TipText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(478);
        新人嘉年华TipText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(479);
        萌新大放送TipText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(480);
        在线奖励TipText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(481);
        // Language 0 picks the chineseActivity sprite and any other value the englishActivity one;
        // SetNativeSize then resizes the image to that sprite.
        if (DF.language == 0)
        {
            titleText.sprite = chineseActivity;
        }
        else
        {
            titleText.sprite = englishActivity;
        }
        titleText.SetNativeSize();
    }

    /// <summary>
    /// Stores the fetched array in DF.productList and adds one row per product under npTimeACSP; a
    /// null response leaves DF.productList and the rows untouched.
    /// </summary>
    async void GetProductList()
    {
        var response = await NetManager.Instance.GameService.ProductList();   
        if(response!=null)
        {
            DF.productList = response;
            foreach (var product in DF.productList)
            {
                // Created at the list's position, then parented and rescaled to one so the row
                // keeps its own size under the parent.
                GameObject productRow = Instantiate(actInfo_iteam, npTimeACSP.transform.position, Quaternion.identity);
                productRow.transform.SetParent(npTimeACSP);
                productRow.transform.localScale = Vector3.one;
                productRow.GetComponent<ActivityIteam>().UpdateActivityInfo(product);
                // All product toggles share npTimeACSP's ToggleGroup, so selecting one row
                // switches the previous one off.
                productRow.GetComponent<ActivityIteam>().Select.group = npTimeACSP.GetComponent<ToggleGroup>();
            }

        }
    }

    public void IntActivityPanel()
    {
        GameManager.Instance.CloseWaitingPanel();
        UpdateActivityInfo();
    }
    
    public void UpdateActivityInfo()
    {
        GameManager.Instance.CloseWaitingPanel();
        // Each case turns on exactly one of the five content nodes and hides the others; pages
        // outside 1 to 5 change nothing.
        switch (page)
        {
            case 1:
                skillsACNode.gameObject.SetActive(true);
                npDataACNode.gameObject.SetActive(false);
                npTimeACNode.gameObject.SetActive(false);
                onlineACNode.gameObject.SetActive(false);
                giftACNode.gameObject.SetActive(false);
                // Sign rows pair DF.SignContents[i] with DF.SignDays[i], so SignDays needs at
                // least as many entries as SignContents.
                for (int i = 0; i < DF.SignContents.Count; i++)
                {
                    skillsACSP.GetChild(i).GetComponent<activityADInfo>().UpdateActivityInfo(DF.SignContents[i], DF.SignDays[i]);
                }
                break;
            case 2:
                skillsACNode.gameObject.SetActive(false);
                npDataACNode.gameObject.SetActive(false);
                npTimeACNode.gameObject.SetActive(true);
                onlineACNode.gameObject.SetActive(false);
                giftACNode.gameObject.SetActive(false);
                if(DF.productList.Length<=0)
                {
                    break;
                }
                for (int i = 0; i < DF.productList.Length; i++)
                {
                    // Relies on GetProductList having created one child per product in the same
                    // order.
                    npTimeACSP.GetChild(i).GetComponent<ActivityIteam>().UpdateActivityInfo(DF.productList[i]);
                }
                break;
            case 3:
                skillsACNode.gameObject.SetActive(false);
                npDataACNode.gameObject.SetActive(false);
                npTimeACNode.gameObject.SetActive(false);
                onlineACNode.gameObject.SetActive(true);
                giftACNode.gameObject.SetActive(false);
                // Each call creates a fresh row per entry under onlineACSP.
                foreach (var onlineTime in DF.actOnlineTimeList)
                {
                    GameObject onlineTimeRow = Instantiate(actInfo_time, onlineACSP.transform.position, Quaternion.identity);
                    onlineTimeRow.transform.SetParent(onlineACSP);
                    onlineTimeRow.transform.localScale = Vector3.one;
                    onlineTimeRow.GetComponent<ActivityOnlineTimeInfo>().UpdateActivityInfo(onlineTime);
                }
                break;
            case 4:
                skillsACNode.gameObject.SetActive(false);
                npDataACNode.gameObject.SetActive(true);
                npTimeACNode.gameObject.SetActive(false);
                onlineACNode.gameObject.SetActive(false);
                giftACNode.gameObject.SetActive(false);
                for (int i = 0; i < DF.NewPlayerGift.Count; i++)
                {
                    // The second argument is the 1-based position, which activityNPInfo uses as
                    // its day.
                    npDataACSP.GetChild(i).GetComponent<activityNPInfo>().UpdateNPInfo(DF.NewPlayerGift[i],i+1);
                }
                break;
            case 5:
                skillsACNode.gameObject.SetActive(false);
                npDataACNode.gameObject.SetActive(false);
                npTimeACNode.gameObject.SetActive(false);
                onlineACNode.gameObject.SetActive(false);
                // Page 5 only shows the gift node; no rows are refreshed here or in
                // UpdateInfoData.
                giftACNode.gameObject.SetActive(true);
                break;
            default:
                break;
        }   
    }

    /// <summary>
    /// Refreshes the rows of the current page after data changes, without switching nodes; page 1
    /// also resets its three tip texts, and page 5 has no case.
    /// </summary>
    public void UpdateInfoData()
    {
        switch (page)
        {
            case 1:
                for (int i = 0; i < DF.SignContents.Count; i++)
                {
                    skillsACSP.GetChild(i).GetComponent<activityADInfo>().UpdateActivityInfo(DF.SignContents[i], DF.SignDays[i]);
                }
                titleTip.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(462);
                tipText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(463);
                timeText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(464);
                break;
            case 2:
                for (int i = 0; i < DF.productList.Length; i++)
                {
                    npTimeACSP.GetChild(i).GetComponent<ActivityIteam>().UpdateActivityInfo(DF.productList[i]);
                }
                break;
            case 3:
                for (int i = 0; i < DF.actOnlineTimeList.Count; i++)
                {
                    // Unlike UpdateActivityInfo, this reuses the existing online-time rows by
                    // index instead of creating new ones, so those rows must already exist.
                    onlineACSP.GetChild(i).GetComponent<ActivityOnlineTimeInfo>().UpdateActivityInfo(DF.actOnlineTimeList[i]);
                }
                break;
            case 4:
                for (int i = 0; i < DF.NewPlayerGift.Count; i++)
                {
                    npDataACSP.GetChild(i).GetComponent<activityNPInfo>().UpdateNPInfo(DF.NewPlayerGift[i], i + 1);
                }
                break;
            default:
                break;
        }
    }

}
