/*
 * Drives a tabbed shop panel. Start localizes its labels and wires five tab toggles; their
 * listeners recolor the labels and call CheckPanel, which shows one content panel per selected
 * tab. It also wires link and ad toggles that each rewrite the shared linkTitle, linkInfo,
 * linkInfoETC and linkBtn. The isADSType flag set by those toggles decides what the throttled
 * Update does with linkBtn: ad mode hands it to CheckJQBPanelBtn and InitAd, and other modes force
 * it full and clickable. VIP pages are browsed by an offset pageNum from DF.VipLv into DF.vipInfo,
 * which CheckVipLv resets and which the enabled state from CheckVIPPanelPageBtn bounds.
 */
using System;
using System.Collections.Generic;
using ChatApp.Shared;
using UnityEngine;
using UnityEngine.UI;

public class NewShopPanel : MonoBehaviour
{
    public Button quiteBtn;

    public Toggle linkTgl;
    public Image linkTgl_rp;
    public Toggle payTgl;
    public Toggle changeTgl;
    public Image changeTgl_rp;
    public int changeTgl_TgNum;
    public Toggle giftTgl;
    public Image giftTgl_rp;
    /// <summary>
    /// Counts gift-tab selections starting from the 1 set in Start; each selection adds one, so
    /// CheckRedPot can show the gift red dot only before the gift tab has first been selected.
    /// </summary>
    public int giftTgl_TgNum;

    public Toggle vipTgl;

    public Text linkText;
    public Text payText;
    public Text changeText;
    public Text giftText;
    public Text vipText;

    public Transform payPanel;
    public Transform changePanel;
    public Transform giftPanel;
    public Transform vipPanel;

    public Toggle BXQT;
    public Toggle WDTF;
    public Toggle HSZ;
    public Toggle ADSCM;
    public Toggle ADSYQ;
    public Toggle ADSJQ;
    public Toggle DHXJ;
    public Toggle XMD;
    public Toggle ZHCQ;
    public Text linkTitle;
    public Text linkInfo;
    public Text linkInfoETC;
    public Image linkBtnIMG;
    public Button linkBtn;
    public Text linBtnText;

    public GameObject dayGift, layerGift, holidayGift, suijiGift, lockGift;
    public Transform giftNode;

    public Text DHQNumText, MoshiNumText;



    /// <summary>
    /// True while ADSCM or ADSYQ fills the link page; Update reads it on every tick to choose
    /// between ad-driven button state and a plain full, clickable button.
    /// </summary>
    private bool isADSType = false;

    public Button xqBtn;

    public Text LvNumText;
    public Text originalLvText;
    public Text nextLvText;
    public Image lvNumFillAmount;
    public Text numRate;
    public Transform node;
    public GameObject infoObj;
    public Button nextVIP;
    public Button backVIP;
    /// <summary>
    /// Offset of the shown VIP page from DF.VipLv; the entry drawn is DF.vipInfo[DF.VipLv +
    /// pageNum], so 0 is the player's own level and negative values are lower levels.
    /// </summary>
    int pageNum;

    public Text CurLv;

    public Image shopTitle;
    public Sprite chineseShop;
    public Sprite englishShop;

    /// <summary>
    /// Set in Awake so other code can reach the live panel; whichever instance wakes last is the
    /// one stored.
    /// </summary>
    public static NewShopPanel Instance;

    /// <summary>
    /// Earliest Environment.TickCount at which Update does its work again; starting at the
    /// construction time lets the first tick run once the counter has moved past it.
    /// </summary>
    private int nextSendTickCount = Environment.TickCount;
    public GameObject 积分部;
    public GameObject 充值部;
    public GameObject VIP部;
    public Transform linkPanel;
    public GameObject 碧血情天;
    public GameObject 我的塔防;
    public GameObject 红手指;
    public GameObject 大话西游;
    public GameObject 仙魔道;
    public GameObject 渣辉传奇;


    void Handle()
    {
        // Called last in Start so it overrides the tab setup: the VIP section is shown, and the
        // pay section and its tab toggle are hidden.
        VIP部.SetActive(true);
        充值部.SetActive(false);
        payTgl.gameObject.SetActive(false);
    }
    void Awake()
    {
        Instance = this;
    }


    public Text commonADSText;
    public Text luckyADSText;
    public Text sexADSText;

    public Text bxqtADSText;
    public Text wdtfADSText;
    public Text hszADSText;
    public Text dhxjADSText;
    public Text xmdADSText;
    public Text zhcqADSText;

    void Start()
    {
        // Each label is looked up by id in the localized text table once, at Start, so the labels
        // show the language active when the panel first starts.
        commonADSText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(596);
        luckyADSText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(597);
        sexADSText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(598);

        bxqtADSText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(599);
        wdtfADSText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(894);
        hszADSText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(601);
        dhxjADSText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(600);
        xmdADSText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(603);
        zhcqADSText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(604);

        // Opening the shop clears the ad red-dot reason; if no reason is left, shopBtnNum is
        // increased, the same step that several tab and ad listeners below repeat.
        if (ScrUILeftPanle.Instance.shopRedPotType.Contains(ShopRedPot.ads))
            ScrUILeftPanle.Instance.shopRedPotType.Remove(ShopRedPot.ads);
        if (ScrUILeftPanle.Instance.shopRedPotType.Count == 0)
            RedPotManger.shopBtnNum += 1;
    CurLv.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(595);
        // Language 0 selects the Chinese title sprite; every other value uses the English one.
        if (DF.language == 0)
            shopTitle.sprite = chineseShop;
        else shopTitle.sprite = englishShop;
        // A rewarded ad is requested up front, and AdsStart fills the ad line text before any ad
        // toggle is selected.
        AdsManager.Instance.LoadRewardAd();
        AdsStart();
        quiteBtn.onClick.AddListener(() =>
        {
            // Closing only deactivates the panel, so Start and its listener wiring do not run
            // again when it is reopened; Update stops while the panel is inactive.
            this.transform.gameObject.SetActive(false);
        });
        if (ScrUILeftPanle.Instance.shopRedPotType.Contains(ShopRedPot.ads))
            ScrUILeftPanle.Instance.shopRedPotType.Remove(ShopRedPot.ads);
        #region 第一页链接部分
        linkText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(584);
        // Every tab listener follows one pattern: on selection its label turns white and
        // CheckPanel shows its panel, and on deselection the label turns yellow.
        linkTgl.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                linkText.color = Color.white;
                CheckPanel(ShopType.积分部);
                if(ScrUILeftPanle.Instance.shopRedPotType.Count == 0)
                    RedPotManger.shopBtnNum += 1;
            }
            else
            {
                linkText.color = Color.yellow;
            }
        });
        #endregion 第一页链接部分
        #region 第二页充值部分
        payText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(856);
        payTgl.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                payText.color = Color.white;
                CheckPanel(ShopType.充值部);
            }
            else
            {
                payText.color = Color.yellow;
            }
        });

        #endregion 第二页充值部分
        #region 第三页兑换部分
        changeText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(585);
        changeTgl.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                if(ScrUILeftPanle.Instance.shopRedPotType.Count == 0)
                    RedPotManger.shopBtnNum += 1;
                changeText.color = Color.white;
                CheckPanel(ShopType.兑换部);
            }
            else
            {
                changeText.color = Color.yellow;
            }
        });
        #endregion  第三页兑换部分
        #region 第四页礼包部分
        giftTgl_TgNum = 1;
        giftText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(586);
        // Selecting the gift tab clears every red-dot reason, not just the gift one, when a gift
        // reason is present. It then asks GameManager for gifts; DF.ACGifts is swapped for a fresh
        // list only when it is already empty.
        giftTgl.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                giftTgl_TgNum += 1;
                if (ScrUILeftPanle.Instance.shopRedPotType.Contains(ShopRedPot.gift))
                {
                    ScrUILeftPanle.Instance.shopRedPotType.Clear();
                    giftTgl_rp.gameObject.SetActive(false);
                }
                if (ScrUILeftPanle.Instance.shopRedPotType.Count == 0)
                    RedPotManger.shopBtnNum += 1;
                giftText.color = Color.white;
                CheckPanel(ShopType.礼包部);
                if (DF.ACGifts.Count == 0)
                {
                    DF.ACGifts = new List<BundleResponse>();
                }
                GameManager.Instance.GetNetGifts();
            }
            else
            {
                giftText.color = Color.yellow;
            }
        });

        #endregion 第四页礼包部分

        #region 第五页VIP部分
        vipText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(587);
        // Opening the VIP tab recomputes the level, so the pages always start at the player's
        // current level.
        vipTgl.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                vipText.color = Color.white;
                CheckPanel(ShopType.Vip部);
                CheckVipLv();
            }
            else
            {
                vipText.color = Color.yellow;
            }
        });
        #endregion 第五页VIP部分
        // Each link toggle fills the shared link page. RemoveAllListeners before AddListener keeps
        // linkBtn at one click handler; without it, every switch would stack another handler and
        // one click would open every page chosen so far.
        BXQT.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                isADSType = false;
                linkTitle.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(256);
                linkInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(257);
                linkBtn.onClick.RemoveAllListeners();
                linkBtn.onClick.AddListener(() =>
                {
                    Application.OpenURL("http://partner-one.example/download/index.html");
                });
                linBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(258);
                linkInfoETC.gameObject.SetActive(false);
            }
        });
        WDTF.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                isADSType = false;
                linkTitle.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(894);
                linkInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(895);
                linkBtn.onClick.RemoveAllListeners();
                linkBtn.onClick.AddListener(() =>
                {
                    Application.OpenURL("https://store.steampowered.com/app/989460/_Massacre__Tower/");
                });
                linBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(896);
                linkInfoETC.gameObject.SetActive(false);
            }
        });
        HSZ.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                isADSType = false;
                linkTitle.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(261);
                linkInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(262);
                linkBtn.onClick.RemoveAllListeners();
                linkBtn.onClick.AddListener(() =>
                {
                    Application.OpenURL("https://partner-two.example/app/client-release.apk");
                });
                linBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(258);
                linkInfoETC.gameObject.SetActive(false);
            }
        });
        DHXJ.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                isADSType = false;
                linkTitle.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(259);
                linkInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(264);
                linkBtn.onClick.RemoveAllListeners();
                linkBtn.onClick.AddListener(() =>
                {
                    Application.OpenURL("https://www.taptap.com/app/67361");
                });
                linBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(258);
                linkInfoETC.gameObject.SetActive(false);
            }

        });

        XMD.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                isADSType = false;
                linkTitle.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(265);
                linkInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(266);
                linkBtn.onClick.RemoveAllListeners();
                linkBtn.onClick.AddListener(() =>
                {
                    Application.OpenURL("https://partner-three.example/download/1719");
                });
                linBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(258);
                linkInfoETC.gameObject.SetActive(false);
            }

        });
        ZHCQ.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                isADSType = false;
                linkTitle.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(267);
                linkInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(270);
                linkBtn.onClick.RemoveAllListeners();
                linkBtn.onClick.AddListener(() =>
                {
                    Application.OpenURL("https://partner-three.example/download/1719");
                });
                linBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(258);
                linkInfoETC.gameObject.SetActive(false);
            }

        });

        #region 广告部分
        // Ad toggles store an ad kind in DF.AdsType just before ShowRewardAd, so DF.AdsType holds
        // the kind of the ad last requested: 1 here, 2 for ADSYQ, 0 for ADSJQ. ADSCM increases
        // shopBtnNum on click, while the other two do it on selection.
        ADSCM.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                isADSType = true;
                linkTitle.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(271);
                linkInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(272);
                linkBtn.onClick.RemoveAllListeners();
                linkBtn.onClick.AddListener(() =>
                {
                    if (ScrUILeftPanle.Instance.shopRedPotType.Count == 0)
                        RedPotManger.shopBtnNum += 1;
                    DF.AdsType = 1;
                    AdsManager.Instance.ShowRewardAd();
                });
                linBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(276);
                linkInfoETC.gameObject.SetActive(true);

            }

        });
        // ADSYQ sets linkInfoETC to the remaining count at once, but because isADSType is now
        // true, InitAd rewrites that text on the next Update tick.
        ADSYQ.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                if (ScrUILeftPanle.Instance.shopRedPotType.Count == 0)
                    RedPotManger.shopBtnNum += 1;
                isADSType = true;

                linkTitle.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(274);
                linkInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(814);
                linkBtn.onClick.RemoveAllListeners();
                linkBtn.onClick.AddListener(() =>
                {
                    DF.AdsType = 2;
                    AdsManager.Instance.ShowRewardAd();
                });

                linBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(276);
                linkInfoETC.gameObject.SetActive(true);
                linkInfoETC.text = " X " + DF.adsNum;


            }
        });
        // ADSJQ leaves isADSType false, so Update keeps this button clickable and full whatever
        // DF.adsNum is; linkInfoETC is hidden even though its text is still set.
        ADSJQ.onValueChanged.AddListener((bool value) =>
        {
            if (value)
            {
                if (ScrUILeftPanle.Instance.shopRedPotType.Count == 0)
                    RedPotManger.shopBtnNum += 1;
                isADSType = false;
                linkTitle.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(275);
                linkInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(776);
                linkBtn.onClick.RemoveAllListeners();
                linkBtn.onClick.AddListener(() =>
                {
                    DF.AdsType = 0;
                    AdsManager.Instance.ShowRewardAd();
                });

                linBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(276);
                linkInfoETC.gameObject.SetActive(false);
                linkInfoETC.text = " X " + DF.adsNum;
            }
        });
        #endregion 结束 广告部分


        // Fills the WDTF page directly before setting WDTF.isOn. A Toggle raises onValueChanged
        // only when its value changes, so if WDTF was already on, its listener would not run and
        // the page would keep its scene text.
        linkBtn.onClick.RemoveAllListeners();
        isADSType = false;
        linkTitle.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(894);
        linkInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(895);
        linkBtn.onClick.RemoveAllListeners();
        linkBtn.onClick.AddListener(() =>
        {
            Application.OpenURL("https://store.steampowered.com/app/989460/_Massacre__Tower/");
        });
        linBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(896);
        linkInfoETC.gameObject.SetActive(false);
        WDTF.isOn = true;
        #region 兑换部分
        xqBtn.onClick.AddListener(() =>
        {
            GameManager.Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(269), 50, 1.0f, "普通弹窗", null);
        });
        // Both counters are filled once here from DF; nothing else in this class calls these two
        // methods.
        UpdateMoshiNumText();
        UpdateDHQNum();

        #endregion

        #region VIP部分
        pageNum = 0;//确定上下页面

        // Next and back move the offset by one and redraw that entry. They depend on
        // CheckVIPPanelPageBtn disabling next on the last page and back on the first to keep
        // DF.VipLv + pageNum inside DF.vipInfo.
        nextVIP.onClick.AddListener(() =>
        {
            pageNum++;
            UpdatePanelInfo(DF.vipInfo[DF.VipLv + pageNum]);
            CheckVIPPanelPageBtn(DF.vipInfo[DF.VipLv + pageNum]);
        });

        backVIP.onClick.AddListener(() =>
        {
            pageNum--;
            UpdatePanelInfo(DF.vipInfo[DF.VipLv + pageNum]);
            CheckVIPPanelPageBtn(DF.vipInfo[DF.VipLv + pageNum]);
        });
        #endregion VIP
        Handle();
    }

    void CheckPanel(ShopType type)
    {
        // Each panel is switched by its own comparison, so one of the five is active for each of
        // these ShopType values, and none for any other value.
        linkPanel.gameObject.SetActive(type == ShopType.积分部);
        payPanel.gameObject.SetActive(type == ShopType.充值部);
        changePanel.gameObject.SetActive(type == ShopType.兑换部);
        giftPanel.gameObject.SetActive(type == ShopType.礼包部);
        vipPanel.gameObject.SetActive(type == ShopType.Vip部);
    }
    /// <summary>
    /// The gift red dot is turned on only when a reason is pending, shopBtnNum is exactly 1, a gift
    /// reason is in the list and the gift tab has never been selected; in every other case its
    /// state is left unchanged.
    /// </summary>
    void CheckRedPot()
    {
        if (ScrUILeftPanle.Instance.shopRedPotType.Count > 0)
        {
            if (RedPotManger.shopBtnNum == 1)
            {

                foreach (var redPot in ScrUILeftPanle.Instance.shopRedPotType)
                {
                    if (redPot == ShopRedPot.gift && giftTgl_TgNum == 1)
                    {
                        giftTgl_rp.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
    void TodoTimer()
    {
        // Fires AdsStart at the top of each even hour (even hour, minute 0, second 0). Update runs
        // this about every 200 ms, so it can fire several times within that one second, for
        // example at 14:00:00.1 and again at 14:00:00.3.
        if (System.DateTime.Now.Hour % 2 == 0)
            if (System.DateTime.Now.Second == 0)
                if (System.DateTime.Now.Minute == 0)
                {
                    AdsStart();
                }
    }
    void AdsStart()
    {
        // Refreshes the ad state through GameManager, then redraws the ad line from DF.adsNum.
        GameManager.Instance.AdsStart();
        InitAd();
    }
    /// <summary>
    /// With ads left it shows the count. With none it shows one localized message from hour 20 on,
    /// another before hour 6, and a countdown from hour 6 to hour 19, so UpdateTimeText only ever
    /// runs at hours 6 to 19.
    /// </summary>
    public void InitAd()
    {
        totalHour = System.DateTime.Now.Hour;
        if (DF.adsNum > 0)
        {
            UpdateLeftADSNum();
            return;
        }
        if (totalHour >= 20 && DF.adsNum <= 0)
        {
            linkInfoETC.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(817);
            return;
        }
        else if (totalHour < 6 && DF.adsNum <= 0)
        {
            linkInfoETC.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(818);
            return;
        }
        else if (DF.adsNum <= 0)
        {
            UpdateTimeText();
            return;
        }

    }

    public void UpdateMoshiNumText()
    {
        MoshiNumText.text = ZendaNix.Utils.将数字转化kmb进(DF.playerData.Diamond);
    }
    /// <summary>
    /// Same text as UpdateADSNum apart from the spacing after X.
    /// </summary>
    public void UpdateLeftADSNum()
    {
        linkInfoETC.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(819) + " X" + DF.adsNum;
    }
    /// <summary>
    /// Counts down to the next even hour: an odd hour h targets h + 1 (h % 2 is 1), and an even
    /// hour targets h + 2. At 13:20:15 the target is 14:00 and the text reads 0:39:45; at 14:20:15
    /// the target is 16:00 and it reads 1:39:45. Parts are not zero-padded, so 13:50:55 gives
    /// 0:9:5. Hours 22 and 23 would give a target hour of 24, which the DateTime constructor
    /// rejects; InitAd calls this only between hours 6 and 19.
    /// </summary>
    void UpdateTimeText()
    {
        TimeSpan timespan;
        if (System.DateTime.Now.Hour % 2 == 1)
            totalHour = System.DateTime.Now.Hour + System.DateTime.Now.Hour % 2;
        else totalHour = System.DateTime.Now.Hour + 2;

        // Now minus a later time is negative, so each part is made positive with Mathf.Abs before
        // it is formatted.
        timespan = System.DateTime.Now.Subtract(new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, totalHour, 00, 00));
        linkInfoETC.text = string.Format("{0}:{1}:{2}", Mathf.Abs(timespan.Hours), Mathf.Abs(timespan.Minutes), Mathf.Abs(timespan.Seconds));
    }
    public void UpdateADSNum()
    {
        linkInfoETC.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(819) + " X " + DF.adsNum;
    }
    public void UpdateDHQNum()
    {
        DHQNumText.text = ZendaNix.Utils.将数字转化kmb进(DF.dhqNum);
    }

    /// <summary>
    /// Shared scratch value: InitAd stores the current hour in it, and UpdateTimeText overwrites it
    /// with the target hour.
    /// </summary>
    int totalHour = 0;
    /// <summary>
    /// Update does its work at most once per this many milliseconds, about five times a second.
    /// </summary>
    const int timeSpanMs = 200;

    // Update is called once per frame
    void Update()
    {
        if (Environment.TickCount <= nextSendTickCount)
        {
            return;
        }
        CheckRedPot();
        TodoTimer();//计划任务触发器
        // In ad mode the button's state and fill follow the cooldown and the ad count on every
        // tick; otherwise the button is reset, so a fill left over from an ad page does not carry
        // onto a link page.
        if (isADSType)
        {
            CheckJQBPanelBtn();
            InitAd();
        }
        else
        {
            linkBtn.image.fillAmount = 1.0f;
            linkBtn.interactable = true;
        }

        // The next run is scheduled from now rather than from the previous slot, so slow frames
        // push later runs back instead of causing catch-up runs.
        nextSendTickCount = Environment.TickCount + timeSpanMs;
    }


    public void UpdatGiftContent()//dayGift,layerGift,holidayGift,suijiGift,lockGift;
    {
        // Destroy is deferred to the end of the frame, so childCount and the indices stay stable
        // during this loop, and the old cards sit next to the new ones until then.
        for (int i = 0; i < giftNode.childCount; i++)
        {
            Destroy(giftNode.GetChild(i).gameObject);
        }
        for (int i = 0; i < DF.ACGifts.Count; i++)
        {
            // BundleType picks the prefab: 0 lockGift, 1 dayGift, 2 layerGift, 3 suijiGift; any
            // other value adds no card. Each card is parented to giftNode, filled by its
            // GiftSample from the bundle and reset to unit scale.
            switch (DF.ACGifts[i].BundleType)
            {
                case 0:
                    GameObject lockGiftObj = Instantiate(lockGift, giftNode);
                    lockGiftObj.transform.SetParent(giftNode);
                    lockGiftObj.transform.GetComponent<GiftSample>().UpdateDataInfo(DF.ACGifts[i]);
                    lockGiftObj.transform.localScale = new Vector3(1, 1, 1);
                    break;
                case 1:
                    GameObject dayGiftObj = Instantiate(dayGift, giftNode);
                    dayGiftObj.transform.SetParent(giftNode);
                    dayGiftObj.transform.GetComponent<GiftSample>().UpdateDataInfo(DF.ACGifts[i]);
                    dayGiftObj.transform.localScale = new Vector3(1, 1, 1);
                    break;
                case 2:
                    GameObject layerGiftObj = Instantiate(layerGift, giftNode);
                    layerGiftObj.transform.SetParent(giftNode);
                    layerGiftObj.transform.GetComponent<GiftSample>().UpdateDataInfo(DF.ACGifts[i]);
                    layerGiftObj.transform.localScale = new Vector3(1, 1, 1);
                    break;
                case 3:
                    GameObject suijiGiftObj = Instantiate(suijiGift, giftNode);
                    suijiGiftObj.transform.SetParent(giftNode);
                    suijiGiftObj.transform.GetComponent<GiftSample>().UpdateDataInfo(DF.ACGifts[i]);
                    suijiGiftObj.transform.localScale = new Vector3(1, 1, 1);
                    break;
            }

        }
    }
    public void CheckJQBPanelBtn()
    {
        // The button is clickable only in ad mode with ads left and the ADSBtnFA timer run out.
        // The fill tracks a 30-unit cooldown: 30 left gives 0, 15 left gives 0.5 and 0 left gives
        // 1, and Image clamps values outside 0 to 1.
        linkBtn.interactable = isADSType == true && DF.adsNum > 0 && TimerManager.Instance.GetTimerLeft("ADSBtnFA") <= 0;
        linkBtn.image.fillAmount = (30f - TimerManager.Instance.GetTimerLeft("ADSBtnFA")) / 30f;
    }
    #region VIP
    public void CheckVipLv()
    {
        // Takes the first entry whose range holds the player's amount, DHQCoast <= DF.DHQCoast <
        // NextCoast; with entries 0–100 and 100–300 and DF.DHQCoast at 250, the second one is
        // chosen. It sets DF.VipLv and DF.SignTimeScale, resets pageNum and draws that page; if no
        // entry matches, nothing changes.
        foreach (VipSample vipSample in DF.vipInfo)
        {
            if (vipSample.NextCoast > DF.DHQCoast && vipSample.DHQCoast <= DF.DHQCoast)//确定等级
            {
                DF.VipLv = vipSample.lv;
                DF.SignTimeScale = vipSample.timeScale;
                pageNum = 0;
                LvNumText.text = "VIP" + vipSample.lv.ToString();
                UpdatePanelInfo(vipSample);
                CheckVIPPanelPageBtn(vipSample);
                return;
            }
        }
    }
    public void CheckVIPPanelPageBtn(VipSample vipSample)
    {
        // Paging covers the player's level up to three levels above it. The first page is level 0,
        // or the entry three below DF.VipLv. The middle pages are strictly between DF.VipLv - 3 and
        // DF.VipLv + 3, as long as a next entry exists. The last page is DF.VipLv + 3 or level 17.
        if ((DF.VipLv >= vipSample.lv && vipSample.lv == 0) || DF.VipLv - 3 == vipSample.lv)//确定处于第一页
        {
            nextVIP.interactable = true;
            backVIP.interactable = false;
            return;
        }
        // With DF.VipLv at 5, level 2 passes the first-page test, levels 3 to 7 are middle pages
        // while DF.vipInfo has a later entry, and level 8 is the last page. If no test matches,
        // both buttons keep their previous state.
        if (DF.VipLv - 3 < vipSample.lv && DF.VipLv + 3 > vipSample.lv && DF.vipInfo.Length > vipSample.lv + 1)//确定处于中间页
        {
            nextVIP.interactable = true;
            backVIP.interactable = true;
            return;
        }
        if ((DF.VipLv < vipSample.lv && DF.VipLv + 3 == vipSample.lv) || vipSample.lv == 17)//确定处于最后一页
        {
            nextVIP.interactable = false;
            backVIP.interactable = true;
            return;
        }
    }
    public void UpdatePanelInfo(VipSample vipSample)//确定数据内容
    {
        originalLvText.text = "VIP" + vipSample.lv + " Details";
        nextLvText.text = "Next VIP" + (vipSample.lv + 1);
        // The progress bar is DF.DHQCoast divided by this entry's NextCoast, held between 0 and 1:
        // 150 of 300 fills half, 400 of 300 fills it fully, and zero or less fills nothing without
        // dividing.
        if (DF.DHQCoast <= 0)
        {
            lvNumFillAmount.fillAmount = 0;
        }
        else if (((float)DF.DHQCoast / (float)vipSample.NextCoast) > 1)
        {
            lvNumFillAmount.fillAmount = 1;
        }
        else
        {
            lvNumFillAmount.fillAmount = (float)DF.DHQCoast / (float)vipSample.NextCoast;
        }
        numRate.text = DF.DHQCoast.ToString() + '/' + vipSample.NextCoast.ToString();
        // Old rows are destroyed (removed at frame end) and one row is built per vipInfo entry, so
        // paging replaces the list instead of adding to it.
        for (int i = 0; i < node.childCount; i++)
        {
            Destroy(node.GetChild(i).gameObject);
        }
        for (int i = 0; i < vipSample.vipInfo.Count; i++)
        {
            GameObject infoObjs = Instantiate(infoObj, node);
            infoObjs.transform.SetParent(node);
            infoObjs.transform.localScale = new Vector3(1, 1, 1);
            infoObjs.transform.GetComponent<VipSampleInfo>().UpdateInfo(vipSample.vipInfo[i]);
        }
    }
    #endregion VIP

}
