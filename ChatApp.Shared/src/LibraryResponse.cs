/*
 * Carries the library reply: a LibraryTimes counter and a purchase history. Each PurchaseHistory
 * records an index, the bought book ids, a status and a role.
 */
using MagicOnion;
using MessagePack;
using System;
using System.Collections.Generic;

namespace ChatApp.Shared
{
    [MessagePackObject]
    public class LibraryResponse
    {
        [Key(1)]
        public int LibraryTimes { get; set; }
        [Key(2)]
        public List<PurchaseHistory> PurchaseHistoryList { get; set; }

        public LibraryResponse() {
            PurchaseHistoryList = new List<PurchaseHistory>();
        }
    }

    [MessagePackObject]
    public class PurchaseHistory
    {
        [Key(0)]
        public long Index { get; set; }

        [Key(1)]
        public List<int> Books { get; set; }

        [Key(2)]
        public int Status { get; set; }

        [Key(3)]
        public int Role { get; set; }

        /// <summary>
        /// Books starts as an empty list, so a record with no books holds an empty list rather than
        /// null.
        /// </summary>
        public PurchaseHistory() {
            Books = new List<int>();
        }
    }
}
