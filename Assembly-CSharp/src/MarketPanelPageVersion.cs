/*
 * Fetches one page of trade entries from the server and rebuilds the rows whenever the page
 * changes, the panel is enabled or a trade succeeds. Picking a row normally fetches a fresh price
 * into select, and select drives both the info text and whether buy and sell can be pressed. Buy
 * and sell only open a confirmation box carrying a MarketSendInfo. OnTrade applies a trade's
 * outcome to gold and the backpack, then reloads the page.
 */
using System.Collections.Generic;
using ChatApp.Shared;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 交易行: one page of the trading bank, a row per item named by its id. Picking an item shows its
/// current price (SinglePrice); buy/sell ask through the "交易行" box. In a group sale (批量出售)
/// picking an item offers its whole stack for sale.
/// </summary>
public class MarketPanelPageVersion : MonoBehaviour
{
    public static MarketPanelPageVersion Instance;

    public Transform content;
    public GameObject tradeItem; // one row: a Button with a Text
    public Text infoText;
    public InputField countInput;
    public Button buyBtn, sellBtn, groupSaleBtn, nextBtn, backBtn, closeBtn;
    public Button SaleGroupTip; // shown during a group sale; pressing it ends the group sale
    public bool isStartGroupSale;
    public int page = 1;

    private TradeData select;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The count is read at click time; text that is not a number, or a count of zero, makes
        // AskTrade return without a box.
        buyBtn.onClick.AddListener(() => AskTrade(select, 1, Count()));
        sellBtn.onClick.AddListener(() => AskTrade(select, 2, Count()));
        groupSaleBtn.onClick.AddListener(() =>
        {
            GameManager.Instance.OpenMessageBox("批量出售: 点选物品即出售其全部数量", 40, 1f, "批量出售");
        });
        SaleGroupTip.onClick.AddListener(() =>
        {
            isStartGroupSale = false;
            SaleGroupTip.gameObject.SetActive(false);
        });
        // The page number changes before the fetch; backBtn is made non-interactable on page 1
        // after every load.
        nextBtn.onClick.AddListener(() => { page++; GetNetTradeList(); });
        backBtn.onClick.AddListener(() => { page--; GetNetTradeList(); });
        closeBtn.onClick.AddListener(() => UIManager.Instance.CloseUI(EnumUIType.MarketPanel));
        countInput.onValueChanged.AddListener(value => UpdateButtonIsUseful());
        // Setting the text fires onValueChanged, so the buttons are re-evaluated at once, with no
        // item selected yet.
        countInput.text = "1";
    }

    void OnEnable()
    {
        isStartGroupSale = false;
        SaleGroupTip.gameObject.SetActive(false);
        // A reopened panel starts with no selected item and an empty info text.
        CloseIteamSelect();
        GetNetTradeList();
    }

    public async void GetNetTradeList()
    {
        // A null reply counts as an empty page: the old rows are still removed and no new ones are
        // made.
        var trades = await NetManager.Instance.GameService.TradingBank(page) ?? new TradeData[0];
        for (int i = 0; i < content.childCount; i++)
        {
            // Destroy only takes effect at the end of the frame, so childCount stays the same
            // during this loop and every old row is reached.
            Destroy(content.GetChild(i).gameObject);
        }
        foreach (var trade in trades)
        {
            GameObject row = Instantiate(tradeItem, content);
            row.name = trade.ItemId.ToString();
            row.GetComponentInChildren<Text>().text = GameData.GetIteamName(trade.ItemId) + "  " + trade.CurPrice.ToString("F1");
            // Each row's handler captures its own trade, because the foreach variable is fresh on
            // every pass.
            row.GetComponent<Button>().onClick.AddListener(() => OnSelect(trade));
        }
        backBtn.interactable = page > 1;
        // select is kept across reloads, so the info text and buttons still refer to the last
        // picked item even if it is not on this page.
        IntInfoPanel();
        UpdateButtonIsUseful();
    }

    async void OnSelect(TradeData data)
    {
        if (isStartGroupSale)
        {
            // A group sale skips the price fetch and the selection; if nothing is owned, the count
            // is 0 and AskTrade opens no box.
            AskTrade(data, 2, Owned(data.ItemId));
            return;
        }
        // If the price request returns null, the row's own data, with its listed price, is used
        // instead.
        select = await NetManager.Instance.GameService.SinglePrice(data.ItemId) ?? data;
        IntInfoPanel();
        UpdateButtonIsUseful();
    }

    void AskTrade(TradeData data, int type, int count)
    {
        if (data == null || count <= 0)
        {
            return;
        }
        GameManager.Instance.OpenMessageBox((type == 1 ? "买入 " : "卖出 ") + GameData.GetIteamName(data.ItemId) + " x" + count + " ?", 40, 1f, "交易行",
            new MarketSendInfo { iteamID = data.ItemId, type = type, count = count });
    }

    int Count()
    {
        int count;
        // "abc" gives 0 and "-3" gives -3; both are rejected later by the count > 0 checks.
        return int.TryParse(countInput.text, out count) ? count : 0;
    }

    int Owned(int itemId)
    {
        // Items missing from the backpack count as 0.
        return DF.bpItemDataDic.ContainsKey(itemId) ? DF.bpItemDataDic[itemId].count : 0;
    }

    public void CloseIteamSelect()
    {
        select = null;
    }

    public void IntInfoPanel()
    {
        infoText.text = select == null ? "" : GameData.GetIteamName(select.ItemId) + "\n" + select.CurPrice.ToString("F1") + "\n" + Owned(select.ItemId);
    }

    public void UpdateButtonIsUseful()
    {
        int count = Count();
        // With 100 gold and a price of 12.5, a count of 8 costs exactly 100 and enables buy, while
        // a count of 9 costs 112.5 and disables it.
        buyBtn.interactable = select != null && count > 0 && DF.playerData.DataGold >= select.CurPrice * count;
        sellBtn.interactable = select != null && count > 0 && Owned(select.ItemId) >= count;
    }

    /// <summary>Type 1 bought, 2 sold count of itemId; Result 1 is done, and Gold is the new balance;
    /// -2 too little gold (buy) or too few items (sell).</summary>
    public void OnTrade(int type, int itemId, PriceModel res, int count)
    {
        if (res == null || res.Result != 1)
        {
            // A null reply or any result except -2 shows the generic failure; -2 gives a message
            // that depends on whether it was a buy or a sell.
            GameManager.Instance.ShowHUD(res == null || res.Result != -2 ? "交易失败"
                : type == 1 ? "金币不足" : Singleton<TextDataManger>.Instance.LocalLanguageDesc(342));
            return;
        }
        // The new balance comes from the server reply, not from local arithmetic.
        DF.playerData.DataGold = res.Gold;
        if (type == 1)
        {
            GameManager.Instance.BackPackAddIteamList(new Dictionary<int, int> { { itemId, count } });
        }
        else if (Owned(itemId) > count)
        {
            // Only part of the stack was sold, so the entry stays with a smaller count.
            DF.bpItemDataDic[itemId].count -= count;
            ATM.ATMTools.DisposeBackPackInfo();
        }
        else
        {
            // If the whole stack or more was sold, the entry is removed, so no entry with zero or
            // fewer items is left.
            DF.bpItemDataDic.Remove(itemId);
            ATM.ATMTools.DisposeBackPackInfo();
        }
        ScrUIRightPanle.Instance.刷新UI金币();
        GameManager.Instance.ShowHUD("交易成功");
        // Reloading makes the listed prices reflect the finished trade.
        GetNetTradeList();
    }
}
