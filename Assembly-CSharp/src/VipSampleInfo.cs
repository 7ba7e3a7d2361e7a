using UnityEngine;
using UnityEngine.UI;

/// <summary>One perk line of a VIP level.</summary>
public class VipSampleInfo : MonoBehaviour
{
    public Text infoText;

    public void UpdateInfo(string info)
    {
        infoText.text = info;
    }
}
