using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the player joins it: the server stand-in in this process on its own clock and draws,
/// the player's scene table and commands, and frames of 0.1 s stepped here. Requests are let finish after each
/// frame, so they take no game time.
/// </summary>
public sealed class Host : IDisposable
{
    public const float Dt = 0.1f;
    public double Clock;
    public double Time;
    public readonly Dictionary<string, string> Draws = new Dictionary<string, string> { ["ft"] = "3", ["ts"] = "5", ["r"] = "17" };
    public readonly List<string> Log = new List<string>();
    public readonly List<string> Requests = new List<string>();   // "POST /ts/bet", as the server got them
    public Func<string, int?> Answer = path => null;               // a status to answer a path with, with no body, instead of the server
    readonly WebApplication server;
    readonly string dir;

    /// <param name="secondsLeft">the seconds left in the server's round at the start</param>
    public Host(double secondsLeft = 40, string version = "1.0")
    {
        Clock = 60 * 1000 + 60 - secondsLeft;
        server = GameServerApp.Build(new[] { "--urls", "http://127.0.0.1:0", "--version", version }, () => Clock, g => Draws[g]);
        server.Use((c, next) =>
        {
            lock (Requests) Requests.Add(c.Request.Method + " " + c.Request.Path);
            if (Answer(c.Request.Path) is not int status) return next();
            c.Response.StatusCode = status;
            return System.Threading.Tasks.Task.CompletedTask;
        });
        server.StartAsync().Wait();
        dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "Config.xml"), "<config><URL>" + GameServerApp.Address(server) + "</URL></config>");
        Engine.Reset();
        Engine.StreamingAssetsPath = dir;
        Engine.LogSink = line => { lock (Log) Log.Add(line); };
        Scenes.Install();
        Program.Frame = Frame;
        Program.Now = () => Time;
        Engine.LoadScene(0);
        Frame();
    }

    public void Frame()
    {
        Clock += Dt;
        Time += Dt;
        Engine.Step(Dt);
        var watch = Stopwatch.StartNew();
        while (Engine.PendingRequests > 0 && watch.ElapsedMilliseconds < 3000) Thread.Sleep(1);
    }

    /// <summary>Runs the player's commands, one a line.</summary>
    public void Do(params string[] lines)
    {
        foreach (var line in lines) Assert.True(Program.Do(line), line);
    }

    public GameObject Find(string spec) => Program.Find(spec) ?? throw new Exception("no object " + spec);

    /// <summary>The text an InputField, a Text or a Button's child Text shows.</summary>
    public string Text(string spec)
    {
        var go = Find(spec);
        return go.GetComponent<InputField>()?.text ?? go.GetComponentInChildren<Text>(true).text;
    }

    public int SecondsLeft => (int)(60 - Clock % 60);

    /// <summary>Steps frames until the round clock shows that second.</summary>
    public void WaitForSecond(int second)
    {
        for (int i = 0; i < 700 && (int)SyncManager.Instance.timer != second; i++) Frame();
        Assert.Equal(second, (int)SyncManager.Instance.timer);
    }

    public bool Logged(string text) { lock (Log) return Log.Any(l => l.Contains(text)); }

    public void Login(string user = "player1", string pass = "pass1")
    {
        Do("type Login.user " + user, "type Login.pass " + pass, "key KeypadEnter", "wait 1");
    }

    /// <summary>Logs in and opens a scene from the dashboard with its button's method.</summary>
    public void Open(int scene)
    {
        Login();
        Assert.Equal(1, Engine.ActiveSceneIndex);
        Do("scene " + scene, "wait 1");
    }

    public void Dispose()
    {
        Engine.Reset();
        Program.Frame = null;
        server.StopAsync().Wait();
        Directory.Delete(dir, true);
    }
}
