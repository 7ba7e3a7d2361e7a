/*
 * Defines the gateway contract as MagicOnion unary calls: signature check, login or registration,
 * version, notice, account registration, login and heartbeat. It also defines two reward payloads.
 * RewardResponse gathers granted items into ItemDic only through its dictionary overload.
 * WaveResponse is a struct, so a default reply reads as zeros rather than null.
 */
using MagicOnion;
using MessagePack;
using System.Collections.Generic;

namespace ChatApp.Shared
{
    public interface IGatewayService : IService<IGatewayService>
    {
        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="timestamp"></param>
        /// <param name="sign"></param>
        /// <returns></returns>
        UnaryResult<bool> TalleTiaVerify(string userId, string timestamp, string sign);

        /// <summary>
        /// 登入
        /// 注册时会顶替，登入不顶替
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="contextId"></param>
        /// <returns></returns>
        UnaryResult<LoginResponse> TalleTiaLoginRegisterAsync(string userId, string contextId);

        UnaryResult<int> GetVersion();

        UnaryResult<string> GetNotice();

        /// <summary>
        /// Registration replies with a bare int status, while LoginAsync returns a full
        /// LoginResponse.
        /// </summary>
        UnaryResult<int> RegisterAsync(string username, string password, string nickname, string platform);

        UnaryResult<LoginResponse> LoginAsync(string username, string password, string contextId);

        UnaryResult<bool> HeartBeat();
    }

    [MessagePackObject]
    public class RewardResponse
    {
        /// <summary>
        /// 金币
        /// </summary>
        [Key(1)]
        public int GetGold { get; set; }

        [Key(2)]
        public long Gold { get; set; }

        [Key(3)]
        public Dictionary<int, int> ItemDic { get; set; }

        public RewardResponse() {
            ItemDic = new Dictionary<int, int>();
        }

        /// <summary>
        /// This overload is private, so outside code can only merge whole dictionaries. Entries
        /// with an id or count of zero or below are skipped, and repeated ids are summed into one
        /// entry.
        /// </summary>
        private void DicHandling(int itemId, int num = 1)
        {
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
            // A null or empty map leaves ItemDic untouched, so a caller can pass an optional grant
            // without checking it first.
            if (dictionary == null || dictionary.Count <= 0) return;
            foreach (var item in dictionary)
            {
                DicHandling(item.Key, item.Value);
            }
        }
    }

    /// <summary>
    /// As a struct, a default WaveResponse has Result 0, which is neither of the two documented
    /// values.
    /// </summary>
    [MessagePackObject]
    public struct WaveResponse
    {
        /// <summary>
        /// 1表示普通进波，2表示进入Boss波
        /// </summary>
        [Key(1)]
        public int Result { get; set; }
        /// <summary>
        /// 塔塔奖励的行囊, 塔面板地图上方的进度条基于此属性
        /// </summary>
        [Key(2)]
        public long Gold { get; set; }

        [Key(3)]
        public int GetGold { get; set; }
        /// <summary>
        /// 0底忽略，否则为活动物品
        /// </summary>
        [Key(4)]
        public int ItemId { get; set; }
    }
}
