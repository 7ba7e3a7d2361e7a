using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tower's skill slots (a PanelSkill per child of soltNode) and an info text: a picked skill
/// shows its name over the tip back panel, otherwise the tower's own text (默认信息).
/// </summary>
public class TownSkillShowPanel : MonoBehaviour
{
    public static TownSkillShowPanel instance;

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

    /// <summary>Empties every slot of the tower; the three slots of a tower, and a fourth once it has
    /// mutated, are open, the others show their lock.</summary>
    public void UpdateTowerSkillSolt(int trID)
    {
        for (int i = 0; i < soltNode.childCount; i++)
        {
            PanelSkill solt = soltNode.GetChild(i).GetComponent<PanelSkill>();
            solt.skillTgl.isOn = false;
            solt.skillTgl.gameObject.SetActive(false);
            solt.suoBtn.gameObject.SetActive(i >= 3 + DF.playerData.isvariation[trID]);
        }
    }

    public void UpdatePanelInfo(int trID, List<int> skillIDList)
    {
        for (int i = 0; i < soltNode.childCount && i < skillIDList.Count; i++)
        {
            PanelSkill solt = soltNode.GetChild(i).GetComponent<PanelSkill>();
            solt.UpdateSkillInfo(skillIDList[i]);
            solt.suoBtn.gameObject.SetActive(false);
        }
    }
}
