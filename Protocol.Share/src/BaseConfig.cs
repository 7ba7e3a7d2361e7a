/*
 * Mutable static starting values for a player record, such as status, wave, gold and deaths.
 */
namespace Protocol.Share
{
    public class BaseConfig
    {
        public static int Status = 1;
        public static int BaseGuide = 1;
        public static int WaveNum = 1;
        public static int Gold = 100000;
        public static int DeathNum = 0;
    }
}
