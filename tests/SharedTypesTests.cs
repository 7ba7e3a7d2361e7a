/*
 * Checks the shared types directly, without the host. It covers how each response's DicHandling
 * merges counts into ItemDic, when TradeData.SetCurPrice puts prices back, and how SendBuffer's
 * constructors set cmd and kernel.
 */
using System.Collections.Generic;
using ChatApp.Shared;
using Xunit;

public class SharedTypesTests
{
    [Fact]
    public void RewardResponse_DropsNonPositiveAndMergesRepeats()
    {
        var r = new RewardResponse();
        // Key 5 is dropped for its count of -2, and key 0 is dropped even with a positive count,
        // so only 7:2 is kept.
        r.DicHandling(new Dictionary<int, int> { { 7, 2 }, { 5, -2 }, { 0, 3 } });
        // Repeats add (7: 2 + 3 = 5), and a null dictionary is accepted without changing anything.
        r.DicHandling(new Dictionary<int, int> { { 7, 3 } });
        r.DicHandling(null);
        Assert.Equal(new Dictionary<int, int> { { 7, 5 } }, r.ItemDic);
    }

    [Fact]
    public void LuMasterAndGreenCircle_SkipZerosAndMergeNegatives()
    {
        var lu = new LuMasterResponse();
        lu.DicHandling(3, 4);
        // Unlike RewardResponse, a negative count is added here (4 − 1 = 3) and a negative key is
        // kept; only a zero count, as for key 9, is skipped.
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
    public void SendBuffer_RawCommandsBelowFiveBecomeTen()
    {
        // 4 is rewritten to 10 while 5 is kept; the script form keeps cmd 1 and sets kernel.
        Assert.Equal(10, new Protocol.Share.SendBuffer(4, new byte[0]).cmd);
        Assert.Equal(5, new Protocol.Share.SendBuffer(5, new byte[0]).cmd);
        var script = new Protocol.Share.SendBuffer(1, "f", new object[0]);
        Assert.Equal(1, script.cmd);
        Assert.True(script.kernel);
    }
}
