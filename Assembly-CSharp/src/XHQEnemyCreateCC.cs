/*
 * Spawns enemies for this mode. 生产一波敌人 picks one equipment-parts array and one speed for the whole
 * wave and flags the manager as producing. It then starts 10 staggered spawn coroutines, or 30
 * with the multi-enemy toggle on. Each coroutine waits by its order index and instantiates the
 * prefab chosen by parts slot 8 at the first path point. It registers the enemy with
 * XHQEnemyManage, sets its first waypoint, computes health from the wave and parts, and calls
 * 建造本小兵. 生产一个特殊敌人 does the same at once for the two special types, with health rising by a
 * per-type counter in DF.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class XHQEnemyCreateCC : MonoBehaviour
{
    public List<GameObject> EnemyObj_list;

    /// <summary>
    /// Set in Awake; the most recently awakened instance wins.
    /// </summary>
    public static XHQEnemyCreateCC Instance;
    private void Awake()
    {
        Instance = this;
    }

    public void 生产一波敌人(int cBoNum)
    {
        Debug.Log("开始  生产一波敌人  ");

        // When the run flag is off this returns before the producing flag is set.
        if (!DF.XHQ游戏可执行阀) return;
        //用作回收
        XHQEnemyManage.Instance.正在生产小兵中 = true;
        // Every coroutine of the wave receives this same array, so all its enemies share one set
        // of equipment.
        int[] get装备编号串 = 根据波数返回装备零件编号(cBoNum);

        // Speed is 1 plus a random value up to wave / 10, capped at 6. Wave 30 ranges from 1 to 4,
        // and from wave 50 the cap can apply.
        float sp = 1f + ZendaNix.Utils.GetR(0, cBoNum / 10f);
        if (sp >= 6f)
        {
            sp = 6f;
        }
        int s倍速 = 1;
        if (XHQDataInfoManger.Instance.isShow多怪toggle.isOn)
        {
            s倍速 = 3;
        }
        for (int i = 0; i < (10 * s倍速); i++)
        {
            StartCoroutine(生产一个敌人(get装备编号串, cBoNum, i, sp));
        }
    }

    IEnumerator 生产一个敌人(int[] c装备编号串, int cBoNum, int Oder, float cMoveSp)
    {
        if (XHQDataInfoManger.Instance.isShow多怪toggle.isOn)
        {
            // The toggle spaces spawns by 1/6 s, so 30 enemies arrive over about 4.8 s. Otherwise
            // 10 arrive over 4.5 s at 0.5 s apart.
            yield return new WaitForSeconds(Oder / 6f);
        }
        else
        {
            yield return new WaitForSeconds(Oder / 2f);
        }

        // In mode 1, a wave counter more than 5 above boNum_yg plus boNum_yg_suiji is logged and
        // triggers a 10-second FreezeAC.
        if (DF.XHQ_1网络_2单机 == 1)
        {
            if (XHQEnemyManage.Instance.boNum > XHQEnemyManage.Instance.boNum_yg + XHQEnemyManage.Instance.boNum_yg_suiji + 5)
            {
                Debug.Log(" .boNum = " + XHQEnemyManage.Instance.boNum + "  yg= " + XHQEnemyManage.Instance.boNum_yg);
                Debug.LogError("外挂处理 = 9 绿圈");
                GameManager.Instance.FreezeAC(10f);
            }
        }


        // Order 9 is the last of 10 normal spawns. With the toggle on, orders 10–29 still spawn
        // after the flag clears.
        if (Oder == 9)
        {
            XHQEnemyManage.Instance.正在生产小兵中 = false;
        }
        float sp = 1;
        //装饰性代码
        if (cBoNum / 10 == cBoNum / 10f && Oder == 9)
        {
            sp = ZendaNix.Utils.GetR(1.3f, 2.2f);
        }
        // Slot 8 is 0 or 1 from 根据波数返回装备零件编号 and selects the prefab. Enemies start at LuJing[0]
        // and head first to LuJing[1].
        GameObject enemyObj = Instantiate(EnemyObj_list[c装备编号串[8]], XHQPosManage.Instance.LuJing[0].position, Quaternion.identity);
        enemyObj.transform.localScale = new Vector3(sp, sp, sp);
        enemyObj.transform.SetParent(XHQManage.Instance.eff_Enemys__);

        enemyObj.name = "Ey_" + cBoNum + "_" + Oder;
        XHQEnemy enemy = enemyObj.GetComponent<XHQEnemy>();
        XHQEnemyManage.Instance.AllEnemys.Add(enemy);
        XHQDataInfoManger.Instance.ModXHQRankInfo(XHQRankInfotype.Enemy, XHQEnemyManage.Instance.AllEnemys.Count);
        enemy.Pos_Next = XHQPosManage.Instance.LuJing[1];

        // Below wave 200, base health is wave³ × ones digit / 10, times 1 + part/10 for each part.
        // Wave 23 gives 12167 × 3 / 10 = 3650 before parts. A ones digit of 0 counts as 10.
        int cGeWei = ZendaNix.Utils.Get10进制_个位数(cBoNum);

        long cBlood = 0;
        //扫荡版

        if (XHQEnemyManage.Instance.boNum < 200)
        {
            cBlood = (long)(cBoNum * cBoNum * cBoNum * cGeWei / 10f);
            // Slots 2 and 8 do not affect health. Continuing wave 23, slots 0 = 3 and 1 = 2 turn
            // 3650 into 4745 and then 5694.
            cBlood = (long)(cBlood * 投进去12345返回一个1点几的小数(c装备编号串[0]));
            cBlood = (long)(cBlood * 投进去12345返回一个1点几的小数(c装备编号串[1]));
            cBlood = (long)(cBlood * 投进去12345返回一个1点几的小数(c装备编号串[3]));
            cBlood = (long)(cBlood * 投进去12345返回一个1点几的小数(c装备编号串[4]));
            cBlood = (long)(cBlood * 投进去12345返回一个1点几的小数(c装备编号串[5]));
            cBlood = (long)(cBlood * 投进去12345返回一个1点几的小数(c装备编号串[6]));
            cBlood = (long)(cBlood * 投进去12345返回一个1点几的小数(c装备编号串[7]));
        }
        else
        {
            // From wave 200 every ordinary enemy starts from a flat 20,000,000.
            cBlood = 2000_0000;
        }


        // The two multipliers are exclusive, so a boss enemy gets ×5 but not the extra ×3.
        if (cBoNum / 10 == cBoNum / 10f && Oder == 9)
        {
            cBlood = cBlood * 5;
        }
        else if (XHQDataInfoManger.Instance.isShow多怪toggle.isOn)
        {
            cBlood = cBlood * 3;
        }

        if (XHQDataInfoManger.Instance.isShow多怪toggle.isOn)
        {
            // With the toggle on, wave 23 adds 1150 health and 1–2 speed, bosses included.
            cBlood = cBlood + 50 * cBoNum;
            cMoveSp = cMoveSp + ZendaNix.Utils.GetR(1f, 2f);
        }

        // Each spawn overwrites this, so it ends up holding the last enemy's health plus 40.
        DF.XHQ_当前波_怪物血量 = cBlood + 40;
        //这个if是为了写入当前波的data数据
        if (ls_可删除 != cBoNum)
        {
            ls_可删除 = cBoNum;
            Debug.Log("第" + cBoNum + "波_变化HP = " + DF.XHQ_当前波_怪物血量 + " 掉落金币=" + ((cBoNum * cBoNum) / 10 + (cBoNum * 2)));

        }

        // Type 0 always goes through the equipment path of 建造本小兵.
        enemy.建造本小兵(c装备编号串, 0, cBlood, cMoveSp);
        Animator reAnimator = enemy.transform.GetComponent<Animator>();
        if (reAnimator)
        {
            reAnimator.SetBool("run", true);
        }
        if (reAnimator && cBoNum / 10 == cBoNum / 10f && Oder == 9)
        {
            reAnimator.speed = reAnimator.speed / 2;
        }
    }
    int ls_可删除;

    /// <summary>
    /// Type 1 uses prefab 3 and any other type uses prefab 2, always at scale 1. The counter rises
    /// before the health is set: gold enemies get 10,000 × count and skill enemies 100,000 × count.
    /// The one-element array becomes 特殊敌人类型ID.
    /// </summary>
    public void 生产一个特殊敌人(int[] c装备编号串, int cType, float cMoveSp)//// 是通过大波生产
    {
        if (!DF.XHQ游戏可执行阀) return;
        if (DF.XHQ_1网络_2单机 == 1)
        {
            if (XHQEnemyManage.Instance.boNum > XHQEnemyManage.Instance.boNum_yg + XHQEnemyManage.Instance.boNum_yg_suiji + 5)
            {
                Debug.LogError("外挂处理 = 9 绿圈");
                GameManager.Instance.FreezeAC(10f);
            }
        }

        float sp = 1;
        int prefabIndex = 2;
        if (cType == 1) prefabIndex = 3;
        else if (cType == 2) prefabIndex = 2;

        GameObject enemyObj = Instantiate(EnemyObj_list[prefabIndex], XHQPosManage.Instance.LuJing[0].position, Quaternion.identity);
        enemyObj.transform.localScale = new Vector3(sp, sp, sp);
        enemyObj.transform.SetParent(XHQManage.Instance.eff_Enemys__);
        XHQEnemy enemy = enemyObj.GetComponent<XHQEnemy>();
        XHQEnemyManage.Instance.AllEnemys.Add(enemy);
        XHQDataInfoManger.Instance.ModXHQRankInfo(XHQRankInfotype.Enemy, XHQEnemyManage.Instance.AllEnemys.Count);
        enemy.Pos_Next = XHQPosManage.Instance.LuJing[1];

        long blood = 1_0000;
        if (cType == 1)
        {
            DF.金币怪次数 = DF.金币怪次数 + 1;
            enemyObj.name = "Ey_金币怪_" + DF.金币怪次数 + "_";
            blood = 1_0000 * DF.金币怪次数;
        }
        else if (cType == 2)
        {
            DF.技能怪次数 = DF.技能怪次数 + 1;
            enemyObj.name = "Ey_技能怪_" + DF.技能怪次数 + "_";
            blood = 10_0000 * DF.技能怪次数;
        }
        enemy.建造本小兵(new int[] { cType }, 2, blood, cMoveSp);
        Animator reAnimator = enemy.transform.GetComponent<Animator>();
        if (reAnimator)
        {
            reAnimator.SetBool("run", true);
        }
    }

    /// <summary>
    /// Slots 2–6 are random. Slot 7 counts completed hundreds, capped at 8, and the wave within its
    /// hundred picks slots 0, 1 and 8. Wave 250 gives slot 7 = 2 and a remainder of 50, so slot 1 =
    /// 5. The loop handles waves up to 10,100.
    /// </summary>
    private int[] 根据波数返回装备零件编号(int c波数)
    {
        int[] cGet装备编号 = { 0, 0, 1, 1, 0, 1, 1, 0, 0 };
        cGet装备编号[2] = ZendaNix.Utils.GetR(1, 4);
        cGet装备编号[3] = ZendaNix.Utils.GetR(1, 5);
        cGet装备编号[4] = ZendaNix.Utils.GetR(0, 2);
        cGet装备编号[5] = ZendaNix.Utils.GetR(1, 5);
        cGet装备编号[6] = ZendaNix.Utils.GetR(1, 3);
        int a个数 = 0;
        for (int i = 0; i < 100; i++)
        {
            // Exact hundreds stay at 100 rather than wrapping to 0, so wave 100 takes the final
            // branch and wave 101 becomes 1.
            if (c波数 <= 100) break;
            c波数 -= 100;
            a个数 = a个数 + 1;
        }
        Debug.Log("c波数= " + c波数);
        if (a个数 >= 8) a个数 = 8;
        cGet装备编号[7] = a个数;
        // A remainder under 5 keeps the default slots 0, 1 and 8.
        if (c波数 >= 5)
        {
            if (c波数 < 10)
            {
                cGet装备编号[0] = 1;
            }
            else if (c波数 < 15)
            {
                cGet装备编号[1] = 1;
            }
            else if (c波数 < 20)
            {
                cGet装备编号[0] = 2;
            }
            else if (c波数 < 25)
            {
                cGet装备编号[0] = 3;
                cGet装备编号[1] = 2;
            }
            else if (c波数 < 30)
            {
                cGet装备编号[0] = 5;
                cGet装备编号[1] = 3;
            }
            else if (c波数 < 35)
            {
                cGet装备编号[0] = 7;
                cGet装备编号[1] = 4;
            }
            else if (c波数 < 40)
            {
                cGet装备编号[0] = 4;
            }
            else if (c波数 < 45)
            {
                cGet装备编号[0] = 6;
            }
            else if (c波数 < 50)
            {
                cGet装备编号[0] = 8;
            }
            else if (c波数 < 55)
            {
                cGet装备编号[1] = 5;
            }
            else if (c波数 < 60)
            {
                cGet装备编号[1] = 6;
            }
            else if (c波数 < 65)
            {
                cGet装备编号[1] = 7;
            }
            else if (c波数 < 70)
            {
                cGet装备编号[1] = 8;
                cGet装备编号[8] = 1;
            }
            else if (c波数 < 90)
            {
                cGet装备编号[0] = ZendaNix.Utils.GetR(0, 8);
                cGet装备编号[1] = ZendaNix.Utils.GetR(0, 8);
                cGet装备编号[8] = 1;
            }
            else if (c波数 < 100)
            {
                cGet装备编号[0] = ZendaNix.Utils.GetR(0, 8);
                cGet装备编号[1] = ZendaNix.Utils.GetR(0, 8);
                cGet装备编号[8] = 1;
            }
            else
            {

                cGet装备编号[8] = 1;
            }
        }
        // Slot 1 of 5 or more fixes slot 5 at 5 and re-rolls slot 3 with GetR(5, 8).
        if (cGet装备编号[1] >= 5)
        {
            cGet装备编号[5] = 5;
            cGet装备编号[3] = ZendaNix.Utils.GetR(5, 8);

        }
        return cGet装备编号;
    }

    /// <summary>
    /// Part index 0 gives 1.0, 3 gives 1.3 and 8 gives 1.8.
    /// </summary>
    private float 投进去12345返回一个1点几的小数(int cInt)
    {
        return (cInt / 10f) + 1;
    }
}
