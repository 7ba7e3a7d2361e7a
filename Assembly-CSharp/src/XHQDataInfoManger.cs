/*
 * Drives the green-circle HUD. The tower buttons call 显示塔信息 to show one tower's aptitude and
 * skills. XHQEnemyManage.请求死亡 calls ModXHQRankInfo with the remaining enemy count.
 * 飙血ShowFloatingText lays a pooled number over an enemy's screen position.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaNix;

/// <summary>
/// 循环圈的信息面板: 多怪开关, 场上敌人数, 伤害飘字, 塔的资质和技能.
/// </summary>
public class XHQDataInfoManger : MonoBehaviour
{
    public static XHQDataInfoManger Instance;

    /// <summary>
    /// 打开后一波 30 个敌人 (否则 10 个).
    /// </summary>
    public Toggle isShow多怪toggle;

    public Text 敌人数量Text;

    public GameObject CanvasGameo;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 塔的按钮 (场景里每座塔一个, 参数是 TrType): 资质面板和技能槽显示这座塔.
    /// </summary>
    public void 显示塔信息(int cTrType)
    {
        // Takes the first XHQTower in the scene whose TrType equals the button's value, then feeds
        // its run-local PlayerDataXhq and its skill list to the two panels.
        XHQTower tower = System.Array.Find(FindObjectsOfType<XHQTower>(), t => t.TrType == cTrType);
        AptitudePanelXHQ.instance.gameObject.SetActive(true);
        AptitudePanelXHQ.instance.UpdateAptitudePanel(tower.PlayerDataXhq);
        TownSkillShowPanelXHQ.instance.UpdatePanelInfo(tower.pDtXhq.Sklist);
    }

    public void ModXHQRankInfo(XHQRankInfotype cType, int cNum)
    {
        switch (cType)
        {
            case XHQRankInfotype.Enemy:
                // Shown as count over cap, for example 37 left with the default cap reads
                // "37/100".
                敌人数量Text.text = cNum + "/" + XHQEnemyManage.Instance.最多敌人数量;
                break;
        }
    }

    /// <summary>
    /// 同 JJCManagerCC.JJC飙血ShowFloatingText: 从对象池取飘字, 放到敌人的屏幕位置附近.
    /// </summary>
    public void 飙血ShowFloatingText(Vector3 cPosition, string cText, Color color, float cSize)
    {
        GameObject go = ScrPoolManger.instance.OutPool("FloatingText");
        if (go != null)
        {
            // Size is random within 0.3 to 0.5 of cSize, so cSize 2 gives 0.6 to 1.0.
            float scale = Utils.GetR(0.3f * cSize, 0.5f * cSize);
            go.transform.SetParent(CanvasGameo.transform);
            go.transform.localScale = new Vector3(scale, scale, 0.3f);
            // Screen-pixel jitter, 10 either side and 10 below to 30 above, keeps repeated hits on
            // one enemy from stacking.
            go.transform.position = Camera.main.WorldToScreenPoint(cPosition) + new Vector3(Utils.GetR(-10f, 10f), Utils.GetR(-10f, 30f), 0f);
            go.GetComponent<FloatingText>().Set飙血(cText, color);
        }
    }
}
