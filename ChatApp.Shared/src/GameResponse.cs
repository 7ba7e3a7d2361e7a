/*
 * Declares the reply messages of the shared contract: login, a page of players, battle and boss
 * rewards, level-ups, exchanges, prices and timed products. Each class is an integer-keyed
 * MessagePackObject, so it is written as an array in which a member's Key is its index. Both ends
 * must use the same numbers, and renumbering or reusing a key changes how existing data reads.
 * Classes holding a dictionary or list create an empty one in their constructor; the rest leave
 * reference members null until set.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace ChatApp.Shared
{
    [MessagePackObject]
    public class LoginResponse
    {
        /// <summary>
        /// 1正常登陆，-1至-5为失败
        /// </summary>
        [Key(0)]
        public int Result { get; set; }

        /// <summary>
        /// Nests a whole Player, written with Player's own keys as an array at index 1.
        /// </summary>
        [Key(1)]
        public Player Player { get; set; }
    }

    [MessagePackObject]
    public class PageModel
    {
        [Key(0)]
        public List<Player> Players { get; set; }

        [Key(1)]
        public int PageIndex { get; set; }

        [Key(2)]
        public int TotalPage { get; set; }

        [Key(3)]
        public bool HasNext { get; set; }

        [Key(4)]
        public bool HasPrev { get; set; }

        /// <summary>
        /// With no players added, Players stays an empty list and is sent as an empty array rather
        /// than nil.
        /// </summary>
        public PageModel()
        {
            Players = new List<Player>();
        }
    }

    [MessagePackObject]
    public class BattleResponse
    {
        [Key(0)]
        public int Result { get; set; }

        [Key(1)]
        public long RankPoints { get; set; }

        [Key(2)]
        public int ArenaTimes { get; set; }

        [Key(3)]
        public long Gold { get; set; }

        [Key(4)]
        public long GetGold { get; set; }

        [Key(5)]
        public Dictionary<int, int> ItemDic { get; set; }

        /// <summary>
        /// ItemDic maps int to int and starts empty, so a battle reply without items needs no extra
        /// setup.
        /// </summary>
        public BattleResponse()
        {
            ItemDic = new Dictionary<int, int>();
        }
    }

    [MessagePackObject]
    public class BossEndResponse
    {
        [Key(0)]
        public long Gold { get; set; }

        [Key(1)]
        public long Diamond { get; set; }

        [Key(2)]
        public int Layer { get; set; }

        /// <summary>
        /// 复活币数量
        /// </summary>
        [Key(3)]
        public int FhbAmount { get; set; }

        [Key(4)]
        public Dictionary<int, int> ItemDic { get; set; }

        [Key(5)]
        public long GetGold { get; set; }

        [Key(6)]
        public long GetDiamond { get; set; }

        public BossEndResponse()
        {
            ItemDic = new Dictionary<int, int>();
        }
    }

    [MessagePackObject]
    public class ClearResponse
    {
        [Key(0)]
        public int Result { get; set; }
    }

    /// <summary>
    /// Has no constructor, so LevelUpArray is null unless set. Going by its comment, it has six
    /// slots; for example, index 1 holds the unassigned points and index 5 the range points.
    /// </summary>
    [MessagePackObject]
    public class LevelUpResponse
    {
        [Key(0)]
        public long Gold { get; set; }

        /// <summary>
        /// 等级, 未分配点数, 血量点, 攻击点, 攻速点, 范围点
        /// </summary>
        [Key(1)]
        public int[] LevelUpArray { get; set; }
    }

    [MessagePackObject]
    public class CodeResponse
    {
        [Key(0)]
        public int Result { get; set; }
    }

    [MessagePackObject]
    public class PangolinResponse
    {
        [Key(0)]
        public Dictionary<int, int> ItemDic { get; set; }

        public PangolinResponse()
        {
            ItemDic = new Dictionary<int, int>();
        }
    }

    [MessagePackObject]
    public class PangolinEndResponse
    {
        [Key(0)]
        public int Result { get; set; }

        [Key(1)]
        public int ViewDays { get; set; }

        [Key(2)]
        public int Views { get; set; }

        [Key(3)]
        public int Voucher { get; set; }

        [Key(4)]
        public int GetVoucher { get; set; }
    }

    /// <summary>
    /// Diamond (long), AllCostVoucher and Voucher (int) have the same names and types as
    /// PlayerDataModel's fields.
    /// </summary>
    [MessagePackObject]
    public class ConvertResponse
    {
        [Key(0)]
        public int Result { get; set; }

        [Key(1)]
        public long Diamond { get; set; }

        [Key(2)]
        public int AllCostVoucher { get; set; }

        [Key(3)]
        public int Voucher { get; set; }
    }

    [MessagePackObject]
    public class BundleResponse
    {
        [Key(0)]
        public int Id { get; set; }

        /// <summary>
        /// 0至3, 礼包的类型
        /// </summary>
        [Key(1)]
        public int BundleType { get; set; }

        [Key(2)]
        public string Name { get; set; }

        /// <summary>
        /// 兑换券价格
        /// </summary>
        [Key(3)]
        public int Price { get; set; }
    }

    /// <summary>
    /// Keys run from 0 to 9 without gaps and in declaration order; GetDiamond is an int while
    /// Diamond beside it is a long.
    /// </summary>
    [MessagePackObject]
    public class ExchangeResponse
    {
        [Key(0)]
        public int Result { get; set; }

        [Key(1)]
        public long Gold { get; set; }

        [Key(2)]
        public int LuMasterTimes { get; set; }

        [Key(3)]
        public int GreenCircleTimes { get; set; }

        [Key(4)]
        public int ArenaTimes { get; set; }

        [Key(5)]
        public int GetDiamond { get; set; }

        [Key(6)]
        public Dictionary<int, int> ItemDic { get; set; }

        [Key(7)]
        public long Diamond { get; set; }

        [Key(8)]
        public int Voucher { get; set; }

        [Key(9)]
        public int AllCostVoucher { get; set; }

        public ExchangeResponse()
        {
            ItemDic = new Dictionary<int, int>();
        }
    }

    /// <summary>
    /// 交易结果
    /// </summary>
    [MessagePackObject]
    public class PriceModel
    {
        /// <summary>
        /// Result is a status code whose values this class does not define.
        /// </summary>
        [Key(0)]
        public int Result { get; set; }

        [Key(1)]
        public long Gold { get; set; }

        [Key(2)]
        public float CurPrice { get; set; }
    }

    /// <summary>
    /// 限时商品
    /// </summary>
    [MessagePackObject]
    public class Product
    {
        [Key(0)]
        public int ItemId { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        [Key(1)]
        public int Amount { get; set; }

        [Key(2)]
        public int LeftNum { get; set; }

        [Key(3)]
        public int SaleNum { get; set; }

        [Key(4)]
        public int LimitTimes { get; set; }

        /// <summary>
        /// Both prices are plain ints, and nothing in this class relates CurrentPrice to
        /// OriginalPrice or LeftNum to SaleNum.
        /// </summary>
        [Key(5)]
        public int OriginalPrice { get; set; }

        [Key(6)]
        public int CurrentPrice { get; set; }

        [Key(7)]
        public DateTime ExpireDate { get; set; }
    }
}
