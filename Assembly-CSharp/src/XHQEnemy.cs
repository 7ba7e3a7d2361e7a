/*
 * A path-walking enemy that steps toward Pos_Next every physics tick, fetches the next waypoint
 * from XHQPosManage on arrival, and takes tower damage through SetHp. The spawner must set
 * Pos_Next and then call 建造本小兵, which sets health, speed and type and, for ordinary enemies,
 * switches on one model per equipment slot and textures the visible meshes. SetHp scales a tower's
 * damage by wave number, enemy type and tower type. It applies the hit several times depending on
 * game speed and updates the health bar and floating text. On death it credits the tower and asks
 * XHQEnemyManage to remove this enemy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XHQEnemy : MonoBehaviour
{
    public bool 是否被寒冰过;
    public int 敌人类型ID = 0;
    public int 特殊敌人类型ID = 0;
    public Transform Pos_Next;
    private Transform Pos_Lest;
    public Texture2D[] Textures;

    public Transform HpGroup_;
    public Transform Hp_;

    /// <summary>
    /// Both start at 10; 建造本小兵 replaces them with the requested maximum plus one.
    /// </summary>
    private long HpCur = 10;
    private long HpMax = 10;
    /// <summary>
    /// SetHp overwrites this on every live hit from the wave number, so the starting value only
    /// lasts until the first hit.
    /// </summary>
    private double 承受伤百分比 = 0.99f;
    public float MoveSp = 6;
    public List<int> 中毒层数组 = new List<int>();
    private Animator EnemyAnimator;

    /// <summary>
    /// Stays -1 until 建造本小兵 copies parts slot 8 into it. SetHp's tower bonuses test for exactly 1
    /// or 0, so -1 and special enemies get neither.
    /// </summary>
    int 是骑兵 = -1;
    [SerializeField]
    List<GameObject> 左手;
    [SerializeField]
    List<GameObject> 右手;
    [SerializeField]
    List<GameObject> 头甲;
    [SerializeField]
    List<GameObject> 肩甲;
    [SerializeField]
    List<GameObject> 胸甲;
    [SerializeField]
    List<GameObject> 手臂;
    [SerializeField]
    List<GameObject> 腿甲;
    [SerializeField]
    List<GameObject> 背着;
    [SerializeField]
    List<GameObject> 抱着;
    int[] 组合兵零件_z = { 0, 0, 1, 0, 1, 1, 1, 0, 0 };

    /// <summary>
    /// Throttles the waypoint check in Update to one pass per 50 ms of Environment.TickCount
    /// instead of every frame.
    /// </summary>
    const int timeSpanMs = 50;
    int nextSendTickCount = Environment.TickCount;

    private void Awake()
    {
        EnemyAnimator = transform.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Environment.TickCount <= nextSendTickCount) return;

        // Deactivating the GameObject stops Unity from calling Update and FixedUpdate on later
        // frames.
        if (!DF.XHQ游戏可执行阀)
        {
            gameObject.SetActive(false);
        }

        // Arrival is a distance test, not an exact match. The next waypoint is looked up from the
        // current one, and the enemy turns to face it.
        if (Vector3.Distance(transform.position, Pos_Next.position) <= 0.2f)
        {
            Pos_Next = XHQPosManage.Instance.获得一个下面要去的点(Pos_Next);
            transform.LookAt(Pos_Next);
        }

        nextSendTickCount = Environment.TickCount + timeSpanMs;
    }

    /// <summary>
    /// Forwards this enemy to the same XHQEnemyManage death request that SetHp makes at zero
    /// health.
    /// </summary>
    void Invoke请求死亡屌用()
    {
        XHQEnemyManage.Instance.请求死亡(this);
    }

    private void FixedUpdate()
    {
        // Normalising makes the speed depend only on MoveSp. The step is in world space, so the
        // rotation from LookAt does not bend it.
        Vector3 step = (Pos_Next.position - transform.position).normalized * MoveSp * Time.deltaTime;
        transform.Translate(step, Space.World);
    }

    /// <summary>
    /// Only the first matching tower-type branch adds a bonus. 补丁_特殊翻倍量 counts only for tower type
    /// 3, or for tower type 1 when 是骑兵 is 0.
    /// </summary>
    public void SetHp(XHQTower xHQTower, int 补丁_特殊翻倍量 = 1)
    {
        // Dead enemies ignore further hits, so only the hit that brings health to zero credits a
        // kill and requests death.
        if (HpCur <= 0) return;

        float cAtk = GameData.计算伤害加持BySk_Xhq(xHQTower.pDtXhq.Sklist, xHQTower.pDtXhq.DataTrAtt, HpCur);

        //关于承受伤害系数
        if (XHQEnemyManage.Instance.boNum <= 20)
        {
            // Wave 10 gives -0.0015 + 0.1005 = 0.099, and wave 20 gives 0.0975.
            承受伤百分比 = -0.00015 * XHQEnemyManage.Instance.boNum + 0.1005;
        }
        else if (XHQEnemyManage.Instance.boNum <= 199)
        {
            // Wave 21 gives 0.009, and wave 199 gives -0.00995 + 0.01005 = 0.0001.
            承受伤百分比 = -0.00005 * XHQEnemyManage.Instance.boNum + 0.01005;
        }
        else if (XHQEnemyManage.Instance.boNum <= 299)
        {
            // Wave 200 gives 0.00005 and wave 299 about 0.0000006. From wave 250 the attack is
            // also scaled by 5 / (wave − 240): half at 250, a tenth at 290.
            承受伤百分比 = -0.000000499 * XHQEnemyManage.Instance.boNum + 0.0001498;
            if (XHQEnemyManage.Instance.boNum >= 250)
            {
                cAtk = cAtk / (XHQEnemyManage.Instance.boNum - 240) * 5;
            }
        }
        else
        {
            Debug.LogWarning("变态");
            承受伤百分比 = 0.00000001;
            cAtk /= 100000;
        }
        if(敌人类型ID ==2 && 特殊敌人类型ID == 1)
        {
            // The first gold enemy takes full damage, 1 / (3 − 2) = 1; the second takes 1 / 10.
            // The next formula gives skill enemies 1/21, then 1/396.
            承受伤百分比 = 1f / (DF.金币怪次数 * DF.金币怪次数 * 3 - 2);
        }
        if (敌人类型ID == 2 && 特殊敌人类型ID == 2)
        {
            承受伤百分比 = 1f / (DF.技能怪次数 * DF.技能怪次数 * DF.技能怪次数 * DF.技能怪次数 * 25 - 4);
        }
        DF.XHQ_当前波_怪物减伤 = 承受伤百分比;

        // Integer division sets the divisor below: waves 50–79 divide by 1, 80–119 by 2.
        if (xHQTower.TrType == 2 && (敌人类型ID == 1 || 敌人类型ID == 2))
        {
            cAtk *= 10;
            cAtk += 5;
        }
        else if (xHQTower.TrType == 2 && XHQEnemyManage.Instance.boNum >= 50)
        {
            cAtk /= (XHQEnemyManage.Instance.boNum / 40);
        }
        else if (xHQTower.TrType == 0 && 是骑兵 == 1)
        {
            cAtk *= 10;
        }
        else if (xHQTower.TrType == 1 && 是骑兵 == 0)
        {
            cAtk *= 补丁_特殊翻倍量;
        }
        else if (xHQTower.TrType == 3)
        {
            cAtk *= 补丁_特殊翻倍量;
        }

        // The wave or special-enemy multiplier is applied after the tower bonus.
        cAtk = (float)(cAtk * 承受伤百分比);


        // Tower damage stats are credited once per call, truncated to int, even though health may
        // drop several times below.
        xHQTower.atkData += (int)cAtk;
        xHQTower.atkData_回合 += (int)cAtk;
        // Speed 3–4 repeats the hit 4 times and speed 5 or more 7 times. Each repeat subtracts the
        // same amount and reapplies the tower's skill buffs.
        int hitRepeats = 1;
        if (DF.XHQ游戏速度 >= 5)
        {
            hitRepeats = 7;
        }
        else if (DF.XHQ游戏速度 >= 3)
        {
            hitRepeats = 4;
        }
        else
        {
            hitRepeats = 1;
        }

        for (int i = 0; i < hitRepeats; i++)
        {
            HpCur = (long)(HpCur - cAtk);

            //以下几个technology其实并不能归做一类 但是他们有机交融的联系
            GameData.挂载各种技能buff给小兵_Xhq(xHQTower.pDtXhq.Sklist, this);
        }

        // Health is clamped to 0..HpMax before the bar, the text and the death check use it.
        if (HpCur <= 0)
        {
            HpCur = 0;
        }
        if (HpCur >= HpMax)//HP去木桶原理
        {
            HpCur = HpMax;
        }

        // The health bar shows only while the enemy is damaged and still alive.
        if (HpCur < HpMax && HpCur > 0)
        {
            HpGroup_.gameObject.SetActive(true);
        }
        if (DF.XHQ伤害文字阀)
        {
            XHQDataInfoManger.Instance.飙血ShowFloatingText(transform.position,
                ZendaNix.Utils.将数字转化kmb进(cAtk) ?? "",
                GetColorByTrId(xHQTower.TrType),
                ZendaNix.Utils.Get飙血的bl(xHQTower.pDtXhq.DataTrAtt, HpMax));
        }
        // Adding 0.0f forces float division, so 250 of 1000 gives an x scale of 0.25.
        Hp_.localScale = new Vector3(HpCur / (HpMax + 0.0f), 0.1f, 0.1f);
        if (HpCur <= 0)
        {
            xHQTower.已杀怪数量++;
            // A type-2 tower gains 5 speed points for killing enemy type 1 or 2. Otherwise it
            // gains 1 point when GetYFbyBl(0.2f) is true.
            if(xHQTower.TrType == 2)
            {
                int speedPoints = 0;
                if (敌人类型ID == 1 || 敌人类型ID == 2)
                {
                    speedPoints = 5;
                }
                else
                {
                    if (ZendaNix.Utils.GetYFbyBl(0.2f))
                    {
                        speedPoints = 1;
                    }
                }
                xHQTower.PlayerDataXhq.AttSPSpot += speedPoints;
                xHQTower.PlayerDataXhq.AttSPSpot_yg += speedPoints;
            }
            else if (xHQTower.已杀怪数量 == 100)
            {
                xHQTower.PlayerDataXhq.HpSpot += 44;
                xHQTower.PlayerDataXhq.HpSpot_yg += 44;
                xHQTower.PlayerDataXhq.AttSpot += 44;
                xHQTower.PlayerDataXhq.AttSpot_yg += 44;
                xHQTower.PlayerDataXhq.AttSPSpot += 44;
                xHQTower.PlayerDataXhq.AttSPSpot_yg += 44;
                xHQTower.PlayerDataXhq.AttRGSpot += 44;
                xHQTower.PlayerDataXhq.AttRGSpot_yg += 44;
            }
            HpGroup_.gameObject.SetActive(false);
            AudioManager.Instance.PlayAudioDieEffect(敌人类型ID);
            XHQEnemyManage.Instance.请求死亡(this);
        }
        else
        {
            // Without an Animator the hurt trigger is skipped after logging.
            if (EnemyAnimator == null)
            {
                Debug.LogError("严重bug  补丁");
                return;
            }
            EnemyAnimator.SetTrigger("hurt");
        }
    }
    /// <summary>
    /// Maps tower types 0–3 to the floating-text colours; any other id keeps the initial colour.
    /// </summary>
    Color GetColorByTrId(int cAtkId)
    {
        Color color = new Color(125, 0, 0);
        switch (cAtkId)
        {
            case 0:
                color = new Color(1, 1, 0);
                break;
            case 1:
                color = new Color(0.25490198f, 0.4117647f, 1);
                break;
            case 2:
                color = new Color(0.7372549f, 0.15686275f, 0.15686275f);
                break;
            case 3:
                color = new Color(0.2509804f, 0.8784314f, 0.8156863f);
                break;
            default:
                break;
        }
        return color;
    }
    void Set技能效果()
    {
    }
    void 外界出现对本人造成的伤害(int cAtk, List<int> c技能列表)
    {
    }
    /// <summary>
    /// Pos_Next must already be set because the enemy faces it immediately. Health is stored as
    /// cHpMax + 1, so 3650 becomes 3651. Type 2 reads only slot 0, as its special type. Other types
    /// use slots 0–6 for models, slot 7 for the texture and slot 8 for 是骑兵.
    /// </summary>
    public void 建造本小兵(int[] 组合兵零件_z, int c兵类型, long cHpMax, float cMoveSP)
    {
        HpCur = cHpMax + 1;
        HpMax = cHpMax + 1;

        MoveSp = cMoveSP;

        transform.LookAt(Pos_Next);

        敌人类型ID = c兵类型;

        if (c兵类型 != 2)
        {
            是骑兵 = 组合兵零件_z[8];
            左手[组合兵零件_z[0]].SetActive(true);
            右手[组合兵零件_z[1]].SetActive(true);
            手臂[组合兵零件_z[2]].SetActive(true);
            头甲[组合兵零件_z[3]].SetActive(true);
            肩甲[组合兵零件_z[4]].SetActive(true);
            胸甲[组合兵零件_z[5]].SetActive(true);
            腿甲[组合兵零件_z[6]].SetActive(true);
            Texture2D texture = Textures[组合兵零件_z[7]];
            // Inactive children are included in the search, but only active ones are retextured.
            // Reading .material gives each renderer its own material instance, so other enemies
            // keep their textures.
            SkinnedMeshRenderer[] renderers = GetComponentsInChildren<SkinnedMeshRenderer>(true);//获取自己和所有子物体上的渲染组件
            foreach (SkinnedMeshRenderer m in renderers)
            {
                if (m.gameObject.activeInHierarchy)
                {
                    m.material.mainTexture = texture;
                }
            }
        }
        else
        {
            特殊敌人类型ID = 组合兵零件_z[0];
        }
    }
}
