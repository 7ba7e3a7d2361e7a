/*
 * Carries two event payloads. InitCuteNewResponse holds a day count and a reward list.
 * CuteNewResponse holds a result code and an item-id-to-count map built by merging grants into it.
 */
using MessagePack;
using System.Collections.Generic;

namespace ChatApp.Shared
{
    [MessagePackObject]
    public class InitCuteNewResponse
    {
        [Key(1)]
        public int Days { get; set; }

        [Key(2)]
        public List<int> RewardList { get; set; }

        public InitCuteNewResponse()
        {
            RewardList = new List<int>();
        }
    }

    [MessagePackObject]
    public class CuteNewResponse
    {
        [Key(0)]
        public int Result { get; set; }

        [Key(1)]
        public Dictionary<int, int> ItemDic { get; set; }

        public CuteNewResponse()
        {
            ItemDic = new Dictionary<int, int>();
        }

        public void DicHandling(int itemId, int num = 1)
        {
            // Ids or counts of zero or below are dropped, and a repeated id adds to its count. For
            // example, (5,2) then (5,3) leaves ItemDic[5] = 5.
            if (itemId <= 0 || num <= 0) return;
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
