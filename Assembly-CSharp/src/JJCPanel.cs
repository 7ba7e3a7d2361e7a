/*
 * Each time the panel is enabled it asks the server for arena opponents and fills one row per
 * opponent under rankInfo with nickname, rank points and up to four tower levels, hiding any row
 * without an opponent. Row buttons are wired only once in Start, and each reads _players when
 * clicked, so they always act on the list stored by the latest fetch. OnBattle turns the chosen
 * opponent into enemy battle data, closes all UI and loads the "JJC" scene.
 */
using ChatApp.Shared;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 竞技场面板: 剩余挑战次数和对手 (ArenaOpponents), rankInfo 下一行一个; 第 i 行的按钮调 OnBattle(第 i 个对手),
/// 在竞技场场景 "JJC" 里由 JJCManagerCC 打.
/// </summary>
public class JJCPanel : MonoBehaviour
{
    public static JJCPanel Instance;

    public Text jjcNumText;
    public Transform rankInfo;
    public Button quiteBtn;

    private Player[] _players;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        quiteBtn.onClick.AddListener(() => UIManager.Instance.CloseUI(EnumUIType.JJCPanel));
        for (int i = 0; i < rankInfo.childCount; i++)
        {
            // Each lambda needs its own copy of the row number; capturing i itself would give
            // every button the final loop value, childCount.
            int index = i;
            rankInfo.GetChild(i).GetComponent<Button>().onClick.AddListener(() => OnBattle(_players[index]));
        }
    }

    void OnEnable()
    {
        IntJJCpanel();
    }

    public async void IntJJCpanel()
    {
        jjcNumText.text = TextDataManger.Instance.LocalLanguageDesc(626) + DF.jjcNum + TextDataManger.Instance.LocalLanguageDesc(627);
        // The count text is already set before this await, and a null reply hides every row.
        _players = await NetManager.Instance.GameService.ArenaOpponents();
        for (int i = 0; i < rankInfo.childCount; i++)
        {
            bool has = _players != null && i < _players.Length;
            rankInfo.GetChild(i).gameObject.SetActive(has);
            if (has)
            {
                string levels = "";
                // At most four levels are joined; towers at levels 3, 5, 2, 7, 9 give "3/5/2/7",
                // and fewer towers just give a shorter string.
                for (int j = 0; j < 4 && j < _players[i].TowersData.Count; j++)
                {
                    levels += (j > 0 ? "/" : "") + _players[i].TowersData[j].Level;
                }
                rankInfo.GetChild(i).GetComponent<Text>().text = _players[i].Nickname + "  " + _players[i].RankPoint + TextDataManger.Instance.LocalLanguageDesc(385)
                    + "  LV " + levels;
            }
        }
    }

    public void OnBattle(Player opponent)
    {
        // The enemy data has to be in place before the scene loads; the next line derives DF.eDt
        // from it, so the two lines must stay in this order.
        DF.enemyData = ATM.ATMTools.ChangeTDClientToPlayData(opponent);
        DF.eDt = GameData.LoadingPDtByTCP(DF.enemyData);
        UIManager.Instance.CloseUIAll();
        GameManager.Instance.LoadScene("JJC", () => GameManager.Instance.白云开幕式());
    }
}
