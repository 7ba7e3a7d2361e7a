/*
 * Describes the stored account as MessagePack sends it. Player holds identity, layer and arena
 * points, and nests PlayerDataModel for currencies and items, BattleDataModel for mode counters,
 * AccountDataModel for status, and a list of TowerAttr. All are integer-keyed, so each nested
 * object is an array inside the outer one. Only PlayerDataModel and TowerAttr create their
 * collections; TowersData and the three nested models start null.
 */
using MessagePack;
using System;
using System.Collections.Generic;

namespace ChatApp.Shared
{
    /// <summary>
    /// 玩家数据, the account as the server keeps it.
    /// </summary>
    [MessagePackObject]
    public class Player
    {
        [Key(0)]
        public string Username { get; set; }

        [Key(1)]
        public string Nickname { get; set; }

        /// <summary>
        /// 层数
        /// </summary>
        [Key(2)]
        public int Layer { get; set; }

        /// <summary>
        /// 竞技场积分
        /// </summary>
        [Key(3)]
        public long RankPoint { get; set; }

        [Key(4)]
        public bool IsAdmin { get; set; }

        /// <summary>
        /// 四座塔, in the order 宝, 魔, 射, 炮.
        /// </summary>
        [Key(5)]
        public List<TowerAttr> TowersData { get; set; }

        [Key(6)]
        public PlayerDataModel PlayerData { get; set; }

        [Key(7)]
        public BattleDataModel BattleData { get; set; }

        [Key(8)]
        public AccountDataModel AccountData { get; set; }
    }

    [MessagePackObject]
    public class PlayerDataModel
    {
        /// <summary>
        /// Gold and Diamond are longs, while TotalScore, Voucher and AllCostVoucher are ints.
        /// </summary>
        [Key(0)]
        public long Gold { get; set; }

        [Key(1)]
        public long Diamond { get; set; }

        /// <summary>
        /// 新手标识
        /// </summary>
        [Key(2)]
        public bool Guide { get; set; }

        /// <summary>
        /// 积分, 等于海棠币余额
        /// </summary>
        [Key(3)]
        public int TotalScore { get; set; }

        [Key(4)]
        public int AdsTimes { get; set; }

        [Key(5)]
        public Dictionary<int, int> ItemDic { get; set; }

        /// <summary>
        /// 累计消费的海棠币
        /// </summary>
        [Key(6)]
        public int AllCostVoucher { get; set; }

        /// <summary>
        /// 兑换券
        /// </summary>
        [Key(7)]
        public int Voucher { get; set; }

        [Key(8)]
        public DateTime LastRewardTime { get; set; }

        [Key(9)]
        public bool IsPullDownLayerDiamond { get; set; }

        [Key(10)]
        public bool IsPullDownRankGold { get; set; }

        /// <summary>
        /// ItemDic starts empty. Every other field keeps its default: zero, false, and
        /// DateTime.MinValue for LastRewardTime.
        /// </summary>
        public PlayerDataModel()
        {
            ItemDic = new Dictionary<int, int>();
        }
    }

    [MessagePackObject]
    public class BattleDataModel
    {
        [Key(0)]
        public int ArenaTimes { get; set; }

        [Key(1)]
        public int LuMasterTimes { get; set; }

        [Key(2)]
        public int GreenCircleTimes { get; set; }

        [Key(3)]
        public int TicketLimitTimes { get; set; }

        [Key(4)]
        public bool IsDirectBoss { get; set; }
    }

    /// <summary>
    /// PlayerStatus is stored as a plain int, so any integer deserializes, including one that
    /// matches no PlayerStatus member.
    /// </summary>
    [MessagePackObject]
    public class AccountDataModel
    {
        /// <summary>
        /// A PlayerStatus value.
        /// </summary>
        [Key(0)]
        public int PlayerStatus { get; set; }
    }

    /// <summary>
    /// One tower: its level and points, its talents (copied by TowerCase) and its skills.
    /// </summary>
    [MessagePackObject]
    public class TowerAttr
    {
        /// <summary>
        /// Nothing here ties Points and the four assigned counts to Level; the code that fills a
        /// TowerAttr has to keep them consistent.
        /// </summary>
        [Key(0)]
        public int Level { get; set; }

        /// <summary>
        /// 未分配的点数
        /// </summary>
        [Key(1)]
        public int Points { get; set; }

        [Key(2)]
        public int HpPoints { get; set; }

        [Key(3)]
        public int AtkPoints { get; set; }

        [Key(4)]
        public int SpeedPoints { get; set; }

        [Key(5)]
        public int RoundPoints { get; set; }

        [Key(6)]
        public double Hp { get; set; }

        /// <summary>
        /// Each talent is followed by its Max partner: HpTalent at 7 with MaxHpTalent at 8, through
        /// RoundTalent at 13 with MaxRoundTalent at 14. This class never clamps a talent to its
        /// maximum.
        /// </summary>
        [Key(7)]
        public double HpTalent { get; set; }

        [Key(8)]
        public double MaxHpTalent { get; set; }

        [Key(9)]
        public double AtkTalent { get; set; }

        [Key(10)]
        public double MaxAtkTalent { get; set; }

        [Key(11)]
        public double SpeedTalent { get; set; }

        [Key(12)]
        public double MaxSpeedTalent { get; set; }

        [Key(13)]
        public double RoundTalent { get; set; }

        [Key(14)]
        public double MaxRoundTalent { get; set; }

        /// <summary>
        /// SlotNum and the Skills count are separate values; nothing in this class limits Skills to
        /// SlotNum entries.
        /// </summary>
        [Key(15)]
        public int SlotNum { get; set; }

        [Key(16)]
        public int PeachHeart { get; set; }

        [Key(17)]
        public int Variation { get; set; }

        [Key(18)]
        public List<int> Skills { get; set; }

        /// <summary>
        /// Skills starts empty, so a tower without skills is sent as an empty array.
        /// </summary>
        public TowerAttr()
        {
            Skills = new List<int>();
        }
    }
}
