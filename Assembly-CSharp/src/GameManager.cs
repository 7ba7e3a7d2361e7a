/*
 * A persistent singleton MonoBehaviour that ties together popups, toasts, scene changes and server
 * requests for the player's items and progress. Awake publishes Instance and keeps the object
 * across scene loads, and Start wires the fixed button listeners and a five-second heartbeat. Most
 * async methods await one NetManager GameService call, write the reply into the static DF state
 * (playerData, bpItemDataDic, counters) and then refresh whichever panels exist. Scene changes go
 * through LoadScene: the cloud curtain closes, an async load starts with activation held back, and
 * Update activates the scene and runs the stored callback. OpenMessageBox reuses one notice board
 * and rebinds its button listeners for each popup type string.
 */
using MagicOnion;
using System;
using System.Collections;
using System.Collections.Generic;
using AnyThinkAds.Api;
using ATM;
using ChatApp.Shared;
using ZendaNix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Other scripts reach this component through the static Instance. The lambdas inside it also go
/// through Instance, so they act on whichever object last ran Awake.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. A second GameManager would overwrite it, and nothing here destroys the
    /// earlier copy.
    /// </summary>
    public static GameManager Instance;

    /// <summary>
    /// The root of the shared popup. Both OpenMessageBox overloads show it, and almost every button
    /// handler hides it again before acting.
    /// </summary>
    public Transform noticeboard; //公告栏
    /// <summary>
    /// Only one of the two text objects is active at a time. The full OpenMessageBox overload picks
    /// this one for messages over 90 characters and noticeboardText_big for the rest.
    /// </summary>
    public GameObject noticeboardText_smo; //公告栏_提示文本
    public GameObject noticeboardText_big; //公告栏_提示文本大
    public Button closeBtn; //关闭按钮
    /// <summary>
    /// OpenMessageBox clears and rebinds the listeners of the popup buttons on every call, so a
    /// listener never carries over from one popup to the next.
    /// </summary>
    public Button oKBtn; //确定按钮
    public Button noBtn; //否定按钮

    /// <summary>
    /// ShowHUD clones the hud prefab under hudNode for each toast, and CloseHUDPanel hides the node
    /// once it has no children left.
    /// </summary>
    public Transform hudNode;
    public GameObject hud;

    //胜利界面
    public GameObject victoryPanel;
    /// <summary>
    /// Start looks up the child named "button" under victoryPanel by name. Renaming that child in
    /// the scene breaks the victory flow.
    /// </summary>
    public Text victoryText;

    // 断网连接
    public Transform netTip;  // 断网连接
    public Text textTip;  // 网络提示的文字
    /// <summary>
    /// Set to true before every scene load and by 白云闭幕式. 删除白云预制件 clears it only when a
    /// GameController exists. BackStartPanel refuses to start a load while it is true.
    /// </summary>
    public bool 加载场景中阀;

    //物品获取面板
    public Text coinsNum; // 金币数量
    public Text diamondsNum; // 钻石数量
    /// <summary>
    /// AwardIteam destroys every child here before it instantiates the new reward cards, so cards
    /// from an earlier reward never stay on screen.
    /// </summary>
    public Transform showViewPoint; //物品挂载点
    public GameObject skillBook; // 技能书模板
    public Transform awardIteampanel; // 奖励面板
    public Button okBtn_awardIteampanel; //ok按钮
    /// <summary>
    /// The dictionary overload of AwardIteam rebinds its listener. 白云开幕式 makes it interactable
    /// again after the listener disables it while an ad plays.
    /// </summary>
    public Button adsX2Btn; //看广告双倍

    /// <summary>
    /// Shown by ShowWaitingPanel. GetXHQGift closes it when the green-circle result arrives.
    /// </summary>
    public Transform waitingPanel; //等待显示面板

    public Text openmessageTip; //开启的tip
    public Text loadingText; // 场景加载显示的文本

    public Image vectoryImage;

    //新结算界面
    public Transform 结算界面;
    public GameObject 黑屏文字Obj;
    public Animator 黑屏文字Ant;
    public Text 黑屏Text;
    public Button 黑屏文字Btn;
    /// <summary>
    /// Set by a click on 黑屏文字Btn and polled by Open黑屏TextCC, which ends its wait early and then
    /// resets the flag to false.
    /// </summary>
    public bool 黑屏文字点击Btn后的状态阀;
    public Button 结算界面_retryBtn;
    public Button 结算界面_nextBtn;
    public Text 结算界面_内容;

    public Transform BY_Animation;

    /// <summary>
    /// Start gives this button a listener that sends 全服广播公告Text to all other clients through
    /// NetManager.
    /// </summary>
    public Button 全服广播公告Btn;
    public Text 全服广播公告Text;
    private int 随机广播Id;
    /// <summary>
    /// Raised by one on each broadcast click before sending, so the first message carries 1, the
    /// second 2, and so on. Nothing in this class resets it.
    /// </summary>
    private int 广播累计次数;

    /// <summary>
    /// Holds the payload of a "禁言面板" popup until its OK button calls CloseForbiddenChatPanel, which
    /// passes it to ForbiddenChat.
    /// </summary>
    private string _username;

    /// <summary>
    /// 切换 异步操作
    /// </summary>
    private AsyncOperation asyn;
    /// <summary>
    /// Stored by LoadScene and invoked once by Update when the pending load finishes. A newer
    /// LoadScene call replaces it before the old one has run.
    /// </summary>
    private LoadSceneEvent OnLoadScene;

    private int barProgress; //加载进度条
    /// <summary>
    /// Update treats the end of this animator's current layer-0 clip as the signal that the screen
    /// is covered and the scene may activate.
    /// </summary>
    public Animator whiteCloudsAnimator; //顶层的白云动画

    //广告打开
    private long tempGetCoin;
    private long tempGetDimond;
    /// <summary>
    /// Set by ShowVictory and read by the victory button. If coin, diamond and items are all empty,
    /// the button goes straight back to the main scene instead of showing the award panel.
    /// </summary>
    private Dictionary<int, int> tempItemsDic;

    /// <summary>
    /// The "交易行" popup allows one SendTrade while this is true and then clears it. Update sets it
    /// back to true whenever the "trade" time key reports a value above zero, and then deletes that
    /// key.
    /// </summary>
    private bool TradeToggle = true;

    public GameObject originalPanel;
    /// <summary>
    /// A fresh GUID for each run, created in Awake. OnLeChenLogin sends it with the login-register
    /// request.
    /// </summary>
    public string ContextId = string.Empty;
    public string CurrentPlatform = string.Empty;

    /// <summary>
    /// 一 同步本地数据表
    /// </summary>
    private void Awake()
    {
        // Instance is published first and the object survives scene loads, so the same manager
        // serves every scene LoadScene switches to.
        Instance = this;
        DontDestroyOnLoad(this);
        // The text tables load here, before Start calls LocalLanguageDesc for the first time.
        Singleton<TextDataManger>.Instance.InitData();
        ContextId = Guid.NewGuid().ToString();
        // IAPManager is added to this persistent object, so it survives scene changes together
        // with the manager.
        gameObject.AddComponent<IAPManager>();
        IAPManager.Instance.InitializePurchasing();
    }

    /// <summary>
    /// Start is called before the first frame update
    /// </summary>
    void Start()
    {
        ATSDKAPI.initSDK("YOUR_ANYTHINK_APP_ID", "YOUR_ANYTHINK_APP_KEY"); 
        // The temporary rewards start empty so the victory button returns straight to the main
        // scene until ShowVictory stores rewards.
        tempGetCoin = 0;
        tempGetDimond = 0;
        tempItemsDic = new Dictionary<int, int>();

        openmessageTip.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(133);

        // runInBackground keeps Update, Invoke timers and the heartbeat running while the app is
        // unfocused. NeverSleep keeps the screen awake.
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The counter goes up before the send, so the first message carries 1. The message goes to
        // every client except this one.
        全服广播公告Btn.onClick.AddListener(() =>
        {
            print("1点击了喊话____" + 全服广播公告Text.text + " 交流群:100000000__群号:100000000_" + " 广播累计次数=" + 广播累计次数);
            广播累计次数 = 广播累计次数 + 1;
            NetManager.Instance.SendMessageExceptSelfAsync("_______" + 全服广播公告Text.text + "__交流群:100000000__群号:100000000" + "  广次=" + 广播累计次数 + "_______");
            print("2点击了喊话____" + 全服广播公告Text.text);
        });
        // Next on the settlement panel: time resumes and the panel hides. In network mode
        // (DF.XHQ_1网络_2单机 == 1) the wave count is checked, capped and sent to the server. In local
        // mode the local circle scene loads again.
        结算界面_nextBtn.onClick.AddListener(() =>
        {
            Instance.ContinueGame();
            结算界面.gameObject.SetActive(false);

            if (DF.XHQ_1网络_2单机 == 1)
            {
                // The threshold is boNum_yg - boNum_yg_suiji + 5. With boNum_yg 1010 and
                // boNum_yg_suiji 1000 it is 15, so a boNum of 16 calls FreezeAC(10). The send
                // below still happens.
                if (XHQEnemyManage.Instance.boNum > XHQEnemyManage.Instance.boNum_yg - XHQEnemyManage.Instance.boNum_yg_suiji + 5)
                {
                    Debug.LogError("外挂处理 = 10绿圈");
                    Instance.FreezeAC(10);
                }
                // The value sent is capped at 800, so a count of 950 is sent as 800 while 799 goes
                // unchanged.
                if (XHQEnemyManage.Instance.boNum >= 800)
                {
                    XHQEnemyManage.Instance.boNum = 800;
                }
                SendXHQNetMessage(XHQEnemyManage.Instance.boNum);
            }
            else
            {
                Instance.GotoXHQLocalScence();
            }
        });
        // Only sets the flag. The coroutine that is already running sees it on its next step and
        // closes the black-screen text.
        黑屏文字Btn.onClick.AddListener(() =>
        {
            黑屏文字点击Btn后的状态阀 = true;
        });
        // Retry reloads the main scene in network mode and the local circle scene in local mode.
        // In both modes time resumes and the panel hides first.
        结算界面_retryBtn.onClick.AddListener(() =>
        {
            Instance.ContinueGame();
            结算界面.gameObject.SetActive(false);
            if (DF.XHQ_1网络_2单机 == 1)
            {
                BackGameScence();
            }
            else
            {
                GotoXHQLocalScence();
            }
        });
        // The settlement panel starts hidden. 结算界面ShowText is what shows it.
        结算界面.gameObject.SetActive(false);
        // With no stored rewards, layers 5, 8 and 20 go to BackGameScenceNPGudeTip(true) and other
        // layers to the default false. With any stored reward the dictionary AwardIteam opens as
        // type 6 with the ad button requested.
        victoryPanel.transform.Find("button").GetComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("点击了ui_胜利Btn= ");
            victoryPanel.SetActive(false);
            if (tempGetCoin == 0 && tempGetDimond == 0 && tempItemsDic.Count == 0)
            {
                if (DF.playerData.DataBoNum == 5 || DF.playerData.DataBoNum == 8 || DF.playerData.DataBoNum == 20)
                {
                    BackGameScenceNPGudeTip(true);
                    return;
                }
                BackGameScenceNPGudeTip();
            }
            else
            {
                AwardIteam(6, tempGetCoin, tempGetDimond, tempItemsDic, true);
            }
        });

        // HeartBeat runs by name every 5 seconds, starting 5 seconds after Start.
        InvokeRepeating("HeartBeat", 5f, 5f);
    }

    /// <summary>
    /// Sends a heartbeat only while NetManager reports a connection. Ticks while disconnected do
    /// nothing.
    /// </summary>
    private void HeartBeat()
    {
        if(NetManager.Instance.IsConnected)
        {
            NetManager.Instance.GatewayService.HeartBeat();
        }
    }

    /// <summary>
    /// The turntable init reply doubles as the total score. A negative reply leaves
    /// DF.playerData.TotalScore unchanged.
    /// </summary>
    public async void GetTotalScore()
    {
        int res = await NetManager.Instance.GameService.TurntableInit();
        if (res >= 0)
        {
            DF.playerData.TotalScore = res;
        }
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && EventSystem.current)
        {
            var isCanvase = EventSystem.current.IsPointerOverGameObject();
        }
        
        // Escape opens the two-button popup as "退出游戏", whose OK button disconnects and quits
        // through CloseClient.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(635), "退出游戏");
        }

        // 交易行计数刷新
        if (Utils.GetTimeDicByKey("trade", 0.5f, "剩余时间百分比") > 0)
        {
            // Trading is allowed again, and the key is deleted so the next refresh needs a new
            // timer entry.
            TradeToggle = true;
            Utils.GetTimeDicByKey("trade", 0.5f, "删除key");
        }

        // Everything below only runs while a scene load is pending. asyn stays null until the load
        // coroutine has waited one end of frame.
        if (asyn == null) return;

        // The load coroutine turns activation off. Activation waits until the cloud clip has
        // played through once (normalizedTime ≥ 1), so the switch happens behind the curtain.
        if (whiteCloudsAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
        {
            asyn.allowSceneActivation = true;
        }

        // isDone turns true only after activation, so the callback runs in the new scene.
        if (asyn.isDone)
        {
            OnLoadScene?.Invoke();
            // Clearing asyn stops the polling and keeps the callback from running twice.
            asyn = null;
        }
    }

    /// <summary>
    /// Always asks for page 1. DF and the ranking panel are updated only when the reply is non-null
    /// and RankingPanel is open, so a reply that arrives after the panel closed is dropped.
    /// </summary>
    public async void SendRankListMessage()
    {
        DF.JJCPageNum = 1;
        var pageModel = await NetManager.Instance.GameService.ArenaLeaderBoards(DF.JJCPageNum);
        if (pageModel != null)
        {
            // Page index, total pages and the next/previous buttons all come from the same reply,
            // so they stay consistent with the rows shown.
            if (UIManager.Instance.IsOpen(EnumUIType.RankingPanel))
            {
                var resultRankInfo = pageModel.Players;
                DF.netJJCpage = pageModel.PageIndex;
                DF.JJCPageNum = pageModel.PageIndex;
                DF.netJJCMaxpage = pageModel.TotalPage;
                DF.rankSelect = RankSelect.JJC;
                RankingPanel.instance.CheckRankInfoAndShow(resultRankInfo, pageModel.PageIndex);
                RankingPanel.instance.over.gameObject.SetActive(pageModel.HasNext);
                RankingPanel.instance.back.gameObject.SetActive(pageModel.HasPrev);
            }
        }
    }

    /// <summary>
    /// Copies the view count, the rewarded list and the view days from the ad-init reply. A null
    /// reply leaves the old DF values.
    /// </summary>
    public async void AdsStart()
    {
        var res = await NetManager.Instance.GameService.InitPangolin();
        if (res != null)
        {
            DF.adsNum = res.Views;
            DF.SignStage = res.Rewarded;
            DF.SignData = res.ViewDays;
        }
    }

    /// <summary>
    /// Reports the wave count reached in the network green-circle mode. A null reply plays the
    /// error sound and shows text 372. Otherwise GetXHQGift takes the remaining tries and items.
    /// </summary>
    private async void SendXHQNetMessage(int BoNum)
    {
        var res = await NetManager.Instance.GameService.GreenCircleEnd(BoNum);
        if (res == null)
        {
            AudioManager.Instance.PlayAudioEffect("提示_异常提示时_背包不足道具不足等", 1, 1f);
            ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(372));
        }
        else
        {
            GetXHQGift(res.GreenCircleTimes, res.ItemDic);
        }
    }

    /// <summary>
    /// Closes the waiting panel if it is open, stores the remaining tries and refreshes the left
    /// panel when it exists. Any rewards then go to the backpack and the award panel.
    /// </summary>
    public void GetXHQGift(int leftTimes, Dictionary<int, int> itemDic)
    {
        if (waitingPanel.gameObject.activeSelf) //关闭等待界面
        {
            CloseWaitingPanel();
        }
        DF.XHQLeftTimes = leftTimes;
        if (ScrUILeftPanle.Instance != null)
        {
            ScrUILeftPanle.Instance.FubenState();
        }

        // A null or empty item dictionary gets the plain popup with text 348 and leaves the
        // backpack alone.
        if (itemDic != null && itemDic.Count > 0)
        {
            BackPackAddIteamList(itemDic);
            // Type 3 takes the dictionary overload's default branch, so OK goes back through
            // BackGameScence. The ad button is not requested.
            AwardIteam(3, 0, 0, itemDic, false);
        }
        else
        {
            GameManager.Instance.OpenMessageBox(
                Singleton<TextDataManger>.Instance.LocalLanguageDesc(348),
                35, 1f, "普通弹窗");
        }
    }

    /// <summary>
    /// Shows the settlement panel with the given text and resumes time, which may be paused when
    /// the panel opens.
    /// </summary>
    public void 结算界面ShowText(string str)
    {
        结算界面.gameObject.SetActive(true);
        Instance.ContinueGame();
        结算界面_内容.text = str;
    }

    /// <summary>
    /// Copies a server Player into DF after login or a refresh. The arena count and rank points are
    /// taken from the Player directly.
    /// </summary>
    public void GetPlayerData(Player tdClient)
    {
        DF.jjcNum = tdClient.BattleData.ArenaTimes; // JJC挑战次数
        DF.jjcScore = tdClient.RankPoint; // 排名分数
        DF.playerData = ATMTools.ChangeTDClientToPlayData(tdClient); // 玩家数据
        GameData.UpdateBPDic(tdClient.PlayerData.ItemDic); //更新塔防数据
        ATMTools.DisposeBackPackInfo(); // 背包数据
        // DF.pDt is derived from DF.playerData, so it has to be built after the conversion above.
        // Building it earlier would use the previous player.
        DF.pDt = GameData.LoadingPDtByTCP(DF.playerData); // 战斗数据
      
		DF.LuMasterLeftTimes = tdClient.BattleData.LuMasterTimes; // 庐山次数
        DF.XHQLeftTimes = tdClient.BattleData.GreenCircleTimes; // 循环圈次数
        if (ScrUILeftPanle.Instance != null)
        {
            ScrUILeftPanle.Instance.FubenState();
        }
    }

    /// <summary>
    /// Runs after a rewarded ad. It shows the vouchers gained (GetVoucher), refreshes the backpack
    /// and the gold display, stores the server's view days, view count and voucher total, and then
    /// refreshes the shop panel. The shop calls assume NewShopPanel.Instance exists.
    /// </summary>
    public void OnAdsOver(PangolinEndResponse result)
    {
        var message = Singleton<TextDataManger>.Instance.LocalLanguageDesc(20) + " " + result.GetVoucher + " " +
                  Singleton<TextDataManger>.Instance.LocalLanguageDesc(491);
        OpenMessageBox(message, 50, 1f);
        if (ScrUILeftPanle.Instance != null)
        {
            ScrUILeftPanle.Instance.FubenState();
        }

        ATMTools.DisposeBackPackInfo();
        ScrUIRightPanle.Instance.刷新UI金币();

        // These are server totals and replace the local values instead of adding to them.
        DF.SignData = result.ViewDays;
        DF.adsNum = result.Views;
        DF.dhqNum = result.Voucher; // 兑换券数量

        NewShopPanel.Instance.UpdateMoshiNumText(); //更新魔石
        NewShopPanel.Instance.UpdateDHQNum(); // 更新兑换券
        NewShopPanel.Instance.CheckJQBPanelBtn();
        NewShopPanel.Instance.InitAd();
    }

    /// <summary>
    /// Applies a potion result to tower trID. selectAp 1 to 4 picks Hp, Atk, AtkSP or AtkRG. Each
    /// branch shows the change, stores the new value, and writes the _yg copy as the value plus
    /// 999.
    /// </summary>
    public void OnMedicine(double apNum, int trID, int iteamID, int selectAp)
    {
        // A result of exactly 0 changes nothing and does not consume the item. Any other value
        // consumes one, even when selectAp is outside 1 to 4.
        if (apNum != 0f)
        {
            UseIteam(iteamID);

            switch (selectAp)
            {
                case 1:
                    // The HUD shows (new - old) × 1000 with two decimals. Old Hp 0.5 and new
                    // 0.5123 display 12.30. Only the Atk branch takes the absolute value.
                    ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(87) + "  <color=#325EFFff> " +
                            (1000f * (apNum - DF.playerData.ZzTrList[trID].Hp)).ToString("F2") +
                            " </color> " + Singleton<TextDataManger>.Instance.LocalLanguageDesc(91));
                    DF.playerData.ZzTrList[trID].Hp = apNum;
                    // Every write of a stat in this block also writes its _yg copy as value + 999,
                    // keeping the pair in step.
                    DF.playerData.ZzTrList_yg[trID].Hp = (apNum + 999);
                    break;
                case 2:
                    ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(88) + "  <color=#325EFFff> " +
                            Math.Abs(1000f * (apNum - DF.playerData.ZzTrList[trID].Atk)).ToString("F2") +
                            " </color> " + Singleton<TextDataManger>.Instance.LocalLanguageDesc(91));
                    DF.playerData.ZzTrList[trID].Atk = apNum;
                    DF.playerData.ZzTrList_yg[trID].Atk = (apNum + 999);
                    break;
                case 3:
                    ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(89) + "  <color=#325EFFff> " +
                            (1000f * (apNum - DF.playerData.ZzTrList[trID].AtkSP)).ToString("F2") +
                            " </color> " + Singleton<TextDataManger>.Instance.LocalLanguageDesc(91));
                    DF.playerData.ZzTrList[trID].AtkSP = apNum;
                    DF.playerData.ZzTrList_yg[trID].AtkSP = (apNum + 999);
                    break;
                case 4:
                    ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(90) + "  <color=#325EFFff> " +
                            (1000f * (apNum - DF.playerData.ZzTrList[trID].AtkRG)).ToString("F2") +
                            " </color> " + Singleton<TextDataManger>.Instance.LocalLanguageDesc(91));
                    DF.playerData.ZzTrList[trID].AtkRG = apNum;
                    DF.playerData.ZzTrList_yg[trID].AtkRG = (apNum + 999);
                    break;
            }
            // The combat data is rebuilt from playerData after the stat change, and the right
            // panel redraws the tower stats from it.
            DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
            ScrUIRightPanle.Instance.刷新塔的各项属性();
        }
    }

    /// <summary>
    /// Returns to the GameMainPanel scene. The callback runs after activation: the one-time tip, a
    /// reset of the four per-tower counters, then the cloud opening.
    /// </summary>
    public void BackGameScence(bool lowPlayerTog = false)
    {
        Instance.ContinueGame();

        加载场景中阀 = true;
        LoadScene("GameMainPanel", () =>
        {
            //新手教学
            if (DF.需要新手提示没有引导的阀)
            {
                // The flag is cleared before scheduling, so NewPlayerTip is queued once even if
                // the main scene loads again within its 35 seconds.
                DF.需要新手提示没有引导的阀 = false;
                Invoke("NewPlayerTip", 35);
            }

            // Indices 0 to 3 are reset, one for each of the four tower slots. The counters start
            // from zero in the new scene.
            for (int i = 0; i < 4; i++)
            {
                DF.DataTrAttValue[i] = 0;
                DF.DataTrDeathEnemy[i] = 0;
            }
            白云开幕式(1f);
        });
    }

    /// <summary>
    /// Restores timeScale 1. Loads and panel actions call it first so a paused game does not carry
    /// its pause into the next scene.
    /// </summary>
    public void ContinueGame()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Invoked by name from BackGameScence. It shows text 316 for a duration of 15, which
    /// Open黑屏TextCC turns into a wait of at most 22.5 seconds.
    /// </summary>
    private void NewPlayerTip() //新手教学
    {
        Debug.LogWarning("0_没有强制的引导,试试耐心发掘游戏的乐趣,希望你不要打开攻略,那就剧透了哈哈哈");
        StartCoroutine(Open黑屏TextCC(Singleton<TextDataManger>.Instance.LocalLanguageDesc(316), 15));
    }

    /// <summary>
    /// Sets red-dot counters for the milestone layers 5, 8, 10 and 20, then loads the main scene
    /// like BackGameScence. It adds a one-time black-screen text and passes ShowTogs to the left
    /// panel's toggle group.
    /// </summary>
    public void BackGameScenceNPGudeTip(bool ShowTogs = false)
    {
        if (DF.playerData.DataBoNum == 5)
        {
            RedPotManger.marketBtnNum = 1;
        }

        if (DF.playerData.DataBoNum == 8)
        {
            RedPotManger.shopBtnNum = 1;
            RedPotManger.activityBtnNum = 1;
            RedPotManger.cjgBtnNum = 1;
        }

        if (DF.playerData.DataBoNum == 10)
        {
            RedPotManger.fubenBtnNum = 1;
        }

        if (DF.playerData.DataBoNum == 20)
        {
            RedPotManger.pvpBtnNum = 1;
            RedPotManger.rankBtnNum = 1;
        }

        Instance.ContinueGame();
        加载场景中阀 = true;
        LoadScene("GameMainPanel", () =>
        {
            print("成功切换场景");
            for (int i = 0; i < 4; i++)
            {
                DF.DataTrAttValue[i] = 0;
                DF.DataTrDeathEnemy[i] = 0;
            }

            白云开幕式(1f);
            if (DF.first2Layer)
            {
                // first2Layer is cleared right after, so text 327 appears only on the first return
                // after it was set (DoubleAwardAds sets it at layer 5).
                StartCoroutine(Open黑屏TextCC(Singleton<TextDataManger>.Instance.LocalLanguageDesc(327), 30));
            }

            DF.first2Layer = false;

            ScrUILeftPanle.Instance.开关按钮摆动组(ShowTogs);
        });
    }

    /// <summary>
    /// A drop ID of -1 only logs. Every other ID, 0 included, goes to GameData.IteamDataAnalysis.
    /// </summary>
    public void OnDrop(int itemID)
    {
        if (itemID != -1)
        {
            GameData.IteamDataAnalysis(itemID);
        }
        else
            Debug.Log("数据异常!!!!!");
    }

    /// <summary>
    /// Only toggles the panel. Callers pair this with CloseWaitingPanel or rely on GetXHQGift
    /// closing it.
    /// </summary>
    public void ShowWaitingPanel()
    {
        waitingPanel.gameObject.SetActive(true);
    }

    public void CloseWaitingPanel()
    {
        waitingPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 封号管理
    /// </summary>
    public void FreezeAC(float 封号延迟 = 10f)
    {
        // The DF flag is set on every call, including calls that return early because of the
        // cooldown below.
        DF.此账号已封号 = true;
        // The empty 30-second "FreezeAC" timer is a cooldown. A second call within 30 seconds sets
        // the flag but schedules no second request.
        if (TimerManager.Instance.GetTimerLeft("FreezeAC") > 0)//再减少触发
        {
            return;
        }
        TimerManager.Instance.AddTimer("FreezeAC", 30, () =>
        {

        });

        // The request goes out after a random delay between 0 and 封号延迟 seconds. The default is 10,
        // and the settlement button also passes 10.
        float c判定率 = UnityEngine.Random.Range(0f, 封号延迟);
        TimerManager.Instance.AddTimer("Freeze", c判定率, () =>
        {
            Freeze();
        });
    }

    /// <summary>
    /// Sends the freeze request. Only a reply of 2 has an effect: the start scene loads after a
    /// random delay of 10 to 59 seconds, because the integer Random.Range excludes its upper bound.
    /// </summary>
    public async void Freeze()
    {
        int res = await NetManager.Instance.GameService.Freeze();
        if (res == 2)
        {
            Invoke("FreezeBackSTPanel", UnityEngine.Random.Range(10, 60));
        }
    }

    /// <summary>
    /// Replaces DF.ACGifts with the server list. The list is cleared first, so an empty reply
    /// leaves it empty and the shop panel is not told to refresh.
    /// </summary>
    public async void GetNetGifts()
    {
        var giftInfos = await NetManager.Instance.GameService.InitBundles();

        // Clearing before the length check means stale bundles never survive a refresh.
        DF.ACGifts.Clear();
        if (giftInfos.Length > 0)
        {
            foreach (var bundleInfo in giftInfos)
            {
                DF.ACGifts.Add(bundleInfo);
            }

            if (NewShopPanel.Instance != null)
            {
                NewShopPanel.Instance.UpdatGiftContent();
            }
        }
    }

    // 每日登陆
    public async void SendGetDayStageGift()
    {
        var dayInfo = await NetManager.Instance.GameService.InitCuteNew();
        if (dayInfo != null)
        {
            DF._MoeSinRewardedList = dayInfo.RewardList; // 天数的领取领取情况
            DF._MoeSinIndex = dayInfo.Days; // 当前累计登陆的天数
        }
    }

    /// <summary>
    /// Returns to the start scene and then shows text 297, the user ID, text 299 and DF.QQGroup.
    /// Unlike BackStartPanel it does not check 加载场景中阀.
    /// </summary>
    public void FreezeBackSTPanel()
    {
        加载场景中阀 = true;
        LoadScene("Start_ATM_local", () =>
        {
            白云开幕式(1f);
            OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(297) + DF.playerData.UserID +
                           Singleton<TextDataManger>.Instance.LocalLanguageDesc(299) + DF.QQGroup, 40);
        });
    }

    /// <summary>
    /// Loads the start scene unless a load is already marked as running.
    /// </summary>
    public void BackStartPanel()
    {
        // While the flag is set, this method does nothing. 删除白云预制件 clears the flag only in scenes
        // that have a GameController, so elsewhere the flag stays set and later calls here are
        // ignored.
        if (加载场景中阀)
        {
            return;
        }

        加载场景中阀 = true;
        LoadScene("Start_ATM_local", () =>
        {
            print("成功切换场景");
            白云开幕式(1f);
        });
    }

    /// <summary>
    /// 禁言接口
    /// </summary>
    /// <param name="type"></param>
    private async void ForbiddenChat(string evilName, int type)
    {
        // Result -1 shows text 373, -2 shows 374, and any other result shows 375.
        // CloseForbiddenChatPanel is the only caller shown and always passes type 1.
        int result = await NetManager.Instance.GameService.ChatForbidden(evilName, type);
        switch (result)
        {
            case -1:
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(373));
                break;
            case -2:
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(374));
                break;
            default:
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(375));
                break;
        }
    }

    /// <summary>
    /// 打开公告栏
    /// </summary>
    /// <param name="message"></param>
    public void OpenMessageBox(string message, int fontSize, float scale = 1f, string type = "普通弹窗", object payload = null)
    {
        // A null or empty message opens nothing, and the buttons keep their previous listeners.
        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        //根据信息量调整文本框
        if (message.Length <= 90)
        {
            // 90 is the cut-off. A 90-character message goes to noticeboardText_big and a
            // 91-character one to noticeboardText_smo, each with the given font size.
            noticeboardText_smo.SetActive(false);
            Text messageText = noticeboardText_big.transform.GetComponent<Text>();
            messageText.text = message;
            messageText.fontSize = fontSize;
            noticeboardText_big.SetActive(true);
        }
        else
        {
            noticeboardText_big.SetActive(false);
            Text messageText = noticeboardText_smo.transform.GetComponent<Text>();
            messageText.text = message;
            messageText.fontSize = fontSize;
            noticeboardText_smo.SetActive(true);
        }

        // Scale applies to x and y only. Callers pass 1 or leave the default.
        noticeboard.localScale = new Vector3(scale, scale, 1f);
        noticeboard.gameObject.SetActive(true);

        // After the clear, the close button always gets CloseMessageBoxPanel. Types that add their
        // own close listener run both, and each hides the board. The OK button keeps no listener
        // for a type not listed below.
        closeBtn.onClick.RemoveAllListeners();
        oKBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.AddListener(CloseMessageBoxPanel);
        // This overload always hides the "no" button. Only the two-argument overload shows it.
        noBtn.gameObject.SetActive(false);

        // The type string picks the OK and close actions. Types that carry data expect a specific
        // payload: a string for 禁言面板, MarketSendInfo for 交易行, a two-int array for 66确认 and 活动商品,
        // an int for 发送兑换申请, 藏经阁 and 同屏小兵数量, and BundleResponse for 商店礼包.
        switch (type)
        {
            case "禁言面板":
                // The as-cast turns a payload that is not a string into null, and that null
                // reaches ForbiddenChat.
                _username = payload as string;
                oKBtn.onClick.AddListener(CloseForbiddenChatPanel);
                break;
            case "普通弹窗":
                oKBtn.onClick.AddListener(CloseMessageBoxPanel);
                break;
            case "通知面板":
                // OK on a notice reloads the main scene. Close only hides the board.
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    BackGameScence();
                });
                break;
            // Both buttons quit the application, so this popup cannot be dismissed while the game
            // keeps running.
            case "版本校验":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    Debug.Log("退出");
                    Application.Quit();
                });
                closeBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    Debug.Log("退出");
                    Application.Quit();
                });
                break;
            case "返回登录场景":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    BackStartPanel();
                });
                closeBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    BackStartPanel();
                });
                break;
            // OK returns to the start scene, while close quits the application.
            case "当前账号已在别处登陆":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    BackStartPanel();
                });
                closeBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    Debug.Log("退出");
                    Application.Quit();
                });
                break;
            case "挑战失败":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    BackGameScence();
                });
                closeBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    BackGameScence();
                });
                break;
            // 弹出框 是否确认购买  否则不买
            case "交易行":
                // Confirms a trade. A 0.3-second "buyOrSaleBtn" timer blocks a second press: it
                // shows text 376 and leaves the board open. TradeToggle then allows one request
                // until Update re-enables it.
                oKBtn.onClick.AddListener(() =>
                {
                    // 取消当前的上一次交易的操作的计时器
                    if (TimerManager.Instance.GetTimerLeft("buyOrSaleBtn") <= 0)
                    {
                        // The timer only marks the debounce window, so its callback is empty.
                        TimerManager.Instance.AddTimer("buyOrSaleBtn", 0.3f, () => { });
                    }
                    else
                    {
                        ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(376));
                        return;
                    }

                    // A missing payload returns with the board still open and the debounce timer
                    // already running.
                    if (payload == null)
                    {
                        return;
                    }

                    var info = (MarketSendInfo)payload;
                    var itemID = info.iteamID;
                    var _type = info.type;
                    var needCount = info.count;
                    noticeboard.gameObject.SetActive(false);
                    // When TradeToggle is false, text 115 appears and no request goes out, but the
                    // market panel below is still reset.
                    if (TradeToggle)
                    {
                        Debug.Log("+++发送OnTrade+++  _iteamId=" + itemID + "  _type=" + _type + "  _count=" +
                                  needCount);
                        SendTrade(itemID, _type, needCount);
                        TradeToggle = false;
                    }
                    else
                    {
                        ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(115));
                    }

                    // The market selection and info panel reset on every confirmed press, whether
                    // or not a trade was sent.
                    MarketPanelPageVersion.Instance.CloseIteamSelect();

                    MarketPanelPageVersion.Instance.IntInfoPanel();

                    MarketPanelPageVersion.Instance.UpdateButtonIsUseful();
                });
                break;
            // 弹出框确认吃药
            case "吃药":
                // Sends no request. It only rebuilds the combat data and the backpack view from
                // the current local state and closes the board.
                oKBtn.onClick.AddListener(() =>
                {
                    DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
                    ScrUIRightPanle.Instance.刷新塔的各项属性();
                    ATMTools.DisposeBackPackInfo();
                    noticeboard.gameObject.SetActive(false);
                });
                break;
            // 测试重新加载游戏场景
            case "重新加载游戏场景":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    BackGameScence();
                });
                closeBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    BackGameScence();
                });
                break;
            case "GoBoss激活码":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    ScrEnemyManageCC.Instance.OnBossOver();
                });

                closeBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    ScrEnemyManageCC.Instance.OnBossOver();
                });
                break;
            case "购买商品":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    var commodity = (CommodityData)payload;
                    Debug.LogWarning("购买商品 : " + commodity?.Name);
                });
                break;
            case "购买礼包":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    var gift = (KacData)payload;
                    Debug.LogWarning("购买礼包 : " + gift?.Name);
                });
                break;
            case "66确认":
                oKBtn.onClick.AddListener(() =>
                {
                    // The payload is {tower id, item id}, as CheckSkillBookNetType builds it. A
                    // null payload closes the board without sending anything.
                    var towerAndItem = (int[])payload;
                    noticeboard.gameObject.SetActive(false);
                    if (towerAndItem != null)
                    {
                        Debug.Log("***66确认*******" + towerAndItem[0] + "  " + towerAndItem[1]);
                        SendTakeSixSixMessage(towerAndItem[0], towerAndItem[1]);
                    }

                    Debug.Log("===================");
                });
                break;
            // 购买活动商品
            case "活动商品":
                oKBtn.onClick.AddListener(() =>
                {
                    // A null payload returns before the board closes, so the popup stays up.
                    if (payload == null)
                    {
                        return;
                    }

                    // The payload is {product id, quantity}. The board closes only after the
                    // purchase request has been started.
                    var productAndCount = (int[])payload;
                    SendBuyActivityProduct(productAndCount[0], productAndCount[1]);
                    noticeboard.gameObject.SetActive(false);
                });
                break;
            case "我的塔防广告":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    Application.OpenURL("https://www.taptap.com/app/67361");
                });
                break;
            // 批量出售
            case "批量出售":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    if (UIManager.Instance.IsOpen(EnumUIType.MarketPanel))
                    {
                        MarketPanelPageVersion.Instance.SaleGroupTip.gameObject.SetActive(true);
                        MarketPanelPageVersion.Instance.isStartGroupSale = true;
                    }

                    MarketPanelPageVersion.Instance.IntInfoPanel();
                });
                break;
            case "广告提示Unity":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                });
                closeBtn.onClick.AddListener(() => { noticeboard.gameObject.SetActive(false); });
                break;
            case "广告提示Yomob":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                });
                closeBtn.onClick.AddListener(() => { noticeboard.gameObject.SetActive(false); });
                break;
            case "XHQ":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    加载场景中阀 = true;
                    LoadScene("FB_xunhuanquancc", () =>
                    {
                        print("成功切换场景");
                        for (int i = 0; i < 4; i++)
                        {
                            DF.DataTrAttValue[i] = 0;
                            DF.DataTrDeathEnemy[i] = 0;
                        }

                        白云开幕式(1f);
                    });
                });
                break;
            // 发送兑换兑换码接口
            case "发送兑换申请":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    if (payload == null)
                    {
                        return;
                    }

                    // The payload is unboxed as an int, so a value of any other type throws inside
                    // the listener. The board is already hidden by then.
                    int code = (int)payload;
                    SendNetDHPanel(code);
                });
                closeBtn.onClick.AddListener(() => { noticeboard.gameObject.SetActive(false); });
                break;
            // 点击积分兑换已经确认
            case "心魔之路特殊兑换退出":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    积分兑换魔石(2);
                });
                closeBtn.onClick.AddListener(() => { noticeboard.gameObject.SetActive(false); });
                break;
            // 领取礼包
            case "商店礼包":
                oKBtn.onClick.AddListener(() =>
                {
                    // SendGetGiftGoods starts the 5-second "AcGift" timer after any result other
                    // than success. While it runs, OK shows text 376 and keeps the board open.
                    if (TimerManager.Instance.GetTimerLeft("AcGift") <= 0)
                    {
                        noticeboard.gameObject.SetActive(false);
                        if (payload == null)
                        {
                            return;
                        }

                        var info = (BundleResponse)payload;
                        SendGetGiftGoods(info);
                    }
                    else
                    {
                        ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(376));
                    }
                });
                closeBtn.onClick.AddListener(() => { noticeboard.gameObject.SetActive(false); });
                break;
            case "藏经阁":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    // The payload is the child index under CJGPanel's playerCPNode. That child's
                    // MyCJGSample performs the purchase.
                    CJGPanel.Instance.playerCPNode.GetChild((int)payload).GetComponent<MyCJGSample>()
                        .GetBuyBookLibrary();
                });
                closeBtn.onClick.AddListener(() => { noticeboard.gameObject.SetActive(false); });
                break;
            case "同屏小兵数量":
                oKBtn.onClick.AddListener(() =>
                {
                    noticeboard.gameObject.SetActive(false);
                    if (payload != null)
                    {
                        // The chosen level is stored in DF and in PlayerPrefs under
                        // "EnemyNumLevel". A null payload becomes 1 in both places.
                        DF.Eff_小兵数量 = (int)payload;
                    }
                    else
                    {
                        DF.Eff_小兵数量 = 1;
                    }
                    // The main scene reloads so the new count takes effect. The close button only
                    // hides the board.
                    PlayerPrefs.SetInt("EnemyNumLevel", payload != null ? (int)payload : 1);
                    BackGameScence();
                });
                closeBtn.onClick.AddListener(() => { noticeboard.gameObject.SetActive(false); });
                break;
        }
    }

    /// <summary>
    /// The two-button popup. The message always goes to the large text object at font size 50,
    /// whatever its length, and both OK and "no" are shown.
    /// </summary>
    public void OpenMessageBox(string message, string type = "普通弹窗")
    {
        if (string.IsNullOrEmpty(message))
        {
            return;
        }

        //根据信息量调整文本框
        noticeboard.gameObject.SetActive(true);
        noticeboardText_smo.SetActive(false);
        Text messageText = noticeboardText_big.transform.GetComponent<Text>();
        messageText.text = message;
        messageText.fontSize = 50;
        noticeboardText_big.SetActive(true);

        // OK is set active here because this overload depends on both buttons being visible.
        noBtn.gameObject.SetActive(true);
        oKBtn.gameObject.SetActive(true);

        // All three button listener lists are cleared. Close always only hides the board.
        oKBtn.onClick.RemoveAllListeners();
        noBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.AddListener(CloseMessageBoxPanel);
        // 退出游戏 makes OK disconnect and quit while "no" just closes. Every other type makes both
        // buttons close the board.
        switch (type)
        {
            case "退出游戏":
                oKBtn.onClick.AddListener(() => { CloseClient(); });
                noBtn.onClick.AddListener(CloseMessageBoxPanel);
                break;
            default:
                oKBtn.onClick.AddListener(CloseMessageBoxPanel);
                noBtn.onClick.AddListener(CloseMessageBoxPanel);
                break;
        }
    }

    /// <summary>
    /// Shows black-screen text. There are two sounds 1.5 seconds apart, the button enables after 3
    /// seconds, then a wait of up to c关闭时间 × 10 steps of c关闭时间 / 100 seconds each, cut short by a
    /// click. A closing animation follows.
    /// </summary>
    public IEnumerator Open黑屏TextCC(string cStr, float c关闭时间)
    {
        黑屏文字Obj.SetActive(true);
        黑屏文字Ant.Play("黑屏Text", 0, 0);
        黑屏Text.text = cStr;
        AudioManager.Instance.PlayAudioEffect("各种三元后续", 1, 1f);
        yield return new WaitForSeconds(1.5f);
        AudioManager.Instance.PlayAudioEffect("心魔_最后一个选中声音", 2, 1f);
        yield return new WaitForSeconds(1.5f);
        黑屏文字Btn.interactable = true;
        // The total wait is c关闭时间² / 10 seconds. A value of 15 gives 150 steps of 0.15 s, which is
        // 22.5 s, and a value of 30 gives 300 steps of 0.3 s, which is 90 s.
        for (int i = 0; i < c关闭时间 * 10; i++)
        {
            if (黑屏文字点击Btn后的状态阀)
            {
                break;
            }

            // The click flag is checked once per step, so a click can take up to one step to
            // register.
            yield return new WaitForSeconds(c关闭时间 / 100f);
        }

        AudioManager.Instance.PlayAudioEffect("点击_任意非ui区域", 2, 1f);
        黑屏文字Ant.Play("黑屏Off_Text", 0, 0);
        yield return new WaitForSeconds(1f);
        黑屏文字Obj.SetActive(false);
        黑屏文字Btn.interactable = false;
        // The button is disabled and the flag reset, so the next call starts unclicked.
        黑屏文字点击Btn后的状态阀 = false;
    }
    
    /// <summary>
    /// Waits for the disconnect to finish before scheduling the quit.
    /// </summary>
    public async void CloseClient()
    {
        await NetManager.Instance.DisconnectAsync();
        // The quit runs 0.2 seconds later through Invoke instead of immediately inside the async
        // continuation.
        Invoke(nameof(InvokeQuit), 0.2f);
    }

    public void InvokeQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Callers pass the new voucher total here before they write it into DF.DHQCoast.
    /// </summary>
    public void CheckVipAddChange(long newTotal)
    {
        foreach (var vipTier in DF.vipInfo)
        {
            // Finds the tier whose range holds the current total (DF.DHQCoast). It raises the
            // level by one only if the new total (newTotal) reaches that tier's next threshold.
            // DF.DHQCoast must still hold the old total when this runs.
            if (vipTier.NextCoast > DF.DHQCoast && vipTier.DHQCoast <= DF.DHQCoast && newTotal >= vipTier.NextCoast)
            {
                // Only one step is applied per call because of the break. With a tier where lv is
                // 2, DHQCoast is 100 and NextCoast is 300, an old total of 250 and a new total of
                // 320 give VipLv 3. The game counters are then fetched again through
                // UpdateGameData.
                DF.VipLv = vipTier.lv + 1;
                DF.SignTimeScale = vipTier.timeScale;
                UpdateGameData();
                break;
            }
        }
    }

    /// <summary>
    /// Sets the VIP level and time scale from the tier whose range [DHQCoast, NextCoast) contains
    /// the current total.
    /// </summary>
    public void UpdatekVipLv()
    {
        foreach (var vipTier in DF.vipInfo)
        {
            // With no matching tier, for example a total below the first tier, VipLv and
            // SignTimeScale stay as they were.
            if (vipTier.NextCoast > DF.DHQCoast && vipTier.DHQCoast <= DF.DHQCoast)
            {
                DF.VipLv = vipTier.lv;
                DF.SignTimeScale = vipTier.timeScale;
                break;
            }
        }
    }

    /// <summary>
    /// Fetches the remaining tries, flags and limits from the server and overwrites the DF copies.
    /// A null reply changes nothing.
    /// </summary>
    public async void UpdateGameData()
    {
        var res = await NetManager.Instance.GameService.Update();
        if (res != null)
        {
            DF.LuMasterLeftTimes = res.LuMasterTimes;
            DF.XHQLeftTimes = res.GreenCircleTimes;
            DF.jjcNum = res.ArenaTimes;
            DF.IsTakeLayerGift = res.IsPullDownLayerDiamond;
            DF.IsTakeJJCGift = res.IsPullDownRankGold;
            DF.ArenaItemLimit = res.TicketLimitTimes;
            DF.cjgNum = res.LibraryTimes;
            // The trade list is requested again only when the market panel is open and its
            // instance exists.
            if (UIManager.Instance.IsOpen(EnumUIType.MarketPanel) && MarketPanelPageVersion.Instance != null)
            {
                MarketPanelPageVersion.Instance.GetNetTradeList();
            }
        }
    }

    public void GSShow()
    {
        OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(333), 40);
    }

    /// <summary>
    /// 兑换加点接口实现
    /// </summary>
    /// <param name="skillid"></param>
    public void CheckSkillBookNetType(int skillid, int selectAp)
    {
        // Only items present in the local backpack are used. An unknown ID returns before any
        // request is sent.
        if (!DF.bpItemDataDic.ContainsKey(skillid))
        {
            DF.bpItemDataDic.Remove(skillid);
            return;
        }

        // Nothing is sent while the right panel's 加点press阀 is set.
        if (ScrUIRightPanle.Instance.加点press阀)
        {
            return;
        }

        // Item type 1 sends a skill-book request. Type 2 checks the item ID against fixed groups.
        // Other types send nothing but still reach the refresh after the switch.
        switch (GameData.GetIteamType(skillid))
        {
            // 1 技能书 2 成长道具
            case 1:
                SendTakeSkillBookMessage(GameData.tid, skillid, true);
                break;
            case 2:
                // Level 1 and not variant sends directly. Level 1 with 500003 also sends directly.
                // A variant tower without 500003 asks with text 335. Everything else asks with
                // 227, so a level 2 non-variant tower using 500002 gets the 227 confirm.
                if (skillid == 500003 || skillid == 500002 || skillid == 500001)
                {
                    // 1种突变6星破壳顺序改进
                    if (DF.playerData.Lever[GameData.tid] == 1 &&
                        DF.playerData.isvariation[GameData.tid] != 1)
                    {
                        SendTakeSixSixMessage(GameData.tid, skillid);
                    }
                    // 满级突变塔可直接66
                    else if (DF.playerData.Lever[GameData.tid] == 1 && skillid == 500003)
                    {
                        SendTakeSixSixMessage(GameData.tid, skillid);
                    }
                    // 123变异66
                    else if (DF.playerData.isvariation[GameData.tid] == 1 && skillid != 500003)
                    {
                        OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(335), 40, 1, "66确认",
                            new[] { GameData.tid, skillid });
                    }
                    // 未变异66
                    else
                    {
                        OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(227), 40, 1, "66确认",
                            new[] { GameData.tid, skillid });
                    }
                }

                if (skillid == 500013 || skillid == 500012 || skillid == 500011)
                {
                    SendTakeMessage(3, GameData.tid, selectAp, skillid);
                }

                if (skillid == 500023 || skillid == 500022 || skillid == 500021)
                {
                    // At most three tickets can be used per limit period. SendTakeJJCTicket raises
                    // ArenaItemLimit on success, and UpdateGameData reloads it from the server.
                    if (DF.ArenaItemLimit < 3)
                    {
                        SendTakeJJCTicket(skillid);
                    }
                    else
                    {
                        ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(336));
                    }
                }

                if (skillid == 500041)
                {
                    BYSend(skillid);
                }

                if (skillid == 500053 || skillid == 500052 || skillid == 500051)
                {
                    SendTakePropertyWash(GameData.tid, skillid, selectAp);
                }

                if (skillid == 600061 || skillid == 600041 || skillid == 600021)
                {
                    SendStudyMedicineMessage(GameData.tid, skillid);
                }

                break;
        }

        // These steps run before any request sent above has replied. Async void methods return at
        // their first await, so the reply handlers refresh again themselves.
        DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
        GetTotalScore();
        ScrUIRightPanle.Instance.刷新塔的各项属性();
    }

    // 兑换挑战券
    public async void SendTakeJJCTicket(int iteamID)
    {
        // A result of -1 is an error and raises DF.NetBugNum. Any other result is the new arena
        // count.
        int result = await NetManager.Instance.GameService.TakeTicket(iteamID);
        switch (result)
        {
            case (-1):
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(337));
                DF.NetBugNum++;
                break;
            default:
                UseIteam(iteamID);
                // The HUD shows the gain as result minus the old count, computed before DF.jjcNum
                // is overwritten. Going from 5 to 8 shows 3.
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(338) + (result - DF.jjcNum) +
                        Singleton<TextDataManger>.Instance.LocalLanguageDesc(339));
                DF.jjcNum = result;
                DF.ArenaItemLimit++;
                break;
        }
    }

    /// <summary>
    /// Requests a variation of tower GameData.tid. Result 1 marks it as variant and consumes the
    /// item, and -1 shows text 341. Any other result changes nothing. The combat data is rebuilt in
    /// every case.
    /// </summary>
    public async void BYSend(int skillid)
    {
        int result = await NetManager.Instance.GameService.Variation(GameData.tid);
        if (result != -1)
        {
            if (result == 1)
            {
                // The animation and broadcast 11 play only when the tower was not already variant.
                // The check reads the flag before it is set to 1 below.
                if (DF.playerData.isvariation[GameData.tid] != 1)
                {
                    StartBYAnimation();
                    NetManager.Instance.SendBroadcast(11, GameData.tid);
                }

                DF.playerData.isvariation[GameData.tid] = 1;
                UseIteam(skillid);
                AudioManager.Instance.PlayAudioEffect("变异提示", 1, 1f);
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(340));
            }
        }
        else
        {
            ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(341));
        }

        DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
        ScrUIRightPanle.Instance.刷新塔的各项属性();
    }

    /// <summary>
    /// 兑换技能书兑换协议
    /// </summary>
    /// <param name="_iteamID"></param>
    public async void SendTakeSkillBookMessage(int _townID, int _iteamID, bool _isTip)
    {
        // DF.takeType records which kind of take request is in flight: 1 for 66, 2 for skill
        // books, 4 for washing, or the value passed to SendTakeMessage.
        DF.takeType = 2;
        int[] newSkills = await NetManager.Instance.GameService.TakeSkillBook(_iteamID, _townID);
        if (newSkills == null)
        {
            AudioManager.Instance.PlayAudioEffect("提示_异常提示时_背包不足道具不足等", 1, 1f);
            Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(296), 35);
            // A null reply removes the whole stack of this item from the local backpack with
            // ClearItem and raises DF.NetBugNum.
            ClearItem(_iteamID);
            DF.NetBugNum++;
        }
        else
        {
            UseIteam(_iteamID);
            var skillList = new List<int>();
            foreach (int i in newSkills)
            {
                skillList.Add(i);
            }

            // With _isTip the new skill list goes to StudySkillPanel if it is open. Otherwise it
            // replaces the tower's skills directly and the stats are redrawn.
            if (_isTip)
            {
                if (StudySkillPanel.instance != null)
                {
                    StudySkillPanel.instance.IsStudy(skillList, _townID);
                }
            }
            else
            {
                DF.playerData.skills[_townID].skills = skillList;
                DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
                ScrUIRightPanle.Instance.刷新塔的各项属性();
            }
        }
    }

    /// <summary>
    /// 66确认界面回调函数
    /// </summary>
    /// <param name="_townID"></param>
    /// <param name="_iteamID"></param>
    public async void SendTakeSixSixMessage(int _townID, int _iteamID)
    {
        // Result -1 plays the error sound, removes the item stack and raises NetBugNum. Result -2
        // does the same but keeps the item. Result 1 applies the new tower attributes. Any other
        // result does nothing.
        DF.takeType = 1;
        Take66Response info = await NetManager.Instance.GameService.Take66Async(_iteamID, _townID);
        switch (info.Result)
        {
            case (-1):
                AudioManager.Instance.PlayAudioEffect("提示_异常提示时_背包不足道具不足等", 1, 1f);
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(342));
                ClearItem(_iteamID);
                DF.NetBugNum++;
                break;
            case (-2):
                AudioManager.Instance.PlayAudioEffect("提示_异常提示时_背包不足道具不足等", 1, 1f);
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(343));
                DF.NetBugNum++;
                break;
            case 1:
                UseIteam(_iteamID);
                // The variant check reads the stored flag before ChangeTowerInfo applies the new
                // attributes, so the animation and broadcast 10 fire only on a change to variant.
                if (DF.playerData.isvariation[GameData.tid] != 1 && info.TowerAttr.Variation == 1)
                {
                    StartBYAnimation();
                    NetManager.Instance.SendBroadcast(10, GameData.tid);
                }

                // After the attributes change, IsUpdateTalent, given a non-null playerData,
                // rebuilds the combat data and redraws the backpack.
                ATMTools.ChangeTowerInfo(_townID, info.TowerAttr);
                IsUpdateTalent(DF.playerData, _iteamID);
                // The ranges are exclusive at the bottom and inclusive at the top. A total of 8500
                // sends a local system message, 9500 enters the random branch, 10001 sends
                // broadcast 1, and 8000 or less sends nothing.
                var ap = ATMTools.APAllNum();
                if (8000 < ap && ap <= 9000)
                {
                    var messageTitle = "<color=#FFB90F>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc(493) + "：</color>";
                    var message = "<color=#76EE00>" + messageTitle + "</color>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc(859) +
                                 DF.playerData.Name + Singleton<TextDataManger>.Instance.LocalLanguageDesc(860) + "<color=#FFFC00>" +
                                 Singleton<TextDataManger>.Instance.LocalLanguageDesc(475) + "</color>" +
                                 Singleton<TextDataManger>.Instance.LocalLanguageDesc(861);
                    ChatPanel.Instance.SystemMessageHandle(message);
                }
                else if (9000 < ap && ap <= 10000)
                {
                    // One time in five (0.20), broadcast 4 goes to everyone. Otherwise text 476 is
                    // posted only to this client's world and system channels.
                    if (ZendaNix.Utils.GetYFbyBl(0.20f)) // 20%概率发送全服广播  
                    {
                        NetManager.Instance.SendBroadcast(4);
                    }
                    else //否则只发自己可见消息
                    {
                        var messageTitle = "<color=#FFB90F>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc(493) + "：</color>";
                        var message = "<color=#76EE00>" + messageTitle + "</color>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc(859) +
                                     DF.playerData.Name + Singleton<TextDataManger>.Instance.LocalLanguageDesc(860) + "<color=#FFFC00>" +
                                     Singleton<TextDataManger>.Instance.LocalLanguageDesc(476) + "</color>" +
                                     Singleton<TextDataManger>.Instance.LocalLanguageDesc(861);
                        ChatPanel.Instance.WorldMessageHandle(message);
                        ChatPanel.Instance.SystemMessageHandle(message);
                    }
                }
                else if (ap > 10000)
                {
                    NetManager.Instance.SendBroadcast(1);
                }

                // The aptitude panel is shown at VIP level 5 or above, or at layer 4. At layer 4
                // the 摆动 flag is also switched on.
                ScrUIRightPanle.Instance.AptitudePanel.gameObject.SetActive(DF.VipLv >= 5 ||
                                                                            DF.playerData.DataBoNum == 4);
                if (DF.playerData.DataBoNum == 4)
                {
                    ScrUIRightPanle.Instance.Aptitude摆动开启阀 = true;
                }

                break;
        }
    }

    /// <summary>
    /// Result -1 removes the item stack. Result 1 consumes one item, stores the new points and
    /// redraws. Other results change nothing.
    /// </summary>
    public async void SendTakePropertyWash(int _townID, int _iteamID, int _Property)
    {
        DF.takeType = 4;
        WashDanResponse info = await NetManager.Instance.GameService.TaskWashDan(_iteamID, _townID, _Property);
        switch (info.Result)
        {
            case (-1):
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(342));
                ClearItem(_iteamID);
                DF.NetBugNum++;
                break;
            case 1:
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(344));
                UseIteam(_iteamID);
                ChangeTrPropertyPoint(info, _townID);
                DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
                ScrUIRightPanle.Instance.刷新塔的各项属性();
                break;
        }
    }

    /// <summary>
    /// 兑换魔药接口实现
    /// </summary>
    /// <param name="_iteamID"></param>
    public async void SendStudyMedicineMessage(int _town, int _iteamID)
    {
        // Result -1 shows a message that depends on the item ID. Result -2 removes the item stack.
        // Result 1 adds skill 11162 to the tower and consumes the item. The stats are rebuilt
        // whatever the result.
        int result = await NetManager.Instance.GameService.TakePowerGrid(_town, _iteamID);
        switch (result)
        {
            case (-1):
                Debug.Log("数据异常!");
                if (_iteamID == 600021)
                {
                    OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(331), 50);
                }

                if (_iteamID == 600041)
                {
                    OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(346), 50);
                }

                if (_iteamID == 600061)
                {
                    OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(347), 50);
                }

                break;
            case (-2):
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(342));
                ClearItem(_iteamID);
                Debug.Log("道具数量不足!");
                break;
            case (1):
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(345));
                Debug.Log("使用成功!");
                if (_iteamID == 600021)
                {
                    // All three potion IDs append the same skill ID, and nothing checks whether
                    // the list already contains it.
                    DF.playerData.skills[_town].skills.Add(11162);
                }

                if (_iteamID == 600041)
                {
                    DF.playerData.skills[_town].skills.Add(11162);
                }

                if (_iteamID == 600061)
                {
                    DF.playerData.skills[_town].skills.Add(11162);
                }

                UseIteam(_iteamID);
                break;
        }

        DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
        ScrUIRightPanle.Instance.刷新塔的各项属性();
    }

    /// <summary>
    /// 兑换魔药兑换协议
    /// </summary>
    /// <param name="_iteamID"></param>
    public async void SendTakeMessage(int _type, int _townID, int _apID, int _iteamID)
    {
        // Called from CheckSkillBookNetType with _type 3.
        DF.takeType = _type;
        double apNum = await NetManager.Instance.GameService.TakeMedicine(_iteamID, _townID, _apID);
        // A negative reply counts as failure and removes the item stack. Zero passes on to
        // OnMedicine, where it changes nothing and consumes nothing.
        if (apNum >= 0)
        {
            OnMedicine(apNum, _townID, _iteamID, _apID);
        }
        else
        {
            ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(342));
            ClearItem(_iteamID);
        }
    }

    /// <summary>
    /// Drops the whole stack of an item, whatever its count, and redraws the backpack. It is used
    /// when the server reports the item as missing.
    /// </summary>
    public void ClearItem(int item)
    {
        if (DF.bpItemDataDic.ContainsKey(item))
        {
            DF.bpItemDataDic.Remove(item);
        }

        ATMTools.DisposeBackPackInfo();
        if (BackpackSysteam.instance != null)
        {
            BackpackSysteam.instance.UpdateBackPackPageInfo();
        }
    }

    /// <summary>
    /// Consumes one unit. IDs of 0 or less, and IDs not in the backpack, are ignored.
    /// </summary>
    public void UseIteam(int skillid)
    {
        if (skillid <= 0 || !DF.bpItemDataDic.ContainsKey(skillid))
        {
            return;
        }

        // A count of 3 becomes 2, but a count of 1 removes the key, so the backpack never holds
        // zero-count entries. StudySkillPanel is told when the last one goes.
        if (DF.bpItemDataDic[skillid].count == 1)
        {
            DF.bpItemDataDic.Remove(skillid);
            if (StudySkillPanel.instance != null)
            {
                StudySkillPanel.instance.NoIteam();
            }
        }
        else
        {
            DF.bpItemDataDic[skillid].count--;
        }

        ATMTools.DisposeBackPackInfo();
        if (BackpackSysteam.instance != null && UIManager.Instance.IsOpen(EnumUIType.BackPackSys))
        {
            BackpackSysteam.instance.UpdateBackPackPageInfo();
        }
    }

    /// <summary>
    /// A non-null playerData rebuilds the combat data. A null one adds one unit of skillid to the
    /// backpack instead. The backpack view is redrawn either way.
    /// </summary>
    public void IsUpdateTalent(PlayerData playerData, int skillid)
    {
        if (playerData != null)
        {
            DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
            ScrUIRightPanle.Instance.刷新塔的各项属性();
        }
        else
        {
            // A missing key is added with count 1, so the entry always exists after this step.
            if (DF.bpItemDataDic.ContainsKey(skillid))
            {
                DF.bpItemDataDic[skillid].count++;
            }
            else
            {
                DF.bpItemDataDic.Add(skillid,
                    new Iteam
                    {
                        iteamID = skillid,
                        count = 1
                    });
            }
        }

        ATMTools.DisposeBackPackInfo();
        BackpackSysteam.instance.UpdateBackPackPageInfo();
    }

    /// <summary>
    /// Stores the tower's remaining points, then the new points for the stat named by AttrType: 1
    /// for Hp, 2 for Att, 3 for AttSP, 4 for AttRG.
    /// </summary>
    public void ChangeTrPropertyPoint(WashDanResponse info,int trID)
    {
        // Each stored value has a _yg copy written as value + 999.
        DF.playerData.SpotSurplus[trID] = info.Points;
        DF.playerData.SpotSurplus_yg[trID] = info.Points + 999;
        // An AttrType outside 1 to 4 updates only the remaining points.
        switch(info.AttrType)
        {
            case 1:
                DF.playerData.HpSpot[trID] = info.AttrPoints;
                DF.playerData.HpSpot_yg[trID] = info.AttrPoints + 999;
                break;
            case 2:
                DF.playerData.AttSpot[trID] = info.AttrPoints;
                DF.playerData.AttSpot_yg[trID] = info.AttrPoints + 999;
                break;
            case 3:
                DF.playerData.AttSPSpot[trID] = info.AttrPoints;
                DF.playerData.AttSPSpot_yg[trID] = info.AttrPoints + 999;
                break;
            case 4:
                DF.playerData.AttRGSpot[trID] = info.AttrPoints;
                DF.playerData.AttRGSpot_yg[trID] = info.AttrPoints + 999;
                break;
            default:
                break;
        }
    }
    

    /// <summary>
    /// A null reply changes nothing. Otherwise the bundle list is fetched again, the result text is
    /// shown, and success (1) applies the rewards.
    /// </summary>
    public async void SendGetGiftGoods(BundleResponse info)
    {
        var res = await NetManager.Instance.GameService.ExchangeBundles(info.Id);
        if (res != null)
        {
            GetNetGifts();
            switch (res.Result)
            {
                case -1:
                    ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(362));
                    break;
                case -2:
                    ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(363));
                    break;
                case -3:
                    ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(364));
                    break;
                case 1:
                    ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(365));
                    GetGiftETC(res);
                    break;
            }
            
            // Any result other than 1, including codes not listed above, starts the 5-second
            // "AcGift" cooldown that the 商店礼包 popup checks.
            if (res.Result != 1)
            {
                TimerManager.Instance.AddTimer("AcGift", 5f, () => { });
            }
        }
    }

    /// <summary>
    /// Adds a bundle's rewards to local state and collects their text into one popup. Gold, tries
    /// and items are added to the local values, while diamonds, vouchers and the total voucher
    /// spend take the server totals.
    /// </summary>
    public void GetGiftETC(ExchangeResponse info)
    {
        var awardText = "";
        if (info.Gold > 0)
        {
            awardText += Singleton<TextDataManger>.Instance.LocalLanguageDesc(5) + info.Gold;
            DF.playerData.DataGold = DF.playerData.DataGold + info.Gold;
        }

        if (info.LuMasterTimes > 0)
        {
            // A red dot is only set to 1 when its counter is 0, so a larger pending count is left
            // as it is.
            if (RedPotManger.fubenBtnNum == 0)
            {
                RedPotManger.fubenBtnNum = 1;
            }

            awardText += Singleton<TextDataManger>.Instance.LocalLanguageDesc(589) + info.LuMasterTimes;
            DF.LuMasterLeftTimes = DF.LuMasterLeftTimes + info.LuMasterTimes;
        }

        if (info.GreenCircleTimes > 0)
        {
            if (RedPotManger.fubenBtnNum == 0)
            {
                RedPotManger.fubenBtnNum = 1;
            }

            awardText += Singleton<TextDataManger>.Instance.LocalLanguageDesc(590) + info.GreenCircleTimes;
            DF.XHQLeftTimes = DF.XHQLeftTimes + info.GreenCircleTimes;
        }

        if (info.ArenaTimes > 0)
        {
            if (RedPotManger.pvpBtnNum == 0)
            {
                RedPotManger.pvpBtnNum = 1;
            }

            awardText += Singleton<TextDataManger>.Instance.LocalLanguageDesc(591) + info.ArenaTimes;
            DF.jjcNum = DF.jjcNum + info.ArenaTimes;
        }

        // The diamonds gained appear only in the text. The balance itself is set from info.Diamond
        // below.
        if (info.GetDiamond > 0)
        {
            awardText += Singleton<TextDataManger>.Instance.LocalLanguageDesc(6) + info.GetDiamond;
        }

        // Each item is appended to the text and merged into the backpack. An existing stack grows
        // by the given amount and a new one starts with it.
        foreach (var kvPair in info.ItemDic)
        {
            awardText = awardText + Singleton<TextDataManger>.Instance.LocalLanguageDesc(20) +
                  GameData.GetIteamName(kvPair.Key) + " " + kvPair.Value + Singleton<TextDataManger>.Instance.LocalLanguageDesc(248);
            if (DF.bpItemDataDic.ContainsKey(kvPair.Key))
            {
                DF.bpItemDataDic[kvPair.Key].count += kvPair.Value;
            }
            else
            {
                DF.bpItemDataDic.Add(kvPair.Key, new Iteam
                {
                    iteamID = kvPair.Key,
                    count = kvPair.Value
                });
            }
        }

        DF.playerData.Diamond = info.Diamond;
        DF.dhqNum = info.Voucher;
        // The VIP check runs before DF.DHQCoast is overwritten, because it compares the old total
        // with the new one.
        CheckVipAddChange(info.AllCostVoucher);
        DF.DHQCoast = info.AllCostVoucher;

        NewShopPanel.Instance.UpdateMoshiNumText();
        NewShopPanel.Instance.UpdateDHQNum();
        ATMTools.DisposeBackPackInfo();
        OpenMessageBox(awardText, 50);
    }

    /// <summary>
    /// 发送兑换码接口
    /// </summary>
    /// <param name="code"></param>
    public async void SendNetDHPanel(int code)
    {
        // Result -1 plays the error sound and shows text 355. Any other result is success. The
        // shop's diamond and voucher displays refresh after both.
        var res = await NetManager.Instance.GameService.VoucherConvert(code);
        switch (res.Result)
        {
            case -1:
                AudioManager.Instance.PlayAudioEffect("提示_异常提示时_背包不足道具不足等", 1, 1f);
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(355));
                break;
            default:
                // The gain is the server's diamond total minus the old local one, computed before
                // the overwrite. Going from 100 to 160 shows 60.
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(377) + (res.Diamond - DF.playerData.Diamond) +
                        Singleton<TextDataManger>.Instance.LocalLanguageDesc(21));
                CheckVipAddChange(res.AllCostVoucher);
                DF.playerData.Diamond = res.Diamond;
                DF.dhqNum = res.Voucher;
                DF.DHQCoast = res.AllCostVoucher;
                break;
        }

        NewShopPanel.Instance.UpdateMoshiNumText();
        NewShopPanel.Instance.UpdateDHQNum();
    }

    /// <summary>
    /// Empties the local purchase-limit dictionary, then replaces it with the server's copy. A null
    /// reply leaves it empty.
    /// </summary>
    public async void GetHasBuyACItemList()
    {
        if (DF.playerData.hasBuyACIteam.Count >= 0)
        {
            DF.playerData.hasBuyACIteam.Clear();
        }
        else
        {
            DF.playerData.hasBuyACIteam = new Dictionary<int, int>();
        }

        var res = await NetManager.Instance.GameService.LoadProductLimit();
        if (res != null)
        {
            DF.playerData.hasBuyACIteam = res;
        }
    }

    /// <summary>
    /// Each branch finds the entry of DF.productList whose Amount equals id. Result -1 destroys the
    /// timer named after its ItemId, -2 raises NetBugNum, -3 sets its stock to 0, and -4 records it
    /// as bought up to LimitTimes.
    /// </summary>
    public async void SendBuyActivityProduct(int id, int quantity)
    {
        ProductResponse info = await NetManager.Instance.GameService.Product(id, quantity);
        switch (info.Result)
        {
            case -1:
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(366));
                foreach (var product in DF.productList)
                {
                    if (product.Amount == id)
                    {
                        TimerManager.Instance.Destroy(product.ItemId.ToString());
                        break;
                    }
                }

                break;
            case -2:
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(354));
                DF.NetBugNum++;
                break;
            case -3:
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(367));
                foreach (var product in DF.productList)
                {
                    if (product.Amount == id)
                    {
                        product.LeftNum = 0;
                        break;
                    }
                }

                break;
            case -4:
                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(368));
                foreach (var product in DF.productList)
                {
                    if (product.Amount == id)
                    {
                        if (DF.playerData.hasBuyACIteam.ContainsKey(product.Amount))
                        {
                            DF.playerData.hasBuyACIteam[product.Amount] = product.LimitTimes;
                        }
                        else
                        {
                            DF.playerData.hasBuyACIteam.Add(product.Amount, product.LimitTimes);
                        }

                        break;
                    }
                }

                break;
            default:
                // On success diamonds take the server total. With quantity 2, stock goes from 5 to
                // 3, the bought count from 1 to 3, and the backpack gains 2.
                DF.playerData.Diamond = info.Diamond;
                foreach (var product in DF.productList)
                {
                    if (product.Amount == id)
                    {
                        // On success, stock, bought count and backpack all change by quantity. Diamonds
                        // take the server total.
                        product.LeftNum = product.LeftNum - quantity;
                        // 限购
                        if (DF.playerData.hasBuyACIteam.ContainsKey(product.Amount))
                        {
                            DF.playerData.hasBuyACIteam[product.Amount] =
                                DF.playerData.hasBuyACIteam[product.Amount] + quantity;
                        }
                        else
                        {
                            DF.playerData.hasBuyACIteam.Add(product.Amount, quantity);
                        }

                        if (DF.bpItemDataDic.ContainsKey(product.ItemId))
                        {
                            DF.bpItemDataDic[product.ItemId].count += quantity;
                        }
                        else
                        {
                            DF.bpItemDataDic.Add(product.ItemId,
                                new Iteam
                                {
                                    iteamID = product.ItemId,
                                    count = quantity
                                });
                        }

                        ATMTools.DisposeBackPackInfo();
                        break;
                    }
                }

                ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(369));
                break;
        }

        // The activity panel and tip refresh after every result. Both instances are assumed to
        // exist.
        ActivityPanel.Instance.UpdateActivityInfo();
        ActivityTipIteamInfo.Instance.UpdateText();
    }

    /// <summary>
    /// 交易行 买入 / 卖出 确认    1 买入 2 卖出
    /// </summary>
    public async void SendTrade(int itemId, int type, int count)
    {
        // Items without a name, and item 0, are not sent.
        if (GameData.GetIteamName(itemId) == string.Empty || itemId == 0)
        {
            return;
        }

        // Type 1 buys and type 2 sells. The market panel's OnTrade gets the server reply in both
        // cases, and other types send nothing.
        switch (type)
        {
            case 1:
                var buyRes = await NetManager.Instance.GameService.TradingBankBuy(itemId, count);
                MarketPanelPageVersion.Instance.OnTrade(type, itemId, buyRes, count);
                break;
            case 2:
                var sellRes = await NetManager.Instance.GameService.TradingBankSell(itemId, count);
                MarketPanelPageVersion.Instance.OnTrade(type, itemId, sellRes, count);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 获取物品开启面板
    /// </summary>
    /// <param name="gifts"></param>
    public void AwardPanel(List<int> gifts)
    {
        // The reward type is recorded in SignStage even when no gifts follow.
        DF.SignStage.Add(DF.RewardType);
        if (ActivityPanel.Instance != null && UIManager.Instance.IsOpen(EnumUIType.ActivityPanel))
        {
            ActivityPanel.Instance.UpdateInfoData();
        }

        // Items go to the backpack once per occurrence, and award type 5 makes OK only close the
        // panel.
        if (gifts.Count != 0)
        {
            BackPackAddIteamList(gifts);
            AwardIteam(5, 0, 0, gifts, false);
        }
    }

    /// <summary>
    /// Same as the list overload, but each entry carries its own count.
    /// </summary>
    public void AwardPanel(Dictionary<int, int> gifts)
    {
        DF.SignStage.Add(DF.RewardType);
        if (ActivityPanel.Instance != null && UIManager.Instance.IsOpen(EnumUIType.ActivityPanel))
        {
            ActivityPanel.Instance.UpdateInfoData();
        }

        if (gifts.Count != 0)
        {
            BackPackAddIteamList(gifts);
            AwardIteam(5, 0, 0, gifts, false);
        }
    }

    /// <summary>
    /// 礼包道具上传背包
    /// </summary>
    /// <param name="items"></param>
    public void BackPackAddIteamList(List<int> items)
    {
        // A null or empty list returns before the backpack view is redrawn.
        if (items == null || items.Count == 0)
        {
            return;
        }

        // Each occurrence adds one. [7, 7, 9] adds 2 to item 7 and 1 to item 9.
        for (int i = 0; i < items.Count; i++)
        {
            if (DF.bpItemDataDic.ContainsKey(items[i]))
            {
                DF.bpItemDataDic[items[i]].count++;
            }
            else
            {
                DF.bpItemDataDic.Add(items[i],
                    new Iteam
                    {
                        iteamID = items[i],
                        count = 1
                    });
            }
        }

        ATMTools.DisposeBackPackInfo();
    }

    public void BackPackAddIteamList(Dictionary<int, int> items)
    {
        if (items == null || items.Count == 0)
        {
            return;
        }

        // Each value is added to an existing stack or starts a new one. {7: 3} on an existing
        // count of 2 gives 5.
        foreach (var item in items)
        {
            if (DF.bpItemDataDic.ContainsKey(item.Key))
            {
                DF.bpItemDataDic[item.Key].count += item.Value;
            }
            else
            {
                DF.bpItemDataDic.Add(item.Key,
                    new Iteam
                    {
                        iteamID = item.Key,
                        count = item.Value
                    });
            }
        }

        ATMTools.DisposeBackPackInfo();
    }

    // 点击确定按钮
    public void CloseMessageBoxPanel()
    {
        noticeboard.gameObject.SetActive(false);
    }

    /// <summary>
    /// The stored username is sent with type 1, and the board closes without waiting for the reply.
    /// </summary>
    private void CloseForbiddenChatPanel()
    {
        ForbiddenChat(_username, 1);
        noticeboard.gameObject.SetActive(false);
    }


    public void MessageBoxPanel_OkOnclik()
    {
        Debug.Log("OK");
        noticeboard.gameObject.SetActive(false);
    }

    /// <summary>
    /// Empty text shows nothing. Each call creates a new toast under hudNode and schedules a check
    /// in 3 seconds.
    /// </summary>
    public void ShowHUD(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }

        hudNode.gameObject.SetActive(true);
        // The clone is parented and reset to unit scale and no rotation, so it lines up inside
        // hudNode whatever the prefab's own transform.
        GameObject hudObj = Instantiate(hud, hudNode);
        hudObj.transform.SetParent(hudNode);
        hudObj.transform.localScale = Vector3.one;
        hudObj.transform.localRotation = Quaternion.identity;
        hudObj.GetComponentInChildren<HudComponent>().Str = str;
        // Each toast schedules its own CloseHUDPanel. The node hides only at a check that finds no
        // children left.
        Invoke("CloseHUDPanel", 3f);
    }

    private void CloseHUDPanel()
    {
        if (hudNode.childCount == 0)
        {
            hudNode.gameObject.SetActive(false);
        }
    }

    //显示断网连接界面

    public void shouNetConectTip(string str)
    {
        netTip.gameObject.SetActive(true);
        textTip.text = str;
    }

    //关闭断网连接界面
    public void CloseNetConectTip()
    {
        netTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the variation effect and sound, then hides it after 2 seconds through an Invoke by
    /// name.
    /// </summary>
    public void StartBYAnimation()
    {
        BY_Animation.gameObject.SetActive(true);
        AudioManager.Instance.PlayAudioEffect("变异提示", 1, 1f);
        Invoke("CloseBYAnimation", 2);
    }

    public void CloseBYAnimation()
    {
        BY_Animation.gameObject.SetActive(false);
    }

    /// <summary>
    /// 加载场景异步
    /// </summary>
    /// <param name="sceneName"></param>
    /// <param name="onLoaded"></param>
    public void LoadScene(string sceneName, LoadSceneEvent onLoaded)
    {
        // Time resumes before the load so the cloud animation and coroutine are not frozen by a
        // paused timeScale.
        Instance.ContinueGame();
        // Storing the callback replaces any callback that has not run yet.
        OnLoadScene = onLoaded;
        白云闭幕式(1f);
        // Update finishes the job: it activates the scene when the clouds have played and calls
        // OnLoadScene when the load is done.
        StartCoroutine(LoadScene(sceneName));
    }

    /// <summary>
    /// 进入循环圈单机场景
    /// </summary>
    public void GotoXHQLocalScence()
    {
        // Loads the local green-circle scene, resets the four per-tower counters and opens the
        // clouds. This mirrors the XHQ popup branch, which loads the network scene.
        加载场景中阀 = true;
        LoadScene("FB_xunhuanquanLocal", () =>
        {
            print("成功切换场景");
            for (int i = 0; i < 4; i++)
            {
                DF.DataTrAttValue[i] = 0;
                DF.DataTrDeathEnemy[i] = 0;
            }

            白云开幕式(1f);
        });
    }

    /// <summary>
    /// 开始异步加载场景
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    private IEnumerator LoadScene(string sceneName)
    {
        // Waiting one end of frame gives the cloud closing, started just before, a frame to begin
        // before loading starts.
        yield return new WaitForEndOfFrame();
        asyn = SceneManager.LoadSceneAsync(sceneName);
        // With activation off, Unity holds the load at 90% and isDone stays false until Update
        // allows activation.
        asyn.allowSceneActivation = false;
        // The coroutine ends only when the load has completed, after activation.
        yield return asyn;
    }

    /// <summary>
    /// Makes sure the clouds are active, plays the opening state (Type 1) and hides them 2 seconds
    /// later.
    /// </summary>
    public void HideWhiteClouds()
    {
        if (!whiteCloudsAnimator.gameObject.activeSelf)
        {
            whiteCloudsAnimator.gameObject.SetActive(true);
        }

        whiteCloudsAnimator.SetInteger("Type", 1);
        // The deactivation is scheduled by name, so a second call within 2 seconds schedules a
        // second one.
        Invoke(nameof(Invoke_HideWhiteClouds), 2f);
    }

    private void Invoke_HideWhiteClouds()
    {
        whiteCloudsAnimator.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the chat button by scaling it to zero and marks a load as running. The closing state
    /// (Type 2) and speed are set only when the clouds are inactive, so a curtain that is already
    /// up is left as it is.
    /// </summary>
    public void 白云闭幕式(float c播放速度 = 1f)
    {
        ChatPanel.Instance.chatPanelBtn.transform.localScale = Vector3.zero;
        加载场景中阀 = true;
        if (!whiteCloudsAnimator.transform.gameObject.activeSelf)
        {
            whiteCloudsAnimator.transform.gameObject.SetActive(true);
            whiteCloudsAnimator.SetInteger("Type", 2);
            whiteCloudsAnimator.speed = c播放速度;
        }
    }

    /// <summary>
    /// Opens the curtain (Type 1), re-enables the ad button, clears the boss flags and resets the
    /// per-scene managers that exist. The clouds are removed after a delay.
    /// </summary>
    public void 白云开幕式(float c播放速度 = 1f)
    {
        whiteCloudsAnimator.gameObject.SetActive(true);
        whiteCloudsAnimator.SetInteger("Type", 1);
        whiteCloudsAnimator.speed = c播放速度;
        // Re-enabled here because the ad listener in AwardIteam disables it.
        adsX2Btn.interactable = true; //广告可进行交互
        if (GameController.Instance != null)
        {
            GameController.Instance.使某地形打开(DF.playerData.DataBoNum);
        }

        // All three boss-phase flags reset on each scene opening, so a new scene never starts
        // inside the boss phase.
        DF.GoBoos时期阀 = false;
        DF.GoBoos时期_准备阀 = false;
        DF.GoBoos结算请求 = false;
        if (UIManageCC.Instance != null)
        {
            UIManageCC.Instance.ui_胜利界面已经打开阀 = false;
        }

        if (ScrEnemyManageCC.Instance != null)
        {
            ScrEnemyManageCC.Instance.当前刷波类型 = 0;
            ScrEnemyManageCC.Instance.每波敌人数量.Clear();
        }

        // The environment timers are deleted and "环境光cd__R" is added back with 180, so the scene's
        // environment timing starts over.
        if (YouHuaXingNeng_Cemetery_Scene.Instance != null)
        {
            YouHuaXingNeng_Cemetery_Scene.Instance.黑天白夜阀 = false;
            YouHuaXingNeng_Cemetery_Scene.Instance.起雾阀 = false;
            YouHuaXingNeng_Cemetery_Scene.Instance.没有起雾阀 = true;
            Utils.GetTimeDicByKey("环境光cd__R", 180, "删除key");
            Utils.GetTimeDicByKey("ls_CD_Fog__", 1, "删除key");
            Utils.GetTimeDicByKey("没有起雾的时间cd__R", 1, "删除key");
            Utils.GetTimeDicByKey("环境光cd__R", 180, "再加进来");
        }

        // The delay is 1 × c播放速度 seconds, so a speed of 1.5 waits 1.5 seconds.
        Invoke(nameof(删除白云预制件), 1f * c播放速度);
    }

    /// <summary>
    /// Hides the clouds and clears DF.PVPOver.
    /// </summary>
    public void 删除白云预制件()
    {
        whiteCloudsAnimator.gameObject.SetActive(false);
        // The loading flag is cleared only when a GameController exists. In other scenes it stays
        // set and blocks BackStartPanel.
        if (GameController.Instance != null)
        {
            加载场景中阀 = false;
        }

        if (DF.PVPOver)
        {
            DF.PVPOver = false;
        }
    }

    // 显示胜利面板
    public void ShowVictory(string str)
    {
        // This overload clears the stored rewards, so the victory button goes straight back to the
        // main scene.
        victoryPanel.SetActive(true);
        victoryText.text = str;
        tempGetCoin = 0;
        tempGetDimond = 0;
        tempItemsDic = new Dictionary<int, int>();
    }

    /// <summary>
    /// Stores the rewards for the victory button. The dictionary reference itself is kept, so
    /// changes to it before the click show up in the award panel.
    /// </summary>
    public void ShowVictory(string str, long getCoin, long getDiamond, Dictionary<int, int> iteams)
    {
        victoryPanel.SetActive(true);
        victoryText.text = str;
        tempGetCoin = getCoin;
        tempGetDimond = getDiamond;
        tempItemsDic = iteams;
    }

    /// <summary>
    /// 展示物品
    /// </summary>
    /// <param name="getCoin">获得的金币数量</param>
    /// <param name="getDiamond">获得的钻石数量</param>
    /// <param name="iteams">物品</param>
    public void AwardIteam(int type, long getCoin, long getDiamond, List<int> iteams, bool isHasAdsBtn)
    {
        // Shows the award panel for a list of item IDs. Old cards are destroyed, and the OK action
        // is set from the type. Repeated IDs are grouped into one card with a count.
        awardIteampanel.gameObject.SetActive(true);
        coinsNum.text = getCoin.ToString();
        diamondsNum.text = getDiamond.ToString();
        // Here the ad button depends only on isHasAdsBtn, unlike the dictionary overload, which
        // also checks ad initialisation.
        adsX2Btn.gameObject.SetActive(isHasAdsBtn);
        // Destroy is deferred to the end of the frame, so childCount and the indexes stay stable
        // while this loop runs.
        for (int i = 0; i < showViewPoint.childCount; i++)
        {
            UnityEngine.Object.Destroy(showViewPoint.GetChild(i).gameObject);
        }

        okBtn_awardIteampanel.onClick.RemoveAllListeners();
        // Any type other than 5 makes OK return to the main scene with the victory image shown.
        // Type 5 only closes the panel.
        if (type != 5)
        {
            vectoryImage.gameObject.SetActive(true);
            okBtn_awardIteampanel.onClick.AddListener(() =>
            {
                awardIteampanel.gameObject.SetActive(false);
                BackGameScence();
            });
        }
        else
        {
            vectoryImage.gameObject.SetActive(false);
            okBtn_awardIteampanel.onClick.AddListener(() =>
            {
                awardIteampanel.gameObject.SetActive(false);
            });
        }

        // With no items the panel shows only the coin and diamond counts.
        if (iteams.Count == 0)
        {
            return;
        }

        // Items are counted by ID. [3, 3, 4] gives a card for 3 with count 2 and a card for 4 with
        // count 1.
        var baseItems = new Dictionary<int, IteamInfo>();
        for (int i = 0; i < iteams.Count; i++)
        {
            if (baseItems.ContainsKey(iteams[i]))
            {
                baseItems[iteams[i]].count++;
            }
            else
            {
                var singleData = GameData.iteamDataManager.GetData(iteams[i]);
                baseItems.Add(iteams[i], new IteamInfo
                {
                    count = 1,

                    id = iteams[i],
                    rarity = singleData.Rarity,
                    type = singleData.Type,
                });
            }
        }

        foreach (var item in baseItems)
        {
            GameObject card = UnityEngine.Object.Instantiate(skillBook, showViewPoint.transform.position,
                Quaternion.identity);
            card.transform.SetParent(showViewPoint);
            card.transform.localScale = new Vector3(1f, 1f, 1f);
            card.GetComponent<SkillBookForAwardPanel>().UpdateSkillInfo(item.Value);
            card.transform.Find("IsSelect").GetComponent<Toggle>().isOn = false;
            card.transform.Find("IsSelect").GetComponent<Toggle>().enabled = false;
        }
    }

    /// <summary>
    /// Shows the award panel for an ID-to-count dictionary. Each entry becomes one card, and the OK
    /// action depends on the type.
    /// </summary>
    public void AwardIteam(int type, long getCoin, long getDiamond, Dictionary<int, int> iteams, bool isHasAdsBtn)
    {
        awardIteampanel.gameObject.SetActive(true);
        coinsNum.text = getCoin.ToString();
        diamondsNum.text = getDiamond.ToString();
        // The double-reward button appears only when the caller asks for it and AdsManager reports
        // a successful initialisation.
        adsX2Btn.gameObject.SetActive(isHasAdsBtn && AdsManager.Instance.IsInitSuccess());
        for (int i = 0; i < showViewPoint.childCount; i++)
        {
            UnityEngine.Object.Destroy(showViewPoint.GetChild(i).gameObject);
        }


        adsX2Btn.onClick.RemoveAllListeners();
        // The button is disabled at once so one award cannot start two ads, and DF.AdsType is set
        // to 3 before the reward ad shows.
        adsX2Btn.onClick.AddListener(() =>
            {
                Debug.Log("看广告");
                adsX2Btn.interactable = false;
                DF.AdsType = 3;
                AdsManager.Instance.ShowRewardAd(); // 只有看完全才给予全部奖励
            }
        );

        okBtn_awardIteampanel.onClick.RemoveAllListeners();
        // Type 6 returns through BackGameScenceNPGudeTip, passing true for layers 5, 8 and 20.
        // Type 5 only closes. Other types return through BackGameScence.
        if (type == 6)
        {
            vectoryImage.gameObject.SetActive(true);
            okBtn_awardIteampanel.onClick.AddListener(() =>
            {
                awardIteampanel.gameObject.SetActive(false);
                BackGameScenceNPGudeTip(DF.playerData.DataBoNum == 5 || DF.playerData.DataBoNum == 8 ||
                                        DF.playerData.DataBoNum == 20);
            });
        }
        else if (type == 5)
        {
            vectoryImage.gameObject.SetActive(false);
            okBtn_awardIteampanel.onClick.AddListener(() =>
            {
                awardIteampanel.gameObject.SetActive(false);
            });
        }
        else
        {
            vectoryImage.gameObject.SetActive(true);
            okBtn_awardIteampanel.onClick.AddListener(() =>
            {
                awardIteampanel.gameObject.SetActive(false);
                BackGameScence();
            });
        }

        // Unlike the list overload, the OK action is already set when this returns early.
        if (iteams.Count == 0)
        {
            return;
        }

        // A card is created even when GameData has no data for the ID. It is then left without
        // item info.
        foreach (var item in iteams)
        {
            GameObject card = UnityEngine.Object.Instantiate(skillBook, showViewPoint.transform.position,
                Quaternion.identity);
            card.transform.SetParent(showViewPoint);
            card.transform.localScale = new Vector3(1f, 1f, 1f);
            var iteamData = GameData.iteamDataManager.GetData(item.Key);
            if (iteamData != null)
            {
                card.GetComponent<SkillBookForAwardPanel>().UpdateSkillInfo(new IteamInfo
                {
                    id = item.Key,
                    count = item.Value,

                    rarity = iteamData.Rarity,
                    type = iteamData.Type,
                });
            }

            card.GetComponent<SkillBookForAwardPanel>().select.isOn = false;
            card.GetComponent<SkillBookForAwardPanel>().select.enabled = false;
        }
    }
    
    /// <summary>
    /// Applies the doubled boss reward after an ad. A null reply shows text 355. Otherwise gold,
    /// diamonds and the layer take the server values, and the award panel shows the doubled gains.
    /// </summary>
    public async void DoubleAwardAds(int type)
    {
        var res = await NetManager.Instance.GameService.BossEndAgain(type);
        if (res == null)
        {
            ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(355));
        }
        else
        {
            // Gold and diamonds are server totals, so they replace the local values.
            DF.playerData.DataGold = res.Gold;
            DF.playerData.Diamond = res.Diamond;
            DF.playerData.DataBoNum = res.Layer;
            DF.playerData.DataBoNum_yg = res.Layer + 999;
            if (res.Layer == 5)
            {
                DF.first2Layer = true;
            }

            // The reply's items go into the backpack at their listed counts. Only the display
            // below shows them doubled.
            BackPackAddIteamList(res.ItemDic);
            // Item 500031 is set to FhbAmount, not added to. An amount of 0 or less removes it
            // from the backpack.
            if (res.FhbAmount > 0)
            {
                if (DF.bpItemDataDic.ContainsKey(500031))
                {
                    DF.bpItemDataDic[500031].count = res.FhbAmount;
                }
                else
                {
                    DF.bpItemDataDic.Add(500031, new Iteam
                    {
                        iteamID = 500031,
                        count = res.FhbAmount
                    });
                }
            }
            else
            {
                if (DF.bpItemDataDic.ContainsKey(500031))
                {
                    DF.bpItemDataDic.Remove(500031);
                }
            }

            ATMTools.DisposeBackPackInfo();
            // Gold 50 and item {7: 3} display as 100 and {7: 6}. This is the number on screen,
            // while the backpack got the reply values above.
            var doubledItems = new Dictionary<int, int>();
            if (res.ItemDic.Count > 0)
            {
                foreach (var item in res.ItemDic)
                {
                    doubledItems.Add(item.Key, item.Value * 2);
                }
            }

            // Type 6 makes OK return through BackGameScenceNPGudeTip.
            AwardIteam(6, (res.GetGold * 2), (res.GetDiamond * 2), doubledItems, false);
        }
    }

    /// <summary>
    /// 判定藏经阁购买个数
    /// </summary>
    /// <param name="cSkill阶"></param>
    /// <returns></returns>
    public int Get藏经阁个数By已选SkillId(List<int> cSkill阶)
    {
        // An empty list gives the base of 6.
        if (cSkill阶.Count == 0)
        {
            return 6;
        }

        // The base is 6. One is added when at least four entries are tier 2 or 3. For i from 1 to
        // 7, one is added when the tier-3 count is at least 2i and one when the tier-2 count is at
        // least 4i. The result is capped at 12.
        int 导出个数 = 6;
        int 获取4阶以上技能书个数 = 0;
        int[] 阶数弟子 = new int[4];
        // Each entry has to be 1, 2 or 3. Anything else ends the count at the base of 6.
        for (int i = 0; i < cSkill阶.Count; i++)
        {
            if (cSkill阶[i] <= 0 || cSkill阶[i] >= 4)
            {
                return 6;
            }

            if (cSkill阶[i] == 1) //一阶
            {
                阶数弟子[1] += 1;
            }
            else if (cSkill阶[i] == 2) //二阶
            {
                获取4阶以上技能书个数 += 1;
                阶数弟子[2] += 1;
            }
            else if (cSkill阶[i] == 3) //三阶
            {
                获取4阶以上技能书个数 += 1;
                阶数弟子[3] += 1;
            }
        }

        // [3, 3, 3, 2] has four tier-2 or tier-3 entries, so it gets this bonus and reaches 7.
        if (获取4阶以上技能书个数 >= 4)
        {
            导出个数 += 1;
        }

        // For [3, 3, 3, 2], the tier-3 count of 3 passes i = 1 (at least 2) but not i = 2, and the
        // tier-2 count of 1 never passes, giving 8.
        for (int i = 1; i < 8; i++)
        {
            if (阶数弟子[3] >= 2 * i) // 获取三技个数足够的加成
            {
                导出个数 += 1;
            }

            if (阶数弟子[2] >= 4 * i)
            {
                导出个数 += 1;
            }
        }

        // The uncapped maximum is 6 + 1 + 7 + 7 = 21, so large selections stop at 12.
        if (导出个数 >= 12)
        {
            导出个数 = 12;
        }

        return 导出个数;
    }

    /// <summary>
    /// Sends the whole local total score with the chosen mode, sets diamonds to the returned value,
    /// zeroes the local score and returns to the main scene.
    /// </summary>
    public async void 积分兑换魔石(int c兑换方式 = 1)
    {
        // The score is sent and then zeroed whatever the reply, and the returned diamond value
        // replaces the balance directly.
        var diamond = await NetManager.Instance.GameService.ConvertDiamond(DF.playerData.TotalScore, c兑换方式);
        DF.playerData.Diamond = diamond;
        DF.playerData.TotalScore = 0;
        BackGameScence();
    }

    /// <summary>
    /// Uses the same count as Get藏经阁个数By已选SkillId, but an entry outside 1 to 3 gives false. True
    /// means c购买个数 is at most the capped count: with a count of 8, buying 8 gives true and buying 9
    /// gives false.
    /// </summary>
    private bool Get藏经阁是否正确数量(List<int> cSkill阶, int c购买个数) // 以下与Get藏经阁个数By已选SkillId方法完全一致 导出个数处不一样
    {
        int 导出个数 = 6;
        int 获取4阶以上技能书个数 = 0;
        int[] 阶数弟子 = new int[4];
        for (int i = 0; i < cSkill阶.Count; i++)
        {
            if (cSkill阶[i] <= 0 || cSkill阶[i] >= 4)
            {
                return false;
            }

            if (cSkill阶[i] == 1) //一阶
            {
                阶数弟子[1] += 1;
            }
            else if (cSkill阶[i] == 2) //二阶
            {
                获取4阶以上技能书个数 += 1;
                阶数弟子[2] += 1;
            }
            else if (cSkill阶[i] == 3) //三阶
            {
                获取4阶以上技能书个数 += 1;
                阶数弟子[3] += 1;
            }
        }

        if (获取4阶以上技能书个数 >= 4)
        {
            导出个数 += 1;
        }

        for (int i = 1; i < 8; i++)
        {
            if (阶数弟子[3] >= 2 * i) // 获取三技个数足够的加成
            {
                导出个数 += 1;
            }

            if (阶数弟子[2] >= 4 * i)
            {
                导出个数 += 1;
            }
        }

        Debug.Log("ls_导出个数 = " + 导出个数);
        if (导出个数 >= 12)
        {
            导出个数 = 12;
        }

        // An empty list gives a count of 6 here too, so up to six purchases pass.
        if (c购买个数 > 导出个数)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Stores the remaining library tries from the purchase-history reply. A null reply leaves
    /// DF.cjgNum unchanged.
    /// </summary>
    public async void GetcjgLeftNum()
    {
        var res = await NetManager.Instance.GameService.InitPurchaseHistory();
        if (res != null)
        {
            DF.cjgNum = res.LibraryTimes;
        }
    }

    // 乐辰登录验证
    public async void OnLeChenLogin(int isLogin, int phone, string sign, string timestamp, string userId)
    {
        // A failed platform login shows the original panel and a toast. A successful one is
        // checked by the gateway before the register call.
        if (isLogin == 1)
        {
            Debug.Log("登录成功");
            Debug.Log(phone == 1 ? "已绑定手机" : "未绑定手机");
            // 验证登陆
            if (await NetManager.Instance.GatewayService.TalleTiaVerify(userId, timestamp, sign))
            {
                // The run's ContextId goes with the login-register request.
                var res = await NetManager.Instance.GatewayService.TalleTiaLoginRegisterAsync(userId, Instance.ContextId);
                // Result -3 shows the blocked-account text with the username and group. Result -4
                // shows text 298. Both open the clouds. Any other result passes the player to
                // LoginUI. Each branch first cancels a pending LongTimeSave.
                switch (res.Result)
                {
                    case -3:
                        CancelInvoke("LongTimeSave");
                        Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(297) +
                                                res.Player.Username +
                                                Singleton<TextDataManger>.Instance.LocalLanguageDesc(299) +
                                                DF.QQGroup, 40);
                        Instance.白云开幕式(1.5f);
                        break;
                    case -4:
                        CancelInvoke("LongTimeSave");
                        Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(298), 40);
                        Instance.白云开幕式(1.5f);
                        break;
                    default:
                        CancelInvoke("LongTimeSave");
                        LoginUI.Instance.OnLogin(res.Player);
                        break;
                }
                
            }
            else
            {
                // When the gateway rejects the signature, the original panel comes back with a
                // toast.
                ShowOriginalPanel();
                Instance.ShowHUD("账号验证失败");
            }

        }
        else
        {
            ShowOriginalPanel();
            Instance.ShowHUD("登录失败");
        }
    }

    /// <summary>
    /// Opens the clouds and shows text 328 with the group. OnLeChenLogin cancels it once the
    /// register call has returned.
    /// </summary>
    private void LongTimeSave()
    {
        Instance.白云开幕式(1.5f);
        Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(328) + DF.QQGroup, 40);
    }

    public void ShowOriginalPanel()
    {
        originalPanel.SetActive(true);
    }

    /// <summary>
    /// A result of 1 starts polling the order every second. Any other result shows a failure toast.
    /// </summary>
    public void LeChenPay(int result)
    {
        if (result == 1)
        {
            // Each tick runs InvokeVerify. The polling stops on a server confirmation or after 120
            // ticks.
            InvokeRepeating(nameof(InvokeVerify), 1f, 1f);
        }
        else
        {
            ShowHUD("交易失败");
        }
    }

    /// <summary>
    /// Counts the polls of the current order. It resets to 0 on success and on giving up.
    /// </summary>
    private int verifyTimes = 0;

    /// <summary>
    /// Each tick asks the server to finalise DF.ExInfo. A non-null reply stops the polling and
    /// stores the voucher count, total score and total voucher spend.
    /// </summary>
    private async void InvokeVerify()
    {
        verifyTimes++;
        // InvokeRepeating does not wait for this await, so a slow reply can overlap with the next
        // tick's request.
        var res = await NetManager.Instance.GameService.TalleTiaFinalizeTxn(DF.ExInfo);
        if (res != null)
        {
            verifyTimes = 0;
            CancelInvoke(nameof(InvokeVerify));
            ShowHUD("交易成功");
            DF.dhqNum = res.Voucher;
            DF.playerData.TotalScore = res.TotalScore;
            DF.DHQCoast = res.AllCostVoucher;
            if (NewShopPanel.Instance != null)
            {
                NewShopPanel.Instance.UpdateDHQNum();
            }
        }

        // 120 ticks at one second apart means the client gives up after about two minutes and
        // shows a failure toast.
        if (verifyTimes >= 120)
        {
            verifyTimes = 0;
            ShowHUD("订单验证失败");
            CancelInvoke(nameof(InvokeVerify));
        }
    }
}
