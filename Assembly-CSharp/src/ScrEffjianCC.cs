/*
 * Every frame the arrow turns to face its target and moves toward it at 飞行速度 units per second.
 * Once it is within 0.1 units it applies the hit and deactivates itself, so the pool can reuse it.
 * If the target is destroyed before that, the arrow just deactivates.
 */
using UnityEngine;

/// <summary>
/// 弓箭塔射出的箭: 飞向目标, 命中时按弓箭塔 (TrID 2) 结算伤害, 然后回到对象池.
/// 箭类型 2 (鹰眼) 命中时波及目标周围 bombRG 内的所有敌人, 类型 1 只打目标.
/// </summary>
public class ScrEffjianCC : MonoBehaviour
{
    public float 飞行速度 = 40f;

    private Transform 目标;
    private float 爆炸范围;
    private int 弓箭类型;

    public void SetJian所有属性_新建(Transform cTarget, float cBombRG, int c弓箭类型)
    {
        目标 = cTarget;
        爆炸范围 = cBombRG;
        弓箭类型 = c弓箭类型;
    }

    private void Update()
    {
        if (目标 == null)
        {
            gameObject.SetActive(false);
            return;
        }
        transform.LookAt(目标);
        // MoveTowards never overshoots, so a target that is still alive is always reached.
        transform.position = Vector3.MoveTowards(transform.position, 目标.position, 飞行速度 * Time.deltaTime);
        if (Vector3.Distance(transform.position, 目标.position) > 0.1f)
        {
            return;
        }
        if (弓箭类型 == 2)
        {
            // 倒序, 命中致死时敌人会从列表里移除.
            var all = ScrEnemyManageCC.Instance.AllEnemys;
            for (int i = all.Count - 1; i >= 0; i--)
            {
                // The range is measured around the target's position, not the arrow's, and any
                // enemy within it is hit, the target included.
                if (Vector3.Distance(all[i].transform.position, 目标.position) <= 爆炸范围)
                {
                    all[i].SetHp(2, 1);
                }
            }
        }
        else
        {
            // Any arrow type other than 2 takes this single-target path.
            var enemy = 目标.GetComponent<ScrEnemy_1CC>();
            // 飞行途中目标已死则不再结算.
            if (enemy.Hpcur > 0f)
            {
                enemy.SetHp(2, 1);
            }
        }
        gameObject.SetActive(false);
    }
}
