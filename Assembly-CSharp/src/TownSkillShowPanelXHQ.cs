using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>XHQ mode twin of TownSkillShowPanel's info text: a picked skill shows its name, otherwise 默认信息.</summary>
public class TownSkillShowPanelXHQ : MonoBehaviour
{
    public static TownSkillShowPanelXHQ instance;

    public Transform soltNode;
    public Transform backPacPanel;
    public Text Info;
    public string 默认信息;

    void Awake()
    {
        instance = this;
    }

    public void UpdateTextAndShowBackPacPanel(int id, bool value)
    {
        Info.text = value ? GameData.GetIteamName(id) : 默认信息;
        backPacPanel.gameObject.SetActive(value);
    }

    /// <summary>One PanelSkillXHQ per child of soltNode: the tower's skills fill the first slots, the others are hidden.</summary>
    public void UpdatePanelInfo(List<int> skillIDList)
    {
        for (int i = 0; i < soltNode.childCount; i++)
        {
            PanelSkillXHQ solt = soltNode.GetChild(i).GetComponent<PanelSkillXHQ>();
            solt.skillTgl.isOn = false;
            solt.skillTgl.gameObject.SetActive(false);
            if (i < skillIDList.Count)
            {
                solt.UpdateSkillInfo(skillIDList[i]);
            }
        }
    }
}
