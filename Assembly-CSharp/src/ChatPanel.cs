using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chat window: world lines (players' chat, server broadcasts) and system lines, the latest
/// maxLines of each. chatPanelBtn opens it; the button is hidden while a scene is loading.
/// A GM mutes the player named in forbiddenInput through the "禁言面板" box.
/// </summary>
public class ChatPanel : MonoBehaviour
{
    public static ChatPanel Instance;

    public Button chatPanelBtn;
    public Transform chatNode;
    public Button closeBtn;
    public Text worldText;
    public Text systemText;
    public InputField forbiddenInput;
    public Button forbiddenBtn;
    public int maxLines = 30;

    private readonly List<string> worldLines = new List<string>();
    private readonly List<string> systemLines = new List<string>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        chatPanelBtn.onClick.AddListener(() => { chatNode.gameObject.SetActive(true); });
        closeBtn.onClick.AddListener(HideAll);
        forbiddenBtn.onClick.AddListener(() =>
        {
            GameManager.Instance.OpenMessageBox("禁言 " + forbiddenInput.text + " ?", 40, 1f, "禁言面板", forbiddenInput.text);
        });
        HideAll();
    }

    void Update()
    {
        chatPanelBtn.transform.localScale = GameManager.Instance.加载场景中阀 ? Vector3.zero : Vector3.one;
    }

    public void HideAll()
    {
        chatNode.gameObject.SetActive(false);
    }

    public void WorldMessageHandle(string message)
    {
        AddLine(worldLines, worldText, message);
    }

    public void SystemMessageHandle(string message)
    {
        AddLine(systemLines, systemText, message);
    }

    private void AddLine(List<string> lines, Text target, string message)
    {
        lines.Add(message);
        if (lines.Count > maxLines)
        {
            lines.RemoveAt(0);
        }
        target.text = string.Join("\n", lines);
    }
}
