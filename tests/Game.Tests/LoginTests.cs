/*
 * Tests the login flow in the built scene. Start writes a player id into the "login" data folder,
 * sets the configured newest app version, resets the engine and the service call log, builds the
 * scene and runs it for 0.2 seconds. The tests then click UI paths with GameScene.Execute and
 * advance time with Engine.Run. They check open screens with Open and recorded service calls in
 * ServiceLog.Calls. The version test sets the configured version one below or one above the
 * installed one and checks whether an update prompt appears. Other tests read LoginModel's server
 * group and server lists, and dispatch the quit signal to count relogins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.Game.Login;
using com.bribevex.ManagerMediator;
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>Start and sign-in, server choice data, quit and relogin.</summary>
[Collection("Engine")]
public class LoginTests
{
    /// <summary>
    /// This prefix serves both Open checks and click targets, so it must match the scene's
    /// hierarchy.
    /// </summary>
    const string LoginScreen = "UIRoot/LoginRoot/Login";

    /// <summary>A fresh scene as the start program builds it, with that newest version configured
    /// and a stored red-coin player id.</summary>
    static void Start(int newestVersion)
    {
        // The id file is written into the folder Use points GAME_DATA_PATH at, before the scene is
        // built.
        File.WriteAllText(Path.Combine(TestData.Use("login"), "PlayerID.txt"), "player-1");
        ConfigManager.AppInfoConfig.AppVersion = newestVersion;
        Engine.Reset();
        ServiceLog.Calls.Clear();
        GameScene.Build();
        Engine.Run(0.2f);
    }

    static bool Open(string path) => GameScene.Find(path) != null;

    [Fact]
    public void StartShowsLoginAndWeChatEntersTheGame()
    {
        // Passing the installed version as the newest one gives the no-update case.
        int installed = com.bribevex.Common.Version.GetVersionNum();
        try
        {
            Start(installed);
            Assert.True(Open(LoginScreen));
            Assert.True(ContextEntranceUtils.CanShellDestory);
            Assert.Contains("AllSDKManager.InitSDK", ServiceLog.Calls);
            Assert.Contains("AntiAddictionManager.Init", ServiceLog.Calls);
            Assert.Contains("NewerRedCoinMessage.SendLoginMsg", ServiceLog.Calls);
            Assert.True(Singleton<LoginModel>.Instance.IsGuangBoShow);      // the notice file was read

            // Execute returns an empty string when the click succeeds.
            Assert.Equal("", GameScene.Execute("click " + LoginScreen + "/WeiXinLogin"));
            Assert.Equal(SDKInteractionManagerAccount, Singleton<LoginModel>.Instance.AccountId);
            // After 1.5 seconds the main screen and the skill and background objects it loads are
            // expected to exist.
            Engine.Run(1.5f);
            Assert.True(Open("UIRoot/IdiomMain"));
            Assert.NotNull(Utils.SkillGo[0]);
            Assert.NotNull(Utils.GodSkillGo[0]);
            Assert.NotNull(Utils.BGSkins[0].transform.GetChild(0).GetComponent<MeshRenderer>().material);
            // The extra 2.5 seconds brings the wait after the click to the 4 seconds the version
            // test uses before checking for the update screen.
            Engine.Run(2.5f);
            Assert.False(Open("UIRoot/BrickUpdateVersion"));               // same version: no update

            // A notice URL that cannot be read, followed by a fresh Init, must turn the notice
            // flag off. The finally block clears the URL for later tests.
            PathUtils.GuangBoDownloadUrl = "file:///nonexistent/Notice.txt";
            Singleton<LoginModel>.Instance.Init();
            Engine.Run(0.2f);
            Assert.False(Singleton<LoginModel>.Instance.IsGuangBoShow);
        }
        finally
        {
            PathUtils.GuangBoDownloadUrl = null;
        }
    }

    /// <summary>
    /// The expected account id is taken from the SDK class's own constant, so the test follows it
    /// if it changes.
    /// </summary>
    const string SDKInteractionManagerAccount = com.bribevex.ChannelSDK.SDKInteractionManager.AccountId;

    [Theory]
    [InlineData(-1)]
    [InlineData(1)]
    public void VersionCheckOlderAndNewer(int offset)
    {
        int installed = com.bribevex.Common.Version.GetVersionNum();
        // An offset of -1 configures a version older than the installed one; +1 configures a newer
        // one.
        bool newer = offset > 0;
        var console = new StringWriter();
        TextWriter old = Console.Out;
        try
        {
            Start(installed + offset);
            // IsNextVersion is true only in the older-configured case.
            Assert.Equal(offset < 0, ConfigManager.AppInfoConfig.IsNextVersion());
            Assert.Equal(newer, Open("UIRoot/MessageBox"));
            // When a newer version exists, the login message is not sent at start.
            Assert.Equal(!newer, ServiceLog.Calls.Contains("NewerRedCoinMessage.SendLoginMsg"));
            if (newer)
            {
                // Console output is captured only around the confirm click to catch the printed
                // OpenURL line. The finally block restores it again in case an assert throws
                // first.
                Console.SetOut(console);
                GameScene.Execute("click UIRoot/MessageBox/Confirm");
                Console.SetOut(old);
                Assert.Contains("OpenURL: " + ConfigManager.AppInfoConfig.GetAppDownloadUrl(), console.ToString());
                Assert.False(Open("UIRoot/MessageBox"));
            }
            GameScene.Execute("click " + LoginScreen + "/WeiXinLogin");
            Engine.Run(4f);
            Assert.True(Open("UIRoot/IdiomMain"));
            // Even after the prompt is confirmed and the user logs in, the update screen shows
            // only in the newer case.
            Assert.Equal(newer, Open("UIRoot/BrickUpdateVersion"));
        }
        finally
        {
            Console.SetOut(old);
            // The configured version is restored because every test shares the one engine world.
            ConfigManager.AppInfoConfig.AppVersion = installed;
        }
    }

    [Fact]
    public void ServerChoiceData()
    {
        LoginModel model = Singleton<LoginModel>.Instance;
        Dictionary<int, List<ServerListConfig.ServerInfo>> groups = model.GetLoginChooseGroupData();
        Assert.Equal(new[] { 1, 2 }, groups.Keys);
        // The index counts into the groups: 0 and 1 give ids 1 and 2, and index 2 is past the end
        // and gives null.
        Assert.Equal(1, model.GetLoginChooseGroupData(0).Id);
        Assert.Equal(2, model.GetLoginChooseGroupData(1).Id);
        Assert.Null(model.GetLoginChooseGroupData(2));

        // Server 2 has a role in the account record, server 1 none.
        var first = model.GetLoginChooseServerDataList(1);
        Assert.Equal(new[] { 1, 2 }, first.Select(d => d.ServerInfo.Id));
        Assert.False(first[0].IsHaveData);
        // A server without a role gives an empty name and the level as the string "0".
        Assert.Equal(("", "0"), (first[0].PlayerName, first[0].PlayerLevel));
        Assert.True(first[1].IsHaveData);
        Assert.Equal(("Xiaoming", "12"), (first[1].PlayerName, first[1].PlayerLevel));

        // Server 4 is hidden: left out of its group and of id lists; unknown ids and groups give nothing.
        Assert.Equal(new[] { 3 }, model.GetLoginChooseServerDataList(2).Select(d => d.ServerInfo.Id));
        // An unknown group gives an empty list, not null.
        Assert.Empty(model.GetLoginChooseServerDataList(9));
        // The id list keeps its input order (3 before 1) and drops the hidden 4 and the unknown
        // 99.
        Assert.Equal(new[] { 3, 1 }, model.GetLoginChooseServerDataList(new List<int> { 4, 3, 99, 1 }).Select(d => d.ServerInfo.Id));
        Assert.Empty(model.GetLoginChooseServerDataList((List<int>)null));
        Assert.Null(model.GetLoginChooseServerDataById(4));
        Assert.Null(model.GetLoginChooseServerDataById(99));
    }

    [Fact]
    public void QuitAndRelogin()
    {
        Start(com.bribevex.Common.Version.GetVersionNum());
        var commands = Singleton<LoginSignalManager>.Instance.CommandSignalManager;
        int relogins = 0;
        commands.ReloginSignal.AddListener(() => relogins++);
        // IsCanUse is cleared first so the assert below proves that the quit path set it.
        ReloginCommand.IsCanUse = false;
        // The asserts follow the dispatch with no Engine.Run, so quitting, logging out and the
        // relogin dispatch must all happen within this call.
        commands.LoginQuitGameSignal.Dispatch();
        Assert.True(ReloginCommand.IsCanUse);
        Assert.Equal(1, relogins);
        Assert.Contains("AllSDKManager.Logout", ServiceLog.Calls);
    }
}
