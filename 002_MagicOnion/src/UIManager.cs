using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens each panel from its prefab "UIPrefab/&lt;EnumUIType&gt;" under the canvas the first time, and
/// shows or hides it afterwards; a panel is open while it is shown.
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
        if (panels.ContainsKey(type))
        {
            panels[type].SetActive(true);
            return;
        }
        GameObject panel = Instantiate(Resources.Load<GameObject>("UIPrefab/" + type), canvas);
        panel.name = type.ToString();
        panels.Add(type, panel);
        panel.SetActive(true);
    }

    public void OpenUICloseOthers(EnumUIType type)
    {
        foreach (var item in panels)
        {
            if (item.Key != type)
            {
                item.Value.SetActive(false);
            }
        }
        OpenUI(type);
    }

    public void CloseUI(EnumUIType type)
    {
        if (panels.ContainsKey(type))
        {
            panels[type].SetActive(false);
        }
    }

    public void CloseUIAll()
    {
        foreach (var item in panels.Values)
        {
            item.SetActive(false);
        }
    }
}
