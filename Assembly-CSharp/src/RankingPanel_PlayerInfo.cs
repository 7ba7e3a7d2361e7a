/*
 * Fills one leaderboard row from a Player. The score column shows Layer in Layer mode and
 * RankPoint otherwise, and the row turns red when the nickname equals DF.playerData.Name.
 */
using ChatApp.Shared;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingPanel_PlayerInfo : MonoBehaviour
{

    public Text rank;
    public Text score;
    public Text username;
    public Text icon_bao;
    public Text icon_mo;
    public Text icon_she;
    public Text icon_pao;

    public void UpdateInfo(Player info)
    {
        username.text = info.Nickname;

        if (DF.rankSelect == RankSelect.Layer)
        {
            score.text = info.Layer.ToString();
        }
        else
        {
            score.text = info.RankPoint.ToString();
        }
        // The match is made on the nickname text alone.
        if (info.Nickname == DF.playerData.Name)
        {
            rank.color = Color.red;
            score.color = Color.red;
            username.color = Color.red;
        }
        else
        {
            rank.color = Color.white;
            score.color = Color.white;
            username.color = Color.white;
        }
        // TowersData must hold at least four entries; their Level values fill the four tower
        // columns in order, from index 0 to 3.
        List<TowerAttr> towers = info.TowersData;

        icon_bao.text =  towers[0].Level.ToString();
        icon_mo.text = towers[1].Level.ToString();
        icon_she.text = towers[2].Level.ToString();
        icon_pao.text =  towers[3].Level.ToString();

    }

}
