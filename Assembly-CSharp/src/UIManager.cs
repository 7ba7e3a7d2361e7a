using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens each panel anew from its prefab "UIPrefab/&lt;EnumUIType&gt;" under the canvas, and destroys it
/// when it is closed; a panel is open while it is shown.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public Transform canvas;

    private readonly Dictionary<EnumUIType, GameObject> panels = new Dictionary<EnumUIType, GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public bool IsOpen(EnumUIType type)
    {
        return panels.ContainsKey(type) && panels[type].activeSelf;
    }

    private void OpenUI(EnumUIType type)
    {
        CloseUI(type);
        GameObject panel = Instantiate(Resources.Load<GameObject>("UIPrefab/" + type), canvas);
        panel.name = type.ToString();
        panels.Add(type, panel);
        panel.SetActive(true);
    }

    public void OpenUICloseOthers(EnumUIType type)
    {
        foreach (var openType in new List<EnumUIType>(panels.Keys))
        {
            if (openType != type)
            {
                CloseUI(openType);
            }
        }
        OpenUI(type);
    }

    public void CloseUI(EnumUIType type)
    {
        if (panels.ContainsKey(type))
        {
            Destroy(panels[type]);
            panels.Remove(type);
        }
    }

    public void CloseUIAll()
    {
        foreach (var panel in panels.Values)
        {
            Destroy(panel);
        }
        panels.Clear();
    }
}
