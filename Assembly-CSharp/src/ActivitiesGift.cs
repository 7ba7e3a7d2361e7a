/*
 * Shows one gift bundle from a KacData record and, on button press, opens a purchase confirmation
 * box carrying that record; UpdateGiftData must run before any click, since the handler reads the
 * stored record.
 */
using ChatApp.Shared;
using UnityEngine;
using UnityEngine.UI;

public class ActivitiesGift : MonoBehaviour
{
    public Text giftName;
    public Text Price;
    public Text info;
    public Text time;
    public Button btn;
    KacData data;
    // Use this for initialization
    void Start()
    {
        btn.onClick.AddListener(() =>
            {
                // The prompt joins localized lines with the gift's name, price and description.
                GameManager.Instance.OpenMessageBox(Singleton<TextDataManger>.Instance.LocalLanguageDesc(1) + " <color=#90EE90><b>" + data.Name + "</b></color>  ? \n" + Singleton<TextDataManger>.Instance.LocalLanguageDesc(0) + " : " + Singleton<TextDataManger>.Instance.LocalLanguageDesc(225) + " " + data.Price + "\n" + Singleton<TextDataManger>.Instance.LocalLanguageDesc(226) + data.introduce, 40, 1f, "购买礼包", data);
            });
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateGiftData(KacData infodata)
    {
        data = infodata;
        giftName.text = infodata.Name;
        Price.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc(225) + " " + infodata.Price;
        info.text = infodata.introduce; ;
    }
}
