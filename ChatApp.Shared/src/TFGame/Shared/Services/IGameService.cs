/*
 * Declares the MagicOnion unary service the game client calls for most game actions. These cover
 * transactions, the shop, boss and wave runs, tower upgrades, leaderboards, the arena, the trading
 * bank and events. Each method is one awaited request with one reply, either a plain value or one
 * of the MessagePack response types from ChatApp.Shared. Changing a signature or reply type
 * therefore changes the contract both client and server compile against. The interface itself
 * carries no state.
 */
using System.Collections.Generic;
using ChatApp.Shared;
using MagicOnion;

namespace TFGame.Shared.Services
{
    public interface IGameService : IService<IGameService>
    {
        /// <summary>
        /// Returns the same FinalizeTxnResponse shape as FinalizeTxn further down, so both replies
        /// are read the same way. The input here is a single exInfo string.
        /// </summary>
        UnaryResult<FinalizeTxnResponse> TalleTiaFinalizeTxn(string exInfo);
        UnaryResult<bool> ChangeNickname(string nickname);

        /// <summary>
        /// Replies with a bare int array, so the meaning of each index rests only on client and
        /// server agreeing on it.
        /// </summary>
        UnaryResult<int[]> InitRecords();

        /// <summary>
        /// 初始化购买记录
        /// </summary>
        /// <returns></returns>
        UnaryResult<LibraryResponse> InitPurchaseHistory();

        /// <summary>
        /// 购买兵书图书
        /// </summary>
        /// <param name="books"></param>
        /// <returns></returns>
        UnaryResult<int> BuyBookLibrary(int[] books);

        /// <summary>
        /// Takes a long id, wider than the int ids used by the other calls in this contract.
        /// </summary>
        UnaryResult<LotteryResponse> RunLottery(long id);

        /// <summary>
        /// 金币兑钻
        /// type为0时得到的金币是组队模式，不算入兑钻在内
        /// </summary>
        /// <param name="score"></param>
        /// <returns></returns>
        UnaryResult<long> ConvertDiamond(int score, int type);

        /// <summary>
        /// TurntableBet sends the whole bet array in one call and gets back a BetResponse with the
        /// selected ids and TotalScore. TurntableResult reports a score and learns only success or
        /// failure as a bool.
        /// </summary>
        UnaryResult<int> TurntableInit();

        UnaryResult<BetResponse> TurntableBet(int[] betArray);
        UnaryResult<bool> TurntableResult(int score);

        #region 商店相关

        /// <summary>
        /// 购买
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        UnaryResult<ProductResponse> Product(int id, int count);
        UnaryResult<Product[]> ProductList();
        UnaryResult<Dictionary<int, int>> LoadProductLimit();        

        /// <summary>
        /// 领取兑换码福利
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
        UnaryResult<bool> GetRedemptionCode(string platform);

        #endregion

        #region 盘面相关

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns>新手标识</returns>
        UnaryResult<bool> GetGuide();

        /// <summary>
        /// One UpdateResponse bundles several counters (green circle, LuMaster, arena, ticket
        /// limit, library) with two rank flags. A single call therefore refreshes all of them.
        /// </summary>
        UnaryResult<UpdateResponse> Update();

        /// <summary>
        /// 开局奖励
        /// </summary>
        /// <returns></returns>
        UnaryResult<RewardResponse> GetRewardAsync();

        #region Boss战

        /// <summary>
        /// 开始Boss战
        /// </summary>
        /// <returns>1表示buff弹窗， 2表示道具弹窗</returns>
        UnaryResult<int> BossStart(int resurrectionType);

        UnaryResult<ClearResponse> Clear();

        /// <summary>
        /// BossEndAgain and BossEnd share BossEndResponse, so either ending is read with the same
        /// code; only BossEndAgain takes a type.
        /// </summary>
        UnaryResult<BossEndResponse> BossEndAgain(int type);

        UnaryResult<BossEndResponse> BossEnd();

        #endregion

        /// <summary>
        /// WaveResponse is a struct, so this reply is never null and an unset field reads as zero.
        /// </summary>
        UnaryResult<WaveResponse> WaveEnd();

        #region 主公挂机

        /// <summary>
        /// The LuMasterResponse returned merges items skipping only zero ids or counts, so its
        /// ItemDic may hold negative counts.
        /// </summary>
        UnaryResult<LuMasterResponse> LuMaterEnd(int waveNum);

        #endregion

        #region 翠色战场

        /// <summary>
        /// The GreenCircleResponse returned carries the GreenCircleTimes counter and a merged
        /// ItemDic.
        /// </summary>
        UnaryResult<GreenCircleResponse> GreenCircleEnd(int waveNum);
        #endregion

        #endregion

        #region 塔塔相关

        /// <summary>
        /// 使用电力物品提升武将
        /// </summary>
        /// <param name="towerId"></param>
        /// <param name="itemId"></param>
        /// <returns></returns>
        UnaryResult<int> TakePowerGrid(int towerId, int itemId);
        /// <summary>
        /// 武将进化
        /// </summary>
        /// <param name="towerId"></param>
        /// <returns></returns>
        UnaryResult<int> Variation(int towerId);
        /// <summary>
        /// 磷溪炼化
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="towerId"></param>
        /// <returns></returns>
        UnaryResult<Take66Response> Take66Async(int itemId, int towerId);

        /// <summary>
        /// 抽卡
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        UnaryResult<int> TakeTicket(int itemId);
        /// <summary>
        /// 饮用技能提升药剂
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="towerId"></param>
        /// <returns></returns>
        UnaryResult<int[]> TakeSkillBook(int itemId, int towerId);
        UnaryResult<double> TakeMedicine(int itemId, int towerId, int attrType);
        /// <summary>
        /// Takes the same item, tower and attrType arguments as TakeMedicine, but replies with a
        /// WashDanResponse struct instead of a single double.
        /// </summary>
        UnaryResult<WashDanResponse> TaskWashDan(int itemId, int towerId, int attrType);
        /// <summary>
        /// 武将升级
        /// </summary>
        /// <param name="towerId"></param>
        /// <returns></returns>
        UnaryResult<LevelUpResponse> LevelUp(int towerId);

        UnaryResult<int[]> AddPoints(int towerId, int opCode, int opPoints);
        #endregion

        #region 作弊码
        UnaryResult<CodeResponse> CdKey(string codeStr);
        #endregion

        #region 荣耀回廊

        UnaryResult<PangolinResponse> PangolinReward(int stage);
        UnaryResult<InitPangolinResponse> InitPangolin();
        UnaryResult<PangolinEndResponse> PangolinEnd(int type);

        #endregion


        #region 排行榜

        UnaryResult<long[]> RankGold();
        UnaryResult<long[]> LayerDiamond();

        #endregion

        #region 竞技场

        UnaryResult<PageModel> ArenaLeaderBoards(int page);
        UnaryResult<PageModel> LayerLeaderBoards(int page);
        UnaryResult<Player[]> ArenaOpponents();
        /// <summary>
        /// The win or loss is passed in by the caller as isWin, next to the opponent's account
        /// name.
        /// </summary>
        UnaryResult<BattleResponse> Battle(string evilAccount, bool isWin);

        #endregion

        #region 炼金术

        #region 交易所

        /// <summary>
        /// The TradeData returned carries CurPrice. When its SetCurPrice method sets that price, it
        /// keeps it between 20% and 180% of OriPrice.
        /// </summary>
        UnaryResult<TradeData> SinglePrice(int itemId);
        UnaryResult<TradeData[]> TradingBank(int page);

        /// <summary>
        /// 购买道具
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="itemNum"></param>
        /// <returns></returns>
        UnaryResult<PriceModel> TradingBankBuy(int itemId, int itemNum);

        /// <summary>
        /// 卖出道具
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="itemNum"></param>
        /// <returns></returns>
        UnaryResult<PriceModel> TradingBankSell(int itemId, int itemNum);

        #endregion

        #endregion

        #region 七周年活动

        /// <summary>
        /// InitCuteNew returns the day count and reward list. CuteNewRewards takes an index and
        /// returns a result code with a merged item map.
        /// </summary>
        UnaryResult<InitCuteNewResponse> InitCuteNew();
        UnaryResult<CuteNewResponse> CuteNewRewards(int index);

        #endregion

        /// <summary>
        /// 禁止发言,限游戏管理员或GM使用GM指令
        /// </summary>
        /// <param name="evilName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        UnaryResult<int> ChatForbidden(string evilName, int type);

        #region 海棠币系统

        /// <summary>
        /// 海棠商会
        /// </summary>
        /// <param name="stage">档位--对应不同等级大奖的兑换</param>
        /// <returns></returns>
        UnaryResult<ConvertResponse> VoucherConvert(int stage);

        UnaryResult<BundleResponse[]> InitBundles();

        #endregion

        UnaryResult<ExchangeResponse> ExchangeBundles(int bundleId);

        /// <summary>
        /// 退出
        /// </summary>
        /// <returns></returns>
        UnaryResult<int> Freeze();
        UnaryResult<int> QuitGame();

        #region SDK接口

        /// <summary>
        /// InitTxn replies with a string and FinalizeTxn takes an orderId string; both return or
        /// accept plain values rather than response objects.
        /// </summary>
        UnaryResult<string> InitTxn(int index, string steamId, string language);
        UnaryResult<FinalizeTxnResponse> FinalizeTxn(string orderId);

        #endregion
    }
}
