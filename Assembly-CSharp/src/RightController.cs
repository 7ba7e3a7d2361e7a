/*
 * Shifts this RectTransform left on screens wider than 1.8:1 when DF.刘海偏移开关 is on, and passes the
 * same offset to MaskController.
 */
using UnityEngine;

/// <summary>
/// 右边游戏窗口刘海偏移控制器
/// </summary>
public class RightController : MonoBehaviour {
    public static RightController instance;
    private void Awake()
    {
        instance = this;
    }
    void Start () {
        CheckTransform();
    }

    public void CheckTransform()
    {
        // The offset is a quarter of the width beyond 1.8 times the height: 2340×1080 gives (2340
        // − 1944) / 4 = 99, so the panel moves to x = −99.
        float notchOffset = ((float)(Screen.width - (Screen.height * 1.8))) / 4;

        if (((float)Screen.width / Screen.height > 1.8) && DF.刘海偏移开关)
        {
            Debug.LogWarning(GetComponent<RectTransform>().anchoredPosition);

            GetComponent<RectTransform>().anchoredPosition = new Vector2(-notchOffset, 0);
            Debug.LogWarning(GetComponent<RectTransform>().anchoredPosition);
            MaskController.instance.UpdateWight(notchOffset);
        }
        else
        {
            GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            MaskController.instance.UpdateWight(0);
        }
    }
}
