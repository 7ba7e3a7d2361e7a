/*
 * Drives one of four towers, picked by TrID 0–3, which SetAttr maps from sun, magic, arrow and
 * cannon tower types. Start applies skill effects from this tower's entry in DF.pDt.Sklist. Update
 * is throttled by Environment.TickCount and handles the zero-HP lock, the self-heal timer and
 * max-HP pop-ups. It then waits out an attack cooldown kept as a named timer in
 * ZendaNix.Utils.TimeDic, gathers enemies in range and hands them to UpdateTrAtt, which attacks in
 * the way that tower's TrID selects. All stats and HP live in the shared DF.pDt and DF.playerData
 * arrays, indexed by TrID, so several towers read and write the same data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ZendaNix;

/// <summary>
/// 直接定义在tr身上的，主程序
/// </summary>
public class ScrTowerCC : MonoBehaviour
{

    /// <summary>
    /// Supplies HpCur and HpMax for LoadHpCur and the fire effect, and BombRG for each arrow the
    /// arrow tower launches.
    /// </summary>
    public TempTowerAttr attr;//自己的属性

    public int TrID;
    public GameObject eff_center;

    //太阳塔特效

    //大炮塔
    public GameObject eff_大炮的atk;
    public GameObject eff_大炮hit;
    public GameObject eff_大炮hit_low;


    //法师塔
    public Transform 魔法塔头部;
    public GameObject eff_魔法塔_atk;
    public GameObject eff_魔法塔_hit;

    //sun
    public GameObject eff_太阳塔蓄力;
    public GameObject eff_太阳塔蓄力_反;
    public GameObject eff_Bubllet;
    public GameObject eff_Bubllet_low;



    //弓箭塔
    public GameObject eff_半藏_atk;

    //大炮
    public Transform 大炮头部;
    public Transform 大炮头部_eff;

    /// <summary>
    /// Passed to every arrow; Start sets it only for TrID 2: 2 when skill 17101 is present,
    /// otherwise 1.
    /// </summary>
    public int 半藏的弓箭类型;

    /// <summary>
    /// Recomputed on every cannon shot from DataTrAtt[3] and clamped to 3..10; it is the damage
    /// radius around the chosen target.
    /// </summary>
    private float 大炮_BombRG = 3;


    /// <summary>
    /// Indexed by TrID; its fillAmount shows how far the current cooldown has progressed.
    /// </summary>
    public UnityEngine.UI.Image[] XuLi_image;//攻速展示

    private ScrEnemyManageCC enemyManager;

    private int ls_累计太阳塔update次数;

    private Animator animator_eff_sun;

    private float ls_记录sun塔的播放速度;

    private int 半藏id_Lj;

    /// <summary>
    /// Multiplier for self-heal; 0 turns self-heal off. Set through Set自愈阀.
    /// </summary>
    public int 自愈阀;

    /// <summary>
    /// Stays 1 while this tower's HP is at 0, so the pDt reload on revival runs only once.
    /// </summary>
    private int 能力被限制阀;

    public GameObject eff_jian_res_;//表现射出的箭
    void Start()
    {
        // Cached here because Update reads it every frame without a null check.
        enemyManager = ScrEnemyManageCC.Instance;

        //太阳塔动画控制器
        if (this.gameObject.name == "SunTower_")
        {
            // Only an object named exactly "SunTower_" gets this, and it needs the child path
            // Scale/SunTower_Level2_F; Find returns null if either part is missing, and the
            // chained call then throws.
            animator_eff_sun = this.transform.Find("Scale").Find("SunTower_Level2_F").GetComponent<Animator>();
        }

        var sklist = DF.pDt.Sklist[TrID];




        #region 补课
        // Skill 15001 only sets a flag in GameData.Tr自动回血阀 for this tower.
        if (ZendaNix.Utils.YFHaveSkId(15001, sklist))//自动回血
        {
            GameData.Tr自动回血阀[TrID] = 1;
        }
        if (ZendaNix.Utils.YFHaveSkId(13001, sklist))//城墙是咱家牢
        {
            // Picks a factor from the three-entry table by the skill's level; with factor 0.8, an
            // HpMax of 1000 becomes 800.
            var tmp_bl = ZendaNix.Utils.GetBlByLv(ZendaNix.Utils.GetSkLv(13001, sklist), new float[] { 0.9f, 0.8f, 0.4f });
            

            // The shared max HP is scaled in place rather than rebuilt from a base, so each Start
            // that runs for the same TrID multiplies it again.
            DF.pDt.DataTrHpMax[TrID] = DF.pDt.DataTrHpMax[TrID] * tmp_bl;
        }
        #endregion



        // At attack speed 5 or more the bar starts and stays empty, because Update refills it only
        // while speed is at most 5.
        if (DF.pDt.DataTrAttSP[TrID] >= 5)
        {
            XuLi_image[TrID].fillAmount = 0f;
        }

        if (TrID == 2)
        {
            if (ZendaNix.Utils.YFHaveSkId(17101, sklist))//鹰眼
            {
                半藏的弓箭类型 = 2;
            }
            else
            {
                半藏的弓箭类型 = 1;
            }
        }
        
    }

    /// <summary>
    /// 绕开卡顿特性，攻击后间隔 timeSpanMs 毫秒再执行更新。
    /// </summary>
    int nextSendTickCount = System.Environment.TickCount;
    const int timeSpanMs = 100;
    void Update()
    {

        if (System.Environment.TickCount <= nextSendTickCount)
            return;


        // With no enemies the whole update is skipped, including the death lock, self-heal and HP
        // pop-ups.
        if (enemyManager.AllEnemys == null || enemyManager.AllEnemys.Count <= 0)
        {
            return;
        }

        // Every per-tower array used here has four slots, so other ids are ignored.
        if (TrID < 0 || TrID > 3)
            return;





        #region 能力被禁阀
        if (DF.playerData.HpCur[TrID] <= 0)
        {
            DF.playerData.HpCur[TrID] = 0;//避免超模情况

            // 0.001 is below the 0.1 cutoff further down, so a dead tower never reaches the attack
            // code.
            DF.pDt.DataTrAttSP[TrID] = 0.001f;//攻速锁死0.001

            能力被限制阀 = 1;
        }
        else if (DF.playerData.HpCur[TrID] > 0 && 能力被限制阀 == 1)
        {
            能力被限制阀 = 0;

            // Reloading pDt from playerData restores the attack speed overwritten at death; it
            // replaces the shared DF.pDt, which every tower reads.
            DF.pDt = GameData.LoadingPDtByTCP(DF.playerData, 10);

        }
        else if (自愈阀 != 0)
        {
            // Self-heal fires when the 3-second timer "自愈"+name runs out, and removing the key
            // restarts it. Example: HpMax 1000 and 自愈阀 1 heal 68, and the pop-up shows 68.
            if (ZendaNix.Utils.GetTimeDicByKey("自愈" + this.gameObject.name, 3, "剩余时间") <= 0)
            {
                DF.playerData.HpCur[TrID] += DF.pDt.DataTrHpMax[TrID] *自愈阀* 0.068f;
                UIManageCC.Instance.飙血ShowFloatingText(ScrTrManageCC.Instance.Tr_z[TrID].transform.position,$"自愈+{(int)(DF.pDt.DataTrHpMax[TrID]* 自愈阀 * 0.068f)}", new Color(0f, 255f, 0f), 1.5f, true);


                if (ZendaNix.Utils.TimeDic.ContainsKey("自愈" + this.gameObject.name))
                {
                    ZendaNix.Utils.TimeDic.Remove("自愈" + this.gameObject.name);
                }



            }
        }

        #endregion



        //记录并展示生命值
        Tr飙血();


        #region 初始化攻速数据

        var cSP = (float)DF.pDt.DataTrAttSP[TrID];

        // If current speed exceeds yg minus PwNum by 2 or more, FreezeAC(10) is called; e.g. yg 3,
        // PwNum 0 and speed 5 give -2. Execution still goes on afterwards.
        if (DF.pDt.DataTrAttSP_yg[TrID] - DF.pDt.AttSP_ygPwNum[TrID] - DF.pDt.DataTrAttSP[TrID] <= -2)
        {
            Debug.LogError("外挂处理 = 5");
            GameManager.Instance.FreezeAC(10);
        }


        // Covers the 0.001 death lock as well as any very low speed.
        if (cSP <= 0.1f)
        {
            return;
        }

        #endregion

        // Timer length is 0.999/cSP seconds, so speed 2 gives about 0.5 s; a result above 0 means
        // the cooldown is still running. UpdateTrAtt deletes this key after a shot so the next
        // countdown starts fresh.
        var cCD = ZendaNix.Utils.GetTimeDicByKey("TowerCC_CD" + this.gameObject.name, 0.999f / cSP, "剩余时间百分比");//1- CD百分比


        if (cCD > 0)
        {
            if (DF.pDt.DataTrAttSP[TrID] <= 5)
            {
                // cCD 0.25 gives a fill of 0.75.
                XuLi_image[TrID].fillAmount = 1f - cCD;
            }
                


            if (TrID == 0)
            {


                //随cd，调整sun塔上的太阳光球的大小
                eff_太阳塔蓄力.transform.localScale = new Vector3(1 - cCD, 1 - cCD, 1 - cCD);


                // The inverse orb shrinks as the charge builds: cCD 1 gives scale 1.5, and cCD 0
                // gives 0.7.
                eff_太阳塔蓄力_反.transform.localScale = new Vector3(cCD * 0.8f + 0.7f, cCD * 0.8f + 0.7f, cCD * 0.8f + 0.7f);
            }
            // nextSendTickCount stays unchanged while cooling, so this check runs every frame.
            return;
        }



        //外挂判定
        if (DF.pDt.DataTrAttRG_yg[TrID] - DF.pDt.AttRG_ygPwNum[TrID] - DF.pDt.DataTrAttRG[TrID] <= -2)
        {
            // Same comparison as the speed check above, applied to attack range.
            GameManager.Instance.FreezeAC(10);
        }


        var clsAbleAtkEnemy_list = enemyManager.GetAbleAttRGEys(this.transform, (float)DF.pDt.DataTrAttRG[TrID]);
        // No target leaves the expired cooldown in place, so the tower fires as soon as an enemy
        // enters range.
        if (clsAbleAtkEnemy_list.Count <= 0)
        {
            return;
        }


        //普通攻击表现代码，记得每次update只能攻击一次
        UpdateTrAtt(clsAbleAtkEnemy_list);
        // Applied only after a real attack.
        nextSendTickCount = System.Environment.TickCount + timeSpanMs;
    }

    private void UpdateTrAtt(List<ScrEnemy_1CC> clsAbleAtkEnemy_list)
    {
        //清理下计算用完的 cd
        var tmpKey = "TowerCC_CD" + this.gameObject.name;
        // Removing the key restarts the cooldown that Update reads on its next pass.
        if (ZendaNix.Utils.TimeDic.ContainsKey(tmpKey))
        {
            ZendaNix.Utils.TimeDic.Remove(tmpKey);
        }


        var cur_sklist = DF.pDt.Sklist[TrID];
        int 分裂箭可击杀敌人数;//分裂箭，应该算在箭的穿透次数里


        // The magic tower uses this count as the number of enemies it hits; the arrow tower uses
        // it as the number of arrows per volley.
        分裂箭可击杀敌人数 = GameData.JCZX_分裂箭_业务逻辑(cur_sklist);




        // Skill 16001 heals all four towers on each shot of this one: heal = this tower's HpMax ×
        // cur_bl + 30. For example, HpMax 1000 with cur_bl 0.003 gives 33 each. HpCur is not
        // capped here and dead towers are healed too.
        if (ZendaNix.Utils.YFHaveSkId(16001, cur_sklist))//天灾
        {



            var cur_bl = ZendaNix.Utils.某技能每个等级系数之合(16001, cur_sklist, new float[] { 0.001f, 0.002f, 0.003f });
            for (int i = 0; i < 4; i++)
            {



                float gethp = (float)(DF.pDt.DataTrHpMax[TrID] * cur_bl + 30);



                DF.playerData.HpCur[i] = DF.playerData.HpCur[i] + gethp;
                UIManageCC.Instance.飙血ShowFloatingText(ScrTrManageCC.Instance.Tr_z[i].transform.position, "+" + (int)gethp, new Color(0f, 255f, 0f), 1.5f, true);

            }
        }


        if (TrID == 0)
        {
            if (DF.Eff_飙血特效)
            {

                AudioManager.Instance.PlayAudioEffect("TrSunHit", 0.1f * (根据攻速算出音量比例(TrID)), 1f);

                GameObject tmp_eff = eff_Bubllet;
                // The lighter effect is used at speed 3 or more, or at range 10 or more.
                if (DF.pDt.DataTrAttSP[0] >= 3 || DF.pDt.DataTrAttRG[0] >= 10)
                {
                    tmp_eff = eff_Bubllet_low;
                }
                var tmp_new_eff = Instantiate(tmp_eff, this.transform);
                var rangeScale = (float)DF.pDt.DataTrAttRG[0];
                // The effect is scaled to match the attack range.
                tmp_new_eff.transform.localScale = new Vector3(rangeScale, rangeScale, rangeScale);



            }


            // The sun tower damages every enemy in range with a single shot.
            for (int i = 0; i < clsAbleAtkEnemy_list.Count; i++)
            {
                clsAbleAtkEnemy_list[i].SetHp(TrID, 1);
            }



        }
        else if (TrID == 1)
        {
            clsAbleAtkEnemy_list.Sort(delegate (ScrEnemy_1CC a, ScrEnemy_1CC b)
            {
                // Comparing b to a sorts by descending distance, so the magic tower hits the
                // farthest enemies first.
                return Vector3.Distance(b.transform.position, this.transform.position).CompareTo(Vector3.Distance(a.transform.position, this.transform.position));
            });

            // Clamped so the loop below never indexes past the list.
            if (clsAbleAtkEnemy_list.Count <= 分裂箭可击杀敌人数)
            {
                分裂箭可击杀敌人数 = clsAbleAtkEnemy_list.Count;
            }


            if (DF.Eff_飙血特效)
            {

                AudioManager.Instance.PlayAudioEffect("TrManaHit", 0.1f * (根据攻速算出音量比例(TrID)), 1f);

                Instantiate(eff_魔法塔_atk, 魔法塔头部.transform);
            }

            for (int i = 0; i < 分裂箭可击杀敌人数; i++)
            {

                if (DF.Eff_飙血特效)
                {
                    var eff_ins = Instantiate(eff_魔法塔_hit, eff_center.transform);
                    eff_ins.transform.position = new Vector3(clsAbleAtkEnemy_list[i].transform.position.x, 0.5f, clsAbleAtkEnemy_list[i].transform.position.z);
                }



                clsAbleAtkEnemy_list[i].SetHp(TrID, 1);
            }


        }
        else if (TrID == 2)
        {
            #region 补丁
            int 补丁_可发射次数;
            float 补丁_cd最小随机数;
            float 补丁_cd最大随机数;
            // With high-quality arrow effects off and wave type 0, shots become delayed Invoke
            // calls that deal damage directly, and no pooled arrow objects are used.
            if (!DF.Eff_弓箭高渲染)
            {
                if (ScrEnemyManageCC.Instance.当前刷波类型 == 0)
                {
                    // Total hits = volleys × arrows per volley.
                    补丁_可发射次数 = 根据攻速_敌人数分析出能射出多少箭((float)DF.pDt.DataTrAttSP[TrID], clsAbleAtkEnemy_list.Count) * 分裂箭可击杀敌人数;
                    补丁_cd最小随机数 = 1;
                    补丁_cd最大随机数 = 2;
                    clsAbleAtkEnemy_list.Sort(delegate (ScrEnemy_1CC a, ScrEnemy_1CC b)
                    {
                        // Sorts ascending so index 0 is the nearest enemy, which sets the delay
                        // window.
                        return Vector3.Distance(a.transform.position, this.transform.position).CompareTo(Vector3.Distance(b.transform.position, this.transform.position));
                    });

                    // Delay window in seconds by nearest distance: under 5 gives 0.3–0.8, under 10
                    // gives 1–2, under 15 gives 3–5, and anything farther gives 4–8.
                    if (Vector3.Distance(this.transform.position, clsAbleAtkEnemy_list[0].transform.position) < 5)
                    {
                        补丁_cd最小随机数 = 0.3f;
                        补丁_cd最大随机数 = 0.8f;
                    }
                    else if (Vector3.Distance(this.transform.position, clsAbleAtkEnemy_list[0].transform.position) < 10)
                    {
                        补丁_cd最小随机数 = 1;
                        补丁_cd最大随机数 = 2;
                    }
                    else if (Vector3.Distance(this.transform.position, clsAbleAtkEnemy_list[0].transform.position) < 15)
                    {
                        补丁_cd最小随机数 = 3;
                        补丁_cd最大随机数 = 5;
                    }
                    else
                    {
                        补丁_cd最小随机数 = 4;
                        补丁_cd最大随机数 = 8;
                    }

                    for (int i = 0; i < 补丁_可发射次数; i++)
                    {
                        // Invoke finds the method by its name string, so renaming 补丁半藏_隐形箭
                        // silently stops these shots.
                        Invoke("补丁半藏_隐形箭", ZendaNix.Utils.GetR(补丁_cd最小随机数, 补丁_cd最大随机数));
                    }
                    // Returns before the audio and pooled-arrow path below.
                    return;
                }
            }

            #endregion




            AudioManager.Instance.PlayAudioEffect("TrArrowHit", 0.2f * (根据攻速算出音量比例(TrID)), 2f);

            var 可发射次数 = 根据攻速_敌人数分析出能射出多少箭((float)DF.pDt.DataTrAttSP[TrID], clsAbleAtkEnemy_list.Count);



            GameObject[] 创建的jian = new GameObject[可发射次数];
            //发射N次
            for (int i = 0; i < 可发射次数; i++)
            {
                //箭射出n份
                for (int j = 0; j < 分裂箭可击杀敌人数; j++)
                {
                    // Takes an arrow from the pool; a null result skips this arrow.
                    创建的jian[i] = ScrPoolManger.instance.OutPool("eff_jian_re");

                    if (创建的jian[i] != null)
                    {
                        创建的jian[i].transform.SetParent(eff_jian_res_.transform);
                        创建的jian[i].transform.position = eff_jian_res_.transform.position;
                        // Each arrow gets a random enemy from the in-range list, the BombRG from
                        // attr and this tower's arrow type.
                        创建的jian[i].GetComponent<ScrEffjianCC>().SetJian所有属性_新建(clsAbleAtkEnemy_list[ZendaNix.Utils.GetR(0, clsAbleAtkEnemy_list.Count)].transform, (float)attr.BombRG, 半藏的弓箭类型);

                    }

                }


            }
        }
        else if (TrID == 3)
        {
            #region 技能数据初始化


            // Radius grows linearly with DataTrAtt[3]: 30000 gives about 3.7 and 100000 gives
            // 10.0; any value below about 22200 is raised to 3.
            大炮_BombRG = (float)(9.000090358313173E-05 * DF.pDt.DataTrAtt[3] + 0.99990999698638916);
            if (大炮_BombRG <= 3)
            {
                大炮_BombRG = 3;
            }
            if (大炮_BombRG >= 10)
            {
                大炮_BombRG = 10;
            }

            #endregion

            //找出 射程在大炮位置 的最多人堆积的 敌人。
            clsAbleAtkEnemy_list.Sort(delegate (ScrEnemy_1CC a, ScrEnemy_1CC b)
            {
                return Vector3.Distance(a.transform.position, this.transform.position).CompareTo(Vector3.Distance(b.transform.position, this.transform.position));
            });
            // Index 0 is the nearest enemy after the sort, and it is the fallback target.
            int tmp_maxId = 0;
            // The crowd search compares each candidate with every enemy, so it is skipped above 60
            // candidates.
            if(clsAbleAtkEnemy_list.Count <= 60)
            {//超过60只怪就没必要算最多扎堆点了，
                tmp_maxId = 找出最扎堆的可攻击敌人Id(clsAbleAtkEnemy_list, enemyManager.AllEnemys, 大炮_BombRG);
            }
            


            大炮头部.LookAt(clsAbleAtkEnemy_list[tmp_maxId].transform.position);

            if (DF.Eff_飙血特效)
            {


                AudioManager.Instance.PlayAudioEffect("etfx_explosion_nuke", 0.4f * (根据攻速算出音量比例(TrID)), 1f);

                Instantiate(eff_大炮的atk, 大炮头部_eff.transform);

                var tmp_ins_par = Instantiate(eff_大炮hit, eff_center.transform);
                tmp_ins_par.transform.SetPositionAndRotation(new Vector3(clsAbleAtkEnemy_list[tmp_maxId].transform.position.x, 0, clsAbleAtkEnemy_list[tmp_maxId].transform.position.z), Quaternion.Euler(0, 0, 0));
            }

            // Damage reaches every enemy in AllEnemys within the radius of the target, including
            // enemies outside the tower's own range.
            for (int i = enemyManager.AllEnemys.Count - 1; i >= 0; i--)
            {


                if (Vector3.Distance(clsAbleAtkEnemy_list[tmp_maxId].transform.position, enemyManager.AllEnemys[i].transform.position) <= 大炮_BombRG)
                {
                    enemyManager.AllEnemys[i].SetHp(TrID, 1);

                }

            }

        }
    }



    //根据攻速算出射击音效的音量比例
    private float 根据攻速算出音量比例(int TrOder)
    {
        if (TrOder > 3 && TrOder < 0)
        {
            return 1;
        }

        // Faster towers play quieter shots: speed 2.5 gives 0.28, 0.5 gives 1, and 0.3 gives 2.
        if (DF.pDt.DataTrAttSP[TrOder] >= 5)
        {
            return 0.13f;
        }
        else if (DF.pDt.DataTrAttSP[TrOder] >= 4)
        {
            return 0.17f;
        }
        else if (DF.pDt.DataTrAttSP[TrOder] >= 3)
        {
            return 0.22f;
        }
        else if (DF.pDt.DataTrAttSP[TrOder] >= 2)
        {
            return 0.28f;
        }
        else if (DF.pDt.DataTrAttSP[TrOder] >= 1)
        {
            return 0.33f;
        }
        else if (DF.pDt.DataTrAttSP[TrOder] >= 0.65f)
        {
            return 0.5f;
        }
        else if (DF.pDt.DataTrAttSP[TrOder] >= 0.4f)
        {
            return 1f;
        }
        else
        {
            return 2f;
        }
    }

    /// <summary>
    /// Runs through Invoke. It sorts the shared AllEnemys in place by distance to this tower, which
    /// changes the order other readers see. It then picks a random enemy among the nearest ten. If
    /// that enemy is beyond range + 1, it tries the nearest one instead.
    /// </summary>
    void 补丁半藏_隐形箭()
    {
        enemyManager.AllEnemys.Sort(delegate (ScrEnemy_1CC a, ScrEnemy_1CC b)
        {
            return Vector3.Distance(a.transform.position, this.transform.position).CompareTo(Vector3.Distance(b.transform.position, this.transform.position));
        });
        // An empty list does nothing; the sort above is harmless on it.
        if (enemyManager.AllEnemys.Count > 0)
        {

            int randomIndex = 0;
            if (enemyManager.AllEnemys.Count >= 10)
            {
                randomIndex = ZendaNix.Utils.GetR(0, 10);
            }
            else
            {
                randomIndex = ZendaNix.Utils.GetR(0, enemyManager.AllEnemys.Count);
            }



            if (Vector3.Distance(this.transform.position, enemyManager.AllEnemys[randomIndex].transform.position) < DF.pDt.DataTrAttRG[2] + 1)
            {
                AudioManager.Instance.PlayAudioEffect("etfx_explosion_gas_", 0.2f, 2f);
                enemyManager.AllEnemys[randomIndex].transform.GetComponent<ScrEnemy_1CC>().SetHp(2, 1);
            }
            else if (Vector3.Distance(this.transform.position, enemyManager.AllEnemys[0].transform.position) < DF.pDt.DataTrAttRG[2] + 1)
            {
                AudioManager.Instance.PlayAudioEffect("etfx_explosion_gas_", 0.2f, 2f);
                enemyManager.AllEnemys[0].transform.GetComponent<ScrEnemy_1CC>().SetHp(2, 1);
            }
        }

    }



    /// <summary>
    /// Last max HP seen per tower. Each instance has its own array, but only the TrID slot is used.
    /// </summary>
    readonly int[] last_HpMax = new int[4];
    void Tr飙血()
    {

        // Compares HpMax, not current HP, against the last value seen, so pop-ups appear only when
        // max HP changes, by the amount it changed. The first call shows the full max as a gain,
        // since the array starts at 0.
        if ((int)DF.pDt.DataTrHpMax[TrID] > last_HpMax[TrID])
        {

            UIManageCC.Instance.飙血ShowFloatingText(this.transform.position, "+" + ((int)DF.pDt.DataTrHpMax[TrID] - last_HpMax[TrID]), new Color(0f, 255f, 0f), 2.5f, true);


            last_HpMax[TrID] = (int)DF.pDt.DataTrHpMax[TrID];

        }
        else if ((int)DF.pDt.DataTrHpMax[TrID] < last_HpMax[TrID])
        {

            UIManageCC.Instance.飙血ShowFloatingText(this.transform.position, "-" + (last_HpMax[TrID] - (int)DF.pDt.DataTrHpMax[TrID]), new Color(255f, 0f, 0f), 2.5f, false);

            last_HpMax[TrID] = (int)DF.pDt.DataTrHpMax[TrID];

        }

    }



    /// <summary>
    /// 找出最扎堆的敌人
    /// </summary>
    /// <returns>敌人Id</returns>
    int 找出最扎堆的可攻击敌人Id(List<ScrEnemy_1CC> clsAbleAtkEnemy_list, List<ScrEnemy_1CC> cAllEnemys, float cBombRG)
    {
		
        // For each candidate, counts the enemies in cAllEnemys within cBombRG, itself included at
        // distance 0. Example: if three enemies lie within 3 units of candidate 2, slot 2 holds 3.
        var return_数组 = new int[clsAbleAtkEnemy_list.Count];
        for (int i = 0; i < clsAbleAtkEnemy_list.Count; i++)
        {
            for (int f = 0; f < cAllEnemys.Count; f++)
            {
                if (Vector3.Distance(cAllEnemys[f].transform.position, clsAbleAtkEnemy_list[i].transform.position) <= cBombRG)
                {
                    return_数组[i] = return_数组[i] + 1;
                }
            }
        }
		
        // The result indexes into the candidate list as it was sorted by the caller.
        return Utils.GetMaxID(return_数组);
    }

    int 根据攻速_敌人数分析出能射出多少箭(float cSP, int cEnemy数)
    {
        int tmp_attCount = cEnemy数;

        // Volleys = floor(cSP / (10 + cSP/6)), clamped to between 1 and the enemy count: speed 30
        // gives 2, speed 12 gives 1, and speed 5 gives 0, raised to 1.
        int temp_att_sp = (int)(cSP / (10 + cSP / 6f));
        if (temp_att_sp >= tmp_attCount)
        {
            temp_att_sp = tmp_attCount;
        }
        if (temp_att_sp <= 0)
        {
            temp_att_sp = 1;
        }


        return temp_att_sp;
    }




    #region 餐炉功能
    /// <summary>
    /// 同为 SetHpNow  为tower专用的血量更新方法(与计算塔血量 分开  达成加血飘字 减血时只能 减红色无文字 回血测试)
    /// </summary>
    public void LoadHpCur(double cHpCur)
    {
        // Only gains show a pop-up; a loss just sets the value.
        if (cHpCur > attr.HpCur)
        {
            UIManageCC.Instance.飙血ShowFloatingText(this.transform.position, "+" + (int)(cHpCur - attr.HpCur), new Color(0f, 255f, 0f), 2.5f, true);
        }
        this.attr.HpCur = cHpCur;

        处理Tr着火表现((float)attr.HpCur, (float)attr.HpMax);
    }
    /// <summary>
    /// 塔着火特效
    /// </summary>
    public void 处理Tr着火表现(float HpCur, float HpMax)
    {
        // Fire is hidden at 50% HP or more. Below that, the five flames scale by -3 × ratio + 2:
        // 40% gives 0.8 and 0% gives 2.
        if (HpCur / HpMax >= 0.5f)
        {
            this.transform.Find("eff_Tr_zhaohuo").gameObject.SetActive(false);
        }
        else
        {
            this.transform.Find("eff_Tr_zhaohuo").gameObject.SetActive(true);

            var tmp_fire = this.transform.Find("eff_Tr_zhaohuo").Find("v3_1");
            float tmp_bl = -3 * (HpCur / HpMax) + 2f;

            // Caps the scale at 2 when the ratio is negative.
            if (tmp_bl >= 2)
            {
                tmp_bl = 2;
            }

            for (int i = 0; i < 5; i++)
            {

                // Expects children named fire0 to fire4 under eff_Tr_zhaohuo/v3_1.
                tmp_fire.Find("fire" + i).localScale = new Vector3(tmp_bl, tmp_bl, tmp_bl);
            }

        }
    }
    public void Set自愈阀(int cInt)
    {
        this.自愈阀 = cInt;
    }

    /// <summary>
    /// attr is replaced before LoadHpCur runs, so the pop-up compares the new HpMax with the new
    /// HpCur and then sets HpCur to full.
    /// </summary>
    public void SetAttr(TempTowerAttr cAtt)
    {
        attr = cAtt;


        this.LoadHpCur(cAtt.HpMax);

        // A type outside these four cases leaves TrID unchanged.
        switch (attr.Type)
        {
            case TowerType.太阳塔:
                TrID = 0;
                break;
            case TowerType.魔法塔:
                TrID = 1;
                break;
            case TowerType.弓箭塔:
                TrID = 2;
                break;
            case TowerType.大炮塔:
                TrID = 3;
                break;
        }
    }
    #endregion
}
