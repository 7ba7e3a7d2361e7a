using UnityEngine;

/// <summary>
/// 四座塔 (0 太阳, 1 魔法, 2 弓箭, 3 大炮) 和它们周围的兵点.
/// </summary>
public class ScrTrManageCC : MonoBehaviour
{
    public static ScrTrManageCC Instance;

    public ScrTowerCC[] Tr_z = new ScrTowerCC[4];

    /// <summary>
    /// 塔倒下后, 小兵被移到活着的塔的这个点旁边.
    /// </summary>
    public Transform[] 塔的周围兵点 = new Transform[4];

    public ScrTowerCC 当前操作塔;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 右侧面板上四座塔的血条跟着血量 (受伤, 回血, 复活).
    /// </summary>
    private void Update()
    {
        ScrUIRightPanle.Instance.Set4个塔的HPCurUI(GameData.GetTrHpBl_z());
    }
}
