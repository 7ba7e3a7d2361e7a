/*
 * Automates skill-book use for the tower DF.autoStudyTownID. Each send picks a random qualifying
 * book from the backpack and asks GameService.TakeSkillBook for the tower's resulting skill list.
 * On a non-null reply it consumes the book locally and applies the list in IsStudy. Auto-study
 * stops in three cases: no book is found; the server returns null, which clears the book and
 * raises DF.NetBugNum; or the returned list is longer than the current one, which opens a message
 * box. Update does not await the async call, so a reply slower than 100 ms lets further requests
 * start meanwhile.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ChatApp.Shared;

/// <summary>
/// While DF.isAutoStudy is set, sends one skill-book request about every 100 ms. usedBookCount counts books
/// used in the current run.
/// </summary>
public class AutoStudySkill : MonoBehaviour
{
    /// <summary>
    /// Reported in the HUD and message-box texts. It is raised once per consumed book.
    /// </summary>
    int usedBookCount;
    int nextSendTickCount = Environment.TickCount;
    const int timeSpanMs = 100;

    // Start is called before the first frame update
    void Start()
    {
        usedBookCount = 0;

    }

    // Update is called once per frame
    void Update()
    {
        // Throttles requests to about one every 100 ms.
        if (Environment.TickCount <= nextSendTickCount)
        {
            return;
        }

        // usedBookCount resets only on a polled tick when auto-study is off, so the counts restart with the
        // next run.
        if (DF.isAutoStudy == true)
        {
            SendTakeSkillBookMessage(DF.autoStudyTownID);
        }
        else
        {
            usedBookCount = 0;
        }
        nextSendTickCount = Environment.TickCount + timeSpanMs;
    }

    /// <summary>
    /// Collects every backpack item whose GameData rarity is 1 and type is 1, and returns one at
    /// random. It returns 0 when the backpack holds none.
    /// </summary>
    public int RandomSkillBook()
    {
        List<int> skillID = new List<int>();

        foreach(KeyValuePair<int, ATM.Iteam> kvp in DF.bpItemDataDic)
        {
            if(GameData.GetIteamRarity(kvp.Key) == 1)
            {
                if(GameData.GetIteamType(kvp.Key) == 1)
                {
                    skillID.Add(kvp.Key);
                }
            }

        }

        if(skillID.Count > 0)
        {
            // Random.Range with int arguments excludes the maximum, so index runs from 0 to Count
            // − 1.
            int index = UnityEngine.Random.Range(0, skillID.Count);
            return skillID[index];
        }
        else
        {
            return 0;
        }
    }

    public async void SendTakeSkillBookMessage(int _townID)
    {
        // DF.takeType is set to 2 on every call, before it is known whether a book exists.
        DF.takeType = 2;
        int bookID = RandomSkillBook();

        if(bookID != 0)
        {
            int[] skills = await NetManager.Instance.GameService.TakeSkillBook(bookID, _townID);
     
            // A null reply shows the shortage message, removes the book through ClearItem and ends
            // auto-study.
            if (skills == null)
            {

                AudioManager.Instance.PlayAudioEffect("提示_异常提示时_背包不足道具不足等", 1);
                GameManager.Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(296), (int)MessageBoxType.类型切换普通, 1, "普通弹窗");

                GameManager.Instance.ClearItem(bookID);
                DF.isAutoStudy = false;
                DF.NetBugNum++;
  
            }
            else
            {

                // The book is consumed only after a non-null reply, so the local count follows the
                // server's answer.
                UseIteam(bookID);

                List<int> skillList = new List<int>();

                foreach (int i in skills)
                {
                    skillList.Add(i);
                }
                IsStudy(skillList, _townID, bookID);


            }
        }
        else
        {
            DF.isAutoStudy = false;
            AudioManager.Instance.PlayAudioEffect("提示_异常提示时_背包不足道具不足等", 1);
            GameManager.Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(296), (int)MessageBoxType.类型切换普通, 1, "普通弹窗");
        }
    }

    /// <summary>
    /// Consumes one copy of the book, then refreshes the backpack data and any open backpack view.
    /// </summary>
    public void UseIteam(int skillid)
    {
        usedBookCount++;
        // The indexer throws KeyNotFoundException if the id is no longer in the dictionary.
        if (DF.bpItemDataDic[skillid].count == 1)
        {
            DF.bpItemDataDic.Remove(skillid);
            // An open StudySkillPanel showing this book id is told the item has run out.
            if (StudySkillPanel.instance != null&&StudySkillPanel.instance.trID == skillid)
            {
                StudySkillPanel.instance.NoIteam();
            }

        }
        else
        {
            DF.bpItemDataDic[skillid].count--;
        }

        ATM.ATMTools.DisposeBackPackInfo();
        if (BackpackSysteam.instance != null)
        {
            BackpackSysteam.instance.UpdateBackPackPageInfo();
        }
    }

    /// <summary>
    /// trID here is the town id passed through from Update. Equal skill counts show a HUD line with
    /// the books used so far. A longer new list opens the message box and stops auto-study. A
    /// shorter list shows nothing. In every non-null case the skills are replaced and the tower
    /// stats rebuilt.
    /// </summary>
    public void IsStudy(List<int> newSkills, int trID, int skillid)
    {
        if (newSkills != null)
        {
            List<ATM.TowerSkills> skills = DF.playerData.skills;
            if (skills[trID].skills.Count == newSkills.Count)
            {
                GameManager.Instance.ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(295) + usedBookCount + Singleton<TextDataManger>.Instance.LocalLanguageDesc(386));
            }
            else if (skills[trID].skills.Count < newSkills.Count)
            {
                GameManager.Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(358) + usedBookCount + Singleton<TextDataManger>.Instance.LocalLanguageDesc(357) + " <color=orange> "+newSkills.Count+"</color> " + Singleton<TextDataManger>.Instance.LocalLanguageDesc(359)+"  <color=#9B30FFff>" + GameData.GetIteamName(skillid) + "</color> ", (int)MessageBoxType.类型切换边栏, 1, "普通弹窗");
                DF.isAutoStudy = false;
                if (StudySkillPanel.instance != null)
                {
                    StudySkillPanel.instance.CheckAutoBtn();
                }
               
            }
            // The tower's skill list now refers to the newSkills list built in
            // SendTakeSkillBookMessage.
            DF.playerData.skills[trID].skills = newSkills;
     
            DF.pDt = GameData.LoadingPDtByTCP(DF.playerData,10);

            ScrUIRightPanle.Instance.刷新塔的各项属性();
        }
    }
}
