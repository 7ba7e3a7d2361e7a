using System.Collections.Generic;
using ChatApp.Shared;

/// <summary>
/// 全局数据: the state the screens and the battle share. Four-slot arrays follow the tower ids
/// (0 太阳, 1 魔法, 2 弓箭, 3 大炮).
/// </summary>
public static class DF
{
    #region 玩家
    public static ATM.PlayerData playerData;
    /// <summary>
    /// 战斗数据 of the player and of the arena opponent.
    /// </summary>
    public static PlayerDataTr pDt;
    public static PlayerDataTr eDt;
    /// <summary>
    /// 竞技场对手.
    /// </summary>
    public static ATM.PlayerData enemyData;
    public static Dictionary<int, ATM.Iteam> bpItemDataDic = new Dictionary<int, ATM.Iteam>();
    #endregion

    #region 登录
    /// <summary>
    /// 0 中文, 1 English.
    /// </summary>
    public static int language = 0;
    /// <summary>
    /// 服务器版本 (0 while unknown) and this client's version; login needs them equal.
    /// </summary>
    public static int NetVersoin = 0;
    public const int GameVersoin = 1;
    public static string QQGroup = "100000000";
    public static bool agreeXY;
    public static bool IsAdmin;
    public static bool GoBosskTog;
    public static bool IsTakeLayerGift;
    public static bool IsTakeJJCGift;
    /// <summary>
    /// 距上次领奖的秒数.
    /// </summary>
    public static double totalTime;
    /// <summary>
    /// 支付订单信息.
    /// </summary>
    public static string ExInfo = string.Empty;
    #endregion

    #region 商城 VIP 广告
    public static int VipLv;
    public static VipSample[] vipInfo = 建立Vip表();
    /// <summary>
    /// 累计消费海棠币.
    /// </summary>
    public static int DHQCoast;
    public static float SignTimeScale = 1f;
    /// <summary>
    /// 兑换券 (海棠币) 数量.
    /// </summary>
    public static int dhqNum;
    public static int adsNum;
    /// <summary>
    /// 0 none, 1 and 2 the shop's ads, 3 the boss reward ×2.
    /// </summary>
    public static int AdsType;
    public static List<BundleResponse> ACGifts = new List<BundleResponse>();
    /// <summary>
    /// 充值档位: 海棠币 per tier and its price (人民币, USD).
    /// </summary>
    public static int[] Pay_Shop = { 60, 300, 680, 1280, 3280, 6480 };
    public static float[] Price_Shop_Chinese = { 6f, 30f, 68f, 128f, 328f, 648f };
    public static float[] Price_Shop_English = { 0.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f };
    #endregion

    #region 活动
    public static Product[] productList = new Product[0];
    /// <summary>
    /// 看广告签到: the reward of each tier and the ad days it needs.
    /// </summary>
    public static List<string> SignContents = new List<string> { "技能书 ×1", "挑战券(小) ×1", "资质药剂(小) ×1", "复活币 ×1", "六六丹(小) ×1", "变异石 ×1" };
    public static List<int> SignDays = new List<int> { 1, 3, 5, 7, 15, 30 };
    /// <summary>
    /// 已领取的签到档位.
    /// </summary>
    public static List<int> SignStage = new List<int>();
    /// <summary>
    /// 累计看广告天数.
    /// </summary>
    public static int SignData;
    public static int RewardType;
    /// <summary>
    /// 萌新大放送: the gift of each login day, day 1 first.
    /// </summary>
    public static List<string> NewPlayerGift = new List<string> { "挑战券(小) ×1", "技能书 ×2", "复活币 ×1", "资质药剂(小) ×1", "挑战券(小) ×2", "六六丹(小) ×1", "变异石 ×1" };
    public static int _MoeSinIndex;
    public static List<int> _MoeSinRewardedList = new List<int>();
    /// <summary>
    /// 在线奖励: type indexes onlineStage (1 = not yet claimed); targetTime in seconds.
    /// </summary>
    public static List<ActivityOnlineTime> actOnlineTimeList = new List<ActivityOnlineTime>
    {
        new ActivityOnlineTime { type = 0, targetTime = 600, name = "在线10分钟: 金币 ×1000" },
        new ActivityOnlineTime { type = 1, targetTime = 1200, name = "在线20分钟: 魔石 ×20" },
        new ActivityOnlineTime { type = 2, targetTime = 2400, name = "在线40分钟: 技能书 ×1" },
        new ActivityOnlineTime { type = 3, targetTime = 3600, name = "在线60分钟: 资质药剂(小) ×1" },
    };
    public static int[] onlineStage = { 1, 1, 1, 1 };
    /// <summary>
    /// 今日在线秒数.
    /// </summary>
    public static float onLineTime;
    public static string adControlName = "AdControl";
    #endregion

    #region 排行 竞技场
    public static RankSelect rankSelect;
    public static int JJCPageNum = 1;
    public static int LayerPageNum = 1;
    public static int netJJCpage;
    public static int netJJCMaxpage;
    public static int netLayerPageNum;
    public static int netLayerMaxPageNum;
    public static long jjcScore;
    public static int jjcNum;
    public static bool PVPOver;
    #endregion

    #region 次数
    public static int ArenaItemLimit;
    public static int cjgNum;
    public static int LuMasterLeftTimes;
    public static int XHQLeftTimes;
    public static int NetBugNum;
    /// <summary>
    /// 1 六六, 2 技能书, 3 药剂, 4 洗点.
    /// </summary>
    public static int takeType;
    public static bool isAutoStudy;
    public static int autoStudyTownID;
    public static int totalNetPlayerNum;
    public static bool first2Layer;
    public static bool 需要新手提示没有引导的阀;
    public static bool 此账号已封号;
    #endregion

    #region 绿圈
    /// <summary>
    /// 1 网络, 2 单机.
    /// </summary>
    public static int XHQ_1网络_2单机 = 1;
    public static bool XHQ游戏可执行阀 = true;
    public static bool XHQ伤害文字阀 = true;
    public static float XHQ游戏速度 = 1f;
    public static double XHQ_当前波_怪物减伤;
    public static long XHQ_当前波_怪物血量;
    public static int 金币怪次数;
    public static int 技能怪次数;
    #endregion

    #region 战斗
    /// <summary>
    /// 本局每座塔的伤害和击杀.
    /// </summary>
    public static long[] DataTrAttValue = new long[4];
    public static int[] DataTrDeathEnemy = new int[4];
    public static int[] bd_记录秒死亡的 = new int[4];
    public static int[] bd_准备往塔上加死亡补丁数字 = new int[4];
    public static bool GoBoos时期阀;
    public static bool GoBoos时期_准备阀;
    public static bool GoBoos结算请求;
    public static bool 摄像机是否处于怪物视角;
    /// <summary>
    /// -1 while the camera is on no enemy.
    /// </summary>
    public static int 摄像机处于几号怪物 = -1;
    public static float 小兵血量倍数 = 1f;
    public static float[] 某塔血量修改 = new float[4];
    public static float[] 某塔攻击修改 = new float[4];
    public static float[] 某塔攻速修改 = new float[4];
    public static float[] 某塔范围修改 = new float[4];
    #endregion

    #region 画质
    public static bool Eff_阀 = true;
    public static bool Eff_小兵高显;
    public static bool Eff_飙血特效 = true;
    public static bool Eff_伤害文字_阀;
    public static bool Eff_弓箭高渲染 = true;
    public static bool Eff_模型高显 = true;
    public static bool 刘海偏移开关 = true;
    /// <summary>
    /// 同屏小兵数量 level: 1, 3, 5 or 10.
    /// </summary>
    public static int Eff_小兵数量 = 3;
    /// <summary>
    /// 0 low, 1 middle, 2 high.
    /// </summary>
    public static int HZ_画质等级 = 1;
    public static bool HZ_音效开关 = true;
    #endregion

    /// <summary>
    /// VIP 0 to 17, entry index = lv. Each level spans [DHQCoast, NextCoast) of 累计消费海棠币.
    /// </summary>
    private static VipSample[] 建立Vip表()
    {
        int[] coast = { 0, 6, 30, 68, 128, 198, 328, 498, 648, 998, 1298, 1998, 2998, 4998, 6998, 9998, 14998, 19998 };
        VipSample[] table = new VipSample[coast.Length];
        for (int lv = 0; lv < coast.Length; lv++)
        {
            VipSample sample = new VipSample
            {
                lv = lv,
                DHQCoast = coast[lv],
                NextCoast = lv + 1 < coast.Length ? coast[lv + 1] : int.MaxValue,
                timeScale = 1f + lv * 0.1f,
            };
            sample.vipInfo.Add("签到奖励 ×" + sample.timeScale.ToString("F1"));
            if (lv >= 2) sample.vipInfo.Add("开启副本: 心魔之路");
            if (lv >= 3) sample.vipInfo.Add("开启副本: 藏经阁");
            if (lv >= 5) sample.vipInfo.Add("开启查看资质");
            table[lv] = sample;
        }
        return table;
    }
}
