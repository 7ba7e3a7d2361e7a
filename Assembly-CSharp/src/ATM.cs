using System.Collections.Generic;
using ChatApp.Shared;

namespace ATM
{
    /// <summary>
    /// 玩家数据 on the client. Arrays hold the four towers in the order 太阳, 魔法, 弓箭, 大炮. Every
    /// _yg twin holds its value + 999; it is the copy the battle checks the value against.
    /// </summary>
    public class PlayerData
    {
        public string Name;
        public string UserID;
        public int DataBoNum;
        public int DataBoNum_yg;
        public int TotalScore;
        public int AdsTimes;
        public long DataGold;
        public long Diamond;
        public bool Guide;

        public double[] HpCur = new double[4];
        public int[] Lever = new int[4];
        public int[] isvariation = new int[4];

        // 点数: 未分配, 血量, 攻击, 攻速, 射程
        public int[] SpotSurplus = new int[4];
        public int[] SpotSurplus_yg = new int[4];
        public int[] HpSpot = new int[4];
        public int[] HpSpot_yg = new int[4];
        public int[] AttSpot = new int[4];
        public int[] AttSpot_yg = new int[4];
        public int[] AttSPSpot = new int[4];
        public int[] AttSPSpot_yg = new int[4];
        public int[] AttRGSpot = new int[4];
        public int[] AttRGSpot_yg = new int[4];

        // 资质 and 品质 (PH 0.8 to 1.2)
        public TrZz[] ZzTrList = new TrZz[4];
        public TrZz[] ZzTrList_yg = new TrZz[4];
        public float[] PH = new float[4];

        public List<TowerSkills> skills = new List<TowerSkills>();
        /// <summary>
        /// 活动商品已购数量, keyed by the product's Amount.
        /// </summary>
        public Dictionary<int, int> hasBuyACIteam = new Dictionary<int, int>();
    }

    /// <summary>
    /// 一座塔的资质: each value with its cap.
    /// </summary>
    public class TrZz
    {
        public double Hp;
        public double HpMax;
        public double Atk;
        public double AtkMax;
        public double AtkSP;
        public double AtkSPMax;
        public double AtkRG;
        public double AtkRGMax;
    }

    /// <summary>
    /// 背包物品.
    /// </summary>
    public class Iteam
    {
        public int iteamID;
        public int count;
    }

    /// <summary>
    /// 一座塔学会的技能.
    /// </summary>
    public class TowerSkills
    {
        public List<int> skills = new List<int>();
    }

    public static class ATMTools
    {
        /// <summary>
        /// 品质 by the tower's PeachHeart, 0 to 4.
        /// </summary>
        private static readonly float[] PH档 = { 0.8f, 0.9f, 1f, 1.1f, 1.2f };

        /// <summary>
        /// The server's player as client data. Towers start at the HP the server kept for them.
        /// </summary>
        public static PlayerData ChangeTDClientToPlayData(Player player)
        {
            PlayerData data = new PlayerData
            {
                Name = player.Nickname,
                UserID = player.Username,
                DataBoNum = player.Layer,
                DataBoNum_yg = player.Layer + 999,
                TotalScore = player.PlayerData.TotalScore,
                AdsTimes = player.PlayerData.AdsTimes,
                DataGold = player.PlayerData.Gold,
                Diamond = player.PlayerData.Diamond,
                Guide = player.PlayerData.Guide,
            };
            for (int i = 0; i < 4; i++)
            {
                data.skills.Add(new TowerSkills());
                SetTower(data, i, player.TowersData[i]);
                data.HpCur[i] = player.TowersData[i].Hp;
            }
            return data;
        }

        /// <summary>
        /// A tower changed on the server (after 66): level, points, 资质, 品质 and skills.
        /// </summary>
        public static void ChangeTowerInfo(int trId, TowerAttr attr)
        {
            SetTower(DF.playerData, trId, attr);
        }

        private static void SetTower(PlayerData data, int trId, TowerAttr attr)
        {
            data.Lever[trId] = attr.Level;
            data.isvariation[trId] = attr.Variation;
            data.SpotSurplus[trId] = attr.Points;
            data.SpotSurplus_yg[trId] = attr.Points + 999;
            data.HpSpot[trId] = attr.HpPoints;
            data.HpSpot_yg[trId] = attr.HpPoints + 999;
            data.AttSpot[trId] = attr.AtkPoints;
            data.AttSpot_yg[trId] = attr.AtkPoints + 999;
            data.AttSPSpot[trId] = attr.SpeedPoints;
            data.AttSPSpot_yg[trId] = attr.SpeedPoints + 999;
            data.AttRGSpot[trId] = attr.RoundPoints;
            data.AttRGSpot_yg[trId] = attr.RoundPoints + 999;
            data.ZzTrList[trId] = new TrZz
            {
                Hp = attr.HpTalent,
                HpMax = attr.MaxHpTalent,
                Atk = attr.AtkTalent,
                AtkMax = attr.MaxAtkTalent,
                AtkSP = attr.SpeedTalent,
                AtkSPMax = attr.MaxSpeedTalent,
                AtkRG = attr.RoundTalent,
                AtkRGMax = attr.MaxRoundTalent,
            };
            data.ZzTrList_yg[trId] = new TrZz
            {
                Hp = attr.HpTalent + 999,
                HpMax = attr.MaxHpTalent + 999,
                Atk = attr.AtkTalent + 999,
                AtkMax = attr.MaxAtkTalent + 999,
                AtkSP = attr.SpeedTalent + 999,
                AtkSPMax = attr.MaxSpeedTalent + 999,
                AtkRG = attr.RoundTalent + 999,
                AtkRGMax = attr.MaxRoundTalent + 999,
            };
            data.PH[trId] = PH档[attr.PeachHeart];
            data.skills[trId].skills = new List<int>(attr.Skills);
        }

        /// <summary>
        /// 整理背包: drops the entries with nothing left.
        /// </summary>
        public static void DisposeBackPackInfo()
        {
            List<int> empty = new List<int>();
            foreach (var kv in DF.bpItemDataDic)
            {
                if (kv.Value.count <= 0)
                {
                    empty.Add(kv.Key);
                }
            }
            foreach (int id in empty)
            {
                DF.bpItemDataDic.Remove(id);
            }
        }

        /// <summary>
        /// 总资质 of the current tower (GameData.tid): its four 资质 added, times 1000.
        /// </summary>
        public static double APAllNum()
        {
            TrZz zz = DF.playerData.ZzTrList[GameData.tid];
            return (zz.Hp + zz.Atk + zz.AtkSP + zz.AtkRG) * 1000;
        }

        public static double XHQAPAllNum(PlayerDataXhq data)
        {
            TrZz zz = data.ZzTr;
            return (zz.Hp + zz.Atk + zz.AtkSP + zz.AtkRG) * 1000;
        }

        /// <summary>
        /// The AddPoints reply {未分配点数, points of the attribute}: type 0 血量, 1 攻击, 2 攻速, 3 射程.
        /// </summary>
        public static void ChangeTRPoint(int trId, int type, int[] info)
        {
            PlayerData data = DF.playerData;
            data.SpotSurplus[trId] = info[0];
            data.SpotSurplus_yg[trId] = info[0] + 999;
            switch (type)
            {
                case 0:
                    data.HpSpot[trId] = info[1];
                    data.HpSpot_yg[trId] = info[1] + 999;
                    break;
                case 1:
                    data.AttSpot[trId] = info[1];
                    data.AttSpot_yg[trId] = info[1] + 999;
                    break;
                case 2:
                    data.AttSPSpot[trId] = info[1];
                    data.AttSPSpot_yg[trId] = info[1] + 999;
                    break;
                case 3:
                    data.AttRGSpot[trId] = info[1];
                    data.AttRGSpot_yg[trId] = info[1] + 999;
                    break;
            }
        }

        /// <summary>
        /// 看广告的魔石奖励 {min, max}, growing with the ads watched.
        /// </summary>
        public static int[] DiamondNumRangADS(int adTimes)
        {
            return new[] { 10 * (adTimes + 1), 20 * (adTimes + 1) };
        }

        /// <summary>
        /// 看广告的金币奖励 {min, max}, growing with the ads watched.
        /// </summary>
        public static int[] CoinNumRangeADS(int adTimes)
        {
            return new[] { 1000 * (adTimes + 1), 2000 * (adTimes + 1) };
        }
    }
}

/// <summary>
/// 绿圈里一座塔的数据: its points (with the _yg twins) and its 资质 and 品质.
/// </summary>
public class PlayerDataXhq
{
    public int HpSpot;
    public int HpSpot_yg;
    public int AttSpot;
    public int AttSpot_yg;
    public int AttSPSpot;
    public int AttSPSpot_yg;
    public int AttRGSpot;
    public int AttRGSpot_yg;
    public ATM.TrZz ZzTr;
    public float PH;
}
