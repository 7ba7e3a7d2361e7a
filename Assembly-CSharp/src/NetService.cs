/*
 * Unity component that owns the client socket, sends GameMsg requests and routes the server's
 * replies to the game's panels and managers. ClientSession pushes each received message through
 * AddNetPkg into a locked queue, and Update takes one message per frame and passes it to
 * ProcessMessage. ProcessMessage shows an error box when Error is nonzero, and otherwise
 * dispatches on Cmd to UI singletons or updates the shared DF data. Init creates the socket that
 * SendMessage reads, and SendMessage calls Init again whenever there is no session. AwardPanel and
 * OnSign change DF's backpack, sign and gold data directly.
 */
using BellShare;
using System.Collections.Generic;
using UnityEngine;

public class NetService : MonoBehaviour
{
    /// <summary>
    /// Set in both Start and Init; ClientSession reaches the queue through this field.
    /// </summary>
    public static NetService Instance;
    /// <summary>
    /// Created in Init and null until Init runs.
    /// </summary>
    private BellSocket<ClientSession, GameMsg> client;
    /// <summary>
    /// Written by AddNetPkg from the session's receive callback and drained by Update; both sides
    /// take queueLock before changing it.
    /// </summary>
    Queue<GameMsg> messageQueue = new Queue<GameMsg>();
    public void Start()
    {
        Instance = this;
    }


    /// <summary>
    /// Each call builds a new BellSocket and starts a new connection, replacing whatever client
    /// held before.
    /// </summary>
    public void Init()//初始化网络连接，端口
    {
        Instance = this;
        client = new BellSocket<ClientSession, GameMsg>();
        // Maps the library's log levels 0 to 3 onto Unity Debug calls with a prefix; any other
        // level is dropped. Example: lv 1 with "x" logs the warning "Warn:x".
        client.SetLog(true, (string msg, int lv) =>
        {
            switch (lv)
            {
                case 0:
                    msg = "Log:" + msg;
                    Debug.Log(msg);
                    break;
                case 1:
                    msg = "Warn:" + msg;
                    Debug.LogWarning(msg);
                    break;
                case 2:
                    msg = "Error:" + msg;
                    Debug.LogError(msg);
                    break;
                case 3:
                    msg = "Info:" + msg;
                    Debug.Log(msg);
                    break;
                default:
                    break;
            }
        });
        // IPAdress is a public field, so a value set on the component in the Unity inspector
        // replaces the initializer used here.
        client.StartAsClient(IPAdress, 666);
        Common.Log("Init NetSvc...");
    }

    // 发送数据包
    public void SendMessage(GameMsg msg)
    {
        // With no session, msg is not sent or kept for later; a new connection is started instead.
        if (client.Session != null)
        {
            client.Session.SendMessage(msg);
        }
        else
        {
            Common.Log("服务器未连接");
            Init();
        }
    }

    //将请求添加到队列
    public static readonly string queueLock = "lock";
    public void AddNetPkg(GameMsg msg)
    {
        // Pairs with the lock in Update so an enqueue never interleaves with a dequeue.
        lock (queueLock)
        {
            messageQueue.Enqueue(msg);
        }
    }

    // 处理请求队列
    private void Update()
    {
        // Only one message is handled per frame, so a burst of five replies takes five frames to
        // process.
        if (messageQueue.Count > 0)
        {
            lock (queueLock)
            {
                GameMsg msg = messageQueue.Dequeue();
                // ProcessMessage runs while the lock is held, so any AddNetPkg call waits until
                // this message has been handled.
                ProcessMessage(msg);
            }
        }
    }

    //应用程序退出
    public string IPAdress = "203.0.113.10";
    /// <summary>
    /// Sends a logout request on quit; if no session exists, SendMessage calls Init instead of
    /// sending.
    /// </summary>
    public void OnApplicationQuit()
    {
        GameMsg msg = new GameMsg { Cmd = (int)CMD.RlogOut };
        SendMessage(msg);
    }

    /// <summary>
    /// A nonzero Error takes precedence and Cmd is ignored. Example: a reply with Cmd RLogin and
    /// Error PasswordWrong only shows the message box, and LoginUI.OnLogin is never called.
    /// </summary>
    private void ProcessMessage(GameMsg msg)
    {
        if (msg.Error != 0)
        {
            // When the whiteCloudsAnimator object is active, 白云开幕式(1) is called before any error
            // box is opened.
            if (GameManager.Instance.whiteCloudsAnimator.transform.gameObject.activeSelf)
            {
                GameManager.Instance.白云开幕式(1);
            }
            // Each listed code logs its text and opens a box with 40 and 1; a code not listed here
            // is ignored without any box.
            switch ((ErrorCode)msg.Error)
            {
                case ErrorCode.Wrong:
                    Common.Log("客户端数据异常");
                    GameManager.Instance.OpenMessageBox("客户端数据异常", 40, 1);
                    break;
                case ErrorCode.Offline:
                    Common.Log("网络不稳定");
                    GameManager.Instance.OpenMessageBox("网络不稳定", 40, 1);
                    break;
                case ErrorCode.Repeat:
                    Common.Log("客户端数据异常", BellShare.LogType.Error);
                    GameManager.Instance.OpenMessageBox("客户端数据异常", 40, 1);
                    break;
                case ErrorCode.AccountOnline:
                    Common.Log("当前账号已经上线");
                    GameManager.Instance.OpenMessageBox("当前账号已经上线", 40, 1);
                    break;
                case ErrorCode.PasswordWrong:
                    Common.Log("密码错误");
                    GameManager.Instance.OpenMessageBox("密码错误", 40, 1);
                    break;
                case ErrorCode.AccountError:
                    Common.Log("用户名已经存在");
                    GameManager.Instance.OpenMessageBox("用户名已经存在", 40, 1);
                    // Registration errors for account and nickname also call SetOKBtnStaus on
                    // LoginUI after the box.
                    LoginUI.instance.SetOKBtnStaus();
                    break;
                case ErrorCode.NickNameError:
                    Common.Log("昵称已经存在");
                    GameManager.Instance.OpenMessageBox("昵称已经存在", 40, 1);
                    LoginUI.instance.SetOKBtnStaus();
                    break;
                case ErrorCode.AccountFormad:
                    Common.Log("账号和密码不符合规则");
                    GameManager.Instance.OpenMessageBox("账号和密码不符合规则", 40, 1);
                    break;
                case ErrorCode.NotEnoughPoints:
                    Common.Log("点数不足");
                    GameManager.Instance.OpenMessageBox("点数不足", 40, 1);
                    break;
                case ErrorCode.CDKEYZ://cdk码只有一种不存在或已被使用
                    Common.Log("激活码不存在或已被使用");
                    GameManager.Instance.OpenMessageBox("激活码不存在或已被使用", 40, 1);
                    break;
                case ErrorCode.Error_FightMyslef:
                    Common.Log("不能挑战自己");
                    GameManager.Instance.OpenMessageBox("不能挑战自己", 40, 1);
                    break;
                case ErrorCode.Error_NonePlayer:
                    Common.Log("对手不存在");
                    GameManager.Instance.OpenMessageBox("对手不存在", 40, 1);
                    break;
                case ErrorCode.Error_NotEnoughDiamond:
                    Common.Log("钻石数量不够");
                    GameManager.Instance.OpenMessageBox("钻石数量不够", 40, 1);
                    break;
                case ErrorCode.Error_BackToHall:
                    Common.Log("返回到主场景");
                    // This code alone passes a fourth string argument to OpenMessageBox.
                    GameManager.Instance.OpenMessageBox("返回到主场景", 40, 1, "重新加载游戏场景");
                    break;
                case ErrorCode.Error_TradeUpper:
                    Common.Log("交易已达上限");
                    GameManager.Instance.OpenMessageBox("交易已达上限", 40, 1);
                    break;
                case ErrorCode.Error_HasAwardd:
                    Common.Log("该奖励已被领取");
                    GameManager.Instance.OpenMessageBox("该奖励已被领取", 40, 1);
                    break;
            }
        }
        else
        {

            // Each command reads its own payload member of msg, such as intParam, strParam or
            // rspLogin; a command not listed does nothing.
            switch ((CMD)msg.Cmd)
            {
                case CMD.RLogin:
                    LoginUI.instance.OnLogin(msg.rspLogin.player);
                    break;
                case CMD.RRegister://注册账号返回0成功 其他返回错误码
                    LoginUI.instance.OnRegister(msg.rspRegister.result);
                    break;
                case CMD.RBossOver:
                    ScrEnemyManageCC.Instance.OnBossOver(msg.intParam.intParam);
                    break;
                case CMD.RDrop: // 关卡生成道具
                    GameManager.Instance.OnDrop(msg.intParam.intParam);
                    break;
                case CMD.RWave://怪物波数结束
                    ScrEnemyManageCC.Instance.OnWaveOver(msg.rspWave.type, msg.rspWave.gold, msg.rspWave.diamond, msg.rspWave.list);
                    break;
                case CMD.RLevelUp:
                    ScrUIRightPanle.Instance.OnLevelUp(msg.intParam.intParam);
                    break;
                case CMD.RJJCList:
                    // Only this list reply, RTowers and RPrice check their panel for null first;
                    // the other handlers call their singleton directly and need it to exist.
                    if (ScrUILeftPanle.Instance != null)
                    {
                        ScrUILeftPanle.Instance.OnJJCList(msg.rspRank.units);
                        JJCPanel.Instance.IntJJCpanel();
                    }
                    break;
                case CMD.RRank:
                    ScrUILeftPanle.Instance.OnRank(msg.rspRank.units);
                    break;
                case CMD.RBattle:
                    // RBattle reuses the rspLogin.player payload, as RClear does below.
                    JJCPanel.Instance.OnBattle(msg.rspLogin.player);
                    break;
                case CMD.RWin:
                    JJCManagerCC.Instance.OnWin(msg.intParam.intParam);
                    break;
                case CMD.RTake:
                    // The handler is chosen by the client-side DF.takeType, not by the message; a
                    // takeType other than 1, 2 or 3 does nothing.
                    switch (DF.takeType)
                    {
                        case 1:
                            GameManager.Instance.OnGoldSixSix(msg.strParam.strParam);
                            break;
                        case 2:
                            GameManager.Instance.OnSkill(msg.strParam.strParam);
                            break;
                        case 3:
                            GameManager.Instance.OnMedicine(msg.strParam.strParam);
                            break;
                    }
                    break;
                case CMD.RDailySign:
                    OnSign(msg.intParam.intParam);
                    break;
                case CMD.RTowers:
                    if (ScrUIRightPanle.Instance != null)
                        ScrUIRightPanle.Instance.OnTowers(msg.rspTowers.towers);
                    break;
				case CMD.RClear:	// 清空物品
					ScrTrManageCC.Instance.OnClear(msg.rspLogin.player);
					break;
                case CMD.RAddPoint:
                    ScrUIRightPanle.Instance.OnAddPoint(msg.strParam.strParam);
                    break;
                case CMD.RTradeList:
                    ScrUILeftPanle.Instance.OnTradeList(msg.rspTradeList.list);
                    // Refreshes the market page only when it exists and UIManager reports it open;
                    // the left panel gets the list either way.
                    if (MarketPanelPageVersion.Instance != null && UIManager.Instance.IsOpen(EnumUIType.MarketPanel))
                    {
                        MarketPanelPageVersion.Instance.IntMarketPanel();
                    }
                    
                    break;
                case CMD.RTrade:
                    MarketPanelPageVersion.Instance.OnTrade(msg.rspTrade.type, msg.rspTrade.price, msg.rspTrade.curPrice);
                    break;
                case CMD.REAdsOver:
                    GameManager.Instance.OnAdsOver(msg.rspAdOver.diamond, msg.rspAdOver.gold, msg.rspAdOver.itemID, msg.rspAdOver.times);
                    // The sign data string arrives with the ad reward and replaces DF.SignData
                    // after OnAdsOver runs.
                    DF.SignData = ZendaNix.Utils.Str2IntListNew(msg.rspAdOver.signData);
                    break;
                case CMD.RCode://兑换CDK
                    InputMessageBox.instance.OnCode(msg.rspCode.type, msg.rspCode.num);
                    break;
                case CMD.RPrice:
                    if (ScrUILeftPanle.Instance != null)
                        ScrUILeftPanle.Instance.OnPrice(msg.rspPrice.itemID, msg.rspPrice.todayPrice, msg.rspPrice.curPrice, msg.rspPrice.online, msg.rspPrice.all);
                    break;
                case CMD.RPost://关注
                    GameManager.Instance.OnPost(msg.strParam.strParam);
                    break;
                case CMD.RGoodsList:
                    // The goods list is replaced before the panel is refreshed, so it shows the new one.
                    DF.activityGoodList = msg.rspGoodsList.goods;
                    ATM.ATMTools.ChangeActivityIteamData();

                    if (ActivityPanel.Instance != null && UIManager.Instance.IsOpen(EnumUIType.ActivityPanel))
                    {
                        ActivityPanel.Instance.UpdateActivityInfo();
                    }
                    break;
                case CMD.RSign:
                    // RSign and RTestClearevel share AwardPanel, which also sends a QOnlineRefresh
                    // request.
                    AwardPanel(msg.strParam.strParam);
                    break;
                case CMD.RGoodTake:
                    ActivityPanel.Instance.ReceiveGoodTade(msg.intParam.intParam);
                    break;
                case CMD.ROnlineRefresh:
                    ATM.ATMTools.ChangeActivityOnlineData(msg.strParam.strParam);
                    break;
                case CMD.RTestClearevel:
                    AwardPanel(msg.strParam.strParam);
                    break;
                case CMD.RMulticastGoods:
                    ATM.ATMTools.ChangeGoodNumInfo(msg.rspMulticastGoods.goods);
                    break;
            }
        }
    }

    /// <summary>
    /// Sends QOnlineRefresh, records DF.RewardType in DF.SignStage, refreshes the activity panel if
    /// open, then adds the ';'-separated gift ids to the backpack and shows the award. Example:
    /// "3;3;7" raises item 3's count by 2 and item 7's by 1, adding an entry with count 1 for an id
    /// not yet in the dictionary, and awardList becomes 3, 3, 7.
    /// </summary>
    public void AwardPanel(string gifts)
    {
        GameMsg refreshMsg = new GameMsg
        {
            Cmd = (int)CMD.QOnlineRefresh
        };
        // The refresh reply comes back later through the queue as ROnlineRefresh, after this
        // method's local changes are done.
        SendMessage(refreshMsg);
        DF.SignStage.Add(DF.RewardType);
        if (ActivityPanel.Instance != null && UIManager.Instance.IsOpen(EnumUIType.ActivityPanel))
        {
            ActivityPanel.Instance.UpdateActivityInfo();
        }
        // int.Parse throws FormatException on any piece that is not an integer, which ends
        // AwardPanel before the backpack is touched.
        int[] giftIds = System.Array.ConvertAll<string, int>(gifts.Split(';'), new System.Converter<string, int>(int.Parse));
        if (giftIds.Length > 0)
        {
            for (int i = 0; i < giftIds.Length; i++)
            {
                // Repeated ids each add one, so duplicates stack on one entry.
                if (DF.bpItemDataDic.ContainsKey(giftIds[i]))
                {
                    DF.bpItemDataDic[giftIds[i]].count++;
                }
                else
                {
                    DF.bpItemDataDic.Add(giftIds[i], new ATM.Iteam { iteamID = giftIds[i], count = 1 });
                }
            }

            // Called only after every gift has been counted into DF.bpItemDataDic.
            ATM.ATMTools.DisposeBackPackInfo();
            var awardList = new List<int>();
            foreach (var item in giftIds)
            {
                awardList.Add(item);
            }
            // The award list keeps every id in order, duplicates included.
            GameManager.Instance.AwardIteam(5, 0, 0, awardList);
        }
    }

    /// <summary>
    /// Shows localized text 233 followed by the amount, then adds it to DF.playerData.DataGold.
    /// Example: gold 50 raises DataGold by 50.
    /// </summary>
    public void OnSign(int gold)
    {
        GameManager.Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(233) + gold, 40, 1);
        Debug.Log("每日签到 : " + gold);
        DF.playerData.DataGold += gold;
    }
}
