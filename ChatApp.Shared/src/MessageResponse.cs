/*
 * Defines the chat payloads pushed to clients. MessageResponse carries the sender name, nickname,
 * VIP level, text, a type and an optional TowerCase. BroadcastResponse carries a nickname with
 * type and sub codes. TowerCase copies a tower's talent values and their caps, slot count,
 * PeachHeart and Variation out of a TowerAttr, so a message can show a tower without sending the
 * whole attribute object.
 */
using MessagePack;

namespace ChatApp.Shared
{
    [MessagePackObject] // It can be used here the same as MessagePack. Key annotations, etc.
    public struct MessageResponse
    {
        [Key(0)]
        public string Username { get; set; }

        [Key(1)]
        public string Nickname { get; set; }

        [Key(2)]
        public int VipLevel { get; set; }

        [Key(3)]
        public string Message { get; set; }

        [Key(4)]
        public int Type { get; set; }

        /// <summary>
        /// TowerCase is a class inside a struct, so it defaults to null and a plain text message
        /// does not have to carry a tower.
        /// </summary>
        [Key(5)]
        public TowerCase TowerCase { get; set; }
    }

    [MessagePackObject] // It can be used here the same as MessagePack. Key annotations, etc.
    public class TowerCase
    {
        [Key(0)]
        public double HpTalent { get; set; }
        [Key(1)]
        public double MaxHpTalent { get; set; }

        [Key(2)]
        public double AtkTalent { get; set; }
        [Key(3)]
        public double MaxAtkTalent { get; set; }

        [Key(4)]
        public double SpeedTalent { get; set; }

        [Key(5)]
        public double MaxSpeedTalent { get; set; }

        [Key(6)]
        public double RoundTalent { get; set; }

        [Key(7)]
        public double MaxRoundTalent { get; set; }

        [Key(8)]
        public int SlotNum { get; set; }

        [Key(9)]
        public int PeachHeart { get; set; }

        [Key(10)]
        public int Variation { get; set; }

        [Key(11)]
        public int Type { get; set; }

        public TowerCase() { }
        /// <summary>
        /// Copies each value at call time, so later changes to the TowerAttr are not reflected in
        /// this TowerCase.
        /// </summary>
        public TowerCase(TowerAttr towerAttr, int type) {
            HpTalent = towerAttr.HpTalent;
            MaxHpTalent = towerAttr.MaxHpTalent;
            AtkTalent = towerAttr.AtkTalent;
            MaxAtkTalent = towerAttr.MaxAtkTalent;
            SpeedTalent = towerAttr.SpeedTalent;
            MaxSpeedTalent = towerAttr.MaxSpeedTalent;
            RoundTalent = towerAttr.RoundTalent;
            MaxRoundTalent = towerAttr.MaxRoundTalent;
            SlotNum = towerAttr.SlotNum;
            PeachHeart = towerAttr.PeachHeart;
            Variation = towerAttr.Variation;
            Type = type;
        }
    }

    [MessagePackObject] // It can be used here the same as MessagePack. Key annotations, etc.
    public struct BroadcastResponse
    {
        [Key(1)]
        public string Nickname { get; set; }

        [Key(2)]
        public int Sub { get; set; }

        [Key(3)]
        public int Type { get; set; }
    }
}
