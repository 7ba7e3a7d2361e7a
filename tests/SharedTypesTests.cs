using System.Collections.Generic;
using ChatApp.Shared;
using MessagePack;
using Xunit;

public class SharedTypesTests
{
    [Fact]
    public void RewardResponse_DropsNonPositiveAndMergesRepeats()
    {
        var r = new RewardResponse();
        r.DicHandling(new Dictionary<int, int> { { 7, 2 }, { 5, -2 }, { 0, 3 } });
        r.DicHandling(new Dictionary<int, int> { { 7, 3 } });
        r.DicHandling(null);
        Assert.Equal(new Dictionary<int, int> { { 7, 5 } }, r.ItemDic);
    }

    [Fact]
    public void LuMasterAndGreenCircle_SkipZerosAndMergeNegatives()
    {
        var lu = new LuMasterResponse();
        lu.DicHandling(3, 4);
        lu.DicHandling(3, -1);
        lu.DicHandling(-2, 1);
        lu.DicHandling(9, 0);
        Assert.Equal(new Dictionary<int, int> { { 3, 3 }, { -2, 1 } }, lu.ItemDic);

        var green = new GreenCircleResponse();
        green.DicHandling(new Dictionary<int, int> { { 3, 4 }, { 0, 2 }, { 8, 0 } });
        green.DicHandling(new Dictionary<int, int> { { 3, -1 } });
        Assert.Equal(new Dictionary<int, int> { { 3, 3 } }, green.ItemDic);
    }

    [Fact]
    public void CuteNewResponse_KeepsOnlyPositiveAndAddsRepeats()
    {
        var c = new CuteNewResponse();
        c.DicHandling(2, 1);
        c.DicHandling(2, 1);
        c.DicHandling(4, -1);
        c.DicHandling(0, 1);
        Assert.Equal(new Dictionary<int, int> { { 2, 2 } }, c.ItemDic);
    }

    [Fact]
    public void TradeData_SetCurPrice_MovesInRangeAndResetsOutside()
    {
        var t = new TradeData { OriPrice = 10, TodayPrice = 12, CurPrice = 10 };
        Assert.False(t.SetCurPrice(17.5f));
        Assert.Equal(17.5f, t.CurPrice);
        Assert.Equal(12f, t.TodayPrice);

        Assert.True(t.SetCurPrice(18.5f));
        Assert.Equal(10f, t.CurPrice);
        Assert.Equal(10f, t.TodayPrice);

        t.TodayPrice = 12;
        Assert.True(t.SetCurPrice(1.9f));
        Assert.Equal(10f, t.TodayPrice);
    }

    [Fact]
    public void TowerCase_CopiesTheTalentsAndKeepsNoLink()
    {
        var attr = new TowerAttr
        {
            HpTalent = 1.1, MaxHpTalent = 1.5, AtkTalent = 1.2, MaxAtkTalent = 1.4, SpeedTalent = 0.9,
            MaxSpeedTalent = 1.3, RoundTalent = 1.05, MaxRoundTalent = 1.25, SlotNum = 3, PeachHeart = 2, Variation = 1
        };
        var c = new TowerCase(attr, 2);
        attr.HpTalent = 9;
        Assert.Equal(new object[] { 1.1, 1.5, 1.2, 1.4, 0.9, 1.3, 1.05, 1.25, 3, 2, 1, 2 },
            new object[] { c.HpTalent, c.MaxHpTalent, c.AtkTalent, c.MaxAtkTalent, c.SpeedTalent, c.MaxSpeedTalent,
                c.RoundTalent, c.MaxRoundTalent, c.SlotNum, c.PeachHeart, c.Variation, c.Type });
    }

    [Fact]
    public void SendBuffer_RawCommandsBelowFiveBecomeTen()
    {
        Assert.Equal(10, new Protocol.Share.SendBuffer(4, new byte[0]).cmd);
        Assert.Equal(5, new Protocol.Share.SendBuffer(5, new byte[0]).cmd);
        var script = new Protocol.Share.SendBuffer(1, "f", new object[0]);
        Assert.Equal(1, script.cmd);
        Assert.True(script.kernel);
    }

    [Fact]
    public void LoginResponse_RoundTripsWithItsPlayer()
    {
        var sent = new LoginResponse
        {
            Result = 1,
            Player = new Player
            {
                Username = "tester01", Nickname = "塔主", Layer = 12, RankPoint = 1500, IsAdmin = true,
                TowersData = new List<TowerAttr> { new TowerAttr { Level = 3, Skills = { 101, 102 } } },
                PlayerData = new PlayerDataModel { Gold = 123456789012, Diamond = 50, Voucher = 7, ItemDic = { { 500031, 2 } } },
                BattleData = new BattleDataModel { ArenaTimes = 5, GreenCircleTimes = 2, IsDirectBoss = true },
                AccountData = new AccountDataModel { PlayerStatus = (int)PlayerStatus.Freeze },
            }
        };
        var got = MessagePackSerializer.Deserialize<LoginResponse>(MessagePackSerializer.Serialize(sent));
        var p = got.Player;
        Assert.Equal((1, "tester01", "塔主", 12, 1500L, true), (got.Result, p.Username, p.Nickname, p.Layer, p.RankPoint, p.IsAdmin));
        Assert.Equal(new List<int> { 101, 102 }, p.TowersData[0].Skills);
        Assert.Equal(3, p.TowersData[0].Level);
        Assert.Equal((123456789012L, 50L, 7, 2), (p.PlayerData.Gold, p.PlayerData.Diamond, p.PlayerData.Voucher, p.PlayerData.ItemDic[500031]));
        Assert.Equal((5, 2, true), (p.BattleData.ArenaTimes, p.BattleData.GreenCircleTimes, p.BattleData.IsDirectBoss));
        Assert.Equal((int)PlayerStatus.Freeze, p.AccountData.PlayerStatus);
    }
}
