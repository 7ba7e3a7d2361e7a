/*
 * Each frame, while the run flag is on and the cooldown has expired, the tower recomputes attack,
 * range and speed from DF.pDt and this run's points. It then hits the enemies within range through
 * XHQEnemy.SetHp.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 循环圈里的一座塔 (TrType 0 太阳, 1 魔法, 2 弓箭, 3 大炮). 按攻速打射程内的 XHQEnemy:
/// 太阳塔打射程内所有敌人, 其它塔打最先进入名单的一个. 攻击, 攻速, 射程取玩家这座塔的战斗数据
/// (DF.pDt), 本局的加点 (PlayerDataXhq, 击杀时增加) 每点再加 1%; 资质和品质是玩家这座塔的.
/// </summary>
public class XHQTower : MonoBehaviour
{
    public class PDtXhq
    {
        public List<int> Sklist = new List<int>();
        public double DataTrAtt = 1;
    }

    public PDtXhq pDtXhq = new PDtXhq();

    public int TrType;

    public long atkData;
    public long atkData_回合;

    public int 已杀怪数量;

    public PlayerDataXhq PlayerDataXhq = new PlayerDataXhq();

    private float 攻击cd;

    private void Start()
    {
        // Assigns DF.pDt's list object itself, not a copy, so changes through either reference
        // show in both.
        pDtXhq.Sklist = DF.pDt.Sklist[TrType];
        PlayerDataXhq.ZzTr = DF.playerData.ZzTrList[TrType];
        PlayerDataXhq.PH = DF.playerData.PH[TrType];
    }

    private void Update()
    {
        if (!DF.XHQ游戏可执行阀)
        {
            return;
        }
        攻击cd -= Time.deltaTime;
        if (攻击cd > 0f)
        {
            return;
        }
        // Each point adds 1%: a base of 200 with AttSpot 5 gives 210.
        pDtXhq.DataTrAtt = DF.pDt.DataTrAtt[TrType] * (1 + PlayerDataXhq.AttSpot / 100.0);
        double 射程 = DF.pDt.DataTrAttRG[TrType] * (1 + PlayerDataXhq.AttRGSpot / 100.0);
        var targets = XHQEnemyManage.Instance.AllEnemys.FindAll(e => Vector3.Distance(e.transform.position, transform.position) <= 射程);
        if (targets.Count == 0)
        {
            return;
        }
        // The cooldown restarts only after a shot, so an idle tower fires on the frame an enemy
        // enters range. For example, speed 2 with AttSPSpot 50 gives 1/3 second.
        攻击cd = (float)(1 / (DF.pDt.DataTrAttSP[TrType] * (1 + PlayerDataXhq.AttSPSpot / 100.0)));
        if (TrType == 0)
        {
            foreach (var e in targets)
            {
                e.SetHp(this);
            }
        }
        else
        {
            targets[0].SetHp(this);
        }
    }
}
