/*
 * Declares the player status values and the GM contract. Its MagicOnion unary calls save players,
 * trades and server data, add shop products, read a consumption value and switch redemption codes
 * on or off per platform.
 */
using MagicOnion;
using MessagePack;

namespace ChatApp.Shared
{
    public enum PlayerStatus
    {
        Normal = 0,
        Freeze = 1,
    }
}

namespace ChatApp.Server
{
    public interface IGmService : IService<IGmService>
    {
        UnaryResult<int> SaveAllPlayers();
        UnaryResult<int> SaveAllTrades();
        UnaryResult<int> SaveServerData();

        /// <summary>
        /// 新增物品
        /// </summary>
        UnaryResult<int> AddProductAsync(int itemId, int saleNum, int oriPrice, int curPrice, int limitTimes, System.DateTime dateTime);

        UnaryResult<int> GetNationalConsumptionValue();
        UnaryResult<bool> SetRedemptionCode(string platform, bool isActive);
    }
}
