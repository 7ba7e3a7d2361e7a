/*
 * Runs main-screen battles through the host and checks waves, tower counters, the floor and the
 * boss phase against DF's static state, the wave manager and the server record. Until polls a
 * condition between half-second typed waits and fails the test if it still does not hold at the
 * limit. Manage reads ScrEnemyManageCC.Instance on every use, so after the floor restarts it gives
 * the new manager, which the last fact checks with NotSame.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Typed;

/// <summary>The main screen's battle: waves, towers, kills, wave end and the boss floor, driven through the host.</summary>
public class BattleTests
{
    /// <summary>The kill counters a previous game in this process left (a new process starts with none).</summary>
    public BattleTests()
    {
        Array.Clear(DF.bd_记录秒死亡的);
        Array.Clear(DF.bd_准备往塔上加死亡补丁数字);
    }

    /// <summary>Waits (as typed waits) until the condition holds, at most the given game seconds.</summary>
    static void Until(Func<bool> done, float seconds)
    {
        // The condition is checked before each wait, so a limit of 120 allows at most 240 waits.
        for (float t = 0; t < seconds && !done(); t += 0.5f) Game.Run("wait 0.5");
        Assert.True(done(), "still waiting after " + seconds + " s");
    }

    static ScrEnemyManageCC Manage => ScrEnemyManageCC.Instance;

    /// <summary>Levels the sun tower (the one shown at floor 1) and puts its points into range.</summary>
    static void LevelSun(int levels)
    {
        for (int i = 0; i < levels; i++) Run("click ScrUIRightPanle.Group_2_UpLv_Button");
        Run("call ScrUIRightPanle.按下_加点press阀 3", "wait 10", "call ScrUIRightPanle.松手_加点press阀", "wait 0.5");
    }

    [Fact]
    public void Wave_SpawnsAndTheTowersKillIt_ThenWaveEndIsCalledOnceAndApplied()
    {
        LoginTests.LogIn("battle01");
        var player = Game.Server.Find("battle01");
        long gold = player.PlayerData.Gold;
        Run("wait 6");
        // After six seconds the first wave holds 24 enemies, counted as those alive plus those
        // already killed.
        Assert.Equal(24, Manage.每波敌人数量.Single());
        Assert.Equal(24, Manage.AllEnemys.Count + Manage.驱动发波_敌人累计死亡数);
        Assert.Contains("剩余敌人数量Text: " + Manage.AllEnemys.Count, Game.Show("ScrUILeftPanle"));

        // The wave end is seen when the server's gold rises; it must rise by exactly 100 and DF's
        // gold must match it.
        Until(() => player.PlayerData.Gold > gold, 120);
        Assert.Equal(gold + 100, player.PlayerData.Gold);
        Assert.Equal(player.PlayerData.Gold, DF.playerData.DataGold);
        Assert.Contains("+100", Game.Show("FloatingText"));
        Assert.True(DF.DataTrDeathEnemy.Sum() >= 24);
        Assert.True(DF.playerData.HpCur[0] < DF.pDt.DataTrHpMax[0]);
        // One more second must change neither the gold nor the wave list, so the wave end was
        // applied once.
        Run("wait 1");
        Assert.Equal(gold + 100, player.PlayerData.Gold);
        Assert.Equal(new[] { 24 }, Manage.每波敌人数量);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BossFloor_ClearedRaisesTheFloor_VictoryThenAwardWithAdDouble_AndTheServerKeepsIt()
    {
        LoginTests.LogIn("battle02");
        var player = Game.Server.Find("battle02");
        // Only the shop loads the rewarded ad (NewShopPanel.Start); the ×2 button shows while one is ready.
        Run("call UIManager.OpenUICloseOthers ShopPanel", "call UIManager.CloseUIAll");
        LevelSun(15);
        Assert.Contains("GoBoos_Text_不满足: 15/4", Game.Show("GoBoos"));
        Until(() => Manage.当前刷波类型 == 1, 120);
        Assert.True(DF.GoBoos时期阀);
        Assert.Contains("Boss Buff", Game.Show("hud"));
        Until(() => GameManager.Instance.victoryPanel.activeSelf, 150);
        Assert.Equal((2, 2), (player.Layer, DF.playerData.DataBoNum));
        Assert.Contains("victoryText: 2", Game.Show("victoryPanel"));
        // Gold is read after victory and before the award, so the later check measures what the
        // award with the ad added: 1000 on the server while the panel shows 2000.
        long gold = player.PlayerData.Gold;

        Run("click GameManager.victoryPanel/button");
        Assert.Contains("coinsNum: 1000", Game.Show("awardIteampanel"));
        Run("click GameManager.adsX2Btn", "wait 1");
        Assert.Equal(gold + 1000, player.PlayerData.Gold);
        Assert.Contains("coinsNum: 2000", Game.Show("awardIteampanel"));
        Run("click GameManager.okBtn_awardIteampanel", "wait 5");
        Assert.Equal(0, Manage.当前刷波类型);
        Assert.Equal(2, DF.playerData.DataBoNum);

        LoginTests.SwitchTo("battle02");
        Assert.Equal("GameMainPanel", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(2, DF.playerData.DataBoNum);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GoBossBox_EndsTheBossPhaseOnce_AndNothingOutsideIt()
    {
        LoginTests.LogIn("battle03");
        var player = Game.Server.Find("battle03");
        // Outside the boss phase the same GoBoss box's OK changes nothing: floor 1 and no victory
        // panel.
        Run("call GameManager.OpenMessageBox GoBoss 35 1 GoBoss激活码 x", "click GameManager.oKBtn", "wait 1");
        Assert.Equal(1, player.Layer);
        Assert.False(GameManager.Instance.victoryPanel.activeSelf);

        LevelSun(4);
        Until(() => Manage.当前刷波类型 == 1, 120);
        // Inside the boss phase it ends the phase at once: victory, floor 2, the flag cleared and
        // the field emptied within two seconds.
        Run("wait 3", "call GameManager.OpenMessageBox GoBoss 35 1 GoBoss激活码 x", "click GameManager.oKBtn", "wait 1");
        Assert.True(GameManager.Instance.victoryPanel.activeSelf);
        Assert.Equal((2, 2), (player.Layer, DF.playerData.DataBoNum));
        Assert.False(DF.GoBoos时期阀);
        Run("wait 2");
        Assert.Empty(Manage.AllEnemys);
        // Closing the box instead of confirming leaves the floor at 2.
        Run("call GameManager.OpenMessageBox GoBoss 35 1 GoBoss激活码 x", "click GameManager.closeBtn", "wait 1");
        Assert.Equal(2, player.Layer);
    }

    [Fact]
    public void Rules_EachTowerIsCreditedItsHitsAndKills_ADownTowerStopsAndRevives_AllDownRestartsTheFloor()
    {
        LoginTests.LogIn("battle04");
        Run("wait 6");
        var enemies = Manage.AllEnemys.ToList();
        foreach (var e in enemies)
        {
            // All enemies stop and move to (40, 0, 40), so only the four placed next to towers are
            // hit.
            e.MoveSP = 0;
            e.transform.position = new Vector3(40, 0, 40);
        }
        // One enemy beside each tower, out of the others' reach, taking four of its hits.
        var towers = ScrTrManageCC.Instance.Tr_z;
        var dealt = (long[])DF.DataTrAttValue.Clone();
        var killed = (int[])DF.DataTrDeathEnemy.Clone();
        int kills = Manage.驱动发波_敌人累计死亡数;
        for (int t = 0; t < 4; t++)
        {
            enemies[t].transform.position = towers[t].transform.position * 1.5f;
            // An HP of 3.5 hits takes four hits: with attack 10 the enemy has 35, is at 5 after
            // three and dies on the fourth, and the damage counter is expected to rise by the full
            // 4 × 10.
            enemies[t].HpMax = enemies[t].Hpcur = 3.5f * (float)DF.pDt.DataTrAtt[t];
        }
        Until(() => enemies.Take(4).All(e => !Manage.AllEnemys.Contains(e)), 90);
        for (int t = 0; t < 4; t++)
        {
            Assert.Equal(4 * (long)DF.pDt.DataTrAtt[t], DF.DataTrAttValue[t] - dealt[t]);
            Assert.Equal(1, DF.DataTrDeathEnemy[t] - killed[t]);
        }
        Assert.Equal(kills + 4, Manage.驱动发波_敌人累计死亡数);

        var right = (ScrUIRightPanle)Game.Component("ScrUIRightPanle");
        double speed = DF.pDt.DataTrAttSP[1];
        DF.playerData.HpCur[1] = 0;
        Run("wait 1");
        // Zero HP is expected to cut tower 1's attack speed to 0.001 and empty its bar; half HP
        // restores both.
        Assert.Equal(0.001, DF.pDt.DataTrAttSP[1], 6);
        Assert.Equal(0f, right.MofHp_Image.fillAmount);
        DF.playerData.HpCur[1] = DF.pDt.DataTrHpMax[1] / 2;
        Run("wait 1");
        Assert.Equal(speed, DF.pDt.DataTrAttSP[1], 6);
        Assert.Equal(0.5f, right.MofHp_Image.fillAmount, 3);

        // All four at zero restarts the floor within four seconds: a new manager, full HP and the
        // saved speed.
        for (int t = 0; t < 4; t++) DF.playerData.HpCur[t] = 0;
        var before = Manage;
        Run("wait 4");
        Assert.NotSame(before, Manage);
        Assert.Equal(DF.pDt.DataTrHpMax, DF.playerData.HpCur);
        Assert.Equal(speed, DF.pDt.DataTrAttSP[1], 6);
        Assert.Empty(Engine.Exceptions);
    }
}
