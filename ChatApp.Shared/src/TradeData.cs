/*
 * Models one tradable item's price record, stored in MongoDB and sent over MessagePack. It keeps
 * the current price inside a band around OriPrice.
 */
using MagicOnion;
using MessagePack;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace ChatApp.Shared
{
    /// <summary>
    /// 交易信息数据模型
    /// </summary>
    [MessagePackObject]
    public class TradeData: MongoId
    {
        [Key(0)]
        public int ItemId { get; set; }

        [Key(1)]
        public float OriPrice { get; set; }

        [Key(2)]
        public float TodayPrice { get; set; }

        [Key(3)]
        [BsonRepresentation(BsonType.Double, AllowTruncation =true)]
        public float CurPrice { get; set; }

        [Key(4)]
        public int Queue { get; set; }

        /// <summary>
        /// Accepts a price only within 20% to 180% of OriPrice. Outside that band, CurPrice and
        /// TodayPrice both reset to OriPrice and the method returns true. For example, with
        /// OriPrice 10, a price of 20 resets to 10 and returns true, while 15 is stored and returns
        /// false.
        /// </summary>
        public bool SetCurPrice(float curPrice) { 

            if (curPrice < OriPrice * 0.2F || curPrice > OriPrice * 1.8F)
            {
                CurPrice = OriPrice;
                TodayPrice = OriPrice;
                return true;
            }
            else
            {
                CurPrice = curPrice;
                return false;
            }
        }


        
    }
}
