/*
 * Runs the green circle's wave loop each frame. Once AllEnemys reaches 最多敌人数量, it clears the
 * shared DF.XHQ游戏可执行阀 flag; that stops later waves and the towers, and opens the end dialog once.
 * 请求死亡 is the removal path, keeping the list, the HUD counter and the scene objects in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 循环圈的发波: 上一波出完且过了 每波间隔 秒就出下一波, 每第10波再出一个特殊敌人 (金币怪/技能怪轮流).
/// 场上敌人达到 最多敌人数量 时本局结束, 弹结算界面 (按钮里按 boNum 结算); 心魔之路里弹积分兑换魔石的框.
/// boNum_yg 总是 boNum + boNum_yg_suiji, 用来发现被改过的 boNum.
/// </summary>
public class XHQEnemyManage : MonoBehaviour
{
    public static XHQEnemyManage Instance;

    public int boNum;
    public int boNum_yg;
    public int boNum_yg_suiji;

    public bool 正在生产小兵中;

    public List<XHQEnemy> AllEnemys = new List<XHQEnemy>();

    public float 每波间隔 = 10f;
    public int 最多敌人数量 = 100;

    private float 下一波时间;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        DF.XHQ_1网络_2单机 = SceneManager.GetActiveScene().name == "FB_xunhuanquanLocal" ? 2 : 1;
        DF.XHQ游戏可执行阀 = true;
        DF.金币怪次数 = 0;
        DF.技能怪次数 = 0;
        boNum_yg_suiji = ZendaNix.Utils.GetR(1, 100);
        boNum_yg = boNum + boNum_yg_suiji;
    }

    private void Update()
    {
        if (!DF.XHQ游戏可执行阀)
        {
            return;
        }
        if (AllEnemys.Count >= 最多敌人数量)
        {
            DF.XHQ游戏可执行阀 = false;
            if (SceneManager.GetActiveScene().name == "心魔之路")
            {
                GameManager.Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(612) + " " + DF.playerData.TotalScore, 40, 1f, "心魔之路特殊兑换退出");
            }
            else
            {
                GameManager.Instance.结算界面ShowText(boNum + "");
            }
            return;
        }
        if (正在生产小兵中 || Time.time < 下一波时间)
        {
            return;
        }
        // 下一波时间 starts at 0, so the first wave starts on the first frame; later ones come 每波间隔
        // seconds after the previous wave began, and waves are held back while 正在生产小兵中 is set.
        下一波时间 = Time.time + 每波间隔;
        boNum++;
        boNum_yg++;
        XHQEnemyCreateCC.Instance.生产一波敌人(boNum);
        // Every tenth wave adds one special enemy. Waves 10, 30 and 50 give kind 1, because boNum
        // % 20 is 10; waves 20 and 40 give kind 2.
        if (boNum % 10 == 0)
        {
            XHQEnemyCreateCC.Instance.生产一个特殊敌人(null, boNum % 20 == 10 ? 1 : 2, 2f);
        }
    }

    public void 请求死亡(XHQEnemy cEnemy)
    {
        // Remove returns false for an enemy that is already gone, so a repeated request neither
        // updates the counter nor destroys the object again.
        if (!AllEnemys.Remove(cEnemy))
        {
            return;
        }
        XHQDataInfoManger.Instance.ModXHQRankInfo(XHQRankInfotype.Enemy, AllEnemys.Count);
        Destroy(cEnemy.gameObject);
    }
}
