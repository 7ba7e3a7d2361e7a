/*
 * A plain container of four public int fields: id, rarity, type and count.
 */
using UnityEngine;

public class IteamInfo
{
    public int id;
    public int rarity;
    public int type;
    public int count;
}
