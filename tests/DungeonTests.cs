/*
 * Enters the dungeon panel's stages through typed commands and checks scenes, panel texts,
 * counters and the server's battle data. LogIn sets the account's floor, AllCostVoucher,
 * TotalScore and Diamond on the server before signing in, and adds skill 11011 to tower 0. Fight
 * lets a fight run in ten-second steps while DF.XHQ游戏可执行阀 stays true, at most 600 game seconds,
 * then one more second for the result to show.
 */
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Typed;

/// <summary>The dungeon panel's four stages, driven through the host as the typed input drives it.</summary>
public class DungeonTests
{
    static string Scene() => SceneManager.GetActiveScene().name;

    /// <summary>Registers, raises floor, VIP (累计消费), score and 魔石 in the server's state, logs in.</summary>
    static void LogIn(string id, int layer, int voucher = 0, int score = 0, int diamond = 0) => LoginTests.LogIn(id, p =>
    {
        (p.Layer, p.PlayerData.AllCostVoucher, p.PlayerData.TotalScore, p.PlayerData.Diamond) = (layer, voucher, score, diamond);
        p.TowersData[0].Skills.Add(11011);
    });

    /// <summary>The main screen's 副本 button: the library's count, then the panel.</summary>
    static void OpenPanel() => Run("call GameManager.GetcjgLeftNum", "call UIManager.OpenUICloseOthers FubenPanel");

    /// <summary>Runs a green-circle style fight until its end (100 enemies on the field).</summary>
    static void Fight()
    {
        for (int i = 0; i < 60 && DF.XHQ游戏可执行阀; i++) Run("wait 10");
        Run("wait 1");
    }

    [Fact]
    public void Panel_SortsTheStagesMasksTheLockedAndShowsWhatIsLeft()
    {
        LogIn("dungeon01", 15, voucher: 30, score: 50);
        for (int i = 0; i < 3; i++)
        {
            OpenPanel();
            // Each round enters 鹿大师 and quits at once; after three rounds its button is expected
            // to be disabled with text 592 in its place.
            Run("click 鹿大师(Clone).SureBtn", "click ScrUILeftPanle.quiteBtn", "wait 1", "click GameManager.okBtn_awardIteampanel", "wait 5");
        }
        OpenPanel();
        // The path prefix and carriage returns are removed so the order of the four stages
        // compares the same on any line ending.
        Assert.Equal("IconNode/心魔之路(Clone)/titleText: 心魔之路\nIconNode/绿圈(Clone)/titleText: 绿圈\n" +
            "IconNode/鹿大师(Clone)/titleText: 鹿大师\nIconNode/藏经阁(Clone)/titleText: 藏经阁\n",
            Game.Show("titleText").Replace("Canvas/UIManager/canvas/FubenPanel/", "").Replace("\r", ""));
        var shown = Game.Show("FubenPanel");
        // These figures follow the login values: the score of 50 is shown on 心魔之路, and at voucher
        // 30 藏经阁 carries the VIP3 mask, the only mask shown.
        Assert.Contains("心魔之路(Clone)/numOrTip: 50", shown);
        Assert.Contains("藏经阁(Clone)/numOrTip: 1", shown);
        Assert.Contains("绿圈(Clone)/numOrTip: 3", shown);
        Assert.Contains("鹿大师(Clone)/numOrTip: " + TextDataManger.Instance.LocalLanguageDesc(592), shown);
        Assert.False(((FuBenIconInfo)Game.Component("鹿大师(Clone)")).SureBtn.interactable);
        Assert.Contains("藏经阁(Clone)/遮罩Node/遮罩TipText: VIP3开启", shown);
        Assert.Single(Game.Show("遮罩TipText").Trim().Split('\n'));
    }

    [Fact]
    public void GreenCircle_WavesRunTillTheFieldIsFullAndTheWaveCountIsSettled()
    {
        LogIn("dungeon02", 10);
        OpenPanel();
        Run("click 绿圈(Clone).SureBtn", "wait 5", "call XHQDataInfoManger.显示塔信息 0", "click PanelSkillXHQ0.skillTgl");
        Assert.Equal("FB_xunhuanquancc", Scene());
        Assert.Contains("AptitudePanelXHQ/hp_text: 1000.0 / 1500.0", Game.Show("AptitudePanelXHQ"));
        Assert.Contains("TownSkillShowPanelXHQ/Info: 暴击·一阶", Game.Show("TownSkillShowPanelXHQ"));
        Fight();
        int waves = XHQEnemyManage.Instance.boNum;
        // The wave count is only bounded below; the settlement screen must show the same number.
        Assert.True(waves >= 10);
        Assert.Contains("结算界面_内容: " + waves, Game.Show("结算界面"));
        Run("click GameManager.结算界面_nextBtn", "wait 1");
        Assert.Contains("skillBook(Clone)/nameText", Game.Show("awardIteampanel"));
        // The server count is 2 after one run, and the panel shows 2 after the return, where the
        // panel fact shows 3 before any run.
        Assert.Equal(2, Game.Server.Find("dungeon02").BattleData.GreenCircleTimes);
        Run("click GameManager.okBtn_awardIteampanel", "wait 5");
        OpenPanel();
        Assert.Equal("GameMainPanel", Scene());
        Assert.Contains("绿圈(Clone)/numOrTip: 2", Game.Show("numOrTip"));
    }

    [Fact]
    public void LuMaster_StageWavesStartInPlaceAndTheQuitButtonSettlesThem()
    {
        LogIn("dungeon03", 15);
        OpenPanel();
        Run("click 鹿大师(Clone).SureBtn");
        // This stage starts waves in the main scene: 当前刷波类型 becomes 2 and the quit button appears.
        Assert.Equal((2, "GameMainPanel"), (ScrEnemyManageCC.Instance.当前刷波类型, Scene()));
        Assert.True(ScrUILeftPanle.Instance.quiteBtn.gameObject.activeSelf);
        Run("wait 3.2");
        Assert.Empty(ScrEnemyManageCC.Instance.AllEnemys);
        Run("click ScrUILeftPanle.quiteBtn", "wait 1");
        // Quitting with nothing killed settles to 0 coins, resets the wave type to 0 and leaves a
        // count of 2 in the left panel.
        Assert.Contains("awardIteampanel/coinsNum: 0", Game.Show("awardIteampanel"));
        Run("click GameManager.okBtn_awardIteampanel", "wait 5");
        Assert.Equal(0, ScrEnemyManageCC.Instance.当前刷波类型);
        Assert.False(ScrUILeftPanle.Instance.quiteBtn.gameObject.activeSelf);
        Assert.Contains("鹿大师次数Text: 2", Game.Show("ScrUILeftPanle"));
    }

    [Fact]
    public void Library_RefusesTooFewDiamondsThenSellsABookSetIntoTheBackpack()
    {
        LogIn("dungeon04", 1, voucher: 68);
        OpenPanel();
        Run("click 藏经阁(Clone).SureBtn", "wait 0.5");
        Assert.Contains("MyCJGSample(Clone)/buyBtn/booksText: 暴击·一阶 斩杀·一阶 吸收·一阶", Game.Show("CJGPanel"));
        // Diamond is 0 from LogIn's default, so this purchase is refused with text 354.
        Run("click MyCJGSample.buyBtn", "click GameManager.oKBtn");
        Assert.Contains(TextDataManger.Instance.LocalLanguageDesc(354), Game.Show("hud"));
        // The server's Diamond is raised mid-session; the later DF.playerData.Diamond of 150 means
        // the set cost 100 of the 250.
        Game.Server.Find("dungeon04").PlayerData.Diamond = 250;
        Run("click MyCJGSample.buyBtn", "click GameManager.oKBtn", "wait 0.5");
        Assert.Contains("skillBook(Clone)/nameText: 吸收·一阶", Game.Show("awardIteampanel"));
        Assert.True(DF.bpItemDataDic.ContainsKey(11061));
        Assert.Equal((150L, 0), (DF.playerData.Diamond, DF.cjgNum));
        Run("click GameManager.okBtn_awardIteampanel", "wait 1");
        OpenPanel();
        // The library's count is 0 after the purchase, so the panel no longer shows 1.
        Assert.DoesNotContain("藏经阁(Clone)/numOrTip: 1", Game.Show("numOrTip"));
    }

    [Fact]
    public void DemonRoad_FightsThenLeavesThroughTheBoxConvertingTheScore()
    {
        LogIn("dungeon05", 1, voucher: 30, score: 50);
        OpenPanel();
        Run("click 心魔之路(Clone).SureBtn", "wait 5", "click XHQDataInfoManger.isShow多怪toggle");
        Assert.Equal("心魔之路", Scene());
        Fight();
        // The score of 50 converts to 50 Diamond, and the score is zeroed both in DF and on the
        // server.
        Assert.Contains("积分兑换魔石 50", Game.Show("noticeboard"));
        Run("click GameManager.oKBtn", "wait 5");
        Assert.Equal(("GameMainPanel", 50L, 0), (Scene(), DF.playerData.Diamond, DF.playerData.TotalScore));
        Assert.Equal(0, Game.Server.Find("dungeon05").PlayerData.TotalScore);
    }

    [Fact]
    public void AStageBehindItsMaskOrWithItsButtonOffDoesNotAnswer()
    {
        LogIn("dungeon07", 1, voucher: 30);
        OpenPanel();
        // Game.Run returns the host's reply, and a disabled button answers with this line instead
        // of acting.
        Assert.Equal("绿圈(Clone).SureBtn is disabled\n", Game.Run("click 绿圈(Clone).SureBtn")); // 通过第10层开启
        Assert.Equal("心魔之路(Clone).SureBtn is disabled\n", Game.Run("click 心魔之路(Clone).SureBtn")); // VIP2, no score
        Run("wait 5");
        Assert.Equal("GameMainPanel", Scene());
    }
}
