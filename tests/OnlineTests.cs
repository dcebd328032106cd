using System;
using nActionGraph;
using nCommandGraph;
using nCommandGraph.nCommandIDs;
using nGameServer;
using nWebGraph;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J26-J29: the game server (the stand-in, in-process on a free loopback port), Facebook, the photo share, ads.</summary>
public class OnlineTests : TestWorld, IDisposable
{
    readonly GameServer mServer = new GameServer();

    public void Dispose()
    {
        mServer.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
    }

    /// <summary>The game-server stand-in started on a free port; WebGraph.WebUrl reads it from the setting.</summary>
    void StartServer(string _ApiVersion)
    {
        mServer.Start(0, _ApiVersion);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", mServer.Url);
    }

    /// <summary>The scene's Facebook object, signed in as the given user through its own Login.</summary>
    static FacebookManager SignIn(string _UserID, string _FirstName)
    {
        FB.SetLocalUser(_UserID, _FirstName, "Kaya");
        FacebookManager facebook = new GameObject("FacebookManager").AddComponent<FacebookManager>();
        facebook.Login();
        return facebook;
    }

    /// <summary>Header and text of the message box shown last (the canvas' last child).</summary>
    static string[] LastBox()
    {
        Transform canvas = UnityEngine.Object.FindObjectOfType<Canvas>().transform;
        Transform panel = canvas.GetChild(canvas.childCount - 1).Find("SubPanel");
        return new[] { panel.Find("Panel/Text").GetComponent<Text>().text, panel.Find("Text").GetComponent<Text>().text };
    }

    [Fact]
    public void SigningInActivatesServedCommandsAndRegistersTheGhostDriverUser()
    {
        StartGame();
        StartServer(WebGraph.Version);

        SignIn("100", "Ayse");

        Assert.True(CommandGraph.Initalized);
        Assert.True(CommandGraph.ApiVersionCommand.Active);
        Assert.True(CommandGraph.UsableCommandsCommand.Active);
        Assert.True(CommandGraph.GhostDriver_CreateUserCommand.Active);
        Assert.False(CommandGraph.GhostDriver_SetScoreCommand.Active);
        GameServerUser user = Assert.Single(mServer.GetUsers());
        Assert.Equal("100", user.FBUserID);
        Assert.Equal("Ayse", user.FBUserName);
    }

    [Fact]
    public void ServerRepliesTheClientCannotUse()
    {
        StartGame();
        // Another API version: the update box, and the commands' replies are ignored.
        StartServer("2.0");
        FacebookManager facebook = SignIn("100", "Ayse");
        Assert.False(CommandGraph.Initalized);
        Assert.False(CommandGraph.UsableCommandsCommand.Active);
        Assert.Empty(mServer.GetUsers());
        Assert.Equal(new[] { LanguageManager.GetWordValue("Warning"), LanguageManager.GetWordValue("PleaseUpdateGame") }, LastBox());

        // A usable-commands reply that lists a command the client lacks: that one skipped, the rest set.
        mServer.Stop();
        StartServer(WebGraph.Version);
        facebook.Login();
        CommandGraph.InterpretCommand(new cAction(CommandIDs.UsableCommands, null, null),
            "{\"Commands\":[{\"ActionID\":{\"Name\":\"UsableCommands\",\"ID\":11},\"Data\":{\"TokenDetails\":["
            + "{\"Name\":\"Unknown\",\"Active\":true,\"ID\":999},{\"Name\":\"GhostDriver_SetScore\",\"Active\":true,\"ID\":802}]},\"IsError\":false}]}");
        Assert.True(CommandGraph.GhostDriver_SetScoreCommand.Active);

        // An error reply (a user without an ID): the box shows the server's message as its text.
        FB.SetLocalUser("", "Nobody", "");
        facebook.Login();
        Assert.Equal(new[] { "Hata!", "FBUserID is missing." }, LastBox());

        // No server: nothing breaks; the failure reaches the command's error handler.
        mServer.Stop();
        facebook.Login();
        bool failed = false;
        ActionGraph.GetApiVersion(null, delegate { failed = true; });
        Assert.True(failed);
        Assert.DoesNotContain(Debug.Lines, l => l.StartsWith("Exception"));
    }
}
