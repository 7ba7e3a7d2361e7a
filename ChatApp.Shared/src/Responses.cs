/*
 * Gathers the reply payloads for Take66, attribute washing, the periodic status update,
 * green-circle runs, turntable bets, transaction finalizing and shop purchases. Most of them use
 * integer MessagePack keys, so each key number is a fixed wire slot that the client must match.
 * Take66Response instead serializes by property name. GreenCircleResponse merges granted items
 * into ItemDic, summing repeated ids.
 */
using ChatApp.Shared;
using MessagePack;
using System.Collections.Generic;

namespace ChatApp.Shared
{
    /// <summary>
    /// MessagePackObject(true) writes a map keyed by property name. Renaming Result or TowerAttr
    /// therefore changes the wire format, while reordering them does not.
    /// </summary>
    [MessagePackObject(true)]
    public class Take66Response {

        public int Result { get; set; }

        public TowerAttr TowerAttr { get; set; }

    }

    [MessagePackObject]
    public struct WashDanResponse
    {
        [Key(0)]
        public int Result { get; set; }

        [Key(1)]
        public int AttrType { get; set; }
        [Key(2)]
        public int AttrPoints { get; set; }
        [Key(3)]
        public int Points { get; set; }
    }

    // 返回数据格式
    [MessagePackObject] // It can be used here the same as MessagePack. Key annotations, etc.
    public class UpdateResponse
    {
        /// <summary>
        /// Keys start at 1, which leaves slot 0 unused in the serialized array.
        /// </summary>
        [Key(1)]
        public int GreenCircleTimes { get; set; }

        [Key(2)]
        public int LuMasterTimes { get; set; }

        [Key(3)]
        public int ArenaTimes { get; set; }

        [Key(4)]
        public bool IsPullDownLayerDiamond { get; set; }

        [Key(5)]
        public bool IsPullDownRankGold { get; set; }

        [Key(6)]
        public int TicketLimitTimes { get; set; }

        [Key(7)]
        public int LibraryTimes { get; set; }
    }

    [MessagePackObject]
    public class GreenCircleResponse
    {
        /// <summary>
        /// 翠色战场次数
        /// </summary>
        [Key(1)]
        public int GreenCircleTimes { get; set; }

        [Key(2)]
        public Dictionary<int, int> ItemDic { get; set; }

        public GreenCircleResponse()
        {
            ItemDic = new Dictionary<int, int>();
        }

        /// <summary>
        /// This overload is private, so callers merge only through the dictionary overload below.
        /// Only zero ids or counts are skipped, so a negative count lowers an existing total.
        /// </summary>
        private void DicHandling(int itemId, int num = 1)
        {
            if (itemId == 0 || num == 0) return;

            if (ItemDic.ContainsKey(itemId))
            {
                ItemDic[itemId] += num;
            }
            else
            {
                ItemDic.Add(itemId, num);
            }
        }

        public void DicHandling(Dictionary<int, int> dictionary)
        {
            if (dictionary == null || dictionary.Count <= 0) return;
            foreach (var item in dictionary)
            {
                DicHandling(item.Key, item.Value);
            }
        }
    }

    [MessagePackObject]
    public class BetResponse
    {
        [Key(0)]
        public int Result { get; set; }

        [Key(1)]
        public int PerformanceType { get; set; }

        [Key(2)]
        public List<int> SelectIdList { get; set; }

        [Key(3)]
        public int TotalScore { get; set; }

        /// <summary>
        /// SelectIdList starts empty, so a reply with no selections holds an empty list rather than
        /// null.
        /// </summary>
        public BetResponse()
        {
            SelectIdList = new List<int>();
        }
    }

    [MessagePackObject]
    public class FinalizeTxnResponse
    {
        /// <summary>
        /// 0为发货失败，1为通知发货成功
        /// </summary>
        [Key(1)]
        public int Result { get; set; }

        /// <summary>
        /// 货币类型，1表示钻石，2表示海棠币
        /// </summary>
        [Key(2)]
        public int Voucher { get; set; }

        [Key(3)]
        public string Description { get; set; }

        [Key(4)]
        public int AllCostVoucher { get; set; }

        /// <summary>
        /// 玩家当前积分， 等于海棠币余额
        /// </summary>
        [Key(5)]
        public int TotalScore { get; set; }
    }

    [MessagePackObject] // It can be used here the same as MessagePack. Key annotations, etc.
    public class ProductResponse
    {
        [Key(0)]
        public int Result { get; set; }

        /// <summary>
        /// 玩家的余额
        /// </summary>
        [Key(1)]
        public long Diamond { get; set; }
    }
}
