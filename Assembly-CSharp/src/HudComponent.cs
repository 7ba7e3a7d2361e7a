using UnityEngine;
using UnityEngine.UI;

/// <summary>One HUD tip: shows Str, then removes itself after showTime seconds.</summary>
public class HudComponent : MonoBehaviour
{
    public Text text;
    public float showTime = 2f;

    public string Str
    {
        get { return text.text; }
        set { text.text = value; }
    }

    void Start()
    {
        Invoke(nameof(Close), showTime);
    }

    void Close()
    {
        Destroy(gameObject);
    }
}
