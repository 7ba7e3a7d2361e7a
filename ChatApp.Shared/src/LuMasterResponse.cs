/*
 * Holds the result of a LuMaster run: gold and diamond totals, this grant's gold and diamond
 * amounts, and the LuMasterTimes counter. It also holds ItemDic, an item-id-to-count map filled by
 * merging grants.
 */
using MessagePack;
using System.Collections.Generic;

namespace ChatApp.Shared
{
    [MessagePackObject]
    public class LuMasterResponse
    {
        /// <summary>
        /// 本场获得的金币
        /// </summary>
        [Key(0)]
        public long Gold { get; set; }

        /// <summary>
        /// 这是获得的金币
        /// </summary>
        [Key(1)]
        public long GetGold { get; set; }

        /// <summary>
        /// 本场获得的钻石
        /// </summary>
        [Key(2)]
        public long Diamond { get; set; }

        /// <summary>
        /// 这次获取的钻石
        /// </summary>
        [Key(3)]
        public int GetDiamond { get; set; }

        /// <summary>
        /// 主公挂机次数
        /// </summary>
        [Key(4)]
        public int LuMasterTimes { get; set; }

        [Key(5)]
        public Dictionary<int, int> ItemDic { get; set; }

        public LuMasterResponse()
        {
            ItemDic = new Dictionary<int, int>();
        }

        public void DicHandling(int itemId, int num = 1)
        {
            // Only zero is rejected here, not values below zero. A negative count is therefore
            // still merged and lowers the stored total; for example, 4 then -1 leaves 3.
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
}
