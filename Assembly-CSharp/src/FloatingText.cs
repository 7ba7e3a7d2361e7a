using UnityEngine;
using UnityEngine.UI;

/// <summary>A pooled floating number: rises for 存在时间 seconds, then goes inactive (back to the pool).</summary>
public class FloatingText : MonoBehaviour
{
    public Text text;
    public float 存在时间 = 1f;
    public float 上升速度 = 60f;
    private float 剩余时间;

    public void Set飙血(string cText, Color color)
    {
        text.text = cText;
        text.color = color;
        剩余时间 = 存在时间;
        gameObject.SetActive(true);
    }

    void Update()
    {
        transform.position += Vector3.up * 上升速度 * Time.deltaTime;
        剩余时间 -= Time.deltaTime;
        if (剩余时间 <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
