using UnityEngine;
using UnityEngine.UI;

/// <summary>A tier of the shop's exchange page (海棠商会): its button asks through the "发送兑换申请"
/// box to exchange it.</summary>
public class ExchangeTier : MonoBehaviour
{
    public int stage;
    public Text label;
    public Button btn;

    void Start() => btn.onClick.AddListener(() =>
        GameManager.Instance.OpenMessageBox(label.text + " ?", 40, 1f, "发送兑换申请", stage));
}
