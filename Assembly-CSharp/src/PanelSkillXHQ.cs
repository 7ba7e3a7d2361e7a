/*
 * A skill slot that reports to TownSkillShowPanelXHQ.instance. The toggle listener reads id when
 * it fires, so it reports whatever UpdateSkillInfo last stored, not the value id had at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSkillXHQ : MonoBehaviour {
    public int id;
    public Toggle skillTgl;
    public Button suoBtn;
    // Use this for initialization
    void Start()
    {
        skillTgl.onValueChanged.AddListener((bool value) =>
        {
            TownSkillShowPanelXHQ.instance.UpdateTextAndShowBackPacPanel(id, value);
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
