/*
 * Checks the market, the chat, the graphics settings, the cheat freeze and several small screens
 * through typed host commands. Trade picks a market row by item ID, types a count, presses buy or
 * sell and confirms the box. For chat, SecondClient connects a separate MagicOnion client to the
 * host's server as chat02 and joins the hub under 塔友, and Listener turns every hub callback into a
 * line of text the assertions search. Facts that depend on real-time throttling sleep the thread
 * before a short game wait.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ChatApp.Shared;
using Host;
using MagicOnion.Client;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Typed;

/// <summary>The market, the chat, the graphics settings, the cheat freeze and the small screens, driven through the host.</summary>
public class MarketChatTests
{
    /// <summary>Picks a market row, sets the count and confirms the 交易行 box.</summary>
    static void Trade(int itemId, string button, int count) =>
        Run("click MarketPanel/content/" + itemId, "type MarketPanelPageVersion.countInput " + count,
            "click MarketPanelPageVersion." + button, "click GameManager.oKBtn", "wait 1");

    [Fact]
    public void Market_BuyAndSellMoveGoldItemsAndThePrice()
    {
        LoginTests.LogIn("market01");
        Run("call UIManager.OpenUICloseOthers MarketPanel");
        Assert.Contains("content/500021/Text: 挑战券(小)  3000.0", Game.Show("MarketPanel"));
        // Buying two raises the shown price by 1% of it per item: 3000 × 1.02 = 3060.
        Trade(500021, "buyBtn", 2);
        Assert.Contains("content/500021/Text: 挑战券(小)  3060.0", Game.Show("MarketPanel")); // +1% an item
        Assert.Equal(2, DF.bpItemDataDic[500021].count);
        Assert.InRange(DF.playerData.DataGold, 94000, 94100); // 100000 - 2 x 3000; a kill meanwhile adds a little
        Trade(500021, "sellBtn", 1);
        // Selling one lowers it by 1%: 3060 × 0.99 = 3029.4.
        Assert.Contains("content/500021/Text: 挑战券(小)  3029.4", Game.Show("MarketPanel")); // -1% an item
        Assert.Equal(1, DF.bpItemDataDic[500021].count);
        // The lower bound 97060 is 94000 + 3060, so the sale is paid at the price before it fell.
        Assert.InRange(DF.playerData.DataGold, 97060, 97160);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Market_RefusesTooLittleGoldAndTooFewItems()
    {
        LoginTests.LogIn("market02");
        Run("call UIManager.OpenUICloseOthers MarketPanel", "click MarketPanel/content/500001", "type MarketPanelPageVersion.countInput 10");
        Assert.Contains("disabled", Game.Run("click MarketPanelPageVersion.buyBtn")); // 10 x 20000 > 100000
        Run("click MarketPanel/content/500011", "type MarketPanelPageVersion.countInput 1");
        Assert.Contains("disabled", Game.Run("click MarketPanelPageVersion.sellBtn")); // none owned
        // Both refusals leave gold and the price as they were; the 100 of slack covers kill
        // income.
        Assert.InRange(DF.playerData.DataGold, 100000, 100100);
        Assert.Contains("content/500001/Text: 六六丹(小)  20000.0", Game.Show("MarketPanel"));
        Assert.Empty(Engine.Exceptions);
    }

    class Listener : IChatHubReceiver
    {
        public readonly List<string> Lines = new List<string>();
        public void OnJoin(string userName) => Lines.Add(userName + " joined");
        public void OnLeave(string userName) => Lines.Add(userName + " left");
        public void OnSendMessage(MessageResponse m) => Lines.Add(m.Nickname + ": " + m.Message);
        public void OnBroadcast(BroadcastResponse r) => Lines.Add(r.Nickname + " broadcast " + r.Type);
    }

    /// <summary>A second player's client on the same server: registers, logs in and joins the chat.</summary>
    static async Task<IChatHub> SecondClient(Listener listener)
    {
        var channel = new Channel("localhost", 5000);
        var gateway = MagicOnionClient.Create<IGatewayService>(channel);
        // Registers and logs in chat02 through the gateway, then connects the streaming hub on the
        // same channel with listener as receiver.
        await gateway.RegisterAsync("chat02", "abc12345", "塔友", "");
        await gateway.LoginAsync("chat02", "abc12345", "other");
        var hub = await StreamingHubClient.ConnectAsync<IChatHub, IChatHubReceiver>(channel, listener);
        await hub.JoinAsync("塔友");
        return hub;
    }

    [Fact]
    public void Chat_MessagesAndBroadcastsReachTheOtherPlayer_AndANonGmCannotMute()
    {
        LoginTests.LogIn("chat01");
        var listener = new Listener();
        // The connect runs off the game loop while half a game second passes; Result then blocks
        // until the hub is joined.
        var connecting = SecondClient(listener);
        Run("wait 0.5");
        var hub = connecting.Result;
        Run("type GameManager.全服广播公告Text 大家好", "click GameManager.全服广播公告Btn", "wait 0.5");
        // The broadcast reaches the second client as a chat line from 塔主, the default name
        // Register gives.
        Assert.Contains(listener.Lines, l => l.StartsWith("塔主: _______大家好__交流群"));
        // Neither call is awaited; the next half-second wait gives them time before the chat panel
        // is read.
        hub.SendMessageExceptSelfAsync("你好");
        hub.SendBroadcast(11, 1);
        Run("wait 0.5", "click ChatPanel.chatPanelBtn");
        Assert.Contains("塔友：</color>你好", Game.Show("ChatPanel/chatNode/worldText"));
        Assert.Contains("塔友 的<color=#FFFC00>魔法塔" + Text(340), Game.Show("ChatPanel/chatNode/systemText"));
        Run("type ChatPanel.forbiddenInput 塔友", "click ChatPanel.forbiddenBtn", "click GameManager.oKBtn", "wait 0.5");
        // A mute attempt from this non-GM account gives text 374.
        Assert.Contains(Text(374), Game.Show("hud"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Settings_ASavedQualityIsReadBackAtTheNextStart()
    {
        LoginTests.LogIn("gfx01");
        var scene = YouHuaXingNeng_Cemetery_Scene.Instance;
        Assert.Equal((LightShadows.Hard, false), (scene.平行光.shadows, scene.灯光.activeSelf)); // 画质等级 1
        Run("click YouHuaXingNeng_Cemetery_Scene.开关调节总阀", "click YouHuaXingNeng_Cemetery_Scene.黑夜");
        System.Threading.Thread.Sleep(600); // the scene applies its sliders at most every 500 ms
        Run("wait 0.2");
        // With the switches set, the expected intensity is 0.15 × 5 = 0.75 and the fog density
        // 0.15 / 20 = 0.0075.
        Assert.Equal((0.15f * 5, 0.15f / 20f), (scene.平行光.intensity, RenderSettings.fogDensity));
        Run("call QualityAndChartletManger.SetChartletQuality hight");
        // Setting chartlet quality hight stores 5 under the quality key, which the restart below
        // keeps.
        Assert.Equal(5, PlayerPrefs.GetInt("quality"));

        Game.Start(keepPrefs: true);
        LoginTests.Register("gfx01");
        // Game.Start with keepPrefs keeps the PlayerPrefs, so after signing in the chartlet
        // quality is read back as hight.
        Run("click GameManager.closeBtn", "click LoginUI.SignInBtn", "wait 8"); // the agreement stays ticked
        Assert.Equal(QualityLayer.hight, QualityAndChartletManger.Instance.chartletQuality);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Freeze_ACheatSendsThePlayerBackAndTheNextLoginIsRefused()
    {
        LoginTests.LogIn("freeze01");
        DF.pDt.DataTrAttSP[0] += 5; // a memory edit past the stored speed, as a cheat tool makes
        // After 80 game seconds the player is expected back on the start screen with the freeze
        // notice naming the account.
        Run("wait 80");
        string frozen = Text(297) + "freeze01" + Text(299) + DF.QQGroup;
        Assert.Equal("Start_ATM_local", SceneManager.GetActiveScene().name);
        Assert.Contains(frozen, Game.Show("noticeboard/"));
        // Signing in again with the right password shows the same notice and stays on the start
        // screen.
        Run("click GameManager.closeBtn", "type LoginUI.login_password abc12345", "click LoginUI.SignInBtn", "wait 3");
        Assert.Contains(frozen, Game.Show("noticeboard/"));
        Assert.Equal("Start_ATM_local", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SmallScreens_DoWhatTheirStartUpdateAndButtonsDo()
    {
        LoginTests.LogIn("screens01");
        Run("call OnLineUI.SetOnLine 40", "wait 8");
        Assert.Contains("onLineText: " + Text(165) + "=40", Game.Show("OnLineUI"));
        Run("call UIManager.OpenUICloseOthers JJCPanel");
        Assert.Contains("/title: " + Text(196) + "\n" + Text(197), Game.Show("JJCPanel"));
        var titles = (GamePanelImageSelect)Game.Component("GamePanelImageSelect");
        Assert.Equal("paoTitleRight_chinese", titles.paoTitleRight.sprite.name);
        Assert.Equal(Text(723), GameMangerText.instance.adsX2BtnText.text);
        Assert.Equal(Vector2.zero, ScrUIRightPanle.Instance.GetComponent<RectTransform>().anchoredPosition); // 16:9, no notch
        // The lock button of PanelSkill3 opens ApTipPanel with text 899; closing it leaves nothing
        // shown.
        Run("click PanelSkill3.suoBtn");
        Assert.Contains("ApTipPanel/tip: " + Text(899), Game.Show("ApTipPanel"));
        Run("click APTipPanel.closeBtn");
        Assert.Empty(Game.Show("ApTipPanel"));

        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        // Console output is captured to read what TestPoint.Test1 prints, and is restored before
        // asserting.
        System.Console.SetOut(log);
        Run("call TestPoint.Test1 true");
        System.Threading.Thread.Sleep(1100); // it counts at most once a second
        Run("wait 0.2");
        System.Console.SetOut(console);
        // One count of index 0 is expected after the one-second throttle.
        Assert.Contains("Index :  0 num : 1", log.ToString());
        Assert.Empty(Engine.Exceptions);
    }
}
