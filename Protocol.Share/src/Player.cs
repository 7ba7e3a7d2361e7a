/*
 * Serializable player save record holding identity, guide, wave, rank and death counters, and
 * gold. It also holds four tower fields stored as strings, item IDs and item counts as two
 * separate strings, and ad currency with an ad-times string.
 */
using System;

namespace Protocol.Share
{
    [Serializable]
    public class Player
    {
        public String userName;
        public String nickName;
        public int guide;
        public int wave;
        public long gold;
        public int rank;
        public int deathNum;
        public String sunTower;
        public String magicTower;
        public String arrowTower;
        public String cannonTower;
        public String itemIDs;
        public String itemNums;
        public long adsCurrency;
        public String adsTimes;
    }
}
