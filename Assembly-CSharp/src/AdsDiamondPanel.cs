/*
 * Shows the diamond and coin reward ranges for watching an ad, as "min ~ max".
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsDiamondPanel : MonoBehaviour
{
   public int num;
    public Text diamondNumtext;
    public Text coinNumText;

    void Start()
    {
        UpdateDiamondAndCoinNum();

    }

    /// <summary>
    /// 计算广告获得的额外奖励
    /// </summary>
    public void UpdateDiamondAndCoinNum(){
        // Outside network mode the ranges always use an ad count of 1. In network mode they use
        // DF.playerData.AdsTimes.
        int _adTime = 1;
        if (DF.XHQ_1网络_2单机 == 1)
        {
            _adTime = DF.playerData.AdsTimes;
        }
        int[] diamondNum = ATM.ATMTools.DiamondNumRangADS(_adTime);
        int[] coinNum = ATM.ATMTools.CoinNumRangeADS(_adTime);
        diamondNumtext.text = diamondNum[0] + " ~ " + diamondNum[1] ;
        coinNumText.text = coinNum[0] + " ~ " + coinNum[1] ;

    }
}
