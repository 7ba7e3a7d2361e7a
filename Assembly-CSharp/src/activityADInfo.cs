/*
 * One sign-in reward row. UpdateActivityInfo shows the required day and sets the button to
 * claimed, claimable or progress from DF.SignData and DF.SignStage. A click, throttled by the
 * shared AdsSign timer, calls SendAdsSignMessage, which requests the reward for this row's day.
 */
using UnityEngine;
using UnityEngine.UI;

public class activityADInfo : MonoBehaviour
{
    public int Type;
    public Text DataText;
    public Text InfoText;
    public Text btnText;
    public Button btn;
    string savedInfo;
    bool _isRewarding = false;
    // Use this for initialization
    void Start()
    {
        btn.onClick.AddListener(() =>
            {
                // A timer of 2 is started on each accepted click; clicks while it still runs only
                // show a localized message.
                if (TimerManager.Instance.GetTimerLeft("AdsSign") <= 0)
                {
                    TimerManager.Instance.AddTimer("AdsSign", 2);
                    SendAdsSignMessage(Type);
                }
                else
                {
                    GameManager.Instance.ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(376));
                }
            });
    }

    public async void SendAdsSignMessage(int rewardType)
    {
        // _isRewarding blocks a second request while one is awaiting, and it is cleared before the
        // response is handled.
        if (_isRewarding)
        {
            return;
        }
        _isRewarding = true;

        DF.RewardType = rewardType;
        var response = await NetManager.Instance.GameService.PangolinReward(rewardType);
        _isRewarding = false;
        if (response != null)
        {
            GameManager.Instance.AwardPanel(response.ItemDic);
        }
        else
        {
            // A null response marks this day as claimed locally and redraws the row with the saved
            // text, which disables the button.
            DF.SignStage.Add(Type);     
            GameManager.Instance.ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(238));
            UpdateActivityInfo(savedInfo, Type);
        }
    }

    public void UpdateActivityInfo(string info, int targetDay)
    {
        savedInfo = info;
        DataText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(239) + " <color=orange>" + targetDay + "</color>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc(240);
        InfoText.text = info;
        Type = targetDay;
        // Example: SignData 3 with targetDay 7 shows 3 / 7 with the button disabled; SignData 7
        // enables the button unless SignStage already has 7.
        if (DF.SignData >= targetDay)
        {
            if(DF.SignStage.Contains(targetDay))
            {
                btnText.color = Color.gray;
                btnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(238);
                btn.interactable = false;
                btn.image.color = Color.black;
            }
            else
            {
                btnText.color = Color.white;
                btnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(237);
                btn.interactable = true;
                btn.image.color = Color.white;
            }
        }
        else
        {
            btnText.color = Color.white;
            btnText.text = DF.SignData + " / " + targetDay;
            btn.interactable = false;
            btn.image.color = Color.black;
        }
    }
}
