using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One book set of the 藏经阁; its button asks through the "藏经阁" box, then GetBuyBookLibrary buys it.</summary>
public class MyCJGSample : MonoBehaviour
{
    public Text booksText;
    public Button buyBtn;
    public int[] books = new int[0];

    void Start()
    {
        buyBtn.onClick.AddListener(() =>
        {
            GameManager.Instance.OpenMessageBox(booksText.text + " ?", 40, 1f, "藏经阁", transform.GetSiblingIndex());
        });
    }

    public void UpdateInfo(int[] bookIds)
    {
        books = bookIds;
        var names = new List<string>();
        foreach (int id in books)
        {
            names.Add(GameData.GetIteamName(id));
        }
        booksText.text = string.Join(" ", names);
    }

    /// <summary>The reply is the 魔石 left, -2 too few 魔石, -1 refused; the books go to the backpack.</summary>
    public async void GetBuyBookLibrary()
    {
        int res = await NetManager.Instance.GameService.BuyBookLibrary(books);
        if (res < 0)
        {
            GameManager.Instance.ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(res == -2 ? 354 : 243));
            return;
        }
        DF.playerData.Diamond = res;
        var bookList = new List<int>(books);
        GameManager.Instance.BackPackAddIteamList(bookList);
        GameManager.Instance.AwardIteam(5, 0, 0, bookList, false);
        GameManager.Instance.GetcjgLeftNum();
    }
}
