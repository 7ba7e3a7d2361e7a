/*
 * Drives the right-hand tower panel: TrID holds which of four towers is selected, and the panel
 * shows that tower's level, gold, unused points and stats and sends level-up and add-point
 * requests to the server. Selecting a tower with OnTrClick, and every data change, ends in
 * 刷新塔的各项属性, which reads DF.playerData and DF.pDt at index TrID and pushes the values into this UI
 * and into sibling panels. Adding points is a press-and-hold loop: 按下_加点press阀 adds one point,
 * Update keeps adding at shrinking intervals, and 松手_加点press阀 sends the accumulated count in one
 * request. Server replies overwrite or roll back the local arrays, then DF.pDt is rebuilt before
 * the redraw.
 */
using System;
using ZendaNix;
using UnityEngine;
using UnityEngine.UI;

public class ScrUIRightPanle : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the component that woke most recently; other scripts reach the panel through
    /// it, so it is only usable after this component has awoken.
    /// </summary>
    public static ScrUIRightPanle Instance;

    /// <summary>
    /// Top border highlights, one per tower; 修改边框颜色 turns on only the one that matches TrID.
    /// </summary>
    public GameObject BkUp_Sun_Image;
    public GameObject BkUp_Mof_Image;
    public GameObject BkUp_Arr_Image;
    public GameObject BkUp_Pao_Image;

    //边框图片
    public GameObject BkLeft_Sun_Image;
    public GameObject BkLeft_Mof_Image;
    public GameObject BkLeft_Arr_Image;
    public GameObject BkLeft_Pao_Image;

    //塔名字图片
    public GameObject Group_1_Name_Sun_Image;
    public GameObject Group_1_Name_Mof_Image;
    public GameObject Group_1_Name_Arr_Image;
    public GameObject Group_1_Name_Pao_Image;

    /// <summary>
    /// Gold text; SetGold returns without changing anything when this is unassigned.
    /// </summary>
    public Text Group_1_GoldCoin;

    public Text Group_2_LvVl_Text;
    public Text Group_2_UpLvNeedCion_Text;
    /// <summary>
    /// Only SetGold makes this interactable, when gold covers the next level's cost and the level
    /// is under 100.
    /// </summary>
    public Button Group_2_UpLv_Button;

    public Text Group_3_NotUsePoint_Text;

    public Text HpPoint_Text;
    public Image HpPonitImage;
    /// <summary>
    /// The add-point images act as buttons and are enabled only while the selected tower has unused
    /// points; see SetNotUsePointUI.
    /// </summary>
    public Image HpAddPoint_Button;

    public Text AtkPoint_Text;
    public Image AtkPonitImage;
    public Image AtkAddPoint_Button;

    public Text AtkSpPoint_Text;
    public Image AtkSpPonitImage;
    public Image AtkSpAddPoint_Button;

    public Text AtkRgPoint_Text;
    public Image AtkRgPonitImage;
    public Image AtkRgAddPoint_Button;

    //这4个是4个模型塔的Hp
    public Image SunHp_Image;
    public Image MofHp_Image;
    public Image ArrHp_Image;
    public Image PaoHp_Image;

    //这4个是4个灰色的遮罩，用于切换非激活的时候
    public GameObject 太阳塔灰色;
    public GameObject 魔法塔灰色;
    public GameObject 半藏塔灰色;
    public GameObject 大炮塔灰色;

    //这是四个模型塔，攻击的范围特效
    public Transform 太阳塔_RG;
    public Transform 魔法塔_RG;
    public Transform 半藏塔_RG;
    public Transform 排炮塔_RG;

    /// <summary>
    /// Its TownSkillShowPanel component receives the selected tower's skills and intro text on
    /// every refresh.
    /// </summary>
    public  Transform TownSkillShowPanel;
    public  Transform AptitudePanel;

    /// <summary>
    /// 查看资质按钮
    /// </summary>
    public  Image AptitudePanelImage;
    public  Button AptitudePanelBtn;
    /// <summary>
    /// 查看资质按钮 摆动 开启阀
    /// </summary>
    public  bool Aptitude摆动开启阀;
    /// <summary>
    /// 查看资质按钮 摆动 阀
    /// </summary>
    public  bool Aptitude摆动阀;

    public  Image 金币池子FillA;
    public  Text SPTitle;

    /// <summary>
    /// Index 0 to 3 of the selected tower; every per-tower array read here (Lever, SpotSurplus,
    /// DataTrAtt and the rest) is indexed with it, and it is also the townID sent to the server.
    /// </summary>
    public  int TrID; //当前页面

    #region 加点的照片
    double 加点加速度 = 1;
    /// <summary>
    /// Delay in seconds before the next repeated point while a button is held; it is reset to 1 on
    /// press and halved after each repeat, giving gaps of 1, 0.5, 0.25 seconds and so on.
    /// </summary>
    float 加速度CD = 1f;

    public bool 加点press阀 = false;
    /// <summary>
    /// The stat being raised: 0 HP, 1 attack, 2 attack speed, 3 attack range, as dispatched by
    /// 加点_按住.
    /// </summary>
    int 加点类型press;

    /// <summary>
    /// Points actually added locally since the press began; sent to the server as one batch on
    /// release, and the amount rolled back if the server rejects it.
    /// </summary>
    int 加点累计加了多少点 = 0;

    #endregion

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Levels up whichever tower is selected at click time; the result arrives asynchronously
        // through SendLevelUpMessage.
        Group_2_UpLv_Button.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlayAudioEffect("点击_加点升级等", 0.3f, 1f);
            Debug.Log("点击了升级按钮  当前标签页 = " + TrID);
            SendLevelUpMessage(TrID);
            Debug.Log("OnLevelUp");
        });

        AptitudePanelBtn.onClick.AddListener(delegate
        {
            Debug.Log("点击了 查看资质按钮 = ");
            // Clicking the aptitude button stops the swing effect that Update plays on it.
            Aptitude摆动开启阀 = false;
        });

        #region 初始化 右侧大塔
        // DataBoNum 1 to 4 unlocks and selects one tower, at index DataBoNum minus 1; from 5 on,
        // all four are unlocked but no tower is selected, so TrID keeps its existing value.
        if (DF.playerData.DataBoNum == 1)
        {
            太阳塔灰色.SetActive(false);
            OnTrClick(ScrTrManageCC.Instance.Tr_z[0].transform);
        }
        if (DF.playerData.DataBoNum == 2)
        {
            魔法塔灰色.SetActive(false);
            OnTrClick(ScrTrManageCC.Instance.Tr_z[1].transform);
        }
        if (DF.playerData.DataBoNum == 3)
        {
            半藏塔灰色.SetActive(false);
            OnTrClick(ScrTrManageCC.Instance.Tr_z[2].transform);
        }
        if (DF.playerData.DataBoNum == 4)
        {
            大炮塔灰色.SetActive(false);
            OnTrClick(ScrTrManageCC.Instance.Tr_z[3].transform);
        }
        //这个是boss界面 所有的塔都去掉灰色
        if (DF.playerData.DataBoNum>=5)
        {
            太阳塔灰色.SetActive(false);
            魔法塔灰色.SetActive(false);
            半藏塔灰色.SetActive(false);
            大炮塔灰色.SetActive(false);
        }
        // Redraws after the selection so the panel is filled in even when none of the branches
        // above ran.
        刷新塔的各项属性();
        #endregion
        #region 初始化 攻击范围特效初始值
        // Runs after OnTrClick, so it scales the selected tower's range effect, which was just
        // sized there, back to zero; the effect reappears on the next level-up, range point or
        // tower click.
        战场上_刷新塔攻击的范围初始化();
        #endregion
    }

    private void Update()
    {
        // Nothing repeats unless a point button is held.
        if (加点press阀)
        {
            // While the timer for key 加点press阀 with the current delay still reports time left,
            // this frame does nothing.
            if (ZendaNix.Utils.GetTimeDicByKey("加点press阀", 加速度CD, "剩余时间百分比") > 0)
            {
                return;
            }
            // Removing the key lets the next query start a fresh countdown with the halved delay.
            Utils.GetTimeDicByKey("加点press阀", 1f, "删除key");
            加速度CD /= 2;
            加点加速度 += Time.deltaTime * 2;
            // Each repeat adds one point to the held stat and redraws; because the delay starts at
            // 1 and halves, repeats come about 1, 0.5 and 0.25 seconds apart, so holding speeds
            // up.
            加点_按住(TrID, 加点类型press);
            刷新塔的各项属性();
            // 查看资质界面 摆动效果
            if (Aptitude摆动开启阀)
            {
                if (Utils.GetTimeDicByKey("Aptitude摆动阀倒计时", 0.2f, "倒计时") > 0)
                {
                    Aptitude摆动阀 = !Aptitude摆动阀;
                    if (Aptitude摆动阀)
                    {
                        AptitudePanelImage.color = new Color(0, 0, 0, 0.5f);
                    }
                    else
                    {
                        AptitudePanelImage.color = new Color(0, 0, 0, 0.01f);
                    }

                }
            }
        }
    }

    /// <summary>
    /// 发送升级的信息
    /// </summary>
    /// <param name="townID"></param>
    public async void SendLevelUpMessage(int townID)
    {
        // The request is awaited without blocking the frame; a null reply counts as failure and
        // shows localized message 424, leaving local data unchanged.
        var response = await NetManager.Instance.GameService.LevelUp(townID);
        if (response != null)
        {
            OnLevelUp(response, townID);
        }
        else
        {
            GameManager.Instance.ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(424));
        }
    }
    /// <summary>
    /// Starts a hold: resets the delay and counter, then adds the first point at once so that a
    /// short tap still adds one.
    /// </summary>
    public void 按下_加点press阀(int c加点的类型)
    {
        加点类型press = c加点的类型;
        加点press阀 = true;
        加速度CD = 1;
        加点加速度 = 1;
        加点累计加了多少点 = 0;
        加点_按住(TrID, 加点类型press);
        刷新塔的各项属性();
    }
    /// <summary>
    /// Ends a hold; the timer key is removed so that the next press starts fresh.
    /// </summary>
    public void 松手_加点press阀()
    {
        加点press阀 = false;
        ZendaNix.Utils.GetTimeDicByKey("加点press阀", 1f, "删除key");
        Debug.Log("加点累计加了多少点 = " + 加点累计加了多少点);
        // Only a nonzero count is sent, and the type goes out plus one because the server numbers
        // stats from 1; SendAddPointMessage subtracts one again for the reply.
        if (加点累计加了多少点 > 0)
        {
            //发送加点
            SendAddPointMessage(TrID, 加点类型press + 1, 加点累计加了多少点);

        }
    }

    /// <summary>
    /// The points were already applied locally during the hold; this call only confirms or undoes
    /// them through OnAddPoint, which also runs for a null reply.
    /// </summary>
    public async void SendAddPointMessage(int _townID, int _type, int _points)
    {
        var info = await NetManager.Instance.GameService.AddPoints(_townID, _type, _points);
        OnAddPoint(info, _townID, _type - 1, _points);
    }


    /// <summary>
    /// 接收加点消息
    /// </summary>
    /// <param name="info"></param>
    public void OnAddPoint(int[] info, int _townID, int _type, int _points)
    {
        // A null reply undoes the local add: the stat loses _points, its _yg copy is reset to the
        // stat plus 999, the unused points get them back, and DF.NetBugNum counts the failure. For
        // example, three HP points held on tower 1 give HpSpot[1] minus 3 and SpotSurplus[1] plus
        // 3.
        if (info == null)
        {
            //加点不成功
            GameManager.Instance.ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(429));

            switch (_type)
            {
                case 0:
                    DF.playerData.HpSpot[_townID] -= _points;
                    DF.playerData.HpSpot_yg[_townID] = DF.playerData.HpSpot[_townID] + 999;
                    break;
                case 1:
                    DF.playerData.AttSpot[_townID] -= _points;
                    DF.playerData.AttSpot_yg[_townID] = DF.playerData.AttSpot[_townID] + 999;
                    break;
                case 2:
                    DF.playerData.AttSPSpot[_townID] -= _points;
                    DF.playerData.AttSPSpot_yg[_townID] = DF.playerData.AttSPSpot[_townID] + 999;
                    break;
                case 3:
                    DF.playerData.AttRGSpot[_townID] -= _points;
                    DF.playerData.AttRGSpot_yg[_townID] = DF.playerData.AttRGSpot[_townID] + 999;
                    break;
            }
            DF.playerData.SpotSurplus[_townID] += _points;
            DF.playerData.SpotSurplus_yg[_townID] += _points;
            DF.NetBugNum += 1;
        }
        else
        {
            //加点成功
            //DataTR(右侧UI显示)数据刷新
            ATM.ATMTools.ChangeTRPoint(_townID, _type, info);
        }
        // DF.pDt holds the derived stats that the redraw reads, so it is rebuilt from playerData
        // before redrawing in both outcomes.
        DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
        刷新塔的各项属性();
    }

    /// <summary>
    /// Overload that only redraws from the current data without applying any reply.
    /// </summary>
    public void OnLevelUp(int unuserPoint)
    {
        刷新塔的各项属性();
    }
    /// <summary>
    /// LevelUpArray as read here: [0] new level, [1] unused points, [2] to [5] the HP, attack,
    /// attack speed and range points; each _yg copy is set to its value plus 999.
    /// </summary>
    public void OnLevelUp(ChatApp.Shared.LevelUpResponse info, int townID)
    {
        DF.playerData.DataGold = info.Gold;
        DF.playerData.SpotSurplus[townID] = info.LevelUpArray[1];
        DF.playerData.SpotSurplus_yg[townID] = info.LevelUpArray[1] + 999;
        DF.playerData.Lever[townID] = info.LevelUpArray[0];

        //服务器数据包
        DF.playerData.HpSpot[townID] = info.LevelUpArray[2];
        DF.playerData.AttSpot[townID] = info.LevelUpArray[3];
        DF.playerData.AttSPSpot[townID] = info.LevelUpArray[4];
        DF.playerData.AttRGSpot[townID] = info.LevelUpArray[5];
        // 预估数据
        DF.playerData.HpSpot_yg[townID] = info.LevelUpArray[2] + 999;//预估数据
        DF.playerData.AttSpot_yg[townID] = info.LevelUpArray[3] + 999;//预估数据
        DF.playerData.AttSPSpot_yg[townID] = info.LevelUpArray[4] + 999;//预估数据
        DF.playerData.AttRGSpot_yg[townID] = info.LevelUpArray[5] + 999;//预估数据
        DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
        刷新塔的各项属性();
        战场上_刷新塔攻击的范围特效();
        // Updates the left panel's progress text: the sum of the four levels minus 4, over 4 times
        // DataBoNum, with 16 for any other value. For example, levels 2, 1, 1, 1 on DataBoNum 1
        // give 5 minus 4, shown as 1/4.
        if (DF.playerData.DataBoNum == 1)
        {
            ScrUILeftPanle.Instance.GoBoos_Text_不满足.text = (DF.playerData.Lever[0] + DF.playerData.Lever[1] + DF.playerData.Lever[2] + DF.playerData.Lever[3] - 4) + "/4";
            return;
        }
        if (DF.playerData.DataBoNum == 2)
        {
            ScrUILeftPanle.Instance.GoBoos_Text_不满足.text = (DF.playerData.Lever[0] + DF.playerData.Lever[1] + DF.playerData.Lever[2] + DF.playerData.Lever[3] - 4) + "/8";
            return;
        }
        if (DF.playerData.DataBoNum == 3)
        {
            ScrUILeftPanle.Instance.GoBoos_Text_不满足.text = (DF.playerData.Lever[0] + DF.playerData.Lever[1] + DF.playerData.Lever[2] + DF.playerData.Lever[3] - 4) + "/12";
            return;
        }
        ScrUILeftPanle.Instance.GoBoos_Text_不满足.text = (DF.playerData.Lever[0] + DF.playerData.Lever[1] + DF.playerData.Lever[2] + DF.playerData.Lever[3] - 4) + "/16";


    }

    #region 塔查看资质界面 回调方法
    /// <summary>
    /// 设置 查看资质界面 是否开启
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowAptitudePanel(bool isShow)
    {
        AptitudePanel.gameObject.SetActive(isShow);
    }
    #endregion

    /// <summary>
    /// 触发点击塔事件
    /// </summary>
    /// <param name="cScr"></param>
    public void OnTrClick(Transform cScr)
    {
        // cScr must carry a ScrTowerCC; its TrID becomes the selection, and the tower is also
        // stored as ScrTrManageCC's current tower.
        var _某个塔 = cScr.GetComponent<ScrTowerCC>();
        ScrTrManageCC.Instance.当前操作塔 = _某个塔;
        TrID = _某个塔.TrID;
        SetLevelNeedCion(GameData.Get升级需要的金币(DF.playerData.Lever[TrID]));
        //塔边框颜色
        修改边框颜色();
        刷新塔的各项属性();
        战场上_刷新塔攻击的范围特效();
    }
    /// <summary>
    ///     设置本局游戏金币数据和按钮显示
    /// </summary>
    /// <param name="cValue"></param>
    public void SetGold(long cValue)
    {
        if (Group_1_GoldCoin == null)
        {
            return;
        }

        // Negative gold is shown as its absolute value with a prefix; both are formatted by
        // Utils.将数字转化kmb进.
        if (cValue >= 0)
            Group_1_GoldCoin.text = Utils.将数字转化kmb进(cValue);
        else
            Group_1_GoldCoin.text = "负债 " + Utils.将数字转化kmb进(-cValue);
        //按钮显示
        if (cValue < GameData.Get升级需要的金币(DF.playerData.Lever[TrID]) && DF.playerData.Lever[TrID] < 100)
        {
            // The button has three outcomes: too little gold below level 100 disables it with
            // label 201; level 100 or more disables it and shows Max; enough gold below 100
            // enables it with label 201. The cost comes from GameData.Get升级需要的金币 for the current
            // level.
            Group_2_UpLv_Button.interactable = false;
            Group_2_UpLv_Button.transform.Find("Text").GetComponent<Text>().text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(201);
            return;
        }

        if (DF.playerData.Lever[TrID] >= 100)
        {
            Group_2_UpLv_Button.interactable = false;
            Group_2_UpLv_Button.transform.Find("Text").GetComponent<Text>().text = "Max";
        }

        if (cValue >= GameData.Get升级需要的金币(DF.playerData.Lever[TrID]) && DF.playerData.Lever[TrID] < 100)
        {
            Group_2_UpLv_Button.interactable = true;
            Group_2_UpLv_Button.transform.Find("Text").GetComponent<Text>().text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(201);
        }
    }

    /// <summary>
    ///     设置当前塔等级数据
    /// </summary>
    /// <param name="cValue"></param>
    public void SetLevel(int cValue)
    {
        Group_2_LvVl_Text.text = "LV:" + cValue;
    }

    /// <summary>
    ///     设置当前塔升级需要的金币数据
    /// </summary>
    /// <param name="cValue"></param>
    public void SetLevelNeedCion(int cValue)
    {
        Group_2_UpLvNeedCion_Text.text = Utils.将数字转化kmb进(cValue);
    }

    #region 塔加点相关方法
    /// <summary>
    /// The four Add*Spot methods share one guard: when tower cID has no unused points, nothing is
    /// added or counted, so holding past zero sends only the points that were really added.
    /// </summary>
    private void AddHpSpot(int cID, int cValue)
    {
        Debug.Log("执行_HpSpot方法 塔的id = " + cID);
        if (DF.playerData.SpotSurplus[cID] <= 0)
        {
            return;
        }
        加点累计加了多少点++;
        GameData.AddHpSpot(cID, cValue);
    }
    private void AddAttSpot(int cID, int cValue)
    {
        Debug.Log("执行_AttSpot方法 塔的id = " + cID);
        if (DF.playerData.SpotSurplus[cID] <= 0)
        {
            return;
        }
        加点累计加了多少点++;
        GameData.AddAttSpot(cID, cValue);
    }
    private void AddAttSPSpot(int cID, int cValue)
    {
        Debug.Log("执行_AttSPSpot方法 塔的id = " + cID);
        if (DF.playerData.SpotSurplus[cID] <= 0)
        {
            return;
        }
        加点累计加了多少点++;
        GameData.AddAttSPSpot(cID, cValue);
    }
    private void AddAttRGSpot(int cID, int cValue)
    {
        Debug.Log("执行_AttRGSpot方法 塔的id = " + cID);
        if (DF.playerData.SpotSurplus[cID] <= 0)
        {
            return;
        }
        加点累计加了多少点++;
        // Range is the only stat whose add also redraws here, including the battlefield range
        // effect, on top of the redraw that the hold loop does.
        GameData.AddAttRGSpot(cID, cValue);
        刷新塔的各项属性();
        战场上_刷新塔攻击的范围特效();
    }

    /// <summary>
    /// Each call adds exactly one point; a type outside 0 to 3 adds nothing.
    /// </summary>
    private void 加点_按住(int cID, int c加点类型)
    {
        if (c加点类型 == 0)
        {
            AddHpSpot(cID, 1);
        }
        if (c加点类型 == 1)
        {
            AddAttSpot(cID, 1);
        }
        if (c加点类型 == 2)
        {
            AddAttSPSpot(cID, 1);
        }
        if (c加点类型 == 3)
        {
            AddAttRGSpot(cID, 1);
        }
    }
    #endregion

    #region 塔属性相关方法
    /// <summary>
    ///     塔目前的HP
    /// </summary>
    /// <param name="cValue"></param>
    public void SetHPUI(float cValue)
    {
        HpPoint_Text.text = ((int)cValue) + "";
    }
    /// <summary>
    /// Needs at least four ratios from GameData.GetTrHpBl_z, used as fill amounts for towers 0 to 3
    /// in order.
    /// </summary>
    public void Set4个塔的HPCurUI(double[] cValue)
    {
        //这4个是4个模型塔的Hp
        SunHp_Image.fillAmount = (float)cValue[0];
        MofHp_Image.fillAmount = (float)cValue[1];
        ArrHp_Image.fillAmount = (float)cValue[2];
        PaoHp_Image.fillAmount = (float)cValue[3];
    }
    /// <summary>
    ///     当前攻击力
    /// </summary>
    /// <param name="cValue"></param>
    public void SetAttUI(float cValue)
    {
        AtkPoint_Text.text = ((int)cValue) + "";
    }

    /// <summary>
    ///     当前攻击速度
    /// </summary>
    /// <param name="cValue"></param>
    public void SetAttSPUI(float cValue)
    {
        // Shows the value times 100, with precision that depends on size: two decimals up to about
        // 0.1, one up to about 1, none above that. For example, 0.0625 gives 6.25, 0.625 gives
        // 62.5 and 2.5 gives 250; further digits are truncated, not rounded.
        if (((int)(cValue * 1000)) <= 100)
        {
            AtkSpPoint_Text.text = ((int)(cValue * 10000) / 100f) + "";
        }
        else if (((int)(cValue * 100)) <= 100)
        {
            AtkSpPoint_Text.text = ((int)(cValue * 1000) / 10f) + "";
        }
        else
        {
            AtkSpPoint_Text.text = ((int)(cValue * 100)) + "";
        }
    }
    /// <summary>
    ///     当前攻击范围
    /// </summary>
    /// <param name="cValue"></param>
    public void SetAttRGUI(float cValue)
    {
        // Same scheme as SetAttSPUI with one more band: the value times 100 with three, two, one
        // or no decimals for values up to about 1, 10, 100 and above. For example, 0.5 gives 50,
        // 3.25 gives 325 and 150 gives 15000.
        if (((int)(cValue * 10000)) <= 10000)
        {
            AtkRgPoint_Text.text = ((int)(cValue * 100000) / 1000f) + "";
        }
        else if (((int)(cValue * 1000)) <= 10000)
        {
            AtkRgPoint_Text.text = ((int)(cValue * 10000) / 100f) + "";
        }
        else if (((int)(cValue * 100)) <= 10000)
        {
            AtkRgPoint_Text.text = ((int)(cValue * 1000) / 10f) + "";
        }
        else
        {
            AtkRgPoint_Text.text = ((int)(cValue * 100)) + "";
        }
    }
    /// <summary>
    ///     未使用的属性点数
    /// </summary>
    /// <param name="cValue"></param>
    public void SetNotUsePointUI(int cValue)
    {
        Group_3_NotUsePoint_Text.text = cValue + "";

        // With no unused points, the four add-point images stop taking input and the four stat
        // icons drop to 0.2 alpha.
        if (cValue <= 0)
        {
            HpAddPoint_Button.enabled = false;
            AtkAddPoint_Button.enabled = false;
            AtkSpAddPoint_Button.enabled = false;
            AtkRgAddPoint_Button.enabled = false;
        }
        else
        {
            HpAddPoint_Button.enabled = true;
            AtkAddPoint_Button.enabled = true;
            AtkSpAddPoint_Button.enabled = true;
            AtkRgAddPoint_Button.enabled = true;
        }

        if (cValue <= 0)
        {
            HpPonitImage.color = new Color(255, 255, 255, 0.2f);
            AtkPonitImage.color = new Color(255, 255, 255, 0.2f);
            AtkSpPonitImage.color = new Color(255, 255, 255, 0.2f);
            AtkRgPonitImage.color = new Color(255, 255, 255, 0.2f);
        }
        else
        {
            HpPonitImage.color = new Color(255, 255, 255, 1f);
            AtkPonitImage.color = new Color(255, 255, 255, 1f);
            AtkSpPonitImage.color = new Color(255, 255, 255, 1f);
            AtkRgPonitImage.color = new Color(255, 255, 255, 1f);
        }
    }
    #endregion
    /// <summary>
    /// 修改边框颜色
    /// </summary>
    public void 修改边框颜色()
    {
        // Shows the top border, left border and name image of the selected tower and hides the
        // other three of each; a TrID outside 0 to 3 changes nothing.
        switch (TrID)
        {
            case 0:
                BkUp_Sun_Image.SetActive(true);
                BkUp_Mof_Image.SetActive(false);
                BkUp_Arr_Image.SetActive(false);
                BkUp_Pao_Image.SetActive(false);

                BkLeft_Sun_Image.SetActive(true);
                BkLeft_Mof_Image.SetActive(false);
                BkLeft_Arr_Image.SetActive(false);
                BkLeft_Pao_Image.SetActive(false);

                Group_1_Name_Sun_Image.SetActive(true);
                Group_1_Name_Mof_Image.SetActive(false);
                Group_1_Name_Arr_Image.SetActive(false);
                Group_1_Name_Pao_Image.SetActive(false);

                break;
            case 1:
                BkUp_Sun_Image.SetActive(false);
                BkUp_Mof_Image.SetActive(true);
                BkUp_Arr_Image.SetActive(false);
                BkUp_Pao_Image.SetActive(false);

                BkLeft_Sun_Image.SetActive(false);
                BkLeft_Mof_Image.SetActive(true);
                BkLeft_Arr_Image.SetActive(false);
                BkLeft_Pao_Image.SetActive(false);

                Group_1_Name_Sun_Image.SetActive(false);
                Group_1_Name_Mof_Image.SetActive(true);
                Group_1_Name_Arr_Image.SetActive(false);
                Group_1_Name_Pao_Image.SetActive(false);
                break;
            case 2:
                BkUp_Sun_Image.SetActive(false);
                BkUp_Mof_Image.SetActive(false);
                BkUp_Arr_Image.SetActive(true);
                BkUp_Pao_Image.SetActive(false);

                BkLeft_Sun_Image.SetActive(false);
                BkLeft_Mof_Image.SetActive(false);
                BkLeft_Arr_Image.SetActive(true);
                BkLeft_Pao_Image.SetActive(false);

                Group_1_Name_Sun_Image.SetActive(false);
                Group_1_Name_Mof_Image.SetActive(false);
                Group_1_Name_Arr_Image.SetActive(true);
                Group_1_Name_Pao_Image.SetActive(false);
                break;
            case 3:
                BkUp_Sun_Image.SetActive(false);
                BkUp_Mof_Image.SetActive(false);
                BkUp_Arr_Image.SetActive(false);
                BkUp_Pao_Image.SetActive(true);

                BkLeft_Sun_Image.SetActive(false);
                BkLeft_Mof_Image.SetActive(false);
                BkLeft_Arr_Image.SetActive(false);
                BkLeft_Pao_Image.SetActive(true);

                Group_1_Name_Sun_Image.SetActive(false);
                Group_1_Name_Mof_Image.SetActive(false);
                Group_1_Name_Arr_Image.SetActive(false);
                Group_1_Name_Pao_Image.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// 战场上_刷新塔攻击的范围
    /// </summary>
    private void 战场上_刷新塔攻击的范围初始化()
    {
        switch (TrID)
        {
            case 0:
                太阳塔_RG.localScale = new Vector3(0, 0, 0);
                break;
            case 1:
                魔法塔_RG.localScale = new Vector3(0, 0, 0);
                break;
            case 2:
                半藏塔_RG.localScale = new Vector3(0, 0, 0);
                break;
            case 3:
                排炮塔_RG.localScale = new Vector3(0, 0, 0);
                break;
        }
    }
    private void 战场上_刷新塔攻击的范围特效()
    {
        // All four range effects are zeroed first so that only the selected tower's shows; its
        // uniform scale is the derived range DF.pDt.DataTrAttRG[TrID], so DF.pDt must be current
        // before this runs.
        太阳塔_RG.localScale = new Vector3(0, 0, 0);
        魔法塔_RG.localScale = new Vector3(0, 0, 0);
        半藏塔_RG.localScale = new Vector3(0, 0, 0);
        排炮塔_RG.localScale = new Vector3(0, 0, 0);

        float f战场的攻击范围 = (float)DF.pDt.DataTrAttRG[TrID];

        switch (TrID)
        {
            case 0:
                太阳塔_RG.localScale = new Vector3(f战场的攻击范围, f战场的攻击范围, f战场的攻击范围);
                break;
            case 1:
                魔法塔_RG.localScale = new Vector3(f战场的攻击范围, f战场的攻击范围, f战场的攻击范围);
                break;
            case 2:
                半藏塔_RG.localScale = new Vector3(f战场的攻击范围, f战场的攻击范围, f战场的攻击范围);
                break;
            case 3:
                排炮塔_RG.localScale = new Vector3(f战场的攻击范围, f战场的攻击范围, f战场的攻击范围);
                break;
        }
    }
    public void 刷新UI金币()
    {
        SetGold(DF.playerData.DataGold);
    }
    public void CheckNetBugNum()
    {
        // Only after six or more failures, counted by OnAddPoint, is the counter reset and the
        // panel redrawn; fewer failures do nothing.
        if ( DF.NetBugNum < 6 )
        {
            return;
        }
        DF.NetBugNum = 0;
        刷新塔的各项属性();
    }
    // 刷新塔的各项属性
    public void 刷新塔的各项属性()
    {
        // GameData.tid is set to the selected tower before any of the GameData calls below.
        GameData.tid = TrID;
        SetNotUsePointUI(DF.playerData.SpotSurplus[TrID]);
        SetGold(DF.playerData.DataGold);
        SetLevel(DF.playerData.Lever[TrID]);
        SetLevelNeedCion(GameData.Get升级需要的金币(DF.playerData.Lever[TrID]));
        // The SP title shows only when the tower's isvariation flag is exactly 1.
        SPTitle.gameObject.SetActive( DF.playerData.isvariation[TrID] == 1 );

        SetHPUI((float)DF.pDt.DataTrHpMax[TrID]);
        Set4个塔的HPCurUI(GameData.GetTrHpBl_z());

        SetAttUI((float)DF.pDt.DataTrAtt[TrID]);
        SetAttSPUI((float)DF.pDt.DataTrAttSP[TrID]);
        SetAttRGUI((float)DF.pDt.DataTrAttRG[TrID]);

        TownSkillShowPanel.GetComponent<TownSkillShowPanel>().UpdateTowerSkillSolt(TrID);
        // With fewer than four skill entries, the intro text, skill list, aptitude panel, borders
        // and any open study or backpack panel are not refreshed; the stat fields above already
        // are.
        if ( DF.playerData.skills.Count < 4 )
        {
            Debug.Log("异常~~刷新塔的各项属性   ");
            return;
        }
        string introText = GameData.塔的介绍[TrID];
        // The stored intro text holds literal backslash-n pairs, which become line breaks in both
        // the default text and the shown text.
        TownSkillShowPanel.GetComponent<TownSkillShowPanel>().默认信息 = introText.Replace("\\n", "\n");
        TownSkillShowPanel.GetComponent<TownSkillShowPanel>().Info.text = introText.Replace("\\n", "\n");

        if (DF.playerData.skills != null)
        {
            var skillIDList = DF.playerData.skills[TrID].skills;
            TownSkillShowPanel.GetComponent<TownSkillShowPanel>().UpdatePanelInfo(TrID, skillIDList);
        }
        //刷新查看资质界面 数据

        AptitudePanel.GetComponent<AptitudePanel>().UpdateAptitudePanel();

        修改边框颜色();

        // Study-skill and backpack windows are refreshed only when the UI manager reports them
        // open and their static instance exists.
        if ( UIManager.Instance.IsOpen( EnumUIType.StudySkillPanel ) && StudySkillPanel.instance != null )
        {
            StudySkillPanel.instance.CheckStudyPanelInfo();
            StudySkillPanel.instance.UpdateStudyPanelZz();
        }
        if ( UIManager.Instance.IsOpen(EnumUIType.BackPackSys) && BackpackSysteam.instance!=null)
        {
            BackpackSysteam.instance.UpdateBackPackPageInfo();
        }
    }
}
