/*
 * Shows one limited-sale product as a toggle row with icon, name and status label, and sends that
 * product to ActivityTipIteamInfo.Instance when the toggle turns on.
 */
using ChatApp.Shared;
using UnityEngine;
using UnityEngine.UI;

public class ActivityIteam : MonoBehaviour
{
    //icon 名字    状态
    public Image Img;
    public Toggle Select;
    public Text Name;
    public Text state;
    public Product _info;
    // Use this for initialization
    void Start()
    {
        Select.onValueChanged.AddListener((value) =>
            {
                // Switching off, as a ToggleGroup does to the previous row, is ignored.
                if (value)
                {
                    ActivityTipIteamInfo.Instance.UpdateTipInfo(_info);
                }
            });
    }

    public void UpdateActivityInfo(Product info)
    {
        _info = info;
        Img.sprite = ResManger.instance.LoadSprite(GameData.GetIteamIcon(info.ItemId));
        Name.text = GameData.GetIteamName(info.ItemId);
        // Checks run in order and the first match wins, so a sold-out product that has also
        // expired shows only the sold-out text; purchases are counted by info.Amount against
        // LimitTimes.
        if(info.LeftNum <= 0)
        {
            state.gameObject.SetActive(true);
            state.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(802);
        }
        else if(DF.playerData.hasBuyACIteam.ContainsKey(info.Amount)&&DF.playerData.hasBuyACIteam[info.Amount]>=info.LimitTimes)
        {
            state.gameObject.SetActive(true);
            state.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(803);
        }
        else if((info.ExpireDate - System.DateTime.Now).TotalSeconds <= 0)
        {
            state.gameObject.SetActive(true);
            state.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(804);
        }
        else
        {
            state.gameObject.SetActive(false);
        }
    }
}
