/*
 * Checks the game timers and round timing against the server clock that Host keeps in Clock, a
 * count of seconds whose round is 60 seconds long. Every test logs in or opens a scene, then
 * drives frames with Do, Frame and WaitForSecond. It reads the results through display texts,
 * PlayerPrefs and SyncManager.Instance. Moving host.Clock by hand shifts the server's round away
 * from the client's own count, so a test can show when the client resyncs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClockTests
{
    // The seconds left in the server's round.
    static double Server(Host host) => 60 - host.Clock % 60;

    /// <summary>
    /// Skips the first three characters of the display text and parses the rest as a number. The
    /// range lets the shown value lag the server by up to a second: with the server at 36.4, any
    /// value from 35.39 to 36.41 passes.
    /// </summary>
    static void ShowsServerSecond(Host host, string display)
    {
        var shown = host.Text(display);
        Assert.InRange(double.Parse(shown.Substring(3)), Server(host) - 1.01, Server(host) + 0.01);
    }

    [Fact]
    public void EveryScenesTimerShowsTheServersSecondAndEachResultLandsAtItsSecond()
    {
        using var host = new Host(secondsLeft: 37);
        host.Login();
        // Each entry gives the scene index, the timer display's name and the button that leaves
        // the scene; scene 3 has no exit, so it stays open for the result checks below.
        foreach (var (scene, display, exit) in new[] { (5, "timer", "btn_exit"), (2, "RGameControl.RtimerDisplay", "exit"),
            (4, "TSGameControl.TStimerDisplay", "exit"), (3, "FTGameControl.FTtimerDisplay", null) })
        {
            host.Do("scene " + scene, "wait 1");
            ShowsServerSecond(host, display);
            if (exit != null) host.Do("click " + exit, "wait 0.3");
        }
        // These are the draws the assertions then expect back in res_ft, res_ts and res_r, with
        // the Fun Target draw also ending lastD.
        host.Draws["ft"] = "8"; host.Draws["ts"] = "11"; host.Draws["r"] = "00";
        host.WaitForSecond(54);
        // One more frame after reaching second 54 lets the results land before they are read.
        host.Frame();
        Assert.Equal(("8", "11", "00"), (PlayerPrefs.GetString("res_ft"), PlayerPrefs.GetString("res_ts"), PlayerPrefs.GetString("res_r")));
        Assert.EndsWith(" 8", host.Text("FTGameControl.lastD"));
        ShowsServerSecond(host, "FTGameControl.FTtimerDisplay");
    }

    [Fact]
    public void NewTitlisClockStartsWhenItsFirstSyncFailsAndARetrySucceeds()
    {
        using var host = new Host(secondsLeft: 40);
        host.Login();
        int syncs = 0;
        // The && skips counting for any path other than /time, so only the first /time request
        // gets a 500 and later ones get null.
        host.Answer = path => path == "/time" && syncs++ == 0 ? 500 : null;
        host.Do("scene 5", "wait 1");
        // Two requests: the one that failed and the retry that succeeded.
        Assert.Equal(2, syncs);
        ShowsServerSecond(host, "timer");
    }

    [Fact]
    public void TimerCountsDownResyncsOnceARoundAtThirtyAndWrapsTo60()
    {
        using var host = new Host(secondsLeft: 40);
        host.Login();
        var sync = SyncManager.Instance;
        Assert.Equal(Server(host), sync.timer, 0.11);
        double before = sync.timer;
        host.Frame();
        // One frame takes exactly Host.Dt off the timer.
        Assert.Equal(before - Host.Dt, sync.timer, 0.001);
        foreach (var shift in new[] { 7.0, -4.0 })
        {
            host.Clock += shift;                       // the server's round moves; the client keeps its own count
            host.WaitForSecond(31);
            // Before the resync at 30, the client still runs on its old count, so it is off from
            // the server by the shift.
            Assert.Equal(Server(host) + shift, sync.timer, 0.11);
            host.WaitForSecond(30);
            host.Do("wait 0.3");                       // the resync's answer
            Assert.Equal(Server(host), sync.timer, 0.11);
            // The scene's myTimer shows the same count as SyncManager once the resync is in.
            Assert.Equal(sync.timer, Object.FindObjectOfType<myTimer>().myCoolTimer, 0.11);
            host.WaitForSecond(59);                    // past 0 the round starts again at 60
            Assert.InRange(sync.timer, 59, 60);
        }
    }

    [Fact]
    public void AnAcceptedFunTargetBetIsNotSentTwiceInItsRoundAndTheNextRoundsIs()
    {
        using var host = new Host(secondsLeft: 40);
        // Counts the log lines that carry a "bet" field, holding the log's lock while reading it.
        int Sent() { lock (host.Log) return host.Log.Count(l => l.Contains("\"bet\":")); }
        host.Open(3);
        host.Do("click b7", "click BetOkBtn", "wait 0.2");
        Assert.Equal("BET ACCEPTED", host.Text("MessageDisplay"));
        Assert.Equal(2, SyncManager.Instance.ftRecentbetCounter);
        // Back in the same round, the accepted stakes come back and neither Bet Ok nor second 10 sends them again.
        host.Do("click exit", "wait 0.3", "scene 3", "wait 0.3");
        Assert.Equal("1", host.Text("FTGameControl.on[7]"));
        host.Do("click BetOkBtn");
        host.WaitForSecond(10);
        host.Do("wait 1");
        // Only the first accepted bet was sent; neither the second Bet Ok nor second 10 added one.
        Assert.Equal(1, Sent());
        host.WaitForSecond(50);                        // its result has come: the counter is down to 1
        Assert.Equal(1, SyncManager.Instance.ftRecentbetCounter);
        host.Do("click b7", "click BetOkBtn", "wait 0.2");
        Assert.Equal("BET ACCEPTED", host.Text("MessageDisplay"));
        Assert.Equal(2, Sent());
    }
}
