/*
 * Holds the reply that seeds the Pangolin feature: view count, viewing days, claimed entries and
 * the last update time.
 */
using MagicOnion;
using MessagePack;
using System;
using System.Collections.Generic;

namespace ChatApp.Shared
{
    /// <summary>
    /// No constructor sets Rewarded, so it stays null on a new instance until it is assigned or
    /// deserialized.
    /// </summary>
    [MessagePackObject]
    public class InitPangolinResponse
    {
        /// <summary>
        /// 观看次数
        /// </summary>
        [Key(1)]
        public int Views { get; set; }

        /// <summary>
        /// 观看天数
        /// </summary>
        [Key(2)]
        public int ViewDays { get; set; }

        /// <summary>
        /// 已经领取
        /// </summary>
        [Key(3)]
        public List<int> Rewarded { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [Key(4)]
        public DateTime UpdateTime { get; set; }
    }
}
