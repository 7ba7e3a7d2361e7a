/*
 * Drives the login screen. It wires buttons to show or hide the register and agreement panels,
 * checks typed credentials locally with Utils, and only then calls the gateway's RegisterAsync or
 * LoginAsync. Start hooks up the buttons, then restores the agreement flag and the saved login
 * fields from PlayerPrefs. A login click closes the screen with 白云闭幕式, sends the request one
 * second later, and arms a ten-second LongTimeSave fallback that each handled reply cancels. A
 * successful reply goes through OnLogin to LoadingMainPanel, which copies player data into DF
 * statics and loads the main scene for normal accounts.
 */
using ChatApp.Shared;
using System;
using ZendaNix;
using UnityEngine;
using UnityEngine.UI;

public class LoginUI : MonoBehaviour {
    public Button RegisterBtn;

    public Button SignInBtn;

    public Button okNameBtn;

    public Button quiteBtn;

    public InputField login_userID;

    public InputField login_password;

    public InputField register_userID;

    public InputField register_password;

    public InputField register_userName;

    public Transform registerPanel;

    /// <summary>
    /// Shown in netStatus by UpdateLoginUINetClient while connected; noClient is shown otherwise.
    /// </summary>
    public Sprite okClient;

    public Sprite noClient;

    public Text netInfo;

    public Image netStatus;

    /// <summary>
    /// Agreement panel, opened by watchXY and closed by xyOkBtn.
    /// </summary>
    public Transform nodeXY;

    public Button xyOkBtn;

    public Transform xyPanel;

    public Toggle agreeXY;

    public Button watchXY;

    /// <summary>
    /// Set in Awake, so it refers to whichever LoginUI woke last.
    /// </summary>
    public static LoginUI Instance;

    void Awake () {
        Instance = this;
    }

    /// <summary>
    /// Adds the click handlers. AddListener appends rather than replaces, so calling this a second
    /// time would run every handler twice per click.
    /// </summary>
    private void ButtonListenHandle () {

        xyOkBtn.onClick.AddListener (()=> {
            nodeXY.gameObject.SetActive (false);
        });

        RegisterBtn.onClick.AddListener (() => {
            registerPanel.gameObject.SetActive (true);
        });

        SignInBtn.onClick.AddListener (OnLoginBtnClick);

        okNameBtn.onClick.AddListener (OnRegisterSureClick);

        quiteBtn.onClick.AddListener (() => {
            registerPanel.gameObject.SetActive (false);
        });

        // Mirrors the toggle into DF.agreeXY, which OnLoginBtnClick checks, and stores it as 1 or
        // 0 so Start can restore it.
        agreeXY.onValueChanged.AddListener ((bool value) => {

            DF.agreeXY = value;

            if (value == true)
            {

                PlayerPrefs.SetInt ("agreeXY", 1);

            }
            else
                PlayerPrefs.SetInt ("agreeXY", 0);
        });

    }

    private void XYNode () {

        watchXY.onClick.AddListener (()=> {

            nodeXY.gameObject.SetActive (true);
        });

    }

    private void Start () {
        XYNode ();
        okNameBtn.enabled = true;
        SignInBtn.enabled = true;
        ButtonListenHandle ();

        // A stored value other than 1, or no key at all, leaves the agreement off, so a fresh
        // install must tick it before logging in. The listeners are already attached, so if isOn
        // changes here the toggle handler also runs and writes the same value back.
        if (PlayerPrefs.HasKey ("agreeXY"))
        {

            if (PlayerPrefs.GetInt ("agreeXY") == 1)
            {
                agreeXY.isOn = true;
                DF.agreeXY = true;

            }
            else
            {
                agreeXY.isOn = false;
                DF.agreeXY = false;
            }

        }
        else
        {
            agreeXY.isOn = false;
            DF.agreeXY = false;
        }

        // PlayerPrefs.GetString returns an empty string for a missing key, so the fields start
        // blank on first run.
        login_userID.text = PlayerPrefs.GetString ("userName");
        login_password.text = PlayerPrefs.GetString ("password");
    }

    /// <summary>
    /// Callers come here when NetVersoin is 0 or differs from GameVersoin. Text 323 covers a zero
    /// NetVersoin and text 325 covers any other mismatch. When both versions are 0, neither branch
    /// matches and no box opens.
    /// </summary>
    void NetWarning () {
        if (DF.NetVersoin == 0 && DF.NetVersoin != DF.GameVersoin) {
            GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (323) + DF.QQGroup, 45, 1f, "版本校验", null);
        } else if (DF.NetVersoin != 0 && DF.NetVersoin != DF.GameVersoin) {
            GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (325) + DF.QQGroup, 45, 1f, "版本校验", null);
        }
    }

    /// <summary>
    /// Checks the ID, then the password, then the name, and stops at the first failure with its own
    /// message. RegisterAsync is sent only when all three pass and the versions match.
    /// </summary>
    async void OnRegisterSureClick () {
        if (Utils.IsMatchID (register_userID.text) == false) { //非法ID
            Debug.LogWarning ("字母开头，允许5-16字符，允许字母数字下划线");
            GameManager.Instance.OpenMessageBox (" <color=#EE2C2Cff> <size=60>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc (95) + "!!</size></color> \n\r\n\r <color=#C0FF3Eff> " + Singleton<TextDataManger>.Instance.LocalLanguageDesc (96) + " </color>\n\r\n\r" + Singleton<TextDataManger>.Instance.LocalLanguageDesc (97), 45, 1f, "普通弹窗", null);
            return;
        } else {
            if (Utils.IsMatchPwd (register_password.text) == false) { //非法密码
                Debug.LogWarning ("以字母开头，长度在6~18之间，只能包含字母、数字和下划线");
                GameManager.Instance.OpenMessageBox (" <color=#EE2C2Cff> <size=60>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc (95) + "!</size></color> \n\r\n\r <color=#C0FF3Eff> " + Singleton<TextDataManger>.Instance.LocalLanguageDesc (98) + " </color>\n\r\n\r  " + Singleton<TextDataManger>.Instance.LocalLanguageDesc (97), 45, 1f, "普通弹窗", null);
                return;
            } else {
                if (Utils.IsMatchName (register_userName.text) == false) { //非法Name
                    Debug.LogWarning ("长度在1~14之间");
                    GameManager.Instance.OpenMessageBox (" <color=#EE2C2Cff> <size=60>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc (95) + "!</size></color> \n\r\n\r <color=#C0FF3Eff>  " + Singleton<TextDataManger>.Instance.LocalLanguageDesc (99) + " </color>\n\r\n\r  " + Singleton<TextDataManger>.Instance.LocalLanguageDesc (100), 45, 1f, "普通弹窗", null);
                    return;
                }
                if (DF.NetVersoin == 0 || DF.NetVersoin != DF.GameVersoin) {
                    NetWarning ();
                }
                else { //等待发送服务器验证
                    // Disabled during the await so a second click cannot send another
                    // registration. The finally re-enables it even if RegisterAsync throws.
                    okNameBtn.enabled = false;
                    string channel = GameManager.Instance.CurrentPlatform;
                    try {
                        var result = await NetManager.Instance.GatewayService.RegisterAsync (register_userID.text, register_password.text, register_userName.text, channel);
                        OnRegister (result);
                    } finally { //调用失败时也能再次注册
                        okNameBtn.enabled = true;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Checks run in order: ID, password, agreement toggle, version. Each failure shows a message
    /// and sends nothing.
    /// </summary>
    void OnLoginBtnClick () {

        if (Utils.IsMatchID (login_userID.text) == false) { //非法ID
            Debug.LogWarning ("登陆失败");
            GameManager.Instance.OpenMessageBox ("<color=#EE2C2Cff> <size=60>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc (101) + "!</size></color> \n\r\n\r <color=#C0FF3Eff>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc (102) + " </color>\n\r\n\r " + Singleton<TextDataManger>.Instance.LocalLanguageDesc (97), 45, 1f, "普通弹窗", null);
            return;
        }
        if (Utils.IsMatchPwd (login_password.text) == false) { //非法密码
            Debug.LogWarning ("以字母开头，长度在6~18之间，只能包含字母、数字和下划线");
            GameManager.Instance.OpenMessageBox ("<color=#EE2C2Cff> <size=60>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc (101) + "!</size></color> \n\r\n\r <color=#C0FF3Eff>" + Singleton<TextDataManger>.Instance.LocalLanguageDesc (102) + " </color>\n\r\n\r " + Singleton<TextDataManger>.Instance.LocalLanguageDesc (97), 45, 1f, "普通弹窗", null);
            return;
        }

        else if (DF.agreeXY == false)
        {
            GameManager.Instance.ShowHUD (Singleton<TextDataManger>.Instance.LocalLanguageDesc (813));
        }

        else if (DF.NetVersoin == 0 || DF.NetVersoin != DF.GameVersoin) {
            NetWarning ();
        } else {
            // SendLoginMessage is invoked by name after one second. LongTimeSave is scheduled for
            // ten seconds and runs unless a reply cancels it first.
            SignInBtn.enabled = false;
            Invoke ("SendLoginMessage", 1f);
            GameManager.Instance.白云闭幕式 (1.5f);
            Invoke ("LongTimeSave", 10f);
        }
    }

    /// <summary>
    /// Reached only when no handled reply cancelled it within ten seconds of the click. It reopens
    /// the screen with 白云开幕式 and shows text 328.
    /// </summary>
    void LongTimeSave () {
        GameManager.Instance.白云开幕式 (1.5f);
        GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (328) + DF.QQGroup, 40, 1f, "普通弹窗", null);
    }

    public async void SendLoginMessage () {
        // The button is re-enabled before the await, so it is clickable again while the request is
        // still pending.
        SignInBtn.enabled = true;
        
        var replyData = await NetManager.Instance.GatewayService.LoginAsync(login_userID.text, login_password.text,GameManager.Instance.ContextId);
        // Results 1 and -1 to -5 each cancel LongTimeSave. Any other Result matches no case, so
        // the fallback still fires after ten seconds. Cases -3 and -5 put the typed user ID into
        // the message.
        switch (replyData.Result) {
            case 1: //正常登陆
                CancelInvoke ("LongTimeSave");
                OnLogin (replyData.Player);
                break;
            case -1: //登陆失败
                CancelInvoke ("LongTimeSave");
                GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (293), 35, 1f, "普通弹窗", null);
                GameManager.Instance.白云开幕式 (1.5f);
                break;
            case -2:
                CancelInvoke ("LongTimeSave");
                GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (294), 35, 1f, "普通弹窗", null);
                GameManager.Instance.白云开幕式 (1.5f);
                break;
            case -3:
                CancelInvoke ("LongTimeSave");
                GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (297) + login_userID.text + Singleton<TextDataManger>.Instance.LocalLanguageDesc (299) + DF.QQGroup, 40, 1f, "普通弹窗", null);
                GameManager.Instance.白云开幕式 (1.5f);
                break;
            case -4:
                CancelInvoke ("LongTimeSave");
                GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (298), 40, 1f, "普通弹窗", null);
                GameManager.Instance.白云开幕式 (1.5f);
                break;
            case -5:
                CancelInvoke ("LongTimeSave");
                GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (297) + login_userID.text + Singleton<TextDataManger>.Instance.LocalLanguageDesc (300) + DF.QQGroup, 35, 1f, "普通弹窗", null);
                GameManager.Instance.白云开幕式 (1.5f);
                break;
        }
    }
    /// <summary>
    /// A success reply whose Player is null still reopens the screen and shows text 301 instead of
    /// loading.
    /// </summary>
    public void OnLogin (Player player) {

        if (player != null) {
            LoadingMainPanel (player);
        } else {
            GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (301) + DF.QQGroup, 35, 1f, "普通弹窗", null);
            GameManager.Instance.白云开幕式 (1.5f);
        }

    }

    /// <summary>
    /// Closes the register panel whatever the result. Only result 1 copies the registered ID and
    /// password into the login fields, so the user can sign in straight away. Results -1 and -2
    /// have their own texts, and any other value shows text 321.
    /// </summary>
    void OnRegister (int result) {

        okNameBtn.enabled = true;
        registerPanel.gameObject.SetActive (false);

        if (result == 1) {
            GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (107), 40, 1f, "普通弹窗", null);

            this.login_userID.text = this.register_userID.text;
            this.login_password.text = this.register_password.text;

        } else if (result == -1) {
            GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (319), 40, 1f, "普通弹窗", null);
        } else if (result == -2) {
            GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (320), 40, 1f, "普通弹窗", null);
        } else {
            GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (321), 40, 1f, "普通弹窗", null);
        }
    }

    public void LoadingMainPanel (Player tdClient) {

        GameManager.Instance.GetPlayerData (tdClient);

        DF.DHQCoast = tdClient.PlayerData.AllCostVoucher;

        GameManager.Instance.UpdatekVipLv ();

        DF.dhqNum = tdClient.PlayerData.Voucher;

        DF.GoBosskTog = tdClient.BattleData.IsDirectBoss;

        DF.jjcNum = tdClient.BattleData.ArenaTimes;

        DF.ArenaItemLimit = tdClient.BattleData.TicketLimitTimes;

        DF.IsAdmin = tdClient.IsAdmin;

        // LastRewardTime is converted to local time before it is subtracted from DateTime.Now, so
        // both values use one clock. For example, a reward 1.5 hours ago gives a totalTime of
        // 5400.
        TimeSpan sinceLastReward = DateTime.Now - tdClient.PlayerData.LastRewardTime.ToLocalTime ();

        DF.totalTime = sinceLastReward.TotalSeconds;

        // Keeps the ID for the next Start but removes any stored password, so after a successful
        // load only the ID is prefilled.
        PlayerPrefs.SetString ("userName", login_userID.text);
        PlayerPrefs.DeleteKey ("password");

        DF.IsTakeLayerGift = tdClient.PlayerData.IsPullDownLayerDiamond;
        DF.IsTakeJJCGift = tdClient.PlayerData.IsPullDownRankGold;

        // Only Normal connects and loads GameMainPanel. Freeze and every other status reopen the
        // screen and show the same text 284 without leaving it.
        switch ((PlayerStatus) tdClient.AccountData.PlayerStatus) {

            case PlayerStatus.Normal:

                NetManager.Instance.Connect ();

                // The flag is set before LoadScene. The callback then reopens the screen with
                // 白云开幕式 and turns on TimerTotalManger's toggle.
                GameManager.Instance.加载场景中阀 = true;
                GameManager.Instance.LoadScene ("GameMainPanel", () => {

                    GameManager.Instance.白云开幕式 (1.5f);

                    TimerTotalManger.Instance.toggle = true;

                });
                break;

            case PlayerStatus.Freeze:
                GameManager.Instance.白云开幕式 (1.5f);
                GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (284) + DF.QQGroup, 35, 1f, "普通弹窗", null);
                break;
            default:
                GameManager.Instance.白云开幕式 (1.5f);
                GameManager.Instance.OpenMessageBox (Singleton<TextDataManger>.Instance.LocalLanguageDesc (284) + DF.QQGroup, 35, 1f, "普通弹窗", null);
                break;
        }

    }

    /// <summary>
    /// Swaps the status sprite and shows text 131 in blue when connected, or text 132 in red when
    /// not.
    /// </summary>
    public void UpdateLoginUINetClient (bool connected) {

        if (connected) {
            netStatus.sprite = okClient;
            netInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc (131);
            netInfo.color = Color.blue;
        } else {
            netStatus.sprite = noClient;
            netInfo.text = Singleton<TextDataManger>.Instance.LocalLanguageDesc (132);
            netInfo.color = Color.red;
        }
    }
}
