using UnityEngine;
using UnityEngine.UI;

/// <summary>XHQ mode twin of TownSkillShowPanel's info text: a picked skill shows its name, otherwise 默认信息.</summary>
public class TownSkillShowPanelXHQ : MonoBehaviour
{
    public static TownSkillShowPanelXHQ instance;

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
}
