/*
 * Grows the towers through selection, level up, stat points, the aptitude and skill panels,
 * auto-study and item use. Each step is driven by host lines and by direct calls on the panel
 * singletons. Results are checked in the right panel's text, in client fields and in the server's
 * Player. Give seeds server-side item counts through the setup callback that LoginTests.LogIn
 * takes. Most tests end by asserting that Engine.Exceptions stayed empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Host;
using UnityEngine;
using Xunit;
using Player = ChatApp.Shared.Player;
using static Typed;

/// <summary>Growing the towers through the right panel, the panels beside it and the backpack, driven as typed input drives them.</summary>
public class TowerTests
{
    /// <summary>
    /// Reads the right panel's text.
    /// </summary>
    static string Panel() => Game.Show("ScrUIRightPanle/");

    static void Give(Player p, params int[] items)
    {
        // Each id adds one to its count, so repeated ids stack: Give(p, 11011, 11011) leaves two.
        foreach (int item in items) p.PlayerData.ItemDic[item] = p.PlayerData.ItemDic.GetValueOrDefault(item) + 1;
    }

    [Fact]
    public void SelectTower_ShowsItsLevelCostPointsStatsAndRangeRing()
    {
        LoginTests.LogIn("tower01");
        Run("call ScrUIRightPanle.OnTrClick ArrowTower_");
        var panel = ScrUIRightPanle.Instance;
        // The ArrowTower_ selection maps to TrID 2.
        Assert.Equal(2, panel.TrID);
        foreach (var shown in new[] { "LvVl_Text: LV:1", "NeedCion_Text: 50", "NotUsePoint_Text: 1", "HpPoint_Text: 30",
                     "AtkPoint_Text: 9", "AtkSpPoint_Text: 100", "AtkRgPoint_Text: 400", "弓箭塔" })
            Assert.Contains(shown, Panel());
        // Only the selected tower's range ring is scaled up to 4; the others stay at zero.
        Assert.Equal(new Vector3(4, 4, 4), panel.半藏塔_RG.localScale);
        Assert.Equal(Vector3.zero, panel.太阳塔_RG.localScale);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LevelUp_SpendsGoldRaisesLevelAndPointsAndStaysAfterLoggingInAgain()
    {
        var p = LoginTests.LogIn("tower02");
        Run("click ScrUIRightPanle.Group_2_UpLv_Button");
        // Level 1 costs 50: 100000 − 50 = 99950, shown as 99.95k, and level 2 asks 200 and has 2
        // points.
        foreach (var shown in new[] { "GoldCoin: 99.95k", "LV:2", "NeedCion_Text: 200", "NotUsePoint_Text: 2" })
            Assert.Contains(shown, Panel());
        Assert.Equal((99950, 2), (p.PlayerData.Gold, p.TowersData[0].Level));
        // Logging in again still shows level 2, so the level was kept on the server.
        LoginTests.SwitchTo("tower02");
        Assert.Contains("LV:2", Panel());
        ScrUIRightPanle.Instance.Group_2_UpLv_Button.onClick.Invoke(); // another tower is selected before the reply
        Run("call ScrUIRightPanle.OnTrClick ArrowTower_");
        // The second level-up lands on tower 0, which sent it, taking it to 3, while the newly
        // selected tower 2 stays at 1.
        Assert.Equal((3, 1), (DF.playerData.Lever[0], DF.playerData.Lever[2]));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Mutation_AfterASecondLoginItsBroadcastArrivesOnce()
    {
        LoginTests.LogIn("tower07", p => Give(p, 500041));
        LoginTests.SwitchTo("tower07");
        Run("call GameManager.CheckSkillBookNetType 500041 1", "wait 0.5", "click ChatPanel.chatPanelBtn");
        // Splitting on message 340 gives two pieces for one arrival, so the broadcast is not
        // repeated per login.
        Assert.Equal(1, Game.Show("ChatPanel/chatNode/systemText").Split(Text(340)).Length - 1);
    }

    [Fact]
    public void StatPoints_PressHoldAndReleaseMoveThePointsIntoTheStat()
    {
        var p = LoginTests.LogIn("tower03");
        // Holding stat 3 for 1.5 seconds moves both unused points into range before the release.
        Run("click ScrUIRightPanle.Group_2_UpLv_Button", "call ScrUIRightPanle.按下_加点press阀 3", "wait 1.5",
            "call ScrUIRightPanle.松手_加点press阀", "wait 0.5");
        Assert.Contains("NotUsePoint_Text: 0", Panel());
        Assert.Contains("AtkRgPoint_Text: 214", Panel()); // (2 + 2 × 0.07) × 100
        // The points move into RoundPoints on the server, and with none left the HP button is off.
        Assert.Equal((0, 2), (p.TowersData[0].Points, p.TowersData[0].RoundPoints));
        Assert.False(ScrUIRightPanle.Instance.HpAddPoint_Button.enabled);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AptitudeAndSkills_ShowTheSelectedTowersTalentsSkillsAndLockedSlot()
    {
        LoginTests.LogIn("tower04", p => { p.TowersData[1].AtkTalent = 1.2; p.TowersData[1].Skills.Add(11011); });
        Run("call ScrUIRightPanle.OnTrClick MagicTower_", "click ScrUIRightPanle.AptitudePanelBtn");
        // An AtkTalent of 1.2 shows as 1200 of 1500, so the bar fills 1200 / 1500 = 0.8.
        Assert.Contains("att_text: 1200.0 / 1500.0", Game.Show("AptitudePanel/"));
        Assert.Equal(0.8f, AptitudePanel.instance.att.fillAmount, 3);
        Run("click PanelSkill.skillTgl");
        Assert.Contains("Info: 暴击·一阶", Panel());
        Run("click PanelSkill3.suoBtn");
        // The locked third skill slot answers with message 899 in the tip panel.
        Assert.Contains(Text(899), Game.Show("ApTipPanel/"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AutoStudy_ReadsBooksUntilASkillIsLearnt()
    {
        var p = LoginTests.LogIn("tower05", p => Give(p, 11011, 11011));
        Run("call UIManager.OpenUICloseOthers StudySkillPanel", "click StudySkillPanel.autoBtn");
        // Polls every 0.1 seconds until auto-study stops, for at most 5 seconds of real time, so
        // the test cannot hang.
        for (var clock = Stopwatch.StartNew(); DF.isAutoStudy && clock.ElapsedMilliseconds < 5000;) Game.Wait(0.1f);
        Run("wait 0.5");
        Assert.Contains(Text(359) + "  <color=#9B30FFff>暴击·一阶", Game.Show("noticeboard/"));
        // Of the two books, one taught the skill and one is left, shown as x1.
        Assert.Equal(new[] { 11011 }, p.TowersData[0].Skills);
        Assert.Contains("暴击·一阶 x1", Game.Show("StudySkillPanel/"));
        Assert.True(ScrUIRightPanle.Instance.TownSkillShowPanel.GetComponentInChildren<PanelSkill>().skillTgl.gameObject.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UseItem_EachFamilyReachesItsCallAndTheReplyIsApplied()
    {
        // One of each item family, plus a second 500011 that stays unused.
        var p = LoginTests.LogIn("tower06", p => Give(p, 11011, 500011, 500011, 500021, 500041, 500051, 600021, 500001));
        Run("call UIManager.OpenUICloseOthers StudySkillPanel", "call GameManager.CheckSkillBookNetType 11011 1");
        Assert.Contains("领悟了  <color=#9B30FFff>暴击·一阶", Game.Show("noticeboard/"));
        // Item 500011 raises HP to 202 in the right panel and to 1010 of 1500 in the aptitude
        // panel.
        Run("click GameManager.closeBtn", "call UIManager.OpenUICloseOthers BackPackSys", "call GameManager.CheckSkillBookNetType 500011 1", "click ScrUIRightPanle.AptitudePanelBtn");
        Assert.Contains("HpPoint_Text: 202", Panel());
        Assert.Contains("hp_text: 1010.0 / 1500.0", Game.Show("AptitudePanel/"));
        Run("call GameManager.CheckSkillBookNetType 500021 1");
        Assert.Contains(Text(338) + "1", Game.Show("hud"));
        Run("call GameManager.CheckSkillBookNetType 500041 1");
        Assert.Contains("BY_Animation/BY", Game.Show());
        // Item 500041 plays the BY animation, sets Variation to 1 and unlocks the third skill
        // slot.
        Assert.Equal(1, p.TowersData[0].Variation);
        Assert.False(Game.Component("PanelSkill3").GetComponent<PanelSkill>().suoBtn.gameObject.activeSelf);
        // With one point spent on stat 0, item 500051 gives message 344 and the panel again shows
        // one unused point.
        Run("call ScrUIRightPanle.按下_加点press阀 0", "call ScrUIRightPanle.松手_加点press阀", "call GameManager.CheckSkillBookNetType 500051 1");
        Assert.Contains(Text(344), Game.Show("hud"));
        Assert.Contains("NotUsePoint_Text: 1", Panel());
        Run("call GameManager.CheckSkillBookNetType 600021 1");
        Assert.Equal(new[] { 11011, 11162 }, p.TowersData[0].Skills);
        // Item 600021 adds skill 11162, and the client's skill list mirrors the server's.
        Assert.Equal(p.TowersData[0].Skills, DF.playerData.skills[0].skills);
        Run("call GameManager.CheckSkillBookNetType 500001 1", "click GameManager.oKBtn");
        // Item 500001 sets the HP talent to 1.6 on both sides and clears the client's variation
        // flag for tower 0.
        Assert.Equal((1.6, 0), (DF.playerData.ZzTrList[0].HpMax, DF.playerData.isvariation[0]));
        Assert.Equal(1.6, p.TowersData[0].MaxHpTalent);
        // Only the spare 500011 remains, so the backpack holds one entry with a count of 1.
        Assert.Equal(1, Assert.Single(DF.bpItemDataDic).Value.count);
        Assert.Contains("BackPackSys/content/iteamObj(Clone)/Text: 资质药剂(小) x1", Game.Show());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RefusedByTheServer_TooLittleGoldNoPointsAndAMissingItemShowTheCodesMessage()
    {
        var p = LoginTests.LogIn("tower07", p => Give(p, 500011));
        p.PlayerData.Gold = 0; // spent where the client did not see it
        p.TowersData[0].Points = 0;
        // These changes are made only on the server, so the client still offers each action and
        // each request reaches the server to be refused.
        p.PlayerData.ItemDic.Clear();
        Run("click ScrUIRightPanle.Group_2_UpLv_Button");
        Assert.Contains(Text(424), Game.Show("hud"));
        Run("call ScrUIRightPanle.按下_加点press阀 0", "call ScrUIRightPanle.松手_加点press阀", "wait 0.5");
        Assert.Contains(Text(429), Game.Show("hud"));
        // The refused point leaves HP at 200.
        Assert.Contains("HpPoint_Text: 200", Panel());
        Run("call UIManager.OpenUICloseOthers BackPackSys", "call GameManager.CheckSkillBookNetType 500011 1");
        Assert.Contains(Text(342), Game.Show("hud"));
        // After the refused item the client's backpack ends empty, and the tower stays at level 1.
        Assert.Empty(DF.bpItemDataDic);
        Assert.Contains("LV:1", Panel());
        Assert.Empty(Engine.Exceptions);
    }
}
