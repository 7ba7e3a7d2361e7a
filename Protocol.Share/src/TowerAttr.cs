/*
 * Serializable tower state kept as three strings: points, talents and skills.
 */
using System;

namespace Protocol.Share
{
    [Serializable]
    public class TowerAttr
    {
        public String Points;
        public String Talents;
        public String Skills;
    }
}
