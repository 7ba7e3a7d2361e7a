/*
 * ActivityOnlineTime holds one online-time reward step, and ActivityOnlineTimeInfo shows it as a
 * row whose button counts down to the step's target time. UpdateActivityInfo sets the row's state
 * once from DF.onlineStage and DF.onLineTime. Update then calls 使按钮变化 every 500 ms to refresh the
 * countdown and enable the button once the time is reached. BtnState keeps the button's
 * interactivity and colors in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActivityOnlineTime
{
    public int type;
    public int targetTime;
    public string name;
}

public class ActivityOnlineTimeInfo : MonoBehaviour
{
    public ActivityOnlineTime _info;
    public Text text;
    public Text btnText;
    int _targetTime;
    public int idNum;
    //300 = 5分钟      60 = 1分钟
    public int 累计时间 = 15 * 60;
    //累计信息   次数    达到条件信息
    public List<int> 每个累计时间 = new List<int>()
      {
          0,10,20,40,60
      };
    public Button btn;
    int nextSendTickCount;
    const int timeSpanMs = 500;
    
    void Start()
    {
        btn.onClick.AddListener(() =>
        {
            SendOnlineRewardMessage(idNum);
            ActivityPanel.Instance.typeNum = _info.type;
        });
    }
    void Update()
    {
        if (System.Environment.TickCount <= nextSendTickCount)
        {
            return;
        }
        使按钮变化();
        nextSendTickCount = System.Environment.TickCount + timeSpanMs;
    }
    void SendOnlineRewardMessage(int num)
    {
    }

    public void UpdateActivityInfo(ActivityOnlineTime info)
    {
        _info = info;
        idNum = info.type;
        text.text = info.name;
        _targetTime = info.targetTime;
        // The row is live only when DF.onlineStage at this type is 1; any other value shows a
        // fixed localized text with the button disabled.
        if (DF.onlineStage[idNum] == 1)
        {
            if (_targetTime - DF.onLineTime <= 0)
            {
                BtnState(true);
                btnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(237);
            }
            else
            {
                BtnState(false);
                // Example: a target of 900 with 125 seconds online leaves 775, shown as 0 : 12 :
                // 55.
                float secondsLeft = _targetTime - DF.onLineTime;
                btnText.text = (int)(secondsLeft / 3600) + " : " + (int)((secondsLeft % 3600) / 60) + " : " + (int)((secondsLeft % 3600) % 60); ;
            }
        }
        else
        {
            BtnState(false);
            btnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(238);
        }
    }
    public void 使按钮变化()
    {
        // Unlike UpdateActivityInfo, the countdown branch here only rewrites the text and leaves
        // the button state as it was, and nothing changes when the stage is not 1.
        if (DF.onlineStage[idNum] == 1)
        {
            if (_targetTime - DF.onLineTime <= 0)
            {
                BtnState(true);
                btnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(237);
            }
            else
            {
                float secondsLeft = _targetTime - DF.onLineTime;
                btnText.text = (int)(secondsLeft / 3600) + " : " + (int)((secondsLeft % 3600) / 60) + " : " + (int)((secondsLeft % 3600) % 60); ;
            }
        }
    }
    public void BtnState(bool clickable)
    {
        if (clickable)
        {
            btn.interactable = true;
            btn.image.color = Color.white;
            btnText.color = Color.black;
        }
        else
        {
            btn.interactable = false;
            btn.image.color = Color.black;
            btnText.color = Color.white;
        }
    }
}
