using UnityEngine;

/// <summary>The mask beside the right panel: its width follows the notch offset (RightController).</summary>
public class MaskController : MonoBehaviour
{
    public static MaskController instance;

    void Awake()
    {
        instance = this;
    }

    public void UpdateWight(float width)
    {
        RectTransform rect = GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
    }
}
