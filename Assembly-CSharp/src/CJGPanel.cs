/*
 * On every enable it awaits InitPurchaseHistory, stores the reply's LibraryTimes in DF.cjgNum,
 * then replaces the rows under playerCPNode with one cjgSample per purchase-history entry, each
 * given that entry's books.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>藏经阁: one MyCJGSample row per book set (InitPurchaseHistory) under playerCPNode.</summary>
public class CJGPanel : MonoBehaviour
{
    public static CJGPanel Instance;

    public Transform playerCPNode;
    public GameObject cjgSample; // one row, with a MyCJGSample
    public Button closeBtn;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        closeBtn.onClick.AddListener(() => UIManager.Instance.CloseUI(EnumUIType.CJGPanel));
    }

    async void OnEnable()
    {
        var res = await NetManager.Instance.GameService.InitPurchaseHistory();
        // A null reply leaves DF.cjgNum and the earlier rows as they were.
        if (res == null)
        {
            return;
        }
        DF.cjgNum = res.LibraryTimes;
        // Destroy takes effect at frame end, so childCount stays fixed during this loop.
        for (int i = 0; i < playerCPNode.childCount; i++)
        {
            Destroy(playerCPNode.GetChild(i).gameObject);
        }
        foreach (var history in res.PurchaseHistoryList)
        {
            Instantiate(cjgSample, playerCPNode).GetComponent<MyCJGSample>().UpdateInfo(history.Books.ToArray());
        }
    }
}
