using UnityEngine;

/// <summary>
/// 循环圈的路径点: 敌人在 LuJing[0] 出生, 依次走向下一个点, 走到最后一个点后回到第一个点, 一直绕圈.
/// </summary>
public class XHQPosManage : MonoBehaviour
{
    public static XHQPosManage Instance;

    public Transform[] LuJing = new Transform[0];

    private void Awake()
    {
        Instance = this;
    }

    public Transform 获得一个下面要去的点(Transform c当前点)
    {
        int i = System.Array.IndexOf(LuJing, c当前点);
        return LuJing[(i + 1) % LuJing.Length];
    }
}
