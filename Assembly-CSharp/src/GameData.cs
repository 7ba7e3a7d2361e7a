using System.Collections.Generic;
using UnityEngine;
using ZendaNix;
using ATM;

/// <summary>
/// 战斗数据 of the four towers, built from the player data by GameData.LoadingPDtByTCP. Each _yg
/// value is built from the _yg twins, and its _ygPwNum is the part the twins' 999 adds, so
/// value_yg − _ygPwNum − value stays 0 unless the value was changed by hand.
/// </summary>
public class PlayerDataTr
{
    public double[] DataTrHpMax = new double[4];
    public double[] DataTrAtt = new double[4];
    public double[] DataTrAttSP = new double[4];
    public double[] DataTrAttRG = new double[4];
    public double[] DataTrAtt_yg = new double[4];
    public double[] Att_ygPwNum = new double[4];
    public double[] DataTrAttSP_yg = new double[4];
    public double[] AttSP_ygPwNum = new double[4];
    public double[] DataTrAttRG_yg = new double[4];
    public double[] AttRG_ygPwNum = new double[4];
    /// <summary>
    /// 每座塔的技能.
    /// </summary>
    public List<int>[] Sklist = new List<int>[4];
    /// <summary>
    /// 所有塔的技能, for skills that work on the whole field.
    /// </summary>
    public List<int> HjSkList = new List<int>();
}

/// <summary>
/// 物品表的一行 (Resources/IteamData.txt). Type 1 技能书 (id = the skill it teaches, rarity = its
/// level), 2 成长道具, 3 其他.
/// </summary>
public class IteamData
{
    public int ID;
    public int Type;
    public int Rarity;
    public string Icon;
    public string Name;
    public string NameEn;
}

/// <summary>
/// 物品表, read from Resources on first use: id, type, rarity, icon, 中文名, English name.
/// </summary>
public class IteamDataManager
{
    private Dictionary<int, IteamData> dataDic;

    /// <summary>
    /// The item's row, or null when the id is not in the table.
    /// </summary>
    public IteamData GetData(int id)
    {
        if (dataDic == null)
        {
            dataDic = new Dictionary<int, IteamData>();
            string[] lines = Resources.Load<TextAsset>("IteamData").text.Split('\n');
            // The first line is the header.
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].TrimEnd('\r').Split('\t');
                if (cells.Length >= 6)
                {
                    IteamData data = new IteamData
                    {
                        ID = int.Parse(cells[0]),
                        Type = int.Parse(cells[1]),
                        Rarity = int.Parse(cells[2]),
                        Icon = cells[3],
                        Name = cells[4],
                        NameEn = cells[5],
                    };
                    dataDic[data.ID] = data;
                }
            }
        }
        dataDic.TryGetValue(id, out IteamData found);
        return found;
    }
}

/// <summary>
/// 游戏数据: the current tower, items, tower stats and the skills' effects in battle.
/// </summary>
public static class GameData
{
    /// <summary>
    /// 当前塔 (0 太阳, 1 魔法, 2 弓箭, 3 大炮).
    /// </summary>
    public static int tid;

    public static IteamDataManager iteamDataManager = new IteamDataManager();

    #region 塔的基础数值 (per tower: the value at 0 points and the step per point)
    private static readonly double[] HpBase = { 200, 100, 30, 50 };
    private static readonly double[] AttBase = { 100, 70, 9, 10 };
    private static readonly double[] AttSPBase = { 0.2, 0.5, 1, 0.4 };
    private static readonly double[] AttRGBase = { 2, 3, 4, 3 };
    private static readonly double[] HpStep = { 200, 100, 30, 50 };
    private static readonly double[] AttStep = { 100, 70, 9, 10 };
    private static readonly double[] AttSPStep = { 0.005, 0.05, 0.5, 0.05 };
    private static readonly double[] AttRGStep = { 0.07, 0.12, 0.22, 0.1 };
    #endregion

    /// <summary>
    /// 有自动回血技能的塔 (1), set by ScrTowerCC.
    /// </summary>
    public static int[] Tr自动回血阀 = new int[4];

    public static string[] 塔的介绍
    {
        get { return DF.language == 0 ? 塔的介绍_中文 : 塔的介绍_英文; }
    }

    private static readonly string[] 塔的介绍_中文 =
    {
        "太阳塔\\n光球落下，伤害范围内的所有敌人\\n擅长：清理成群的小兵",
        "魔法塔\\n单体魔法攻击，伤害高\\n擅长：击杀强敌",
        "弓箭塔\\n攻速极快，可学会分裂箭\\n擅长：远程点杀",
        "大炮塔\\n炮弹落地爆炸，攻击越高爆炸越大\\n擅长：范围轰炸",
    };

    private static readonly string[] 塔的介绍_英文 =
    {
        "Sun Tower\\nA falling orb hits every enemy in range\\nGood at: clearing crowds",
        "Magic Tower\\nStrong single-target magic\\nGood at: killing tough enemies",
        "Arrow Tower\\nVery fast, can learn Split Arrow\\nGood at: picking off at range",
        "Cannon Tower\\nShells explode on landing, bigger with more attack\\nGood at: area bombing",
    };

    /// <summary>
    /// 战斗数据: (base + points × step) × 资质 × 品质 for each tower; a tower's HP is cut down to its
    /// new max.
    /// </summary>
    public static PlayerDataTr LoadingPDtByTCP(PlayerData pd)
    {
        PlayerDataTr dt = new PlayerDataTr();
        for (int i = 0; i < 4; i++)
        {
            TrZz zz = pd.ZzTrList[i];
            TrZz zz_yg = pd.ZzTrList_yg[i];
            double ph = pd.PH[i];
            dt.DataTrHpMax[i] = (HpBase[i] + pd.HpSpot[i] * HpStep[i]) * zz.Hp * ph;
            dt.DataTrAtt[i] = (AttBase[i] + pd.AttSpot[i] * AttStep[i]) * zz.Atk * ph;
            dt.DataTrAttSP[i] = (AttSPBase[i] + pd.AttSPSpot[i] * AttSPStep[i]) * zz.AtkSP * ph;
            dt.DataTrAttRG[i] = (AttRGBase[i] + pd.AttRGSpot[i] * AttRGStep[i]) * zz.AtkRG * ph;
            dt.DataTrAtt_yg[i] = (AttBase[i] + pd.AttSpot_yg[i] * AttStep[i]) * (zz_yg.Atk - 999) * ph;
            dt.Att_ygPwNum[i] = 999 * AttStep[i] * (zz_yg.Atk - 999) * ph;
            dt.DataTrAttSP_yg[i] = (AttSPBase[i] + pd.AttSPSpot_yg[i] * AttSPStep[i]) * (zz_yg.AtkSP - 999) * ph;
            dt.AttSP_ygPwNum[i] = 999 * AttSPStep[i] * (zz_yg.AtkSP - 999) * ph;
            dt.DataTrAttRG_yg[i] = (AttRGBase[i] + pd.AttRGSpot_yg[i] * AttRGStep[i]) * (zz_yg.AtkRG - 999) * ph;
            dt.AttRG_ygPwNum[i] = 999 * AttRGStep[i] * (zz_yg.AtkRG - 999) * ph;
            dt.Sklist[i] = pd.skills[i].skills;
            dt.HjSkList.AddRange(pd.skills[i].skills);
            if (pd.HpCur[i] > dt.DataTrHpMax[i])
            {
                pd.HpCur[i] = dt.DataTrHpMax[i];
            }
        }
        return dt;
    }

    /// <summary>
    /// The same; the int of the other version's form is not used.
    /// </summary>
    public static PlayerDataTr LoadingPDtByTCP(PlayerData pd, int num)
    {
        return LoadingPDtByTCP(pd);
    }

    #region 物品
    /// <summary>
    /// 背包 from the server's item counts.
    /// </summary>
    public static void UpdateBPDic(Dictionary<int, int> itemDic)
    {
        DF.bpItemDataDic = new Dictionary<int, Iteam>();
        foreach (var kv in itemDic)
        {
            DF.bpItemDataDic.Add(kv.Key, new Iteam { iteamID = kv.Key, count = kv.Value });
        }
    }

    /// <summary>
    /// 掉落: one of the item goes into the backpack.
    /// </summary>
    public static void IteamDataAnalysis(int itemID)
    {
        if (DF.bpItemDataDic.ContainsKey(itemID))
        {
            DF.bpItemDataDic[itemID].count++;
        }
        else
        {
            DF.bpItemDataDic.Add(itemID, new Iteam { iteamID = itemID, count = 1 });
        }
    }

    /// <summary>
    /// 1 技能书, 2 成长道具, 3 其他; 0 for an unknown id.
    /// </summary>
    public static int GetIteamType(int id)
    {
        IteamData data = iteamDataManager.GetData(id);
        return data == null ? 0 : data.Type;
    }

    public static int GetIteamRarity(int id)
    {
        IteamData data = iteamDataManager.GetData(id);
        return data == null ? 0 : data.Rarity;
    }

    /// <summary>
    /// The name in DF.language; "" for an unknown id.
    /// </summary>
    public static string GetIteamName(int id)
    {
        IteamData data = iteamDataManager.GetData(id);
        if (data == null)
        {
            return string.Empty;
        }
        return DF.language == 0 ? data.Name : data.NameEn;
    }

    /// <summary>
    /// The sprite name under Resources/Icon; "" for an unknown id.
    /// </summary>
    public static string GetIteamIcon(int id)
    {
        IteamData data = iteamDataManager.GetData(id);
        return data == null ? string.Empty : data.Icon;
    }

    /// <summary>
    /// A skill's icon is the icon of the book that teaches it.
    /// </summary>
    public static string GetSkillIcon(int skillId)
    {
        return GetIteamIcon(skillId);
    }
    #endregion

    #region 塔
    /// <summary>
    /// 升级需要的金币: 50 × level².
    /// </summary>
    public static int Get升级需要的金币(int level)
    {
        return 50 * level * level;
    }

    public static void AddHpSpot(int trId, int points)
    {
        AddSpot(DF.playerData.HpSpot, DF.playerData.HpSpot_yg, trId, points);
    }

    public static void AddAttSpot(int trId, int points)
    {
        AddSpot(DF.playerData.AttSpot, DF.playerData.AttSpot_yg, trId, points);
    }

    public static void AddAttSPSpot(int trId, int points)
    {
        AddSpot(DF.playerData.AttSPSpot, DF.playerData.AttSPSpot_yg, trId, points);
    }

    public static void AddAttRGSpot(int trId, int points)
    {
        AddSpot(DF.playerData.AttRGSpot, DF.playerData.AttRGSpot_yg, trId, points);
    }

    /// <summary>
    /// Moves the given number of unused points into one attribute (both twins) and rebuilds the battle data.
    /// </summary>
    private static void AddSpot(int[] spot, int[] spot_yg, int trId, int points)
    {
        spot[trId] += points;
        spot_yg[trId] += points;
        DF.playerData.SpotSurplus[trId] -= points;
        DF.playerData.SpotSurplus_yg[trId] -= points;
        DF.pDt = LoadingPDtByTCP(DF.playerData);
    }

    /// <summary>
    /// 四座塔的血量比例, 0 to 1.
    /// </summary>
    public static double[] GetTrHpBl_z()
    {
        double[] bl = new double[4];
        for (int i = 0; i < 4; i++)
        {
            bl[i] = DF.playerData.HpCur[i] / DF.pDt.DataTrHpMax[i];
        }
        return bl;
    }

    /// <summary>
    /// 分裂箭: arrows per shot, 1 plus the level of 分裂箭 (17091).
    /// </summary>
    public static int JCZX_分裂箭_业务逻辑(List<int> sklist)
    {
        return 1 + Utils.GetSkLv(17091, sklist);
    }
    #endregion

    #region 战斗
    /// <summary>
    /// Changes a tower's HP by amount, kept between 0 and its max.
    /// </summary>
    public static void AddHpCur(int trId, int amount)
    {
        double hp = DF.playerData.HpCur[trId] + amount;
        DF.playerData.HpCur[trId] = System.Math.Max(0, System.Math.Min(hp, DF.pDt.DataTrHpMax[trId]));
    }

    public static void AddDataTrDeathEnemy(int trId, int count)
    {
        DF.DataTrDeathEnemy[trId] += count;
    }

    /// <summary>
    /// A hit of tower trId after its skills; an id outside 0 to 3 (no tower) is left as it is.
    /// </summary>
    public static float 计算伤害加持BySk(int trId, float atk, int hpMax)
    {
        if (trId < 0 || trId > 3)
        {
            return atk;
        }
        return 技能加伤(DF.pDt.Sklist[trId], atk, hpMax);
    }

    public static float 计算伤害加持BySk_Xhq(List<int> sklist, double atk, long hpCur)
    {
        return 技能加伤(sklist, (float)atk, hpCur);
    }

    /// <summary>
    /// 暴击 (11011) doubles the hit by chance, 斩杀 (11021) adds a share of the enemy's HP, 电能
    /// (11161) adds a share of the hit.
    /// </summary>
    private static float 技能加伤(List<int> sklist, float atk, double hp)
    {
        if (Utils.YFHaveSkId(11011, sklist) && Utils.GetYFbyBl(Utils.某技能每个等级系数之合(11011, sklist, new float[] { 0.1f, 0.15f, 0.2f })))
        {
            atk *= 2;
        }
        if (Utils.YFHaveSkId(11021, sklist))
        {
            atk += (float)(hp * Utils.某技能每个等级系数之合(11021, sklist, new float[] { 0.01f, 0.02f, 0.03f }));
        }
        if (Utils.YFHaveSkId(11161, sklist))
        {
            atk *= 1 + Utils.某技能每个等级系数之合(11161, sklist, new float[] { 0.1f, 0.2f, 0.3f });
        }
        return atk;
    }

    /// <summary>
    /// 吸血 (12011): the tower gets back a share of the damage it dealt, up to its max HP.
    /// </summary>
    public static void 返回给释放者的效果BySk(int trId, float atk)
    {
        if (trId < 0 || trId > 3)
        {
            return;
        }
        List<int> sklist = DF.pDt.Sklist[trId];
        if (Utils.YFHaveSkId(12011, sklist))
        {
            float bl = Utils.某技能每个等级系数之合(12011, sklist, new float[] { 0.01f, 0.02f, 0.03f });
            AddHpCur(trId, (int)(atk * bl));
        }
    }

    /// <summary>
    /// 剧毒 (14011) adds a poison entry (tower × 10 + level), 寒冰 (14021) slows the enemy's walk and
    /// 冰心 (14031) its attacks, each once per enemy.
    /// </summary>
    public static void 挂载各种技能buff给小兵(int trId, ScrEnemy_1CC enemy)
    {
        if (trId < 0 || trId > 3)
        {
            return;
        }
        List<int> sklist = DF.pDt.Sklist[trId];
        int poison = trId * 10 + Utils.GetSkLv(14011, sklist);
        if (Utils.YFHaveSkId(14011, sklist) && !enemy.中毒层数组.Contains(poison))
        {
            enemy.中毒层数组.Add(poison);
        }
        if (Utils.YFHaveSkId(14021, sklist) && !enemy.是否被寒冰过)
        {
            enemy.是否被寒冰过 = true;
            enemy.MoveSP *= 1 - Utils.某技能每个等级系数之合(14021, sklist, new float[] { 0.2f, 0.3f, 0.4f });
        }
        if (Utils.YFHaveSkId(14031, sklist) && !enemy.是否被冰心过)
        {
            enemy.是否被冰心过 = true;
            enemy.AtkSP *= 1 - Utils.某技能每个等级系数之合(14031, sklist, new float[] { 0.2f, 0.3f, 0.4f });
            enemy.GetAtkCD(enemy.AtkSP);
        }
    }

    /// <summary>
    /// 寒冰 (14021) slows a 绿圈 enemy's walk, once per enemy.
    /// </summary>
    public static void 挂载各种技能buff给小兵_Xhq(List<int> sklist, XHQEnemy enemy)
    {
        if (Utils.YFHaveSkId(14021, sklist) && !enemy.是否被寒冰过)
        {
            enemy.是否被寒冰过 = true;
            enemy.MoveSp *= 1 - Utils.某技能每个等级系数之合(14021, sklist, new float[] { 0.2f, 0.3f, 0.4f });
        }
    }
    #endregion
}
