/*
 * Each arena tower counts down its own cooldown every frame. It then hits the first living tower
 * on the opposing side and shows the damage as floating text. OOSetAttr replaces Trdf as a whole.
 */
using UnityEngine;

/// <summary>
/// 竞技场的塔: 按攻速 (AtkSP 次/秒) 打对面一排 (Family 0 打 eTr_z, 1 打 pTr_z) 第一座还活着的塔, 每次扣 AtkAA.
/// </summary>
public class ScrTower2CC : MonoBehaviour
{
    public TrAttr Trdf = new TrAttr();

    /// <summary>
    /// This starts at 0, so a tower strikes on its first frame that passes the checks.
    /// </summary>
    private float 攻击cd;

    public void OOSetAttr(TrAttr cAttr)
    {
        Trdf = cAttr;
    }

    private void Update()
    {
        if (Trdf.HpCur <= 0f || !JJCManagerCC.Instance.Toggle_结束开关)
        {
            return;
        }
        攻击cd -= Time.deltaTime;
        if (攻击cd > 0f)
        {
            return;
        }
        var 对面 = Trdf.Family == 0 ? JJCManagerCC.Instance.eTr_z : JJCManagerCC.Instance.pTr_z;
        var target = 对面.Find(t => t.Trdf.HpCur > 0f);
        if (target == null)
        {
            return;
        }
        // The cooldown resets only after a target is found, so a tower with no target waits ready.
        // AtkSP 2 gives a cooldown of 0.5 seconds.
        攻击cd = 1f / Trdf.AtkSP;
        // HP is clamped at 0, which is the value the Find above treats as dead.
        target.Trdf.HpCur = Mathf.Max(target.Trdf.HpCur - Trdf.AtkAA, 0f);
        JJCManagerCC.Instance.JJC飙血ShowFloatingText(target.transform.position, "-" + Trdf.AtkAA, Color.red, 1f);
    }
}
