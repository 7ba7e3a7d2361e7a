using UnityEngine;

/// <summary>
/// 循环圈场景的节点: 敌人都挂在 eff_Enemys__ 下.
/// </summary>
public class XHQManage : MonoBehaviour
{
    public static XHQManage Instance;

    public Transform eff_Enemys__;

    private void Awake()
    {
        Instance = this;
    }
}
