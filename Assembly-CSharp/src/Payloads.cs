using System;
using System.Collections.Generic;

/// <summary>
/// 场景加载完成后的回调.
/// </summary>
public delegate void LoadSceneEvent();

/// <summary>
/// 一级VIP: its range of 累计消费海棠币 [DHQCoast, NextCoast), its time scale and its perks.
/// </summary>
public class VipSample
{
    public int lv;
    public int DHQCoast;
    public int NextCoast;
    public float timeScale;
    public List<string> vipInfo = new List<string>();
}

/// <summary>
/// 礼包 shown by ActivitiesGift and bought through the "购买礼包" box.
/// </summary>
public class KacData
{
    public string Name;
    public string introduce;
    public int Price;
}

/// <summary>
/// 商品 of the "购买商品" box.
/// </summary>
public class CommodityData
{
    public string Name;
}

/// <summary>
/// 交易行 order of the "交易行" box: type 1 buys, 2 sells.
/// </summary>
public class MarketSendInfo
{
    public int iteamID;
    public int type;
    public int count;
}

/// <summary>
/// 塔的临时属性, kept by ScrTowerCC.
/// </summary>
[Serializable]
public class TempTowerAttr
{
    public double HpCur;
    public double HpMax;
    public double BombRG;
    public TowerType Type;
}

/// <summary>
/// 竞技场塔属性: Family 0 is the player's side, 1 the opponent's.
/// </summary>
public class TrAttr
{
    public TowerType Type;
    public int Family;
    public float HpCur;
    public float HpMax;
    public float AtkSP;
    public float AtkRG;
    public int AtkAA;
    public List<int> SkIds;
}
