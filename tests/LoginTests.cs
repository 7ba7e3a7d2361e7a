/*
 * Covers the start screen (version check, registration, sign-in, platform sign-in and quitting)
 * and provides the helpers the other test classes use. Register fills the three registration
 * fields and confirms; LogIn starts a new game, registers, lets the caller edit the server's
 * Player before sign-in and waits eight seconds on the main screen; SwitchTo returns to the start
 * panel and signs in again with the default password. The assembly attribute turns off parallel
 * runs for every test class, and they all drive the same static Game and DF state.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Typed;
using Player = ChatApp.Shared.Player;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The start and login screen, driven through the host as the typed input drives it.</summary>
public class LoginTests
{
    static string Box() => Game.Show("noticeboard/");

    internal static void Register(string id, string password = "abc12345", string name = "塔主")
    {
        // The default password abc12345 is the one SwitchTo and other tests type when logging in
        // again.
        Run("click LoginUI.RegisterBtn", "type LoginUI.register_userID " + id, "type LoginUI.register_password " + password,
            "type LoginUI.register_userName " + name, "click LoginUI.okNameBtn", "wait 0.5");
    }

    /// <summary>Registers, lets set change the account on the server before login, logs in and waits on the main screen.</summary>
    internal static Player LogIn(string id, Action<Player> set = null)
    {
        Game.Start();
        Register(id);
        var player = Game.Server.Find(id);
        // Changes made here go to the server's player object before sign-in, so the login loads
        // them.
        set?.Invoke(player);
        // The agreement tick is needed: without it sign-in only gives text 813.
        Run("click GameManager.closeBtn", "click LoginUI.agreeXY", "click LoginUI.SignInBtn", "wait 8");
        return player;
    }

    /// <summary>Back to the login screen and in again as id: the ID and its password typed, the agreement kept.</summary>
    internal static void SwitchTo(string id) => Run("call GameManager.BackStartPanel", "wait 5", "type LoginUI.login_userID " + id,
        "type LoginUI.login_password abc12345", "click LoginUI.SignInBtn", "wait 8");

    [Fact]
    public void Start_LoadsTheLoginSceneAndPassesTheVersionCheck()
    {
        Game.Start();
        Assert.Equal("Start_ATM_local", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Contains(Text(881), Game.Show("messageBoxTip"));
        // The version check passes when DF.NetVersoin equals both the server's version and
        // DF.GameVersoin.
        Assert.Equal(Game.Server.Version, DF.NetVersoin);
        Assert.Equal(DF.GameVersoin, DF.NetVersoin);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void Register_NewAccountIsToldSoAndItsNameGoesToTheLoginFields()
    {
        Game.Start();
        Register("tester01");
        Assert.Contains(Text(107), Box());
        var login = (LoginUI)Game.Component("LoginUI");
        Assert.Equal(("tester01", "abc12345"), (login.login_userID.text, login.login_password.text));
        Assert.NotNull(Game.Server.Find("tester01"));
    }

    [Fact]
    public void Register_RefusesBadIdPasswordNameAndATakenName()
    {
        Game.Start();
        Register("1bad");
        Assert.Contains(Text(96), Box());
        Register("tester02", password: "12");
        Assert.Contains(Text(98), Box());
        Register("tester02", name: "");
        Assert.Contains(Text(99), Box());
        // With the endpoint unregistered this attempt fails; after the restart the next one
        // registers tester02 and the one after it gets text 319 for the taken account.
        MagicOnion.Server.MagicOnionServer.Unregister("localhost:5000"); // the call fails; the button answers again
        Register("tester02");
        Game.Server.Start("localhost:5000");
        Register("tester02");
        Register("tester02");
        Assert.Contains(Text(319), Box());
    }

    [Fact]
    public void LogIn_BringsThePlayerToTheMainScreen()
    {
        LogIn("tester0312345678"); // the longest ID registration takes
        Assert.Equal("GameMainPanel", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(("tester0312345678", "塔主"), (DF.playerData.UserID, DF.playerData.Name));
        Assert.True(NetManager.Instance.IsConnected);
        Assert.Contains("Group_2_LvVl_Text: LV:1", Game.Show("ScrUIRightPanle"));
        Assert.False(PlayerPrefs.HasKey("password")); // only the ID is kept on the device
    }

    [Fact]
    public void LogIn_RefusesWithoutAgreementAndForAWrongPasswordOrAnUnknownAccount()
    {
        Game.Start();
        Register("tester04");
        Run("click GameManager.closeBtn", "click LoginUI.SignInBtn");
        Assert.Contains(Text(813), Game.Show("hud"));
        Run("click LoginUI.agreeXY", "type LoginUI.login_password abc99999", "click LoginUI.SignInBtn", "wait 3");
        // A wrong password gives text 294 and an unknown ID text 293, each after three seconds,
        // without leaving the start scene.
        Assert.Contains(Text(294), Box());
        Run("type LoginUI.login_userID nobody01", "click LoginUI.SignInBtn", "wait 3");
        Assert.Contains(Text(293), Box());
        Assert.Equal("Start_ATM_local", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        Run("click LoginUI.agreeXY"); // unticked again: the next start keeps it so
        Game.Start(keepPrefs: true);
        Assert.False(((LoginUI)Game.Component("LoginUI")).agreeXY.isOn);
    }

    [Fact]
    public void PlatformSignIn_VerificationIsRefusedAndTheOriginalPanelComesBack()
    {
        Game.Start();
        GameManager.Instance.originalPanel.SetActive(false);
        // The first call's verification is refused and the hidden panel must come back; the second
        // call's arguments give the 登录失败 message instead.
        Run("call GameManager.OnLeChenLogin 1 1 sign 1700000000 user01", "wait 0.5");
        Assert.True(GameManager.Instance.originalPanel.activeSelf);
        Assert.Contains("账号验证失败", Game.Show("hud"));
        Run("call GameManager.OnLeChenLogin 0 0 sign 1700000000 user01");
        Assert.Contains("登录失败", Game.Show("hud"));
    }

    [Fact]
    public void Quit_EscapeThenOkDisconnectsAndQuits()
    {
        LogIn("tester05");
        GameManager.Instance.OpenMessageBox(Text(293), 35, 1f, "返回登录场景"); // its close goes back to login
        Run("key Escape", "click GameManager.closeBtn", "wait 1");
        Assert.Equal("GameMainPanel", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Escape alone opens the quit box with text 635; its OK disconnects from the server and
        // asks the engine to quit.
        Run("key Escape", "wait 0.2");
        Assert.Contains(Text(635), Box());
        Run("click GameManager.oKBtn", "wait 0.5");
        Assert.False(NetManager.Instance.IsConnected);
        Assert.True(Engine.QuitRequested);
    }
}
