/*
 * Mutable static starting values for a tower: level 1 with one point, zeroed HP, attack, speed and
 * round point counters, HP 999, three slots and no skills.
 */
namespace Protocol.Share
{
    public class TowerConfig
    {
        public static int Level = 1;
        public static int Points = 1;
        public static int HpPoints = 0;
        public static int AtkPoints = 0;
        public static int SpeedPoints = 0;
        public static int RoundPoints = 0;
        public static int Hp = 999;
        /// <summary>
        /// Each talent starts at 1 and is paired with a Max field of 1.5; none of these are
        /// readonly, so any code can change the shared defaults.
        /// </summary>
        public static float HpTalent = 1;
        public static float MaxHpTalent = 1.5F;
        public static float AtkTalent = 1;
        public static float MaxAtkTalent = 1.5F;
        public static float SpeedTalent = 1;
        public static float MaxSpeedTalent = 1.5F;
        public static float RoundTalent = 1;
        public static float MaxRoundTalent = 1.5F;
        public static int TowerSlot = 3;
        public static string TowerSkills = "";
    }
}
