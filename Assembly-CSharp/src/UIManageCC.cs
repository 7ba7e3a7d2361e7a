using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ZendaNix;

/// <summary>
/// Battle-scene UI: floating damage/heal numbers, enemy speech bubbles, the screen blood effect and
/// the UI close animation.
/// </summary>
public class UIManageCC : MonoBehaviour
{
    public static UIManageCC Instance;

    public bool ui_胜利界面已经打开阀;
    public GameObject 屏幕飙血obj;
    public GameObject CanvasGameo;
    public Animator UI动画;
    private Camera MCamera;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        MCamera = Camera.main;
    }

    /// <summary>Plays the UI's close animation and opens it again after c秒 seconds.</summary>
    public void 关闭UI动画_流程(int c秒)
    {
        StartCoroutine(关闭UI动画(c秒));
    }

    IEnumerator 关闭UI动画(int c秒)
    {
        UI动画.SetBool("Close", true);
        yield return new WaitForSeconds(c秒);
        UI动画.SetBool("Close", false);
    }

    /// <summary>Shows the bubble of the given kind (child "think" or "chat") with the text for c时间 seconds.</summary>
    public void MsgShowFloatingText(GameObject 气泡, MsgBox type, string cText, Color color, float cSize = 0.3f, float c时间 = 3.5f)
    {
        气泡.transform.Find(MsgBox.think.ToString()).gameObject.SetActive(type == MsgBox.think);
        气泡.transform.Find(MsgBox.chat.ToString()).gameObject.SetActive(type == MsgBox.chat);
        Text bubbleText = 气泡.transform.Find(type.ToString()).GetComponent<Text>();
        bubbleText.text = cText;
        bubbleText.color = color;
        气泡.transform.localScale = new Vector3(cSize, cSize, cSize);
        气泡.SetActive(true);
        StartCoroutine(关闭气泡(气泡, c时间));
    }

    IEnumerator 关闭气泡(GameObject 气泡, float c时间)
    {
        yield return new WaitForSeconds(c时间);
        气泡.SetActive(false);
    }

    /// <summary>A floating number over a world position; heal numbers (c加血) rise straight above it, others scatter.</summary>
    public void 飙血ShowFloatingText(Vector3 cPosition, string cText, Color color, float cSize, bool c加血)
    {
        GameObject go = ScrPoolManger.instance.OutPool("FloatingText");
        if (go != null)
        {
            float scale = Utils.GetR(0.3f * cSize, 0.5f * cSize);
            Vector3 offv3 = c加血 ? new Vector3(0, 40f, 0) : new Vector3(Utils.GetR(-10f, 10f), Utils.GetR(-10f, 30f), 0);
            go.transform.SetParent(CanvasGameo.transform);
            go.transform.localScale = new Vector3(scale, scale, 0.3f);
            go.transform.position = MCamera.WorldToScreenPoint(cPosition) + offv3;
            go.GetComponent<FloatingText>().Set飙血(cText, color);
        }
    }
}
