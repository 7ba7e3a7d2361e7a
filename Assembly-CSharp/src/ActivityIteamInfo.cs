/*
 * Detail panel for one activity product. UpdateActivityInfo fills names, prices and counts, then
 * calls UpdateBalanceNum, which decides whether the buy button is usable. Start reads a countdown
 * keyed by the item ID and wires the button to a confirmation box that carries Index. Update
 * redraws the countdown at most every 200 ms and locks the button once the stored time reaches
 * zero.
 */
using ChatApp.Shared;
using UnityEngine;
using UnityEngine.UI;
public class ActivityIteamInfo : MonoBehaviour
{
    public Text name;
    public Text oldPrice;
    public Text curPrice;
    public Text balance;
    public Text canBuyNum;
    public Text buyNum;
    public Text btnText;
    public Text time;
    float _time;
    public int _saleNum;
    public int _leftNum;
    public int _canBuyNum;
    public int _buyNum;
    public int _iteamID;
    public Button btn;
    public int Index;
    const int timeSpanMs = 200;
    private int nextSendTickCount = System.Environment.TickCount;
    public int iteamID;
    // Use this for initialization
    void Start()
    {
        // The remaining time is read once here, keyed by _iteamID, so UpdateActivityInfo must
        // already have set the item for the key to match.
        _time = TimerManager.Instance.GetTimerLeft(_iteamID.ToString());
        btn.onClick.AddListener(()=> {
            Debug.LogWarning("Index : " + Index);
                GameManager.Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(250) + GameData.GetIteamName(_iteamID) + " ? ", 40, 1f, "活动商品", Index);
            });
    }

    void Update()
    {
        if (System.Environment.TickCount <= nextSendTickCount){
            return;
        }
        // Formats seconds as hours : minutes : seconds without padding; for example 3725 gives 1 :
        // 2 : 5.
        time.text = (int)_time / 3600 + " : " + (int)((_time % 3600) / 60) + " : " + (int)((_time % 3600) % 60);
        if (_time <= 0)
        {
            btnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(243);
            btn.interactable = false;
            btn.image.color = Color.black;
        }
        nextSendTickCount = System.Environment.TickCount + timeSpanMs;
    }

    public void UpdateBalanceNum(Product info)
    {
        _leftNum = info.LeftNum;
        balance.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(244) + info.LeftNum;
        _buyNum = info.SaleNum;
        buyNum.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(251) + info.SaleNum;
        // Buying stays open only while LeftNum exceeds SaleNum and is positive: 5 and 3 enable it,
        // 3 and 3 disable it.
        if (info.LeftNum > info.SaleNum && info.LeftNum > 0)
        {
            btnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(122);
            btn.interactable = true;
            btn.image.color = Color.white;
        }
        else
        {
            btnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(243);
            btn.interactable = false;
            btn.image.color = Color.black;
        }
    }

    public void UpdateActivityInfo(Product info)
    {
        // Index takes the product's Amount; the click handler sends it as the message box payload.
        Index = info.Amount;
        _canBuyNum = info.LeftNum;
        canBuyNum.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(252) + info.LeftNum;
        name.text = GameData.GetIteamName(info.ItemId);
        oldPrice.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(0) + ZendaNix.Utils.将数字转化kmb进(info.OriginalPrice);
        curPrice.text = "现价: " + ZendaNix.Utils.将数字转化kmb进(info.CurrentPrice);
        _iteamID = info.ItemId;
        UpdateBalanceNum(info);
    }
}
