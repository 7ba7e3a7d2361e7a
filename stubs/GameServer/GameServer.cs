// Stand-in for the game server (not part of this repository). It keeps the accounts and their
// players in memory and answers the calls the client makes of IGatewayService, IGameService
// (GameService.cs) and IChatHub (ChatHub.cs) in-process through the MagicOnion stand-in; the others
// throw NotSupportedException. Its catalogues come from catalogue.json beside it. It is no sign-in
// or billing service: TalleTiaVerify refuses, and no order is ever paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using ChatApp.Shared;
using MagicOnion;
using MagicOnion.Server;

namespace TFGame.Server
{
    /// <summary>An account: the player the client sees, and what only the server counts.</summary>
    public class Account
    {
        public string Password;
        public Player Player;
        public DateTime Day;                 // the game day the daily counts belong to
        public int LoginDays;                // 萌新: days played
        public List<int> CuteNewRewarded = new List<int>();
        public int Views;                    // ads left today
        public int ViewDays;                 // days with an ad watched
        public DateTime LastView;
        public List<int> SignRewarded = new List<int>();
        public Dictionary<int, int> Bought = new Dictionary<int, int>(); // product (Amount) -> count
        public HashSet<int> Bundles = new HashSet<int>();
        public int LibraryTimes;
        public Dictionary<int, int> Library = new Dictionary<int, int>(); // set -> 1 bought, 2 drawn
        public long[] LastBoss;              // {gold, diamond} of the last boss, for BossEndAgain
        public bool Muted;
    }

    public class Bundle
    {
        public int Id { get; set; }
        public int BundleType { get; set; }
        public string Name { get; set; }
        public int Price { get; set; }
        public long Gold { get; set; }
        public int Diamond { get; set; }
        public int LuMasterTimes { get; set; }
        public int GreenCircleTimes { get; set; }
        public int ArenaTimes { get; set; }
        public Dictionary<int, int> Items { get; set; } = new Dictionary<int, int>();
    }

    public class LibrarySet
    {
        public int[] Books { get; set; }
        public int Price { get; set; }
    }

    /// <summary>What catalogue.json holds.</summary>
    public class Catalogue
    {
        public int[] VipCoast { get; set; }
        public int AdVoucher { get; set; }
        public int[][] VoucherStages { get; set; }
        public Product[] Products { get; set; }
        public Bundle[] Bundles { get; set; }
        public TradeData[] Trades { get; set; }
        public LibrarySet[] Library { get; set; }
        public Dictionary<int, Dictionary<int, int>> SignRewards { get; set; }
        public Dictionary<int, int>[] CuteNew { get; set; }
        public int[] Drops { get; set; }
    }

    public partial class GameServer : IGatewayService
    {
        const int ArenaPerDay = 5, LuMasterPerDay = 3, GreenCirclePerDay = 3, LibraryPerDay = 1, AdsPerDay = 5;

        readonly object gate = new object();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly Dictionary<string, Account> byConnection = new Dictionary<string, Account>();
        readonly List<ChatHub> hubs = new List<ChatHub>();
        readonly Random random = new Random();

        public readonly Catalogue Catalogue = JsonSerializer.Deserialize<Catalogue>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalogue.json")));

        /// <summary>The version GetVersion reports.</summary>
        public int Version { get; set; } = 1;

        /// <summary>Listens at address (e.g. "localhost:5000"): the services, and one chat hub per connection.</summary>
        public void Start(string address)
        {
            MagicOnionServer.Register(address, this);
            MagicOnionServer.RegisterHub<IChatHub, IChatHubReceiver>(address,
                receiver => new ChatHub(this, receiver, ServiceContext.Current.ConnectionId));
        }

        public Player Find(string username)
        {
            lock (gate) return accounts.TryGetValue(username, out var a) ? a.Player : null;
        }

        #region IGatewayService

        public UnaryResult<bool> TalleTiaVerify(string userId, string timestamp, string sign) => new UnaryResult<bool>(false);

        /// <summary>The SDK's user id is the account; a new one is made on first sight.</summary>
        public UnaryResult<LoginResponse> TalleTiaLoginRegisterAsync(string userId, string contextId) => Gate(() =>
        {
            if (!accounts.TryGetValue(userId, out var a)) a = accounts[userId] = NewAccount(userId, null, userId);
            return SignIn(a);
        });

        public UnaryResult<int> GetVersion() => new UnaryResult<int>(Version);

        public UnaryResult<string> GetNotice() => throw new NotSupportedException();

        /// <summary>1 made, -1 the account exists, -2 the nickname is taken.</summary>
        public UnaryResult<int> RegisterAsync(string username, string password, string nickname, string platform) => Gate(() =>
        {
            if (accounts.ContainsKey(username)) return -1;
            if (accounts.Values.Any(o => o.Player.Nickname == nickname)) return -2;
            accounts[username] = NewAccount(username, password, nickname);
            return 1;
        });

        /// <summary>1 with the player, -1 no such account, -2 wrong password, -3 frozen.</summary>
        public UnaryResult<LoginResponse> LoginAsync(string username, string password, string contextId) => Gate(() =>
        {
            if (!accounts.TryGetValue(username, out var a)) return new LoginResponse { Result = -1 };
            if (a.Password != password) return new LoginResponse { Result = -2 };
            return SignIn(a);
        });

        public UnaryResult<bool> HeartBeat() => Gate(() => byConnection.ContainsKey(ServiceContext.Current.ConnectionId));

        #endregion

        /// <summary>Binds the calling connection to the account; a frozen account is refused with -3.</summary>
        LoginResponse SignIn(Account a)
        {
            if (a.Player.AccountData.PlayerStatus == (int)PlayerStatus.Freeze) return new LoginResponse { Result = -3, Player = a.Player };
            byConnection[ServiceContext.Current.ConnectionId] = a;
            Daily(a);
            return new LoginResponse { Result = 1, Player = a.Player };
        }

        /// <summary>A new player with the starting values of Protocol.Share's BaseConfig and TowerConfig.</summary>
        static Account NewAccount(string username, string password, string nickname)
        {
            var p = new Player
            {
                Username = username,
                Nickname = nickname,
                Layer = 1,
                TowersData = new List<TowerAttr>(),
                PlayerData = new PlayerDataModel { Gold = 100000, LastRewardTime = DateTime.UtcNow },
                BattleData = new BattleDataModel(),
                AccountData = new AccountDataModel { PlayerStatus = (int)PlayerStatus.Normal },
            };
            for (int i = 0; i < 4; i++) // 宝, 魔, 射, 炮
            {
                p.TowersData.Add(new TowerAttr
                {
                    Level = 1, Points = 1, Hp = 999, SlotNum = 3, PeachHeart = 2, // 品质 1.0
                    HpTalent = 1, MaxHpTalent = 1.5, AtkTalent = 1, MaxAtkTalent = 1.5,
                    SpeedTalent = 1, MaxSpeedTalent = 1.5, RoundTalent = 1, MaxRoundTalent = 1.5,
                });
            }
            return new Account { Password = password, Player = p };
        }

        /// <summary>On a new game day (it turns at 6:00, when the ads refresh) the daily counts start again.</summary>
        void Daily(Account a)
        {
            var today = DateTime.Now.AddHours(-6).Date;
            if (a.Day == today) return;
            a.Day = today;
            a.LoginDays++;
            var b = a.Player.BattleData;
            b.ArenaTimes = ArenaPerDay;
            b.LuMasterTimes = LuMasterPerDay;
            b.GreenCircleTimes = GreenCirclePerDay;
            b.TicketLimitTimes = 0;
            a.LibraryTimes = LibraryPerDay;
            a.Views = AdsPerDay;
            a.Player.PlayerData.IsPullDownLayerDiamond = a.Player.PlayerData.IsPullDownRankGold = false;
            a.Bundles.RemoveWhere(id => Catalogue.Bundles.Any(x => x.Id == id && x.BundleType == 1)); // 每日礼包
        }

        UnaryResult<T> Gate<T>(Func<T> f)
        {
            lock (gate) return new UnaryResult<T>(f());
        }

        /// <summary>Runs f on the account bound to the calling connection.</summary>
        UnaryResult<T> Do<T>(Func<Account, T> f) => Gate(() =>
        {
            if (!byConnection.TryGetValue(ServiceContext.Current.ConnectionId, out var a))
                throw new InvalidOperationException("not logged in");
            Daily(a);
            return f(a);
        });

        internal Account AccountOf(string connectionId)
        {
            lock (gate) return byConnection.GetValueOrDefault(connectionId);
        }

        /// <summary>Adds or removes a hub; returns the other hubs to tell, none when nothing changed.</summary>
        internal List<ChatHub> Join(ChatHub hub, bool join)
        {
            lock (gate)
            {
                bool changed = join ? !hubs.Contains(hub) : hubs.Remove(hub);
                if (join && changed) hubs.Add(hub);
                return changed ? hubs.Where(h => h != hub).ToList() : new List<ChatHub>();
            }
        }

        internal List<ChatHub> Members()
        {
            lock (gate) return hubs.ToList();
        }

        internal int VipLevel(Account a) =>
            a == null ? 0 : Catalogue.VipCoast.Count(c => c <= a.Player.PlayerData.AllCostVoucher) - 1;

        static void Give(Account a, int itemId, int count)
        {
            var items = a.Player.PlayerData.ItemDic;
            items[itemId] = items.GetValueOrDefault(itemId) + count;
        }

        static void Give(Account a, Dictionary<int, int> items)
        {
            foreach (var kv in items) Give(a, kv.Key, kv.Value);
        }

        /// <summary>Spends count of an item; false when the player holds fewer.</summary>
        static bool Take(Account a, int itemId, int count = 1)
        {
            var items = a.Player.PlayerData.ItemDic;
            if (items.GetValueOrDefault(itemId) < count) return false;
            if ((items[itemId] -= count) == 0) items.Remove(itemId);
            return true;
        }
    }
}
