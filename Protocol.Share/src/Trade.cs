/*
 * Serializable market entry pairing an item ID with today's price and its current price.
 */
using System;

namespace Protocol.Share
{
    [Serializable]
    public class Trade
    {
        public int ItemID;
        public float TodayPrice;
        public float CurrentPrice;
    }
}
