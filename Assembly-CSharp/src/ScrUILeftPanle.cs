/*
 * Drives the battle's left panel. Start stores the camera position and hooks up the toggle and the
 * quit button. It then fills in the dungeon state and the enemy count once. FubenState and
 * 刷新剩余敌人数量 are public, so other code can call them again to refresh. Update does nothing but swing
 * the button group while 摆动阀 is on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战场左侧面板: 红点原因, 剩余敌人数, 副本(鹿大师)状态与退出, 高视角, 按钮摆动, 怪物视角的头像血条.
/// </summary>
public class ScrUILeftPanle : MonoBehaviour
{
    public static ScrUILeftPanle Instance;

    /// <summary>
    /// 还没看过的红点原因, 打开对应页面时移除.
    /// </summary>
    public List<ActivityRedPot> ActivityRedPotType = new List<ActivityRedPot>();
    public List<ShopRedPot> shopRedPotType = new List<ShopRedPot>();

    public Text GoBoos_Text_不满足;
    public Text 剩余敌人数量Text;

    public Toggle hightViewPoint;

    public Image ludashi_Title_Image;
    public Button quiteBtn;
    public Image fubrnInfoBG;
    public Text 鹿大师次数Text;

    /// <summary>
    /// 摆动时左右轻摇, 提示有新功能.
    /// </summary>
    public Transform 按钮摆动组;
    private bool 摆动阀;

    public GameObject 小兵头像Group;
    public Image 小兵_红;

    private Vector3 主摄像机原位置;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // This is read once, so toggling the view back off restores exactly this position.
        主摄像机原位置 = GameController.Instance.camera_Main.transform.position;
        // 高视角: 摄像机沿着从战场中心出发的方向拉远一半.
        hightViewPoint.onValueChanged.AddListener((bool isOn) =>
        {
            // For example, (0, 10, -10) becomes (0, 15, -15).
            GameController.Instance.camera_Main.transform.position = isOn ? 主摄像机原位置 * 1.5f : 主摄像机原位置;
        });
        quiteBtn.onClick.AddListener(() =>
        {
            // The button is disabled first, so a second click cannot call OnLuMasterOver again.
            quiteBtn.interactable = false;
            ScrEnemyManageCC.Instance.OnLuMasterOver();
        });
        FubenState();
        刷新剩余敌人数量();
    }

    private void Update()
    {
        if (摆动阀)
        {
            // The group swings ±8 degrees, with a period of about 0.79 seconds.
            按钮摆动组.localRotation = Quaternion.Euler(0f, 0f, Mathf.Sin(Time.time * 8f) * 8f);
        }
    }

    public void 开关按钮摆动组(bool isOpen)
    {
        摆动阀 = isOpen;
        // Resetting the rotation leaves the group upright when the swing stops.
        按钮摆动组.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// 副本(波类型 2)中才显示鹿大师标题, 退出键和信息底板; 底板上是剩余次数.
    /// </summary>
    public void FubenState()
    {
        // With no enemy manager present, all three elements are hidden.
        bool 副本中 = ScrEnemyManageCC.Instance != null && ScrEnemyManageCC.Instance.当前刷波类型 == 2;
        ludashi_Title_Image.gameObject.SetActive(副本中);
        quiteBtn.gameObject.SetActive(副本中);
        fubrnInfoBG.gameObject.SetActive(副本中);
        鹿大师次数Text.text = DF.LuMasterLeftTimes + "";
    }

    /// <summary>
    /// 本波数量减去塔已杀的数量.
    /// </summary>
    public void 刷新剩余敌人数量()
    {
        var manage = ScrEnemyManageCC.Instance;
        // The count uses the last entry of 每波敌人数量, so a count of 30 with 12 dead gives 18. An
        // empty list gives 0.
        int 剩余数量 = manage.每波敌人数量.Count > 0 ? manage.每波敌人数量[manage.每波敌人数量.Count - 1] - manage.驱动发波_敌人累计死亡数 : 0;
        剩余敌人数量Text.text = Mathf.Max(剩余数量, 0) + "";
    }
}
