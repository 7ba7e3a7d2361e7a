/*
 * Drives the shop, events window, rewarded ads, payment callback and nickname panel through the
 * host's typed lines. Each test then checks the shown UI text, and where it matters the server's
 * record for its player id. Each test logs in its own player first. Diamonds60ThenEvents chains
 * OpenShop and WatchAd so that later steps start with 60 魔石 and 4 海棠币 left. Wait lines let time
 * pass before the next check. Client fields on DF are read or set directly where a case cannot be
 * reached by clicks alone.
 */
using System;
using System.IO;
using Host;
using Xunit;
using static Typed;

/// <summary>The shop, the events window, the ads, the payment callback and the nickname panel, driven
/// through the host as the typed input drives them.</summary>
public class ShopTests
{
    /// <summary>
    /// Reads the server's record, not the client's copy, so asserts on it check what the server
    /// kept.
    /// </summary>
    static ChatApp.Shared.PlayerDataModel Data(string id) => Game.Server.Find(id).PlayerData;

    /// <summary>Logs in on the main screen and opens the shop.</summary>
    static void OpenShop(string id)
    {
        LoginTests.LogIn(id);
        Run("call UIManager.OpenUICloseOthers ShopPanel", "wait 0.5");
    }

    /// <summary>Watches one rewarded ad from the shop's first ad page (10 海棠币).</summary>
    static void WatchAd() => Run("click NewShopPanel.ADSCM", "click NewShopPanel.linkBtn", "wait 0.5");

    /// <summary>From the shop: an ad, its 海棠币 exchanged at the first tier (60 魔石), then the events window.</summary>
    static void Diamonds60ThenEvents(string id)
    {
        OpenShop(id);
        WatchAd();
        // The first oKBtn closes the ad's reward notice and the second confirms the exchange; the
        // events window is opened only after the exchange has had time to land.
        Run("click GameManager.oKBtn", "click NewShopPanel.changeTgl", "click ExchangeTier.btn", "click GameManager.oKBtn", "wait 0.5",
            "call UIManager.OpenUICloseOthers ActivityPanel", "wait 0.5");
    }

    [Fact]
    public void ShopTabs_ShowLinksCountsBundlesAndVipPages()
    {
        OpenShop("shop01");
        Assert.Contains("linkPanel/linkTitle: " + Text(894), Game.Show("ShopPanel/"));
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        // Console output is captured only around the link click and restored in finally, so a
        // throwing click cannot leave later tests writing into this StringWriter.
        try { Run("click NewShopPanel.linkBtn"); } finally { Console.SetOut(console); }
        Assert.Contains("[Application.OpenURL] https://store.steampowered.com/app/989460/_Massacre__Tower/", printed.ToString());
        Run("click NewShopPanel.changeTgl");
        // With no ad watched yet, the voucher count starts at 0.
        Assert.Contains("changePanel/DHQNumText: 0", Game.Show("ShopPanel/"));
        Run("click NewShopPanel.giftTgl", "wait 0.3");
        // Bundles are counted by splitting on their nameText paths: four bundles give five pieces,
        // hence the minus one.
        Assert.Equal(4, Game.Show("giftNode/").Split("/nameText").Length - 1);
        Run("click NewShopPanel.vipTgl");
        var shop = NewShopPanel.Instance;
        Assert.Contains("vipPanel/LvNumText: VIP0", Game.Show("vipPanel/"));
        // On VIP0 the link panel is hidden and there is no earlier VIP page to go back to.
        Assert.False(shop.linkPanel.gameObject.activeInHierarchy || shop.backVIP.interactable);
        Run("click NewShopPanel.nextVIP");
        Assert.Contains("originalLvText: VIP1 Details", Game.Show("vipPanel/"));
        // One page forward, both directions are open.
        Assert.True(shop.backVIP.interactable && shop.nextVIP.interactable);
    }

    [Fact]
    public void RewardedAd_PaysVouchersAndRefreshesTheShopCounts()
    {
        OpenShop("shop02");
        Assert.Contains("adp/diamondNumtext: 10 ~ 20", Game.Show("AdsDemo/"));
        WatchAd();
        // One ad pays 10 vouchers, and the shop's count drops to X4.
        Assert.Contains(Text(20) + " 10 " + Text(491), Game.Show("noticeboard/"));
        Assert.Contains("linkInfoETC: " + Text(819) + " X4", Game.Show("ShopPanel/"));
        Assert.Equal(10, Data("shop02").Voucher);
        DF.AdsType = 1; // as the ad page's button sets it; the SDK reports the ad closed before it paid
        new AdsManager.ATCallbackListener().onRewardedVideoAdPlayClosed("", false, null);
        // After the early close, the ADSJQ page's ad is watched too; the assert below shows that
        // neither step adds vouchers or changes adsNum.
        Run("wait 0.5", "click GameManager.oKBtn", "click NewShopPanel.ADSJQ", "click NewShopPanel.linkBtn", "wait 0.5", "click NewShopPanel.changeTgl");
        Assert.Contains("changePanel/DHQNumText: 10", Game.Show("ShopPanel/"));
        Assert.Equal((4, 10), (DF.adsNum, Data("shop02").Voucher));
    }

    [Fact]
    public void GiftBundle_BoughtWithVouchersAppliesWhatItHolds()
    {
        OpenShop("shop03");
        WatchAd();
        Run("click GameManager.oKBtn", "click NewShopPanel.giftTgl", "wait 0.3", "click GiftSample.btn");
        // With 10 vouchers held, the daily bundle's price of 6 is shown for confirmation.
        Assert.Contains("每日礼包 : 6 ?", Game.Show("noticeboard/"));
        Run("click GameManager.oKBtn", "wait 0.5");
        Assert.Contains(Text(365), Game.Show("hud"));
        // The bundle's contents are listed in the notice, and the bundle leaves the gift list.
        Assert.Contains(Text(5) + "50000" + Text(591) + "2", Game.Show("noticeboard/"));
        Assert.DoesNotContain("每日礼包", Game.Show("giftNode/"));
        // 10 − 6 leaves 4 vouchers, DHQCoast records the 6 spent, and spending it lifts VipLv to
        // 1.
        Assert.Equal((4, 6, 1), (DF.dhqNum, DF.DHQCoast, DF.VipLv));
        Assert.Equal(7, Game.Server.Find("shop03").BattleData.ArenaTimes);
    }

    [Fact]
    public void GiftBundle_TooFewVouchersGiveTheMessageAndTheCoolDown()
    {
        OpenShop("shop04");
        // With no vouchers, the first attempt is refused with message 363.
        Run("click NewShopPanel.giftTgl", "wait 0.3", "click GiftSample.btn", "click GameManager.oKBtn", "wait 0.3");
        Assert.Contains(Text(363), Game.Show("hud"));
        // A second attempt right after is answered with message 376 instead and the notice stays
        // open; after 5 seconds the plain refusal returns.
        Run("click GiftSample.btn", "click GameManager.oKBtn");
        Assert.Contains(Text(376), Game.Show("hud"));
        Assert.True(GameManager.Instance.noticeboard.gameObject.activeSelf);
        Run("wait 5", "click GameManager.oKBtn", "wait 0.3");
        Assert.Contains(Text(363), Game.Show("hud"));
    }

    [Fact]
    public void VoucherExchange_DiamondsAndVipLevelFollowTheReply()
    {
        OpenShop("shop05");
        Run("click NewShopPanel.vipTgl", "click NewShopPanel.linkTgl");
        WatchAd();
        // With 10 vouchers, tier #2 is refused with message 355, while the first tier's 6 goes
        // through below and leaves 4.
        Run("click GameManager.oKBtn", "click NewShopPanel.changeTgl", "click ExchangeTier#2.btn", "click GameManager.oKBtn", "wait 0.3");
        Assert.Contains(Text(355), Game.Show("hud"));
        Run("click ExchangeTier.btn");
        Assert.Contains("6 海棠币 → 60 魔石 ?", Game.Show("noticeboard/"));
        Run("click GameManager.oKBtn", "wait 0.3");
        Assert.Contains(Text(377) + "60" + Text(21), Game.Show("hud"));
        Assert.Contains("DHQNumText: 4", Game.Show("changePanel/"));
        Assert.Contains("MoshiNumText: 60", Game.Show("changePanel/"));
        Run("click NewShopPanel.vipTgl");
        // As with the gift bundle, 6 vouchers spent in all reach VIP1 and open the back button,
        // and the server keeps the 6 in AllCostVoucher.
        Assert.Contains("LvNumText: VIP1", Game.Show("vipPanel/"));
        Assert.True(NewShopPanel.Instance.backVIP.interactable);
        Assert.Equal((60L, 6), (Data("shop05").Diamond, Data("shop05").AllCostVoucher));
    }

    [Fact]
    public void Events_AnAdDayClaimsTheSignInReward()
    {
        OpenShop("event01");
        WatchAd();
        Run("click GameManager.oKBtn", "call UIManager.OpenUICloseOthers ActivityPanel", "wait 0.5",
            "click ActivityTipInfo#2.toggle", "click ActivityTipInfo#1.toggle");
        // With one ad watched, day 1 of the sign-in can be claimed; its button text changes from
        // message 237 to 238 once it is claimed.
        Assert.Contains("day1/btn/btnText: " + Text(237), Game.Show("skillsACSP/"));
        Run("click activityADInfo.btn", "wait 0.3");
        Assert.Contains("showViewPoint/skillBook(Clone)/nameText: 暴击·一阶", Game.Show("awardIteampanel/"));
        Assert.Contains("day1/btn/btnText: " + Text(238), Game.Show("skillsACSP/"));
        // The claimed reward is stored on the server as one of item 11011.
        Assert.Equal(1, Data("event01").ItemDic[11011]);
    }

    [Fact]
    public void Events_LimitedShopBuysAndTheStockAndLimitDrop()
    {
        Diamonds60ThenEvents("event02");
        Run("click ActivityTipInfo#2.toggle", "wait 0.3");
        // Three limited products are listed, counted by splitting on their Name paths.
        Assert.Equal(3, Game.Show("npTimeACSP/").Split("/Name:").Length - 1);
        var item = DF.productList[1];
        int stock = item.LeftNum;
        (item.LeftNum, DF.playerData.Diamond) = (1, 120); // the client's view: one left, two affordable
        Run("click ActivityIteam#2.Select", "click ActivityTipIteamInfo.addBtn");
        // With one left in stock, the add button stops at a quantity of one.
        Assert.False(((ActivityTipIteamInfo)Game.Component("ActivityTipIteamInfo")).addBtn.interactable);
        (item.LeftNum, DF.playerData.Diamond) = (stock, 60);
        Assert.Contains("totalPriceText: 60", Game.Show("ActivityTipIteamInfo/"));
        Run("click ActivityTipIteamInfo.buyBtn", "click GameManager.oKBtn", "wait 0.3");
        Assert.Contains(Text(369), Game.Show("hud"));
        var detail = Game.Show("ActivityTipIteamInfo/");
        // After the purchase the stock line drops, the purchase count is 1 and the add button is
        // off again.
        Assert.Contains("stockNum: " + Text(466) + " : 199 / 0", detail);
        Assert.Contains("PurchasedNum: " + Text(251) + " : 1", detail);
        Assert.False(((ActivityTipIteamInfo)Game.Component("ActivityTipIteamInfo")).addBtn.interactable);
        // The server ends at 60 − 60 = 0 diamonds and holds one of item 500011.
        Assert.Equal((0L, 1), (Data("event02").Diamond, Data("event02").ItemDic[500011]));
    }

    [Fact]
    public void Events_OnlineNewcomerAndGiftPagesFillTheirOwnNodes()
    {
        LoginTests.LogIn("event03");
        Run("call UIManager.OpenUICloseOthers ActivityPanel", "wait 0.5", "click ActivityTipInfo#3.toggle");
        var panel = ActivityPanel.Instance;
        // Right after login the events panel already holds four online rewards and three limited
        // products.
        Assert.Equal((4, 3), (panel.onlineACSP.childCount, panel.npTimeACSP.childCount));
        Assert.Contains("onlineACSP/actInfo_time(Clone)/text: 在线10分钟", Game.Show("onlineACNode/"));
        // The first online reward cannot be claimed just after login.
        Assert.False(panel.onlineACSP.GetChild(0).GetComponent<ActivityOnlineTimeInfo>().btn.interactable);
        Run("click ActivityTipInfo#1.toggle", "click ActivityTipInfo#3.toggle");
        // Leaving the tab and coming back does not build the online rewards again; there are still
        // four.
        Assert.Equal(4, panel.onlineACSP.childCount);
        Run("click ActivityTipInfo#4.toggle", "click activityNPInfo.getBtn", "wait 0.3");
        Assert.Contains("showViewPoint/skillBook(Clone)/nameText: 挑战券(小)", Game.Show("awardIteampanel/"));
        // Day 1 of the newcomer page is claimed, and day 2 shows its progress as 1 / 2.
        Assert.Contains("day1/getBtn/btnText: " + Text(238), Game.Show("npDataACSP/"));
        Assert.Contains("day2/getBtn/btnText: 1 / 2", Game.Show("npDataACSP/"));
        Run("click ActivityTipInfo#5.toggle");
        // The fifth tab shows the gift node and hides the newcomer node.
        Assert.True(panel.giftACNode.gameObject.activeSelf && !panel.npDataACNode.gameObject.activeSelf);
    }

    [Fact]
    public void Events_AClaimedOrNotYetDueRewardGetsItsMessage()
    {
        LoginTests.LogIn("event04");
        Run("call UIManager.OpenUICloseOthers ActivityPanel", "wait 0.5", "click ActivityTipInfo#4.toggle",
            "click activityNPInfo.getBtn", "wait 2");
        // The buttons of a claimed or later day are off; the server refuses them where the client's view is behind it.
        Assert.Contains("disabled", Game.Run("click activityNPInfo#2.getBtn"));
        // Clearing the claimed list and moving the index to 2 puts the client's view behind the
        // server, so the buttons are on again and the server's own answers are seen.
        DF._MoeSinRewardedList.Clear();
        DF._MoeSinIndex = 2;
        // Tabs 3 then 4 rebuild the newcomer page from the changed state.
        Run("click ActivityTipInfo#3.toggle", "click ActivityTipInfo#4.toggle", "click activityNPInfo.getBtn", "wait 0.3");
        Assert.Contains(Text(428), Game.Show("hud"));
        Run("wait 2", "click activityNPInfo#2.getBtn", "wait 0.3");
        Assert.Contains(Text(426), Game.Show("hud"));
        // Only the first claim paid, so the server still holds one of item 500021.
        Assert.Equal(1, Data("event04").ItemDic[500021]);
    }

    [Fact]
    public void Payment_AnUnpaidOrderFailsAfterItsPollsAndAFailedPaymentAtOnce()
    {
        LoginTests.LogIn("pay01");
        Run("call GameManager.LeChenPay 0");
        // A failed payment shows 交易失败 at once.
        Assert.Contains("交易失败", Game.Show("hud"));
        // An unpaid order is polled: at 119 seconds it has not yet failed, and after 120.5 seconds
        // it shows 订单验证失败, never 交易成功, with no vouchers on client or server.
        Run("call GameManager.LeChenPay 1", "wait 119");
        Assert.DoesNotContain("订单验证失败", Game.Show("hud"));
        Run("wait 1.5");
        Assert.Contains("订单验证失败", Game.Show("hud"));
        Assert.DoesNotContain("交易成功", Game.Show("hud"));
        Assert.Equal((0, 0), (DF.dhqNum, Data("pay01").Voucher));
    }

    [Fact]
    public void Nickname_ANewNameIsKeptOnTheServer()
    {
        LoginTests.LogIn("nick01");
        Run("call UIManager.OpenUICloseOthers NickNamePanel", "type NickNamePanel.field 新塔主", "click NickNamePanel.ok", "wait 0.3");
        Assert.Contains(Text(892), Game.Show("hud"));
        // The new name is kept on both the server and the client, and the panel closes; its close
        // button closes it as well.
        Assert.Equal(("新塔主", "新塔主"), (Game.Server.Find("nick01").Nickname, DF.playerData.Name));
        Assert.False(UIManager.Instance.IsOpen(EnumUIType.NickNamePanel));
        Run("call UIManager.OpenUICloseOthers NickNamePanel", "click NickNamePanel.closeBtn");
        Assert.False(UIManager.Instance.IsOpen(EnumUIType.NickNamePanel));
    }

    [Fact]
    public void Nickname_RefusesAnEmptyABadAndATakenName()
    {
        // A fresh start, so the rival's name is already taken on the server before nick02 tries
        // it.
        Game.Start();
        LoginTests.Register("rival01", name: "对手");
        Run("click GameManager.closeBtn");
        LoginTests.Register("nick02");
        Run("click GameManager.closeBtn", "click LoginUI.agreeXY", "click LoginUI.SignInBtn", "wait 8",
            "call UIManager.OpenUICloseOthers NickNamePanel", "click NickNamePanel.ok");
        // An empty name gives message 890.
        Assert.Contains(Text(890), Game.Show("hud"));
        Run("wait 2", "type NickNamePanel.field a b", "click NickNamePanel.ok");
        // A name with a space, "a b", is refused with message 95.
        Assert.Contains(Text(95), Game.Show("hud"));
        Run("wait 2", "type NickNamePanel.field 对手", "click NickNamePanel.ok", "wait 0.3");
        // A taken name gives the same message 890 as an empty one.
        Assert.Contains(Text(890), Game.Show("hud"));
        // After all three refusals the default name stays on both sides and the panel remains
        // open.
        Assert.Equal(("塔主", "塔主"), (Game.Server.Find("nick02").Nickname, DF.playerData.Name));
        Assert.True(UIManager.Instance.IsOpen(EnumUIType.NickNamePanel));
    }
}
