/*
 * Update runs a small state machine that is paused while 等待服务器 is set or a scene is loading.
 * Start, WaveEnd, OnBossOver and OnLuMasterOver each set 等待服务器 before awaiting the server, so no
 * wave logic runs while a reply is pending. An empty 每波敌人数量 means "spawn the next wave", and its
 * last entry is the kill count needed to finish the current wave. Dead enemies leave AllEnemys
 * through 丛列表移除某个敌人.
 */
using System.Collections.Generic;
using ZendaNix;
using UnityEngine;

/// <summary>
/// 战场上的敌人名单和发波. 一波的数量由 ScrEnemyCreateCC 记进 每波敌人数量; 塔杀死的数量
/// (驱动发波_敌人累计死亡数) 够了这一波就算打完:
/// 0 层数波 → WaveEnd, 回 2 则 BossStart 后进入 Boss 波; 1 Boss 波 → OnBossOver (BossEnd);
/// 2 副本 (鹿大师) → 直接下一波, 退出时 LuMaterEnd 按打完的波数结算.
/// 列表清空 (换场景, 全场自杀, 换波类型) 时重新开始一波. 四座塔全倒则回主场景.
/// </summary>
public class ScrEnemyManageCC : MonoBehaviour
{
    public static ScrEnemyManageCC Instance;

    /// <summary>
    /// 0 层数, 1 Boss, 2 副本(鹿大师), 3 其它
    /// </summary>
    public int 当前刷波类型;

    public List<int> 每波敌人数量 = new List<int>();

    public List<ScrEnemy_1CC> AllEnemys = new List<ScrEnemy_1CC>();

    public bool 小兵正在说话;

    public int 驱动发波_敌人累计死亡数;

    private int 上次刷波类型;
    private int 当前波次;
    private bool 等待服务器;
    private float 下次说话时间;
    private float 本波开始时间;

    private void Awake()
    {
        // Instance is set in Awake so other scripts can already reach it in their Start.
        Instance = this;
        // 战斗数据重建, 塔 Start 之前: 上一局倒下的塔锁死的攻速 (0.001) 不带进新局.
        DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
    }

    /// <summary>
    /// 开局: 塔满血, 取新手标识和开局奖励, 之后才开始发波.
    /// </summary>
    private async void Start()
    {
        等待服务器 = true;
        // All four tower HP values are restored before any wave starts; otherwise the
        // all-towers-down check in Update could end a new run at once with HP carried over from
        // the last one.
        for (int i = 0; i < 4; i++)
        {
            DF.playerData.HpCur[i] = DF.pDt.DataTrHpMax[i];
        }
        DF.playerData.Guide = await NetManager.Instance.GameService.GetGuide();
        if (!DF.playerData.Guide)
        {
            DF.需要新手提示没有引导的阀 = true;
        }
        // The reward is applied only when something was gained, and its Gold is taken as the new
        // balance.
        var reward = await NetManager.Instance.GameService.GetRewardAsync();
        if (reward != null && (reward.GetGold > 0 || reward.ItemDic.Count > 0))
        {
            DF.playerData.DataGold = reward.Gold;
            ScrUIRightPanle.Instance.刷新UI金币();
            GameManager.Instance.BackPackAddIteamList(reward.ItemDic);
            GameManager.Instance.AwardIteam(5, reward.GetGold, 0, reward.ItemDic, false);
        }
        // Only from here on can Update spawn waves.
        等待服务器 = false;
    }

    private void Update()
    {
        if (等待服务器 || GameManager.Instance.加载场景中阀)
        {
            return;
        }
        // All four towers must be at or below zero; 等待服务器 is left set, so this return to the main
        // scene happens only once.
        if (DF.playerData.HpCur[0] <= 0 && DF.playerData.HpCur[1] <= 0 && DF.playerData.HpCur[2] <= 0 && DF.playerData.HpCur[3] <= 0)
        {
            等待服务器 = true;
            GameManager.Instance.BackGameScence();
            return;
        }
        if (AllEnemys.Count > 0 && !小兵正在说话 && Time.time >= 下次说话时间)
        {
            // The next chatter time is set before a speaker is picked; this class never clears
            // 小兵正在说话, so no new chatter starts until something else clears it.
            下次说话时间 = Time.time + Utils.GetR(5f, 15f);
            小兵正在说话 = true;
            AllEnemys[Utils.GetR(0, AllEnemys.Count)].随机说话();
        }
        // Switching the wave type throws away the current wave and restarts counting, so the next
        // spawn is wave 1 of the new type.
        if (当前刷波类型 != 上次刷波类型)
        {
            上次刷波类型 = 当前刷波类型;
            每波敌人数量.Clear();
            当前波次 = 0;
        }
        if (每波敌人数量.Count == 0)
        {
            驱动发波_敌人累计死亡数 = 0;
            当前波次++;
            本波开始时间 = Time.time;
            ScrEnemyCreateCC.Instance.自动组装生成敌人(DF.playerData.DataBoNum, 当前刷波类型, 当前波次, 当前波次);
            上次刷波类型 = 当前刷波类型;
            return;
        }
        // Example: wave 3 needs 10 kills and has 7; with the field empty 7 seconds after a normal
        // wave began, 当前波次 drops to 2 and the list is cleared, so the next frame spawns wave 3
        // again.
        if (驱动发波_敌人累计死亡数 < 每波敌人数量[每波敌人数量.Count - 1])
        {
            // 场上已空, 出兵延迟 (Boss 波最多30秒, 其它最多5秒) 也已过, 但不是塔杀的 (自杀/清场):
            // 这一波不算, 同一波次重来.
            if (AllEnemys.Count == 0 && Time.time - 本波开始时间 > (当前刷波类型 == 1 ? 31f : 6f))
            {
                当前波次--;
                每波敌人数量.Clear();
            }
            return;
        }
        if (当前刷波类型 == 0)
        {
            WaveEnd();
        }
        else if (当前刷波类型 == 1)
        {
            OnBossOver();
        }
        else
        {
            // Other wave types just clear the list, so the next frame spawns the next wave.
            每波敌人数量.Clear();
        }
    }

    private async void WaveEnd()
    {
        等待服务器 = true;
        var res = await NetManager.Instance.GameService.WaveEnd();
        DF.playerData.DataGold = res.Gold;
        ScrUIRightPanle.Instance.刷新UI金币();
        UIManageCC.Instance.飙血ShowFloatingText(Vector3.zero, "+" + res.GetGold, Color.yellow, 2f, true);
        // 0 表示没有活动物品
        if (res.ItemId != 0)
        {
            GameManager.Instance.BackPackAddIteamList(new List<int> { res.ItemId });
            GameManager.Instance.ShowHUD(GameData.GetIteamName(res.ItemId) + " +1");
        }
        if (res.Result == 2)
        {
            DF.GoBoos时期_准备阀 = true;
            // 有复活币 (500031) 时用它 (2), 否则 1; 回 1 buff 弹窗, 2 道具弹窗 (用掉一个复活币)
            int 弹窗 = await NetManager.Instance.GameService.BossStart(DF.bpItemDataDic.ContainsKey(500031) ? 2 : 1);
            if (弹窗 == 1)
            {
                GameManager.Instance.ShowHUD("Boss Buff");
            }
            else if (弹窗 == 2)
            {
                GameManager.Instance.UseIteam(500031);
                GameManager.Instance.ShowHUD(GameData.GetIteamName(500031) + " -1");
            }
            DF.GoBoos时期_准备阀 = false;
            DF.GoBoos时期阀 = true;
            // Setting type 1 makes the next Update restart counting and spawn Boss wave 1.
            当前刷波类型 = 1;
        }
        // The list is cleared in every case, so spawning resumes as soon as 等待服务器 is cleared.
        每波敌人数量.Clear();
        等待服务器 = false;
    }

    /// <summary>
    /// Boss 期结束 (Boss 波打完, 或 GoBoss激活码 弹窗): 只在 Boss 期里结算一次 (GoBoos结算请求),
    /// 不再出兵, 场上的敌人退场, 服务器升层, 弹胜利面板, 面板按钮再弹奖励 (AwardIteam).
    /// </summary>
    public async void OnBossOver()
    {
        // DF.GoBoos结算请求 is never cleared in this class, so any later call returns here until
        // something else resets it.
        if (!DF.GoBoos时期阀 || DF.GoBoos结算请求)
        {
            return;
        }
        DF.GoBoos结算请求 = true;
        DF.GoBoos时期阀 = false;
        等待服务器 = true;
        // Spawning is stopped before the field is cleared, so no new enemy appears after
        // settlement.
        ScrEnemyCreateCC.Instance.StopAllCoroutines();
        使场上所有敌人自杀();
        var res = await NetManager.Instance.GameService.BossEnd();
        // On a null reply 等待服务器 stays set, so Update stays idle until the scene changes.
        if (res == null)
        {
            GameManager.Instance.BackGameScence();
            return;
        }
        DF.playerData.DataGold = res.Gold;
        DF.playerData.Diamond = res.Diamond;
        DF.playerData.DataBoNum = res.Layer;
        DF.playerData.DataBoNum_yg = res.Layer + 999;
        if (res.Layer == 5)
        {
            DF.first2Layer = true;
        }
        // 复活币 500031 的数量以服务器为准
        if (res.FhbAmount > 0)
        {
            // Example: FhbAmount 3 with no entry adds one and sets it to 3; an amount of 0 removes
            // the entry.
            if (!DF.bpItemDataDic.ContainsKey(500031))
            {
                DF.bpItemDataDic.Add(500031, new ATM.Iteam { iteamID = 500031 });
            }
            DF.bpItemDataDic[500031].count = res.FhbAmount;
        }
        else
        {
            DF.bpItemDataDic.Remove(500031);
        }
        GameManager.Instance.BackPackAddIteamList(res.ItemDic);
        ATM.ATMTools.DisposeBackPackInfo();
        ScrUIRightPanle.Instance.刷新UI金币();
        UIManageCC.Instance.ui_胜利界面已经打开阀 = true;
        GameManager.Instance.ShowVictory(res.Layer.ToString(), res.GetGold, res.GetDiamond, res.ItemDic);
    }

    /// <summary>
    /// 退出副本 (鹿大师): 按打完的波数结算, 奖励面板确定后回主场景.
    /// </summary>
    public async void OnLuMasterOver()
    {
        等待服务器 = true;
        // The wave in progress does not count: leaving during wave 4 reports 3. 等待服务器 is not
        // cleared afterwards, so no further waves spawn.
        var res = await NetManager.Instance.GameService.LuMaterEnd(当前波次 - 1);
        if (res == null)
        {
            GameManager.Instance.BackGameScence();
            return;
        }
        DF.playerData.DataGold = res.Gold;
        DF.playerData.Diamond = res.Diamond;
        DF.LuMasterLeftTimes = res.LuMasterTimes;
        GameManager.Instance.BackPackAddIteamList(res.ItemDic);
        GameManager.Instance.AwardIteam(1, res.GetGold, res.GetDiamond, res.ItemDic, false);
    }

    public List<ScrEnemy_1CC> GetAbleAttRGEys(Transform cTr, float cAtkRG)
    {
        // Only living enemies within the attack range, boundary included, are returned.
        return AllEnemys.FindAll(e => e.Hpcur > 0f && Vector3.Distance(e.transform.position, cTr.position) <= cAtkRG);
    }

    /// <summary>
    /// 每个敌人只火化一次: 已不在名单里的 (已死) 不再记功.
    /// </summary>
    public void 执行某人的火葬流程(ScrEnemy_1CC cEnemy, int cTrId)
    {
        if (!AllEnemys.Contains(cEnemy))
        {
            return;
        }
        cEnemy.火化流程(cTrId);
        ScrUILeftPanle.Instance.刷新剩余敌人数量();
    }

    public void 丛列表移除某个敌人(ScrEnemy_1CC cEnemy)
    {
        // Removing an enemy that is not listed changes nothing.
        AllEnemys.Remove(cEnemy);
    }

    public void 使场上所有敌人自杀()
    {
        // The loop walks a copy of the list, because each suicide can remove that enemy from
        // AllEnemys while the loop is running.
        foreach (var e in AllEnemys.ToArray())
        {
            e.使这个敌人自杀();
        }
    }
}
