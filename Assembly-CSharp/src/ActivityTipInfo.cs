/*
 * A tab toggle on the activity panel that switches pages and manages that page's red dot. When it
 * is switched on for a page other than the one shown, it sets ActivityPanel.Instance.page to its
 * type, asks the panel to refresh, and removes the page's entry from the shared ScrUILeftPanle
 * red-dot list. Update runs CheckRedPot every 500 ms. CheckRedPot shows the tab's dot only while
 * three things hold: the page's entry is still in that list, this tab has not switched pages since
 * Start, and RedPotManger.activityBtnNum equals 1. The field type drives both the switch and the
 * dot check, and only UpdateTipInfo or the inspector sets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ChatApp.Shared;
public class ActivityTipInfo : MonoBehaviour
{
    public Text toggleText;
    public Toggle toggle;
    public Image redPot;
    public int togNum;
    public int type;


    /// <summary>
    /// The tick count before which Update skips its work. It starts at the tick of construction, so
    /// the first check runs as soon as the tick count moves past that.
    /// </summary>
    int nextSendTickCount = Environment.TickCount;
    const int timeSpanMs = 500;

    // Start is called before the first frame update
    void Start()
    {
        // Resets to 1 on each Start. Every page switch made by this tab raises it, and CheckRedPot
        // hides the dot once it is no longer 1.
        togNum=1;
        toggle.onValueChanged.AddListener((bool isOn) =>
        {
            // Turning the toggle off, or an on-event for the page already shown, goes to the else
            // branch and only colours the label yellow.
            if(isOn&&ActivityPanel.Instance.page !=type)
            {
                togNum++;
                toggleText.color=Color.white;
                Debug.Log("type : "+type);
                ActivityPanel.Instance.page = type;
                switch (type)
                {
                    case 1:
                      ActivityPanel.Instance.UpdateActivityInfo();
                      // Clears the sign-in page's red-dot entry. If the list is then empty,
                      // activityBtnNum is raised here.
                      if(ScrUILeftPanle.Instance.ActivityRedPotType.Contains(ActivityRedPot.SignDays))
                       {
                          ScrUILeftPanle.Instance.ActivityRedPotType.Remove(ActivityRedPot.SignDays);
                       }
                      if(ScrUILeftPanle.Instance.ActivityRedPotType.Count==0)
                       {
                          RedPotManger.activityBtnNum++;
                       }
                        break;
                    case 2:
                        // 商品活动 
                          Debug.Log("SendGoodListMessage");
                          ActivityPanel.Instance.UpdateActivityInfo();
                          if(ScrUILeftPanle.Instance.ActivityRedPotType.Contains(ActivityRedPot.products))
                                {
                                    ScrUILeftPanle.Instance.ActivityRedPotType.Remove(ActivityRedPot.products);
                                }
                          if(ScrUILeftPanle.Instance.ActivityRedPotType.Count==0)
                                {
                                    RedPotManger.activityBtnNum++;
                                }

                        break;
                    case 3:
                        // 在线活动

                        Debug.Log("SendOnlineStateMessage");
                        // Page 3 makes a row per entry, so the rows of an earlier visit go first.
                        for (int i = 0; i < ActivityPanel.Instance.onlineACSP.childCount; i++)
                        {
                            // Destroy only takes effect at the end of the frame, so childCount and
                            // GetChild(i) stay unchanged while this loop runs.
                            Destroy(ActivityPanel.Instance.onlineACSP.GetChild(i).gameObject);
                        }
                        ActivityPanel.Instance.UpdateActivityInfo();
                        break;
                    case 4:
                        // 新人活动
                       ActivityPanel.Instance.UpdateActivityInfo();
                        if(ScrUILeftPanle.Instance.ActivityRedPotType.Contains(ActivityRedPot.NewPlayerGift))
                                {
                                    ScrUILeftPanle.Instance.ActivityRedPotType.Remove(ActivityRedPot.NewPlayerGift);
                                }
                        if(ScrUILeftPanle.Instance.ActivityRedPotType.Count==0)
                                {
                                    RedPotManger.activityBtnNum++;
                                }
                        break;
                    // Page 5 has no red-dot entry, so it only refreshes.
                    case 5:
                        ActivityPanel.Instance.UpdateActivityInfo();
                        break;
                }
             // Runs after every page, including 3 and 5. For example, if SignDays was the last
             // entry, activityBtnNum rises by 2 in total: once inside case 1 and once here.
             if (ScrUILeftPanle.Instance.ActivityRedPotType.Count == 0)
                       {
                         RedPotManger.activityBtnNum++;
                        }
            }
            else
            {
                toggleText.color=Color.yellow;
            }
        });
    }

    // Update is called once per frame
    void Update()
    {

         // Throttles CheckRedPot to about one call every 500 ms instead of one per frame.
         if (Environment.TickCount <= nextSendTickCount)
        {
            return;
        }
        CheckRedPot();
        nextSendTickCount = Environment.TickCount + timeSpanMs;
    }

    void CheckRedPot()
    {
        // Types 1 and 5, and any other type without a case, never change redPot's active state.
        switch (type)
            {
                case 1:
                    break;
                case 2:
                    redPot.gameObject.SetActive(ScrUILeftPanle.Instance.ActivityRedPotType.Contains(ActivityRedPot.products)&&togNum==1&&RedPotManger.activityBtnNum==1);
                    break;
                case 3:
                    redPot.gameObject.SetActive(ScrUILeftPanle.Instance.ActivityRedPotType.Contains(ActivityRedPot.OnlineTime)&&togNum==1&&RedPotManger.activityBtnNum==1);
                    break;
                case 4:
                    redPot.gameObject.SetActive(ScrUILeftPanle.Instance.ActivityRedPotType.Contains(ActivityRedPot.NewPlayerGift)&&togNum==1&&RedPotManger.activityBtnNum==1);  
                    break;
                default:
                    break;
            }
    }
    void ShowWaitingPanel()
    {
        GameManager.Instance.ShowWaitingPanel();
    }

    /// <summary>
    /// Sets the label and the page type this tab switches to. The toggle handler and CheckRedPot
    /// both read type.
    /// </summary>
    public void UpdateTipInfo(ActivityTip info)
    {
         toggleText.text=info.name;
        type=info.type;
    }


    public void SendGoodListMessage()
    {
       
    }

    void SendOnlineStateMessage()
    {
        
    }
}
