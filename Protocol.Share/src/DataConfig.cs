/*
 * Static four-entry double tables for towers. They hold add amounts for HP, attack and two other
 * stats, plus the base values that the note attributes to tower talent items.
 */
namespace Protocol.Share
{
    public class DataConfig
    {
        /// <summary>
        /// Every array here has four entries, so any index must be 0 to 3. The HP and attack add
        /// arrays match the base HP and attack arrays value for value.
        /// </summary>
        public static double[] TrUpHpAddNum = new double[] { 200, 100, 30, 50 };
        public static double[] TrUpAtkAddNum = new double[] { 100, 70, 9, 10 };
        public static double[] TrUpAtkSPAddNum = new double[] { 0.005, 0.05, 0.5, 0.05 };
        public static double[] TrUpAtkRGAddNum = new double[] { 0.07, 0.12, 0.22, 0.1 };

        /// <summary>
        /// 塔天赋物品属性
        /// </summary>
        public static double[] DataTrHP_BaseNum = new double[] { 200, 100, 30, 50 };
        public static double[] DataTrAtt_BaseNum = new double[] { 100, 70, 9, 10 };
        public static double[] DataTrAttSP_BaseNum = new double[] { 0.2, 0.5, 1, 0.4 };
        public static double[] DataTrAttRG_BaseNum = new double[] { 2, 3, 4, 3 };
    }
}
