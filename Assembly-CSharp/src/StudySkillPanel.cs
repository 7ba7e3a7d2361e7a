using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 学习技能: the skill books in the backpack and the current tower's skills and aptitude. Study
/// reads the picked book (GameManager.SendTakeSkillBookMessage); auto study (AutoStudySkill) reads
/// books for this tower until stopped or a new skill is learnt.
/// </summary>
public class StudySkillPanel : MonoBehaviour
{
    public static StudySkillPanel instance;

    public int trID;
    public Transform bookNode;
    public GameObject bookItem; // one book: a Button with a Text
    public Text selectText;
    public Text skillText;
    public Text zzText;
    public Button studyBtn, autoBtn, closeBtn;
    public GameObject autoOnMark; // shown while auto study runs

    private int selectID;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        studyBtn.onClick.AddListener(() => GameManager.Instance.SendTakeSkillBookMessage(trID, selectID, true));
        autoBtn.onClick.AddListener(() =>
        {
            DF.isAutoStudy = !DF.isAutoStudy;
            DF.autoStudyTownID = trID;
            CheckAutoBtn();
        });
        closeBtn.onClick.AddListener(() => UIManager.Instance.CloseUI(EnumUIType.StudySkillPanel));
    }

    void OnEnable()
    {
        CheckStudyPanelInfo();
        UpdateStudyPanelZz();
        CheckAutoBtn();
    }

    /// <summary>The reply of a study (here or from the backpack): a longer skill list means a new skill, the last, was learnt.</summary>
    public void IsStudy(List<int> sks, int trID)
    {
        if (DF.playerData.skills[trID].skills.Count == sks.Count)
        {
            GameManager.Instance.ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(295) + 1 + Singleton<TextDataManger>.Instance.LocalLanguageDesc(386));
        }
        else if (DF.playerData.skills[trID].skills.Count < sks.Count)
        {
            GameManager.Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(358) + 1 + Singleton<TextDataManger>.Instance.LocalLanguageDesc(357) + " <color=orange> " + sks.Count + "</color> " + Singleton<TextDataManger>.Instance.LocalLanguageDesc(359) + "  <color=#9B30FFff>" + GameData.GetIteamName(sks[sks.Count - 1]) + "</color> ", 40, 1, "普通弹窗");
        }
        DF.playerData.skills[trID].skills = sks;
        DF.pDt = GameData.LoadingPDtByTCP(DF.playerData);
        ScrUIRightPanle.Instance.刷新塔的各项属性();
        CheckStudyPanelInfo();
    }

    /// <summary>The picked book is used up.</summary>
    public void NoIteam()
    {
        selectID = 0;
        selectText.text = "";
        studyBtn.interactable = false;
    }

    public void CheckAutoBtn()
    {
        autoOnMark.SetActive(DF.isAutoStudy);
    }

    public void CheckStudyPanelInfo()
    {
        trID = GameData.tid;
        for (int i = 0; i < bookNode.childCount; i++)
        {
            Destroy(bookNode.GetChild(i).gameObject);
        }
        foreach (var item in DF.bpItemDataDic.Values)
        {
            if (GameData.GetIteamType(item.iteamID) != 1)
            {
                continue;
            }
            int id = item.iteamID;
            GameObject bookObj = Instantiate(bookItem, bookNode);
            bookObj.GetComponentInChildren<Text>().text = GameData.GetIteamName(id) + " x" + item.count;
            bookObj.GetComponent<Button>().onClick.AddListener(() =>
            {
                selectID = id;
                selectText.text = GameData.GetIteamName(id);
                studyBtn.interactable = true;
            });
        }
        if (!DF.bpItemDataDic.ContainsKey(selectID))
        {
            NoIteam();
        }
        skillText.text = DF.playerData.skills[trID].skills.Count.ToString();
    }

    public void UpdateStudyPanelZz()
    {
        var zz = DF.playerData.ZzTrList[trID];
        zzText.text = (zz.Hp * 1000).ToString("F1") + " / " + (zz.HpMax * 1000).ToString("F1") + "\n" +
                      (zz.Atk * 1000).ToString("F1") + " / " + (zz.AtkMax * 1000).ToString("F1") + "\n" +
                      (zz.AtkSP * 1000).ToString("F1") + " / " + (zz.AtkSPMax * 1000).ToString("F1") + "\n" +
                      (zz.AtkRG * 1000).ToString("F1") + " / " + (zz.AtkRGMax * 1000).ToString("F1");
    }
}
