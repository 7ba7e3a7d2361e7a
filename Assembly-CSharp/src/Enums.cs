/// <summary>
/// 界面枚举, one per panel UIManager opens and closes.
/// </summary>
public enum EnumUIType
{
    ActivityPanel,
    ApTipPanel,
    BackPackSys,
    CJGPanel,
    FubenPanel,
    JJCPanel,
    MarketPanel,
    NickNamePanel,
    RankingPanel,
    ShopPanel,
    StudySkillPanel,
}

/// <summary>
/// 排行榜页签: 竞技场积分 or 层数.
/// </summary>
public enum RankSelect
{
    JJC,
    Layer,
}

/// <summary>
/// 副本图标; none marks a slot already placed by FubenPanel.
/// </summary>
public enum FubenIcon
{
    none,
    心魔之路,
    藏经阁,
    绿圈,
    鹿大师,
}

/// <summary>
/// 商城页签.
/// </summary>
public enum ShopType
{
    积分部,
    充值部,
    兑换部,
    礼包部,
    Vip部,
}

/// <summary>
/// Passed cast to int as the font size of OpenMessageBox.
/// </summary>
public enum MessageBoxType
{
    类型切换普通 = 40,
    类型切换边栏 = 35,
}

/// <summary>
/// 物品来源, cast to int as the type of AwardIteam: 5 only closes the award panel.
/// </summary>
public enum ItemSources
{
    萌新 = 5,
}

/// <summary>
/// 贴图画质.
/// </summary>
public enum QualityLayer
{
    low,
    center,
    hight,
}

/// <summary>
/// 四座塔, in the order of the tower ids 0 to 3.
/// </summary>
public enum TowerType
{
    太阳塔,
    魔法塔,
    弓箭塔,
    大炮塔,
}

/// <summary>
/// 小兵说话气泡: think or chat.
/// </summary>
public enum MsgBox
{
    think,
    chat,
}

/// <summary>
/// 活动按钮红点的原因.
/// </summary>
public enum ActivityRedPot
{
    SignDays,
    products,
    OnlineTime,
    NewPlayerGift,
}

/// <summary>
/// 商城按钮红点的原因.
/// </summary>
public enum ShopRedPot
{
    ads,
    gift,
}

/// <summary>
/// 绿圈信息栏的条目.
/// </summary>
public enum XHQRankInfotype
{
    Enemy,
}
