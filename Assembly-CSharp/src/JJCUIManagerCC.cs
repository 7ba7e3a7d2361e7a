/*
 * Remembers the last clicked tower of each side and, every frame, writes that tower's current and
 * maximum HP, cut to whole numbers, into that side's text; until a side has been clicked, its text
 * is left alone.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 竞技场界面: 双方各显示一座选中的塔的血量 (Family 0 自己, 1 对手).
/// </summary>
public class JJCUIManagerCC : MonoBehaviour
{
    public static JJCUIManagerCC Instance;

    public Text pTrHpText;
    public Text eTrHpText;

    private ScrTower2CC pTr;
    private ScrTower2CC eTr;

    private void Awake()
    {
        Instance = this;
    }

    public void OnTrClick(ScrTower2CC cTr)
    {
        // Any Family other than 0 is taken as the opponent side.
        if (cTr.Trdf.Family == 0)
        {
            pTr = cTr;
        }
        else
        {
            eTr = cTr;
        }
    }

    private void Update()
    {
        if (pTr != null)
        {
            pTrHpText.text = (int)pTr.Trdf.HpCur + "/" + (int)pTr.Trdf.HpMax;
        }
        if (eTr != null)
        {
            eTrHpText.text = (int)eTr.Trdf.HpCur + "/" + (int)eTr.Trdf.HpMax;
        }
    }
}
