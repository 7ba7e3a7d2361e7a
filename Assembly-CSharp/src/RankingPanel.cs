/*
 * Shows a paged leaderboard in one of two modes held in DF.rankSelect: JJC, fetched with
 * ArenaLeaderBoards, and Layer, fetched with LayerLeaderBoards. The toggles switch the mode and
 * fetch, while the next and back buttons move the page counter in DF and schedule a request. Each
 * response writes the server's page index and page count back into DF and sets which nav buttons
 * show. It then goes through CheckRankInfoAndShow and IntRankList to UpdateInfo, which fills up to
 * five child rows of rankInfo. Mode and page live in DF, not in this panel.
 */
using ChatApp.Shared;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingPanel : MonoBehaviour {

    public Image rankPanelTitle;
    public Sprite rankPanelTitle_english;
    public Sprite rankPanelTitle_chinese;
    

    public Button quiteBtn;
    public Button over;
    public Button back;

    public Text scroeOrLayer;    

    public Toggle jjc_Tog;
    public Text jjcLabel;
    public Toggle layer_Tog;
    public Text layerLabelText;

    public Text nameTitleText;
    public Text townerTitleText;

    /// <summary>
    /// Set in Awake to the most recently woken panel, giving other code a route to its public
    /// methods.
    /// </summary>
    public static RankingPanel instance;

    public Transform rankInfo;
    public Transform userInfo;
    /// <summary>
    /// The last non-empty list handed to IntRankList; rows are copied from it.
    /// </summary>
    List<Player> _netInfo;
    void Awake()
    {
        instance = this;
    }

    void Start () {

        scroeOrLayer.text = TextDataManger.Instance.LocalLanguageDesc(500);
        nameTitleText.text = TextDataManger.Instance.LocalLanguageDesc(501);
        townerTitleText.text = TextDataManger.Instance.LocalLanguageDesc(502);
        jjcLabel.text= TextDataManger.Instance.LocalLanguageDesc(854);
        layerLabelText.text= TextDataManger.Instance.LocalLanguageDesc(855);
        if (DF.language == 1)
        {
            rankPanelTitle.sprite = rankPanelTitle_english;
        }
        else
        {
            rankPanelTitle.sprite = rankPanelTitle_chinese;
        }
        rankPanelTitle.SetNativeSize();

        quiteBtn.onClick.AddListener(() => {
            UIManager.Instance.CloseUI(EnumUIType.RankingPanel);
        });

        over.onClick.AddListener(() => {
            // Advances only while both the requested page and the last page the server reported
            // are below the server's page count; on page 3 of 3 the click does nothing.
            if(DF.rankSelect == RankSelect.JJC &&
                DF.JJCPageNum < DF.netJJCMaxpage&&
                DF.netJJCpage< DF.netJJCMaxpage)
            {
                DF.JJCPageNum += 1;
                // Cancelling first means clicks within 0.3 s send one request, for the final page:
                // two fast clicks from page 1 ask for page 3. Invoke finds the method by its name
                // string, so renaming the method silently stops the request.
                CancelInvoke("SendJJCRankListReq");
                Invoke("SendJJCRankListReq", 0.3f);
            }
            else if(DF.rankSelect == RankSelect.Layer&&
                DF.LayerPageNum < DF.netLayerMaxPageNum&&
                DF.netLayerPageNum< DF.netLayerMaxPageNum)
            {
                DF.LayerPageNum += 1;
                CancelInvoke("SendLayerRankListReq");
                Invoke("SendLayerRankListReq", 0.3f);
            }
        });

        back.onClick.AddListener(() => {
            // Mirrors the next button: page 1 cannot step back.
            if (DF.rankSelect == RankSelect.JJC && 
                DF.JJCPageNum >1 &&
                DF.netJJCpage>1)
            {
                DF.JJCPageNum -= 1;
                CancelInvoke("SendJJCRankListReq");
                Invoke("SendJJCRankListReq", 0.3f);

            }
            else if(DF.rankSelect == RankSelect.Layer &&
                DF.LayerPageNum >1&&
                DF.netLayerPageNum>1) {
                DF.LayerPageNum -= 1;
                CancelInvoke("SendLayerRankListReq");
                Invoke("SendLayerRankListReq", 0.3f);

            }
        });

        jjc_Tog.onValueChanged.AddListener((bool value) => {
            if (value)
            {
                jjcLabel.color = Color.white;
            }
            else
            {
                jjcLabel.color = Color.yellow;
            }
            // Turning a toggle on fetches only when the mode actually changes, so re-selecting the
            // current tab does not refetch; the label colour changes either way.
            if (value&&DF.rankSelect!=RankSelect.JJC)
            {
                scroeOrLayer.text = TextDataManger.Instance.LocalLanguageDesc(500);
                DF.rankSelect = RankSelect.JJC;

                SendJJCRankListReq();
            }
        });

        layer_Tog.onValueChanged.AddListener((bool value) => {
            if (value)
            {
                layerLabelText.color = Color.white;
            }
            else
            {
                layerLabelText.color = Color.yellow;
            }
            if (value && DF.rankSelect != RankSelect.Layer)
            {
                scroeOrLayer.text = TextDataManger.Instance.LocalLanguageDesc(838);
                DF.rankSelect = RankSelect.Layer;
                SendLayerRankListReq();
            }
        });
    }

    async void SendJJCRankListReq()
    {
        //立即发送请求
        var response = await NetManager.Instance.GameService.ArenaLeaderBoards(DF.JJCPageNum);//JJC
        if (response != null)
        {
            // A response that arrives after the panel has closed is dropped.
            if (UIManager.Instance.IsOpen(EnumUIType.RankingPanel))
            {
                var data = response.Players;
                DF.netJJCpage = response.PageIndex;
                // The local page is overwritten with the server's index, so the counter follows
                // whatever page the server returned.
                DF.JJCPageNum = response.PageIndex;
                DF.netJJCMaxpage = response.TotalPage;

                // From page 12 on, the next button stays hidden even if the server reports more
                // pages.
                if (DF.JJCPageNum >= 12)
                {
                    over.gameObject.SetActive(false);
                }
                else
                {
                    over.gameObject.SetActive(response.HasNext);

                }
                back.gameObject.SetActive(response.HasPrev);

                CheckRankInfoAndShow(data, response.PageIndex);
            }
        }
    }

    async void SendLayerRankListReq()
    {
        //立即发送请求
        var response = await NetManager.Instance.GameService.LayerLeaderBoards(DF.LayerPageNum);
        if (response != null)
        {
            if (UIManager.Instance.IsOpen(EnumUIType.RankingPanel))
            {
                DF.netLayerPageNum = response.PageIndex;
                DF.LayerPageNum = response.PageIndex;
                DF.netLayerMaxPageNum = response.TotalPage;

                // The Layer list has the same cut-off at page 4.
                if (DF.LayerPageNum >= 4)
                {

                    over.gameObject.SetActive(false);
                }
                else
                {
                    over.gameObject.SetActive(response.HasNext);

                }
                back.gameObject.SetActive(response.HasPrev);

                CheckRankInfoAndShow(response.Players, response.PageIndex);
            }
        }
    }

    /// <summary>
    /// 处理排行榜显示列表失败
    /// </summary>
    public void DealWithNoRankInfoList()
    {
        Debug.Log(" DealWithNoRankInfoList ");
        GameManager.Instance.CloseWaitingPanel();
        // An empty list makes IntRankList hide all rows and both nav buttons and show its HUD
        // message.
        IntRankList(new List<Player>(), 1);

        //消息弹窗：数据加载失败，重新加载游戏场景
        DF.rankSelect = RankSelect.JJC;
        GameManager.Instance.OpenMessageBox(TextDataManger.Instance.LocalLanguageDesc(9), 40, 1f, "重新加载游戏场景", null);
    }

    /// <summary>
    /// 检查排行榜数据
    /// </summary>
    /// <param name="data"></param>
    /// <param name="page"></param>
    public void CheckRankInfoAndShow(List<Player> data,int page)
    {
        GameManager.Instance.CloseWaitingPanel();
        Debug.Log(" ==  CheckRankInfoAndShow");
        IntRankList( data,page);
    }
    /// <summary>
    /// 初始化排行榜
    /// </summary>
    public void IntRankList(List<Player> data,int page)
    {
        // Every child of rankInfo is hidden first, so rows from a previous page never stay
        // visible.
        for (int i = 0; i < rankInfo.childCount; i++)
        {
            rankInfo.GetChild(i).gameObject.SetActive(false);
        }
        if (data == null || data.Count==0)
        {
            back.gameObject.SetActive(false);
            over.gameObject.SetActive(false);
            GameManager.Instance.ShowHUD(TextDataManger.Instance.LocalLanguageDesc(10));
            return;
        }
       _netInfo = data;
        List<Player> dataSend = new List<Player>();
        // At most five entries are shown: a list of 8 sends its first 5, and a list of 3 sends all
        // 3.
        if (data.Count <= 5)
        {
            for (int i = 0; i < data.Count; i++)
            {
                dataSend.Add(_netInfo[i]);
            }
        }
        else {
            for (int i = 0; i < 5; i++)
            {
                dataSend.Add(_netInfo[i]);
            }
        }
        UpdateInfo(dataSend,page);
    }

    public void UpdateInfo(List<Player> info,int page)
    {
        // The player's own row shows only in JJC mode.
        if (DF.rankSelect == RankSelect.JJC)
        {
            userInfo.gameObject.SetActive(true);
            userInfo.GetComponent<RankingPanel_userfulInfo>().UpdateInfo(DF.playerData);
        }
        else
        {
            userInfo.gameObject.SetActive(false);
        }

        // rankInfo must have at least five children, and info can hold at most as many entries as
        // there are children.
        for (int i=0;i<5;i++)
        {
            rankInfo.GetChild(i).gameObject.SetActive(false);
        }
        if (info==null||info.Count==0)
        {
            GameManager.Instance.ShowHUD(TextDataManger.Instance.LocalLanguageDesc(405));
            return;
        }

        for (int i = 0; i < info.Count; i++)
        {           

            rankInfo.GetChild(i).gameObject.SetActive(true);
            // Rank continues across pages at five per page: page 3 with row index 0 gives 5 × 2 +
            // 0 + 1 = 11.
            rankInfo.GetChild(i).GetComponent<RankingPanel_PlayerInfo>().rank.text = (5 * (page - 1) + i + 1).ToString();
            rankInfo.GetChild(i).GetComponent<RankingPanel_PlayerInfo>().UpdateInfo(info[i]);
        }
    }


}
