using ChatApp.Shared;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One bundle of the shop's gift page; its button asks through the "商店礼包" box to exchange it.</summary>
public class GiftSample : MonoBehaviour
{
    public Text nameText;
    public Text priceText;
    public Button btn;
    private BundleResponse info;

    void Start()
    {
        btn.onClick.AddListener(() =>
        {
            GameManager.Instance.OpenMessageBox(info.Name + " : " + info.Price + " ?", 40, 1f, "商店礼包", info);
        });
    }

    public void UpdateDataInfo(BundleResponse bundle)
    {
        info = bundle;
        nameText.text = bundle.Name;
        priceText.text = bundle.Price.ToString();
    }
}
