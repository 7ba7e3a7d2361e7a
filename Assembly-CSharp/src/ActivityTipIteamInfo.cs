/*
 * One product row in the activity shop. The player picks a quantity with the add and reduce
 * buttons, sees the total, stock, purchase limit and diamonds, and confirms through a message box.
 * UpdateTipInfo loads a Product, starts a countdown timer named after the item id if none is
 * running, and resets the quantity. UpdateText redraws the labels and calls CheckBtn, which
 * enables the buttons from diamonds, limits, stock and timer, and picks the buy button's text.
 * Update redraws the countdown about every 200 ms. Purchase counts are read from
 * DF.playerData.hasBuyACIteam, keyed by the product's Amount.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ActivityTipIteamInfo : MonoBehaviour
{
    public Text tItle;
    public Text time;
    public Text curPrice;
    public Text oldPrice;
    public Text quotaNum;
    public Text PurchasedNum;
    public Text numText;
    public Text totalPriceText;
    public Text stockNum;
    public Text ownDimon;
    //数量
    public int _num;

    public Button reduceBtn;
    public Button addBtn;
    public Button buyBtn;
    public Text buyBtnText;
    ChatApp.Shared.Product _info;

    int nextSendTickCount = Environment.TickCount;
    const int timeSpanMs = 200;

    public Text curPriceTitle;
    public Text originalPriceTitle;
    public Text totalPrice;
    public Text ownPrice;
    /// <summary>
    /// Set in Awake, so with several rows it points at whichever row woke last.
    /// </summary>
    public static ActivityTipIteamInfo Instance;

    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Start replaces _info with a fresh Product. UpdateTipInfo therefore has to run after
        // Start, or the product it sets is discarded here.
        _info = new ChatApp.Shared.Product();
        reduceBtn.onClick.AddListener(() =>
        {
            _num--;
            UpdateText();
        });
        addBtn.onClick.AddListener(() =>
        {

            _num++;
            UpdateText();
        });

        buyBtn.onClick.AddListener(() =>
        {

            // The shared "ActivityGoods" timer lets only one confirm box open per 2 seconds.
            // Amount and the quantity go to the box as its arguments.
            if (TimerManager.Instance.GetTimerLeft("ActivityGoods")<=0)
            {
                TimerManager.Instance.AddTimer("ActivityGoods",2);
                GameManager.Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(330)+ _num + Singleton<TextDataManger>.Instance.LocalLanguageDesc(248) + GameData.GetIteamName(_info.ItemId)+" ? ", (int)MessageBoxType.类型切换边栏, 1f, "活动商品", new int[] { _info.Amount, _num });

            }
            
        });
        // Buttons start enabled only when the product has a positive ItemId. UpdateText later
        // hands control of them to CheckBtn.
        addBtn.interactable = _info.ItemId>0;
        reduceBtn.interactable = _info.ItemId>0;
        buyBtn.interactable = _info.ItemId>0;

        curPriceTitle.text=Singleton<TextDataManger>.Instance.LocalLanguageDesc(467);
        originalPriceTitle.text=Singleton<TextDataManger>.Instance.LocalLanguageDesc(468);
        totalPrice.text=Singleton<TextDataManger>.Instance.LocalLanguageDesc(469);
        ownPrice.text=Singleton<TextDataManger>.Instance.LocalLanguageDesc(470);
    }


    // Update is called once per frame
    void Update()
    {
        if (Environment.TickCount <= nextSendTickCount)
        {
            return;
        }

        // Splits the seconds into h : m : s without zero padding. For example, 3725.4 s gives
        // (int)3725 / 3600 = 1, then 125 / 60 = 2, then 125 % 60 = 5, shown as "1 : 2 : 5".
        float timeLeft= TimerManager.Instance.GetTimerLeft(_info.ItemId.ToString());
        time.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(465) + ": " + (int)timeLeft / 3600 + " : " + (int)(timeLeft % 3600) / 60 + " : " + (int)(timeLeft % 3600) % 60;

        nextSendTickCount = Environment.TickCount + timeSpanMs;
    }


    public void UpdateTipInfo(ChatApp.Shared.Product info)
    {
        _info = info;
        tItle.text = GameData.GetIteamName(info.ItemId);
        curPrice.text = ZendaNix.Utils.将数字转化kmb进(info.CurrentPrice);
        oldPrice.text = ZendaNix.Utils.将数字转化kmb进(info.OriginalPrice);
        // Seconds until expiry, summed from the TimeSpan parts. For example, 1 day 2 h 3 min 4 s
        // gives 86400 + 7200 + 180 + 4 = 93784. Past expiry, the parts and the sum are negative.
        TimeSpan untilExpire= info.ExpireDate-DateTime.Now;
        int secondsLeft =untilExpire.Days*86400 + untilExpire.Hours*3600 + untilExpire.Minutes*60 + untilExpire.Seconds;
        // The timer is started only when none is left for this item id, so reloading the same
        // product keeps its running countdown. When the timer ends, CheckBtn runs and the buy
        // button turns off.
        if (TimerManager.Instance.GetTimerLeft(_info.ItemId.ToString()) == 0)
              TimerManager.Instance.AddTimer(info.ItemId.ToString(), secondsLeft, new TimerManager.TimerManagerHandler(() =>
              {
                  CheckBtn();
              }));
        // Each newly loaded product starts at quantity 0, which leaves buy and reduce disabled.
        _num = 0;
        UpdateText();
     
    }


    public void UpdateText()
    {
        numText.text = _num.ToString();
        totalPriceText.text = ZendaNix.Utils.将数字转化kmb进(_info.CurrentPrice * _num);
        // Purchases made so far. They are looked up by Amount, the same key CheckBtn uses, and
        // count as 0 when absent.
        if (DF.playerData.hasBuyACIteam.ContainsKey(_info.Amount))
        {
            PurchasedNum.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(251) + " : " + DF.playerData.hasBuyACIteam[_info.Amount];
        }
        else
        {
            PurchasedNum.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(251) + " : " + 0;
        }

        stockNum.text =Singleton<TextDataManger>.Instance.LocalLanguageDesc(466) + " : " + ZendaNix.Utils.将数字转化kmb进(_info.LeftNum) +" / "+ZendaNix.Utils.将数字转化kmb进(_info.SaleNum);
        quotaNum.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(252) + " : " + _info.LimitTimes;
        ownDimon.text = ZendaNix.Utils.将数字转化kmb进(DF.playerData.Diamond);
          CheckBtn();
    }

    /// <summary>
    /// Sets add, reduce and buy from the current quantity, diamonds, stock, limit and timer, then
    /// picks the buy button's text.
    /// </summary>
    public void CheckBtn ()
    {
        reduceBtn.interactable = _num >= 1;

        if (!DF.playerData.hasBuyACIteam.ContainsKey(_info.Amount))
        {

            // Add stays enabled only if one more unit is affordable and within limit and stock.
            // For example, with Diamond 500, CurrentPrice 100 and _num 4, the cost 100 × 5 = 500
            // is not below 500, so add stays on.
            if (DF.playerData.Diamond < _info.CurrentPrice * (_num + 1)|| _info.ItemId == 0 || _num >= _info.LimitTimes || _info.LeftNum <= _num)
            {
                addBtn.interactable = false;
            }
            else
            {
                addBtn.interactable = true;
            }
        }
        else
        {
            // With earlier purchases, the remaining quota is LimitTimes minus the amount bought.
            // For example, with LimitTimes 5, 3 bought and _num 2, 2 >= 5 − 3 disables add.
            if (DF.playerData.Diamond < _info.CurrentPrice * (_num + 1) ||  _num >= (_info.LimitTimes - DF.playerData.hasBuyACIteam[_info.Amount])
                 || _info.LeftNum <= _num || _info.LimitTimes == DF.playerData.hasBuyACIteam[_info.Amount] || _info.ItemId ==0)
            {
                addBtn.interactable = false;
            }
            else

            {
                addBtn.interactable = true;
            }
        }


        // Buy needs a positive quantity, enough diamonds for all of it, time left, a real item,
        // enough stock and quota not yet used up.
        if (_num <= 0||DF.playerData.Diamond < _info.CurrentPrice * _num  || TimerManager.Instance.GetTimerLeft(_info.ItemId.ToString()) <= 0 ||
             _info.ItemId == 0 || _info.LeftNum < _num || (DF.playerData.hasBuyACIteam.ContainsKey(_info.Amount)&&DF.playerData.hasBuyACIteam[_info.Amount] >= _info.LimitTimes) )
        {
            buyBtn.interactable = false;
        }
        else
        {
            buyBtn.interactable = true;
        }
           // The label order is fixed: sold out is shown before expired, and only otherwise the
           // normal buy text.
           if (_info.LeftNum <= 0)
            {
                buyBtnText.text =Singleton<TextDataManger>.Instance.LocalLanguageDesc(367);
                return;
            }
             if (TimerManager.Instance.GetTimerLeft(_info.ItemId.ToString()) <= 0)
            {
                buyBtnText.text =Singleton<TextDataManger>.Instance.LocalLanguageDesc(366);
                return;
            }
            buyBtnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(122);
    }


}
