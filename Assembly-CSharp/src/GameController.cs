/*
 * Exposes the battle scene's nodes through a static instance and turns on the terrain piece
 * matching a layer.
 */
using UnityEngine;

/// <summary>
/// 战场场景的总控: 小兵父节点, 主摄像机, 特效父节点, 以及随层数切换的地形.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public GameObject 小兵节点;
    public GameObject camera_Main;
    public Transform eff_center;

    /// <summary>
    /// 每10层一块地形, 超出的层数用最后一块.
    /// </summary>
    public GameObject[] 地形 = new GameObject[0];

    private void Awake()
    {
        Instance = this;
    }

    public void 使某地形打开(int c层数)
    {
        // Layer 35 gives 34 / 10 = 3, capped at the last index; layers 1 to 10 give 0.
        int id = Mathf.Min((c层数 - 1) / 10, 地形.Length - 1);
        for (int i = 0; i < 地形.Length; i++)
        {
            地形[i].SetActive(i == id);
        }
    }
}
