using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包: lists DF.bpItemDataDic. Pressing an item uses it on the current tower
/// (GameManager.CheckSkillBookNetType) with the picked attribute (selectAp 1 hp, 2 atk, 3 speed, 4 range).
/// </summary>
public class BackpackSysteam : MonoBehaviour
{
    public static BackpackSysteam instance;

    public Transform content;
    public GameObject iteamObj; // one item: a Button with an Image "Icon" and a Text "Text"
    public Toggle hpToggle, atkToggle, atkSPToggle, atkRGToggle;
    public Button closeBtn;
    public int selectAp = 1;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        hpToggle.onValueChanged.AddListener(value => { if (value) selectAp = 1; });
        atkToggle.onValueChanged.AddListener(value => { if (value) selectAp = 2; });
        atkSPToggle.onValueChanged.AddListener(value => { if (value) selectAp = 3; });
        atkRGToggle.onValueChanged.AddListener(value => { if (value) selectAp = 4; });
        closeBtn.onClick.AddListener(() => UIManager.Instance.CloseUI(EnumUIType.BackPackSys));
    }

    void OnEnable()
    {
        UpdateBackPackPageInfo();
    }

    public void UpdateBackPackPageInfo()
    {
        for (int i = 0; i < content.childCount; i++)
        {
            Destroy(content.GetChild(i).gameObject);
        }
        foreach (var item in DF.bpItemDataDic.Values)
        {
            int id = item.iteamID;
            GameObject itemEntry = Instantiate(iteamObj, content);
            itemEntry.transform.Find("Icon").GetComponent<Image>().sprite = ResManger.instance.LoadSprite(GameData.GetIteamIcon(id));
            itemEntry.transform.Find("Text").GetComponent<Text>().text = GameData.GetIteamName(id) + " x" + item.count;
            itemEntry.GetComponent<Button>().onClick.AddListener(() => GameManager.Instance.CheckSkillBookNetType(id, selectAp));
        }
    }
}
