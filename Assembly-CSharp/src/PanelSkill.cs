/*
 * One skill slot. UpdateSkillInfo stores the id, shows the toggle and sets its Background child
 * Image to the icon from ResManger. Toggling reports the id and state to
 * TownSkillShowPanel.instance, and suoBtn opens ApTipPanel, closing other UI.
 */
using UnityEngine;
using UnityEngine.UI;


public class PanelSkill : MonoBehaviour {
    public int id;
    public Toggle skillTgl;
    public Button suoBtn;
    // Use this for initialization
    void Start () {
        skillTgl.onValueChanged.AddListener((bool value) =>
        {
            TownSkillShowPanel.instance.UpdateTextAndShowBackPacPanel(id,value);
        });
        suoBtn.onClick.AddListener(() =>
        {
            UIManager.Instance.OpenUICloseOthers(EnumUIType.ApTipPanel);
        });

    }
    public void UpdateSkillInfo(int ID)
    {
        id = ID;
        skillTgl.gameObject.SetActive(true);
        string path = GameData.GetSkillIcon(ID);
        skillTgl.transform.Find("Background").GetComponent<Image>().sprite = ResManger.instance.LoadSprite(path);
    }
}
