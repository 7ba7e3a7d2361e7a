/*
 * Fills the player's own leaderboard row from local data rather than from the server. The rank
 * text is hidden, and the score is DF.jjcScore unless the mode is Layer, where DataBoNum replaces
 * it; info.Lever needs at least four entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingPanel_userfulInfo : MonoBehaviour {

    public Text rank;
    public Text username;
    public Text score;

    public Text icon_bao;
    public Text icon_mo;
    public Text icon_she;
    public Text icon_pao;

    public void UpdateInfo(ATM.PlayerData info)
    {
        username.text = info.Name;
        score.text = DF.jjcScore.ToString();
        rank.gameObject.SetActive(false);

        if (DF.rankSelect == RankSelect.Layer)
        {
            score.text = info.DataBoNum.ToString();
        }
        icon_bao.text = (info.Lever[0]).ToString();
        icon_mo.text = (info.Lever[1]).ToString();
        icon_she.text = (info.Lever[2]).ToString();
        icon_pao.text = (info.Lever[3]).ToString();
    }
}
