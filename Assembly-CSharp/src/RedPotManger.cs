/*
 * A plain class, not a component, holding public static int counters set to 1 or 2; any code may
 * read or change them.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedPotManger
{
    //商店的红点
    //带红点的装备条目类型
    public static int shopBtnNum = 1;
    //带红点的礼包条目类型
    public static int marketBtnNum = 2;

    //副本
    //带红点的副本按钮
    public static int fubenBtnNum = 1;

    //时空界
    //Pvp
    public static int pvpBtnNum = 1;

    //排行榜
    public static int rankBtnNum = 2;

    public static int activityBtnNum = 1;

    public static int cjgBtnNum = 2;
}
