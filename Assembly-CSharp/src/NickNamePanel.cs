/*
 * Lets the player set a nickname. The OK button passes the input text to SureNickName.
 * SureNickName rejects an empty or non-matching name with a HUD message; otherwise it awaits the
 * server's ChangeNickname. Only a true result stores the name in DF.playerData.Name and closes all
 * UI. The close button will not close the panel while DF.playerData.Name is null or empty, so the
 * panel can be left only once a name exists.
 */
using ChatApp.Shared;
using UnityEngine;
using UnityEngine.UI;

public class NickNamePanel : MonoBehaviour {

    public InputField field;
    public Button ok;
    public Text title;
    public Text tip;
    public Button closeBtn;

    void Start()
    {
        ok.onClick.AddListener(() =>
        {
            SureNickName(field.text);
        });
        closeBtn.onClick.AddListener(() =>
        {
            if (DF.playerData.Name == null || DF.playerData.Name == string.Empty)
            {
                GameManager.Instance.ShowHUD(TextDataManger.Instance.LocalLanguageDesc(157));
            }
            else
            {
                UIManager.Instance.CloseUIAll();
            }
        });
        title.text = TextDataManger.Instance.LocalLanguageDesc(157);
        tip.text = TextDataManger.Instance.LocalLanguageDesc(100);
    }
    void Update () {

    }

    async void SureNickName(string name)
    {
        // Only the exact empty string is caught here; whitespace and any other text go on to
        // IsMatchName.
        if (name == string.Empty)
        {
            GameManager.Instance.ShowHUD(TextDataManger.Instance.LocalLanguageDesc(890));
            return;
        }
        if (!(ZendaNix.Utils.IsMatchName(name)))
        {
            GameManager.Instance.ShowHUD(" <color=#EE2C2Cff> <size=60>" + TextDataManger.Instance.LocalLanguageDesc(95) + "!</size></color> \n\r\n\r <color=#C0FF3Eff>  " + TextDataManger.Instance.LocalLanguageDesc(99) + " </color>\n\r\n\r  " + TextDataManger.Instance.LocalLanguageDesc(100));
            return;
        }
        if ((await NetManager.Instance.GameService.ChangeNickname(name)))
        {
            DF.playerData.Name = name;
            GameManager.Instance.ShowHUD(TextDataManger.Instance.LocalLanguageDesc(892));
            UIManager.Instance.CloseUIAll();
        }
        else
        {
            GameManager.Instance.ShowHUD(TextDataManger.Instance.LocalLanguageDesc(890));
        }
    }
}
