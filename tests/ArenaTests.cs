/*
 * Drives the leaderboard panel and arena fights through typed host commands and checks the screens
 * against the server's player records. Accounts starts a new game, registers each ID and logs in
 * as the last, which makes that account the viewer or the challenger. Fight challenges the arena
 * panel's first row, lets game time pass until one side has no tower with HP left, and returns the
 * HUD text.
 */
using System.Threading;
using Host;
using UnityEngine;
using Xunit;
using static Typed;

/// <summary>The leaderboards and the arena, driven through the host as the typed input drives them.</summary>
public class ArenaTests
{
    /// <summary>Registers the accounts on the login screen and logs in as the last one.</summary>
    static void Accounts(params string[] ids)
    {
        Game.Start();
        foreach (var id in ids)
        {
            // The display name is 名 plus the ID's last two characters, so rank05 becomes 名05, the
            // name the leaderboard rows are checked for.
            LoginTests.Register(id, name: "名" + id.Substring(id.Length - 2));
            Run("click GameManager.closeBtn");
        }
        Run("click LoginUI.agreeXY", "click LoginUI.SignInBtn", "wait 8");
    }

    /// <summary>Challenges the first opponent listed and runs the fight until one side's towers are down;
    /// JJCManagerCC looks at them once per 100 ms of real time. Returns the HUD seen when the result came.</summary>
    static string Fight()
    {
        Run("call UIManager.OpenUICloseOthers JJCPanel", "click JJCPanel.rankInfo/row0", "wait 2");
        var jjc = JJCManagerCC.Instance;
        // At most 400 one-second steps, ending early once either side has no tower with HpCur
        // above zero; Fight returns even if the cap is hit first.
        for (int i = 0; i < 400 && jjc.pTr_z.Exists(t => t.Trdf.HpCur > 0) && jjc.eTr_z.Exists(t => t.Trdf.HpCur > 0); i++) Game.Wait(1);
        // Real time for the 100 ms check, then half a game second for the result to reach the HUD.
        Thread.Sleep(150);
        Game.Wait(0.5f);
        return Game.Show("hud");
    }

    [Fact]
    public void Leaderboards_PageThroughBothTabsWithTheRightRanksOnAShortLastPage()
    {
        // Seven accounts with pages of five rows: the first page ends with rank 5 in row 4, and
        // the second holds only ranks 6 and 7.
        Accounts("rank01", "rank02", "rank03", "rank04", "rank05", "rank06", "rank07");
        Run("call UIManager.OpenUICloseOthers RankingPanel", "call GameManager.SendRankListMessage");
        var panel = (RankingPanel)Game.Component("RankingPanel");
        Assert.Contains("RankingPanel_PlayerInfo4/rank: 5", Game.Show("rankInfo/"));
        Assert.Contains("RankingPanel_PlayerInfo4/username: 名05", Game.Show("rankInfo/"));
        Assert.Equal((true, false), (panel.over.gameObject.activeSelf, panel.back.gameObject.activeSelf));
        Assert.Contains("userInfo/username: 名07", Game.Show("userInfo/"));

        Run("click RankingPanel.over", "wait 0.5");
        var page = Game.Show("rankInfo/");
        Assert.Contains("RankingPanel_PlayerInfo0/rank: 6", page);
        Assert.Contains("RankingPanel_PlayerInfo1/rank: 7", page);
        Assert.DoesNotContain("RankingPanel_PlayerInfo2", page);
        // Row 1 of the second page is rank 7, the logged-in account, and its name is expected in
        // red.
        Assert.Equal(Color.red, panel.rankInfo.GetChild(1).GetComponent<RankingPanel_PlayerInfo>().username.color);
        Assert.Equal((false, true), (panel.over.gameObject.activeSelf, panel.back.gameObject.activeSelf));

        Run("click RankingPanel.back", "wait 0.5", "click RankingPanel.layer_Tog", "wait 0.5");
        Assert.Contains("scroeOrLayer: " + Text(838), Game.Show("RankingPanel/"));
        Assert.Contains("RankingPanel_PlayerInfo0/rank: 1", Game.Show("rankInfo/"));
        Assert.Contains("RankingPanel_PlayerInfo0/score: 1", Game.Show("rankInfo/"));
        Assert.False(panel.userInfo.gameObject.activeSelf);
    }

    [Fact]
    public void ArenaFight_AStrongerPlayerWinsAndTheWeakerOneLosesEachReportedOnce()
    {
        Accounts("arena01", "arena02");
        // Only arena02, the account logged in, gets this pair of calls before the fight, and it is
        // expected to win against arena01.
        Run("call ScrUIRightPanle.按下_加点press阀 1", "call ScrUIRightPanle.松手_加点press阀", "wait 1");
        Run("call UIManager.OpenUICloseOthers JJCPanel");
        Assert.Contains("row0: 名01", Game.Show("JJCPanel/"));
        Assert.Contains(Text(315) + 10 + Text(385), Fight());
        Assert.Contains("coinsNum: 1000", Game.Show("awardIteampanel/"));
        var winner = Game.Server.Find("arena02");
        // The 10 points match the 10 in the HUD text, and one fight leaves ArenaTimes at 4.
        Assert.Equal((10L, 4), (winner.RankPoint, winner.BattleData.ArenaTimes));
        Run("click GameManager.okBtn_awardIteampanel", "wait 5", "call UIManager.OpenUICloseOthers JJCPanel");
        Assert.Contains("jjcNumText: " + Text(626) + 4, Game.Show("JJCPanel/"));

        LoginTests.SwitchTo("arena01");
        Fight();
        // The losing side is shown text 318 with 0 points, and its own count also drops to 4.
        Assert.Contains(Text(318) + 0 + Text(385), Game.Show("noticeboard/"));
        Assert.Equal(4, Game.Server.Find("arena01").BattleData.ArenaTimes);
        Run("click GameManager.oKBtn", "wait 5");
        Assert.Equal("GameMainPanel", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(4, DF.jjcNum);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ArenaFight_AnUnknownOpponentAndNoRunsLeftAreRefused()
    {
        Accounts("arena03", "arena04");
        Run("call ScrUIRightPanle.按下_加点press阀 1", "call ScrUIRightPanle.松手_加点press阀", "wait 1");
        var opponent = Game.Server.Find("arena03");
        opponent.Username = "arena99"; // the opponent's data no longer names an account
        Fight();
        // No account under the opponent's name gives text 287.
        Assert.Contains(Text(287), Game.Show("noticeboard/"));
        Run("click GameManager.oKBtn", "wait 5");
        opponent.Username = "arena03";
        Game.Server.Find("arena04").BattleData.ArenaTimes = 0;
        Fight();
        // With ArenaTimes at 0 the challenge gives text 288 and RankPoint stays 0.
        Assert.Contains(Text(288), Game.Show("noticeboard/"));
        Assert.Equal(0L, Game.Server.Find("arena04").RankPoint);
    }
}
