/*
 * Holds a lottery reply: a result code, a reward type, the voucher amount just gained and a
 * Voucher value.
 */
using MessagePack;

namespace ChatApp.Shared
{
    [MessagePackObject]
    public class LotteryResponse
    {
        [Key(0)]
        public int Result { get; set; }
        /// <summary>
        /// 类型, 0得到数值，1得到货币
        /// </summary>
        [Key(1)]
        public int Type { get; set; }
        /// <summary>
        /// 直接将得到的结果添加到缓存
        /// </summary>
        [Key(2)]
        public int GetVoucher { get; set; }

        [Key(3)]
        public int Voucher { get; set; }
    }
}
