/*
 * One newcomer reward row. UpdateNPInfo stores the text and day and calls CheckState, which
 * compares DF._MoeSinIndex and DF._MoeSinRewardedList with that day to set the button. A click,
 * throttled by the NPGift timer, calls SendGetNPGift, which requests the reward and then calls
 * CheckState again whatever the outcome.
 */
using UnityEngine;
using UnityEngine.UI;

public class activityNPInfo : MonoBehaviour
{
    public Text contentStr;
    public Button getBtn;
    public Text btnText;
    int type;
    bool _isCuteNew;
    // Use this for initialization
    void Start()
    {
        // Clears listeners added in code before adding the single click handler, so the handler is
        // not attached twice.
        getBtn.onClick.RemoveAllListeners();
        getBtn.onClick.AddListener(()=> {
            if (TimerManager.Instance.GetTimerLeft("NPGift") <= 0)
            {
                TimerManager.Instance.AddTimer("NPGift", 2, () => {
                });
                SendGetNPGift();
            }
        });
    }

    async void SendGetNPGift()
    {
        if (_isCuteNew)
        {
            Debug.Log("正处于萌新领取奖励状态。 无法多次申请");
            return;
        }
        _isCuteNew = true;

        var response = await NetManager.Instance.GameService.CuteNewRewards(type);
        _isCuteNew = false;
        if (response != null)
        {
            // Results -1 and -2 show different localized messages; 1 records the day as rewarded,
            // adds the items to the backpack and shows them; any other value does nothing here.
            switch (response.Result)
            {
                case -1:
                    GameManager.Instance.ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(426));
                    break;
                case -2:
                    GameManager.Instance.ShowHUD(Singleton<TextDataManger>.Instance.LocalLanguageDesc(428));
                    break;
                case 1:
                    DF._MoeSinRewardedList.Add(type);
                    GameManager.Instance.BackPackAddIteamList(response.ItemDic);
                    GameManager.Instance.AwardIteam((int)ItemSources.萌新, 0, 0, response.ItemDic, false);
                    break;
            }

        }
        CheckState();
    }

    public void UpdateNPInfo(string content, int day)
    {
        contentStr.text = content;
        type = day;
        CheckState();
    }

    void CheckState()
    {
        if (DF._MoeSinIndex >= type)
        {
            if (DF._MoeSinRewardedList.Contains(type))
            {
                getBtn.interactable = false;
                btnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(238);
            }
            else
            {
                getBtn.interactable = true;
                btnText.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(237);
            }
        }
        else
        {
            getBtn.interactable = false;
            // Shows progress such as 2 / 5 when the reached index is below this day, with the
            // button disabled.
            btnText.text = DF._MoeSinIndex + " / " + type;
        }   
    }
}
