/*
 * Checks login, logout and session handling against the server at ConfigLoader.URL. A separate
 * HttpClient acts as a second client, logging the same user in elsewhere and reading the session
 * the server holds for a token. The tests follow the Login scene's keys and texts, the points
 * stored on success, and the session being reset when the player leaves by Escape, by quitting, or
 * because a game's login check finds another session.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// One client is shared by every test and never disposed.
    /// </summary>
    static readonly HttpClient http = new HttpClient();

    /// <summary>
    /// Base64-encodes the UTF-8 text, then Base64-encodes that result again, the form in which the
    /// login fields are sent here.
    /// </summary>
    static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(s))));

    // player1 logging in elsewhere: the server gives the user a new session.
    static void LoginElsewhere() => http.PostAsync(ConfigLoader.URL + "/login", new FormUrlEncodedContent(new Dictionary<string, string>
        { ["uname"] = B64("GKplayer1"), ["upass"] = B64("pass1") })).Result.EnsureSuccessStatusCode();

    // The session the server holds for the token's user ("0" after a logout).
    static string SessionOf(string token)
    {
        var req = new HttpRequestMessage(HttpMethod.Get, ConfigLoader.URL + "/login/check");
        // TryAddWithoutValidation adds the header without .NET's format checks on its value.
        req.Headers.TryAddWithoutValidation("Authorization", "bearer " + token);
        // The status sits in the first element of the first element of the parsed answer.
        return SimpleJSON.JSON.Parse(http.Send(req).Content.ReadAsStringAsync().Result)[0][0]["status"].Value;
    }

    [Fact]
    public void TabMovesBetweenTheFieldsAndKeypadEnterOpensTheDashboardWithThePointsStored()
    {
        using var host = new Host();
        Assert.True(host.Logged("Connection URL : " + ConfigLoader.URL) && ConfigLoader.URL.StartsWith("http://127.0.0.1:"));
        // Tab moves from the user field to the password and then wraps back to the user.
        host.Do("key Tab");
        Assert.Same(host.Find("Login.user"), EventSystem.current.currentSelectedGameObject);
        host.Do("key Tab");
        Assert.Same(host.Find("Login.pass"), EventSystem.current.currentSelectedGameObject);
        host.Do("key Tab");
        Assert.Same(host.Find("Login.user"), EventSystem.current.currentSelectedGameObject);
        host.Login();
        Assert.Equal(1, Engine.ActiveSceneIndex);
        Assert.Equal("1000", PlayerPrefs.GetString("points"));
        Assert.Equal("250", PlayerPrefs.GetString("tempBal"));
        Assert.Equal("GKplayer1", PersistanceManagerScript.Instance.user_session);
    }

    [Fact]
    public void WrongPasswordAndBlockedUserStayOnLoginWithTheirTextsAndEscapeQuits()
    {
        using var host = new Host();
        host.Login("player1", "nope");
        Assert.Equal(0, Engine.ActiveSceneIndex);
        Assert.Equal("HTTP/1.1 401 Unauthorized---unknown user or wrong password", host.Text("Login.loginStatus"));
        host.Login("blocked", "pass3");
        Assert.Equal(0, Engine.ActiveSceneIndex);
        Assert.Equal("You Have Already LoggedIn Or You Are Blocked", host.Text("Login.loginStatus"));
        Assert.False(Engine.QuitRequested);
        // Escape on the Login scene requests a quit.
        host.Do("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EscapeOnTheDashboardLogsOutToLoginAndQuittingLogsOut()
    {
        using var host = new Host();
        host.Login();
        var token = PersistanceManagerScript.headerToken;
        host.Do("key Escape", "wait 1");
        Assert.Equal(0, Engine.ActiveSceneIndex);
        Assert.False(Engine.QuitRequested); // the key's release does not reach Login's Escape
        Assert.Equal("0", SessionOf(token));
        Assert.Null(PersistanceManagerScript.headerToken);         // the logout's answer cleared the stored token

        host.Login();
        token = PersistanceManagerScript.headerToken;
        Assert.NotEqual("0", SessionOf(token));
        // Quitting and running one more frame must leave the server with session "0" for the old
        // token.
        Engine.Quit();
        host.Frame();
        Assert.Equal("0", SessionOf(token));
    }

    [Fact]
    public void AGameWhoseLoginCheckFindsAnotherSessionReturnsToLogin()
    {
        using var host = new Host(secondsLeft: 50);
        foreach (var scene in new[] { 3, 4 })
        {
            host.Open(scene);
            // Picks a second just past the check still ahead: 43 when the timer is above 44, else
            // 23.
            host.WaitForSecond(SyncManager.Instance.timer > 44 ? 43 : 23);
            Assert.Equal(scene, Engine.ActiveSceneIndex); // its own session passes the check at 44 (24)
            LoginElsewhere();
            // For example, a timer at 43.5 waits until second 33, and one at 23.5 until second 13.
            host.WaitForSecond((int)SyncManager.Instance.timer - 10); // a second past the next check, at 34 (14)
            Assert.Equal(0, Engine.ActiveSceneIndex);
        }
    }
}
