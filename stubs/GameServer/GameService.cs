// Game server stand-in, part 2: IGameService, each call worked on the account bound to the calling
// connection (see GameServer.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using ChatApp.Shared;
using MagicOnion;
using TFGame.Shared.Services;

namespace TFGame.Server
{
    public partial class GameServer : IGameService
    {
        #region 充值 (nothing is paid)

        public UnaryResult<FinalizeTxnResponse> TalleTiaFinalizeTxn(string exInfo) => FinalizeTxn(exInfo);

        /// <summary>No order is ever paid: null.</summary>
        public UnaryResult<FinalizeTxnResponse> FinalizeTxn(string orderId) => new UnaryResult<FinalizeTxnResponse>((FinalizeTxnResponse)null);

        public UnaryResult<string> InitTxn(int index, string steamId, string language) => throw new NotSupportedException();

        #endregion

        public UnaryResult<bool> ChangeNickname(string nickname) => Do(a =>
        {
            if (string.IsNullOrEmpty(nickname) || accounts.Values.Any(o => o != a && o.Player.Nickname == nickname)) return false;
            a.Player.Nickname = nickname;
            return true;
        });

        public UnaryResult<int[]> InitRecords() => throw new NotSupportedException();

        #region 藏经阁

        /// <summary>The library's book sets; Status 1 bought, 2 drawn.</summary>
        public UnaryResult<LibraryResponse> InitPurchaseHistory() => Do(a => new LibraryResponse
        {
            LibraryTimes = a.LibraryTimes,
            PurchaseHistoryList = Catalogue.Library.Select((s, i) => new PurchaseHistory
            {
                Index = i, Books = s.Books.ToList(), Status = a.Library.GetValueOrDefault(i),
            }).ToList(),
        });

        /// <summary>Buys the set holding these books for its price in 魔石: the 魔石 left; -1 no such set, bought or no times left, -2 too few 魔石.</summary>
        public UnaryResult<int> BuyBookLibrary(int[] books) => Do(a =>
        {
            var d = a.Player.PlayerData;
            int i = Array.FindIndex(Catalogue.Library, s => books != null && s.Books.SequenceEqual(books));
            if (i < 0 || a.Library.ContainsKey(i) || a.LibraryTimes <= 0) return -1;
            if (d.Diamond < Catalogue.Library[i].Price) return -2;
            d.Diamond -= Catalogue.Library[i].Price;
            a.LibraryTimes--;
            a.Library[i] = 1;
            foreach (int book in books) Give(a, book, 1);
            return (int)d.Diamond;
        });

        public UnaryResult<LotteryResponse> RunLottery(long id) => throw new NotSupportedException();

        #endregion

        #region 积分 (心魔之路)

        /// <summary>积分 to 魔石, one for one (type 0, 组队模式, converts nothing): the 魔石 balance.</summary>
        public UnaryResult<long> ConvertDiamond(int score, int type) => Do(a =>
        {
            var d = a.Player.PlayerData;
            if (type != 0)
            {
                int s = Math.Min(score, d.TotalScore);
                d.TotalScore -= s;
                d.Diamond += s;
            }
            return d.Diamond;
        });

        public UnaryResult<int> TurntableInit() => Do(a => a.Player.PlayerData.TotalScore);

        public UnaryResult<BetResponse> TurntableBet(int[] betArray) => throw new NotSupportedException();

        public UnaryResult<bool> TurntableResult(int score) => throw new NotSupportedException();

        #endregion

        #region 商店

        /// <summary>1 bought; -1 ended, -2 too few 魔石, -3 sold out, -4 over the limit.</summary>
        public UnaryResult<ProductResponse> Product(int id, int count) => Do(a =>
        {
            var d = a.Player.PlayerData;
            var p = Catalogue.Products.FirstOrDefault(x => x.Amount == id);
            int result = p == null || p.ExpireDate < DateTime.UtcNow ? -1
                : p.LeftNum < count ? -3
                : a.Bought.GetValueOrDefault(id) + count > p.LimitTimes ? -4
                : d.Diamond < (long)p.CurrentPrice * count ? -2
                : 1;
            if (result == 1)
            {
                d.Diamond -= (long)p.CurrentPrice * count;
                p.LeftNum -= count;
                p.SaleNum += count;
                a.Bought[id] = a.Bought.GetValueOrDefault(id) + count;
                Give(a, p.ItemId, count);
            }
            return new ProductResponse { Result = result, Diamond = d.Diamond };
        });

        public UnaryResult<Product[]> ProductList() => Do(a => Catalogue.Products);

        public UnaryResult<Dictionary<int, int>> LoadProductLimit() => Do(a => new Dictionary<int, int>(a.Bought));

        public UnaryResult<bool> GetRedemptionCode(string platform) => throw new NotSupportedException();

        #endregion

        #region 盘面

        /// <summary>The 新手标识 (false until the first game), then set.</summary>
        public UnaryResult<bool> GetGuide() => Do(a =>
        {
            bool guide = a.Player.PlayerData.Guide;
            a.Player.PlayerData.Guide = true;
            return guide;
        });

        public UnaryResult<UpdateResponse> Update() => Do(a =>
        {
            var b = a.Player.BattleData;
            var d = a.Player.PlayerData;
            return new UpdateResponse
            {
                GreenCircleTimes = b.GreenCircleTimes, LuMasterTimes = b.LuMasterTimes, ArenaTimes = b.ArenaTimes,
                IsPullDownLayerDiamond = d.IsPullDownLayerDiamond, IsPullDownRankGold = d.IsPullDownRankGold,
                TicketLimitTimes = b.TicketLimitTimes, LibraryTimes = a.LibraryTimes,
            };
        });

        /// <summary>开局奖励: 10 gold a minute per layer since the last one.</summary>
        public UnaryResult<RewardResponse> GetRewardAsync() => Do(a =>
        {
            var d = a.Player.PlayerData;
            int minutes = (int)(DateTime.UtcNow - d.LastRewardTime.ToUniversalTime()).TotalMinutes;
            d.LastRewardTime = DateTime.UtcNow;
            int get = minutes * 10 * a.Player.Layer;
            d.Gold += get;
            return new RewardResponse { GetGold = get, Gold = d.Gold };
        });

        /// <summary>2 (道具弹窗) when resurrectionType 2 spends a 复活币 (500031), else 1 (buff 弹窗).</summary>
        public UnaryResult<int> BossStart(int resurrectionType) => Do(a => resurrectionType == 2 && Take(a, 500031) ? 2 : 1);

        public UnaryResult<ClearResponse> Clear() => throw new NotSupportedException();

        /// <summary>The last boss's gold and 魔石 once more, times type; null when there is none to give.</summary>
        public UnaryResult<BossEndResponse> BossEndAgain(int type) => Do(a =>
        {
            if (a.LastBoss == null) return null;
            var r = BossReward(a, a.LastBoss[0] * type, a.LastBoss[1] * type);
            a.LastBoss = null;
            return r;
        });

        /// <summary>The boss is beaten: one layer up, 1000 gold and 10 魔石 per layer cleared.</summary>
        public UnaryResult<BossEndResponse> BossEnd() => Do(a =>
        {
            int layer = a.Player.Layer++;
            a.LastBoss = new[] { 1000L * layer, 10L * layer };
            return BossReward(a, a.LastBoss[0], a.LastBoss[1]);
        });

        BossEndResponse BossReward(Account a, long gold, long diamond)
        {
            var d = a.Player.PlayerData;
            d.Gold += gold;
            d.Diamond += diamond;
            return new BossEndResponse
            {
                Gold = d.Gold, Diamond = d.Diamond, Layer = a.Player.Layer, FhbAmount = d.ItemDic.GetValueOrDefault(500031),
                GetGold = gold, GetDiamond = diamond,
            };
        }

        /// <summary>100 gold per layer; Result 2 (Boss next) once the towers have gained the levels the
        /// client's GoBoss label asks for: 4 per layer, at most 16.</summary>
        public UnaryResult<WaveResponse> WaveEnd() => Do(a =>
        {
            var p = a.Player;
            int get = 100 * p.Layer;
            p.PlayerData.Gold += get;
            bool boss = p.TowersData.Sum(t => t.Level - 1) >= 4 * Math.Min(p.Layer, 4);
            return new WaveResponse { Result = boss ? 2 : 1, Gold = p.PlayerData.Gold, GetGold = get };
        });

        /// <summary>Uses a run: 100 gold per wave and layer, a 魔石 and a drop per 10 waves; null when no run is left.</summary>
        public UnaryResult<LuMasterResponse> LuMaterEnd(int waveNum) => Do(a =>
        {
            var b = a.Player.BattleData;
            var d = a.Player.PlayerData;
            if (b.LuMasterTimes <= 0) return null;
            var r = new LuMasterResponse { LuMasterTimes = --b.LuMasterTimes, GetGold = 100L * waveNum * a.Player.Layer, GetDiamond = waveNum / 10 };
            r.DicHandling(Drops(waveNum / 10));
            d.Gold += r.GetGold;
            d.Diamond += r.GetDiamond;
            Give(a, r.ItemDic);
            r.Gold = d.Gold;
            r.Diamond = d.Diamond;
            return r;
        });

        /// <summary>Uses a run: a drop per 5 waves held; null when no run is left.</summary>
        public UnaryResult<GreenCircleResponse> GreenCircleEnd(int waveNum) => Do(a =>
        {
            var b = a.Player.BattleData;
            if (b.GreenCircleTimes <= 0) return null;
            var r = new GreenCircleResponse { GreenCircleTimes = --b.GreenCircleTimes };
            r.DicHandling(Drops(waveNum / 5));
            Give(a, r.ItemDic);
            return r;
        });

        Dictionary<int, int> Drops(int count)
        {
            var items = new Dictionary<int, int>();
            for (int i = 0; i < count; i++)
            {
                int id = Catalogue.Drops[random.Next(Catalogue.Drops.Length)];
                items[id] = items.GetValueOrDefault(id) + 1;
            }
            return items;
        }

        #endregion

        #region 塔

        /// <summary>电力核心: adds 电能·二阶 (11162, what the client adds for each core). -2 no core,
        /// -1 the tower cannot take it (has 电能 at any level, as the client adds and never raises it, or no free slot).</summary>
        public UnaryResult<int> TakePowerGrid(int towerId, int itemId) => Do(a =>
        {
            var t = a.Player.TowersData[towerId];
            if (!a.Player.PlayerData.ItemDic.ContainsKey(itemId)) return -2;
            if (t.Skills.Any(s => s / 10 == 1116) || t.Skills.Count >= t.SlotNum) return -1;
            Take(a, itemId);
            t.Skills.Add(11162);
            return 1;
        });

        /// <summary>变异石 (500041): the tower mutates, which opens a skill slot. -1 without the stone.</summary>
        public UnaryResult<int> Variation(int towerId) => Do(a =>
        {
            if (!Take(a, 500041)) return -1;
            var t = a.Player.TowersData[towerId];
            t.Variation = 1;
            t.SlotNum = 3 + t.Variation;
            return 1;
        });

        /// <summary>六六丹 (500001-3): the tower starts again at level 1; each 资质 cap grows 0.1 per
        /// pill size and each 资质 is rolled anew up to it, as is 品质. Only the large pill keeps a
        /// mutation. -1 without the pill.</summary>
        public UnaryResult<Take66Response> Take66Async(int itemId, int towerId) => Do(a =>
        {
            if (!Take(a, itemId)) return new Take66Response { Result = -1 };
            var t = a.Player.TowersData[towerId];
            double grow = 0.1 * (itemId - 500000);
            t.Level = 1;
            t.Points = 1;
            t.HpPoints = t.AtkPoints = t.SpeedPoints = t.RoundPoints = 0;
            t.HpTalent = Roll(t.MaxHpTalent += grow);
            t.AtkTalent = Roll(t.MaxAtkTalent += grow);
            t.SpeedTalent = Roll(t.MaxSpeedTalent += grow);
            t.RoundTalent = Roll(t.MaxRoundTalent += grow);
            t.PeachHeart = random.Next(5);
            if (itemId != 500003) t.Variation = 0;
            t.SlotNum = 3 + t.Variation;
            return new Take66Response { Result = 1, TowerAttr = t };
        });

        double Roll(double max) => Math.Round(1 + random.NextDouble() * (max - 1), 3);

        /// <summary>挑战券 (500021-3): 1-3 arena runs, at most 3 tickets a day. The new run count, or -1.</summary>
        public UnaryResult<int> TakeTicket(int itemId) => Do(a =>
        {
            var b = a.Player.BattleData;
            if (b.TicketLimitTimes >= 3 || !Take(a, itemId)) return -1;
            b.TicketLimitTimes++;
            return b.ArenaTimes += itemId - 500020;
        });

        /// <summary>Reads a book (its id is the skill, its last digit the level): the tower's skills
        /// afterwards, or null without the book.</summary>
        public UnaryResult<int[]> TakeSkillBook(int itemId, int towerId) => Do(a =>
        {
            if (!Take(a, itemId)) return null;
            var t = a.Player.TowersData[towerId];
            Learn(t, itemId);
            return t.Skills.ToArray();
        });

        /// <summary>A skill raises a lower level of its kind, or takes a free slot; false when nothing changes.</summary>
        static bool Learn(TowerAttr t, int skill)
        {
            int i = t.Skills.FindIndex(s => s / 10 == skill / 10);
            if (i >= 0 && t.Skills[i] % 10 < skill % 10) t.Skills[i] = skill;
            else if (i < 0 && t.Skills.Count < t.SlotNum) t.Skills.Add(skill);
            else return false;
            return true;
        }

        /// <summary>资质药剂 (500011-3): the 资质 (1 hp, 2 atk, 3 speed, 4 range) grows 0.01 per
        /// size, up to its cap. The new 资质, or -1 without the potion.</summary>
        public UnaryResult<double> TakeMedicine(int itemId, int towerId, int attrType) =>
            Do(a => Take(a, itemId) ? Talent(a.Player.TowersData[towerId], attrType, 0.01 * (itemId - 500010)) : -1);

        /// <summary>洗点丹 (500051-3): the attribute's points go back to the unused points.</summary>
        public UnaryResult<WashDanResponse> TaskWashDan(int itemId, int towerId, int attrType) => Do(a =>
        {
            if (!Take(a, itemId)) return new WashDanResponse { Result = -1 };
            var t = a.Player.TowersData[towerId];
            int back = Points(t, attrType, 0);
            t.Points += back;
            return new WashDanResponse { Result = 1, AttrType = attrType, AttrPoints = Points(t, attrType, -back), Points = t.Points };
        });

        /// <summary>Spends 50 × level² gold (GameData.Get升级需要的金币) for a level and a point, up to 100;
        /// null when the gold is short.</summary>
        public UnaryResult<LevelUpResponse> LevelUp(int towerId) => Do(a =>
        {
            var t = a.Player.TowersData[towerId];
            var d = a.Player.PlayerData;
            long cost = 50L * t.Level * t.Level;
            if (t.Level >= 100 || d.Gold < cost) return null;
            d.Gold -= cost;
            t.Level++;
            t.Points++;
            return new LevelUpResponse { Gold = d.Gold, LevelUpArray = new[] { t.Level, t.Points, t.HpPoints, t.AtkPoints, t.SpeedPoints, t.RoundPoints } };
        });

        /// <summary>Moves unused points into an attribute (opCode 1 hp, 2 atk, 3 speed, 4 range):
        /// {unused points, the attribute's points}, or null when too few are unused.</summary>
        public UnaryResult<int[]> AddPoints(int towerId, int opCode, int opPoints) => Do(a =>
        {
            var t = a.Player.TowersData[towerId];
            if (opPoints <= 0 || opPoints > t.Points) return null;
            int now = Points(t, opCode, opPoints);
            t.Points -= opPoints;
            return new[] { t.Points, now };
        });

        /// <summary>Adds to an attribute's points (1 hp, 2 atk, 3 speed, 4 range) and returns them.</summary>
        static int Points(TowerAttr t, int type, int add)
        {
            switch (type)
            {
                case 1: return t.HpPoints += add;
                case 2: return t.AtkPoints += add;
                case 3: return t.SpeedPoints += add;
                case 4: return t.RoundPoints += add;
                default: throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>Adds to a 资质 (1 hp, 2 atk, 3 speed, 4 range), up to its cap, and returns it.</summary>
        static double Talent(TowerAttr t, int type, double add)
        {
            switch (type)
            {
                case 1: return t.HpTalent = Math.Min(t.HpTalent + add, t.MaxHpTalent);
                case 2: return t.AtkTalent = Math.Min(t.AtkTalent + add, t.MaxAtkTalent);
                case 3: return t.SpeedTalent = Math.Min(t.SpeedTalent + add, t.MaxSpeedTalent);
                case 4: return t.RoundTalent = Math.Min(t.RoundTalent + add, t.MaxRoundTalent);
                default: throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        #endregion

        public UnaryResult<CodeResponse> CdKey(string codeStr) => throw new NotSupportedException();

        #region 看广告 (荣耀回廊)

        /// <summary>The reward for stage days of watching ads, once; null when not reached or taken.</summary>
        public UnaryResult<PangolinResponse> PangolinReward(int stage) => Do(a =>
        {
            if (a.ViewDays < stage || a.SignRewarded.Contains(stage) || !Catalogue.SignRewards.TryGetValue(stage, out var items)) return null;
            a.SignRewarded.Add(stage);
            Give(a, items);
            return new PangolinResponse { ItemDic = new Dictionary<int, int>(items) };
        });

        public UnaryResult<InitPangolinResponse> InitPangolin() => Do(a => new InitPangolinResponse
        {
            Views = a.Views, ViewDays = a.ViewDays, Rewarded = new List<int>(a.SignRewarded), UpdateTime = a.LastView,
        });

        /// <summary>An ad watched to the end: 海棠币, and a day counted on the first of the day; -1 when none is left today.</summary>
        public UnaryResult<PangolinEndResponse> PangolinEnd(int type) => Do(a =>
        {
            var d = a.Player.PlayerData;
            if (a.Views <= 0) return new PangolinEndResponse { Result = -1, ViewDays = a.ViewDays, Voucher = d.Voucher };
            if (a.Views-- == AdsPerDay) a.ViewDays++;
            a.LastView = DateTime.UtcNow;
            d.AdsTimes++;
            d.Voucher += Catalogue.AdVoucher;
            return new PangolinEndResponse { Result = 1, ViewDays = a.ViewDays, Views = a.Views, Voucher = d.Voucher, GetVoucher = Catalogue.AdVoucher };
        });

        #endregion

        #region 排行榜, 竞技场

        public UnaryResult<long[]> RankGold() => throw new NotSupportedException();

        public UnaryResult<long[]> LayerDiamond() => throw new NotSupportedException();

        public UnaryResult<PageModel> ArenaLeaderBoards(int page) =>
            Do(a => Page(accounts.Values.OrderByDescending(o => o.Player.RankPoint), page));

        public UnaryResult<PageModel> LayerLeaderBoards(int page) =>
            Do(a => Page(accounts.Values.OrderByDescending(o => o.Player.Layer), page));

        /// <summary>Five players a page, as RankingPanel shows; the page is kept within the pages there are.</summary>
        static PageModel Page(IEnumerable<Account> order, int page)
        {
            var all = order.Select(o => o.Player).ToList();
            int total = Math.Max(1, (all.Count + 4) / 5);
            page = Math.Clamp(page, 1, total);
            return new PageModel
            {
                Players = all.Skip(5 * (page - 1)).Take(5).ToList(),
                PageIndex = page, TotalPage = total, HasNext = page < total, HasPrev = page > 1,
            };
        }

        /// <summary>The five other players nearest in arena points.</summary>
        public UnaryResult<Player[]> ArenaOpponents() => Do(a => accounts.Values.Where(o => o != a)
            .OrderBy(o => Math.Abs(o.Player.RankPoint - a.Player.RankPoint)).Take(5).Select(o => o.Player).ToArray());

        /// <summary>Uses an arena run: a win 1 (+10 points, 1000 gold), a loss 2 (-5 points, 100 gold);
        /// -2 no such opponent (or oneself), -1 no run left.</summary>
        public UnaryResult<BattleResponse> Battle(string evilAccount, bool isWin) => Do(a =>
        {
            var b = a.Player.BattleData;
            var d = a.Player.PlayerData;
            if (!accounts.TryGetValue(evilAccount ?? "", out var evil) || evil == a) return new BattleResponse { Result = -2 };
            if (b.ArenaTimes <= 0) return new BattleResponse { Result = -1 };
            b.ArenaTimes--;
            long get = isWin ? 1000 : 100;
            d.Gold += get;
            a.Player.RankPoint = Math.Max(0, a.Player.RankPoint + (isWin ? 10 : -5));
            return new BattleResponse { Result = isWin ? 1 : 2, RankPoints = a.Player.RankPoint, ArenaTimes = b.ArenaTimes, Gold = d.Gold, GetGold = get };
        });

        #endregion

        #region 交易行 (prices in gold)

        public UnaryResult<TradeData> SinglePrice(int itemId) => Do(a => Trade(itemId));

        /// <summary>Ten trade items a page, in Queue order.</summary>
        public UnaryResult<TradeData[]> TradingBank(int page) =>
            Do(a => Catalogue.Trades.OrderBy(t => t.Queue).Skip(10 * (page - 1)).Take(10).ToArray());

        /// <summary>1 bought (the price rises 1% an item), -1 not traded, -2 too little gold.</summary>
        public UnaryResult<PriceModel> TradingBankBuy(int itemId, int itemNum) => Do(a =>
        {
            var t = Trade(itemId);
            var d = a.Player.PlayerData;
            if (t == null) return new PriceModel { Result = -1, Gold = d.Gold };
            long cost = (long)Math.Ceiling(t.CurPrice * itemNum);
            if (d.Gold < cost) return new PriceModel { Result = -2, Gold = d.Gold, CurPrice = t.CurPrice };
            d.Gold -= cost;
            Give(a, itemId, itemNum);
            t.SetCurPrice(t.CurPrice * (1 + 0.01f * itemNum));
            return new PriceModel { Result = 1, Gold = d.Gold, CurPrice = t.CurPrice };
        });

        /// <summary>1 sold (the price falls 1% an item), -1 not traded, -2 too few items.</summary>
        public UnaryResult<PriceModel> TradingBankSell(int itemId, int itemNum) => Do(a =>
        {
            var t = Trade(itemId);
            var d = a.Player.PlayerData;
            if (t == null) return new PriceModel { Result = -1, Gold = d.Gold };
            if (!Take(a, itemId, itemNum)) return new PriceModel { Result = -2, Gold = d.Gold, CurPrice = t.CurPrice };
            d.Gold += (long)(t.CurPrice * itemNum);
            t.SetCurPrice(t.CurPrice * (1 - 0.01f * itemNum));
            return new PriceModel { Result = 1, Gold = d.Gold, CurPrice = t.CurPrice };
        });

        TradeData Trade(int itemId) => Catalogue.Trades.FirstOrDefault(t => t.ItemId == itemId);

        #endregion

        #region 萌新 (七周年活动)

        public UnaryResult<InitCuteNewResponse> InitCuteNew() =>
            Do(a => new InitCuteNewResponse { Days = a.LoginDays, RewardList = new List<int>(a.CuteNewRewarded) });

        /// <summary>Day index's gift: 1, -1 the day is not reached, -2 taken.</summary>
        public UnaryResult<CuteNewResponse> CuteNewRewards(int index) => Do(a =>
        {
            if (index < 1 || index > a.LoginDays || index > Catalogue.CuteNew.Length) return new CuteNewResponse { Result = -1 };
            if (a.CuteNewRewarded.Contains(index)) return new CuteNewResponse { Result = -2 };
            a.CuteNewRewarded.Add(index);
            Give(a, Catalogue.CuteNew[index - 1]);
            var r = new CuteNewResponse { Result = 1 };
            r.DicHandling(Catalogue.CuteNew[index - 1]);
            return r;
        });

        #endregion

        /// <summary>Mutes (type != 0) or unmutes a player by nickname: 1, -1 no such player, -2 the caller is no admin.</summary>
        public UnaryResult<int> ChatForbidden(string evilName, int type) => Do(a =>
        {
            var evil = accounts.Values.FirstOrDefault(o => o.Player.Nickname == evilName);
            if (evil == null) return -1;
            if (!a.Player.IsAdmin) return -2;
            evil.Muted = type != 0;
            return 1;
        });

        #region 海棠币

        /// <summary>海棠商会: stage's 海棠币 for its 魔石; -1 when the 海棠币 are short.</summary>
        public UnaryResult<ConvertResponse> VoucherConvert(int stage) => Do(a =>
        {
            var d = a.Player.PlayerData;
            var s = stage >= 1 && stage <= Catalogue.VoucherStages.Length ? Catalogue.VoucherStages[stage - 1] : null;
            if (s == null || d.Voucher < s[0]) return new ConvertResponse { Result = -1, Diamond = d.Diamond, AllCostVoucher = d.AllCostVoucher, Voucher = d.Voucher };
            d.Voucher -= s[0];
            d.AllCostVoucher += s[0];
            d.Diamond += s[1];
            return new ConvertResponse { Result = 1, Diamond = d.Diamond, AllCostVoucher = d.AllCostVoucher, Voucher = d.Voucher };
        });

        /// <summary>The bundles this player has not taken (a daily one comes back each day).</summary>
        public UnaryResult<BundleResponse[]> InitBundles() => Do(a => Catalogue.Bundles.Where(b => !a.Bundles.Contains(b.Id))
            .Select(b => new BundleResponse { Id = b.Id, BundleType = b.BundleType, Name = b.Name, Price = b.Price }).ToArray());

        #endregion

        /// <summary>Buys a bundle with 海棠币: 1, -1 no such bundle, -2 too few 海棠币, -3 taken.</summary>
        public UnaryResult<ExchangeResponse> ExchangeBundles(int bundleId) => Do(a =>
        {
            var b = Catalogue.Bundles.FirstOrDefault(x => x.Id == bundleId);
            var d = a.Player.PlayerData;
            var bd = a.Player.BattleData;
            if (b == null) return new ExchangeResponse { Result = -1 };
            if (a.Bundles.Contains(b.Id)) return new ExchangeResponse { Result = -3 };
            if (d.Voucher < b.Price) return new ExchangeResponse { Result = -2 };
            a.Bundles.Add(b.Id);
            d.Voucher -= b.Price;
            d.AllCostVoucher += b.Price;
            d.Gold += b.Gold;
            d.Diamond += b.Diamond;
            bd.LuMasterTimes += b.LuMasterTimes;
            bd.GreenCircleTimes += b.GreenCircleTimes;
            bd.ArenaTimes += b.ArenaTimes;
            Give(a, b.Items);
            return new ExchangeResponse
            {
                Result = 1, Gold = b.Gold, LuMasterTimes = b.LuMasterTimes, GreenCircleTimes = b.GreenCircleTimes,
                ArenaTimes = b.ArenaTimes, GetDiamond = b.Diamond, ItemDic = new Dictionary<int, int>(b.Items),
                Diamond = d.Diamond, Voucher = d.Voucher, AllCostVoucher = d.AllCostVoucher,
            };
        });

        /// <summary>封号: the account is frozen; 2 sends the client back to the start scene.</summary>
        public UnaryResult<int> Freeze() => Do(a =>
        {
            a.Player.AccountData.PlayerStatus = (int)PlayerStatus.Freeze;
            return 2;
        });

        public UnaryResult<int> QuitGame() => throw new NotSupportedException();
    }
}
