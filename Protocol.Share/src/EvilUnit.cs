/*
 * Serializable ranked entry holding a rank, user name, nickname and a levels string.
 */
using System;

namespace Protocol.Share
{
    [Serializable]
    public class EvilUnit
    {
        public int Rank;
        public string UserName;
        public String NickName;
        public string Levels;
    }
}
