/*
 * A full-screen ad page that changes scene by itself. Start starts a 15-second "OwnAD" timer, and
 * Update waits for it to run out. It then loads "GameMainPanel" when DF.XHQ_1网络_2单机 is 1, or
 * "FB_xunhuanquanLocal" otherwise. After either load it calls 白云开幕式(1) and starts a 420-second
 * timer named DF.adControlName.
 */
using UnityEngine;
using UnityEngine.UI;
// 看广告获得额外奖励的界面 全屏的  时间片完成后直接自动切换
public class AdOut : MonoBehaviour
{

    /// <summary>
    /// Update keeps running while the scene loads, so this flag makes the load request happen only
    /// once.
    /// </summary>
    bool _canChangeScene = true;
    private void Start()
    {
        TimerManager.Instance.AddTimer("OwnAD", 15, new TimerManager.TimerManagerHandler(() =>
        {
        })

          );
    }
    private void Update()
    {

        if (TimerManager.Instance.GetTimerLeft("OwnAD") <= 0&&_canChangeScene)
        {
            GameManager.Instance.加载场景中阀 = true;
            _canChangeScene =false; 
            if (DF.XHQ_1网络_2单机 == 1)
            {
                GameManager.Instance.LoadScene("GameMainPanel", new LoadSceneEvent(() =>
              {
                  Debug.Log("成功切换场景");
                  GameManager.Instance.白云开幕式(1);
                  TimerManager.Instance.AddTimer(DF.adControlName, 420, new TimerManager.TimerManagerHandlerArgs((object[] args) =>
                  { }));
              }));
            }
            else
            {
                GameManager.Instance.LoadScene("FB_xunhuanquanLocal", new LoadSceneEvent(() =>
              {
                  Debug.LogWarning("成功切换场景 获得看广告奖励");
                  GameManager.Instance.白云开幕式(1);
                  TimerManager.Instance.AddTimer(DF.adControlName, 420, new TimerManager.TimerManagerHandlerArgs((object[] args) =>
                  { }));
              }));
            }
        }
    }
}
