using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Titli Sorat (scene 4) and New Titli (scene 5).
public class TitliTests
{
    static int Sent(Host h, string path) { lock (h.Requests) return h.Requests.Count(r => r == "POST " + path); }
    static string LastRow(Host h) => string.Join(" ", Enumerable.Range(0, 5).Select(i => h.Find("last" + i).GetComponent<Image>().sprite.name));

    // Opens on a fresh start (only "winnerTS" stored), pings online, bets by keys and a button, sends at 10, shows at 54, Space takes.
    [Fact]
    public void TitliSoratBetsSendsAt10ShowsTheResultAt54AndSpaceTakesTheWin()
    {
        using var host = new Host(secondsLeft: 40);
        host.Draws["ts"] = "2";
        host.Open(4);
        Assert.Equal(4, Engine.ActiveSceneIndex);
        Assert.Equal(("1000", "0"), (host.Text("scoreD"), host.Text("winnerD")));
        Assert.Equal(1, Sent(host, "/upd_ts"));
        host.Do("key RightArrow", "key F3", "click b2", "key DownArrow", "key F12", "key KeypadEnter");
        Assert.Equal(("10", "1", "989"), (host.Text("on2"), host.Text("on11"), host.Text("scoreD")));
        host.WaitForSecond(10);
        host.Frame();
        Assert.True(host.Logged("\"bet\":\"11\""));
        host.WaitForSecond(54);
        host.Frame();
        Assert.Equal("100", host.Text("winnerD"));
        Assert.Equal("s2", host.Find("TSLast10Data").GetComponent<TSLast10Data>().m5.sprite.name);
        host.Do("key Space", "wait 0.5");
        Assert.Equal(("1089", "0", "1089"), (host.Text("scoreD"), host.Text("winnerD"), PlayerPrefs.GetString("points")));
    }

    // With winnings waiting no bet is confirmed or sent; once taken, Ctrl repeats the last sent bet and Backspace clears it.
    [Fact]
    public void TitliSoratHoldsBetsWhileWinningsWaitThenRepeatsThePreviousBet()
    {
        using var host = new Host(secondsLeft: 40);
        host.Draws["ts"] = "0";
        host.Open(4);
        host.Do("key F1", "key KeypadEnter");
        host.WaitForSecond(54);
        host.Frame();
        host.Do("key F1", "key KeypadEnter");
        Assert.Equal("Please Take Winning Amount To Bet Again", host.Text("MessageDisplay"));
        Assert.False(host.Find("b0").GetComponent<Button>().interactable);
        host.WaitForSecond(10);
        host.Do("wait 1");
        Assert.Equal(1, Sent(host, "/ts/bet"));
        host.WaitForSecond(50);
        host.Do("key Space", "wait 0.5", "key LeftControl");
        Assert.Equal(("1", "1008"), (host.Text("on0"), host.Text("scoreD")));
        host.Do("key Backspace");
        Assert.Equal(("", "1009"), (host.Text("on0"), host.Text("scoreD")));
    }

    // A chip above the score is refused; a confirmed bet keeps the scene; a bet the server refuses rolls back.
    [Fact]
    public void TitliSoratRefusesAChipAboveTheScoreAndRollsBackARefusedBet()
    {
        using var host = new Host(secondsLeft: 40);
        host.Open(4);
        host.Do(Enumerable.Repeat("key RightArrow", 7).Append("key F1").ToArray());
        Assert.Equal(("Your Minimum Bet is 1 !", ""), (host.Text("MessageDisplay"), host.Text("on0")));
        host.Do("key DownArrow", "key F1", "key KeypadEnter", "key Escape");
        Assert.Equal((4, "999"), (Engine.ActiveSceneIndex, PlayerPrefs.GetString("points")));
        host.WaitForSecond(12);
        host.Clock += 6;   // the server's round closes before the bet arrives
        host.WaitForSecond(9);
        Assert.Equal(("1000", ""), (PlayerPrefs.GetString("points"), host.Text("on0")));
        host.WaitForSecond(58);
        Assert.Equal("Your Bet is NOT PLACED ON SERVER", host.Text("MessageDisplay"));
    }

    // Coins pick the value, a click bets, the clock blinks 15..10, the bet goes at 10, the wheel stops on the result, it blinks, Take pays
    // and the paid score holds at the next result; a reconnect keeps the last five oldest first.
    [Fact]
    public void NewTitliBetsSendsAt10SpinsToTheResultBlinksItAndTakes()
    {
        using var host = new Host(secondsLeft: 40);
        host.Draws["ts"] = "3";
        host.Open(5);
        host.Do("click coin10", "click bet3", "click coin5", "click bet3", "click bet7");
        Assert.Equal(("15", "980", "20"), (host.Text("bet3"), host.Text("score"), host.Text("bet")));
        host.WaitForSecond(15);
        var clock = host.Find("timer").GetComponent<Image>();
        var colors = new HashSet<string>();
        while (SyncManager.Instance.timer > 10.5) { host.Frame(); colors.Add(clock.color.ToString()); }
        Assert.Equal(2, colors.Count);
        host.Do("wait 1");
        Assert.Equal(("BET ACCEPTED", "00:09"), (host.Text("message"), host.Text("timer")));
        host.WaitForSecond(54);
        host.Frame();
        Assert.Equal(270f, host.Find("SpinWheel").transform.eulerAngles.z, 1f);
        Assert.Equal("150", host.Text("winner"));
        var sprites = new HashSet<string>();
        for (int i = 0; i < 6; i++) { host.Frame(); sprites.Add(host.Find("bet3").GetComponent<Image>().sprite.name); }
        Assert.Equal(new[] { "new_titli_bet_icons/3", "new_titli_bet_icons/3-lit" }, sprites.OrderBy(s => s));
        host.Do("click btn_take", "wait 0.5");
        Assert.Equal(("1130", "0"), (host.Text("score"), host.Text("winner")));
        host.WaitForSecond(54);
        host.Frame();
        Assert.Equal("1130", host.Text("score"));
        var row = LastRow(host);
        host.Do("offline", "wait 0.5", "online", "wait 3");     // the reconnect reads the last results newest first
        Assert.Equal(row, LastRow(host));
    }

    // Right click and trash mode take a coin off (never below 0), split and quad share it, Cancel returns all; OK sends once.
    [Fact]
    public void NewTitliUnbetsTrashesSplitsCancelsAndOkSendsOnce()
    {
        using var host = new Host(secondsLeft: 40);
        host.Open(5);
        host.Do("click coin5", "click bet3", "click bet3", "rclick bet3", "rclick bet4", "click split0", "click quad1");
        Assert.Equal(new[] { "2.5", "1.25", "1.25", "5", "", "", "2.5", "1.25", "1.25" }, Enumerable.Range(0, 9).Select(i => host.Text("bet" + i)));
        host.Do("click specificBetcancel", "click bet3", "click bet0", "click specificBetcancel", "click bet1");
        Assert.Equal(("0", "2.5", "6.25", "985"), (host.Text("bet3"), host.Text("bet0"), host.Text("bet1"), host.Text("score")));
        host.Do("click btn_cancel");
        Assert.Equal(("1000", "0", ""), (host.Text("score"), host.Text("bet"), host.Text("bet1")));
        host.Do("click coin10", "click bet5", "key KeypadEnter", "wait 0.2");
        Assert.Equal(("BET ACCEPTED", "990"), (host.Text("message"), PlayerPrefs.GetString("points")));
        host.WaitForSecond(9);
        Assert.Equal(1, Sent(host, "/ts/bet"));
    }

    // With winnings waiting a click is refused; after Take, Prev gives back the stakes on the table and repeats the last bet;
    // a bet the server refuses is given back.
    [Fact]
    public void NewTitliRefusesBetsWhileWinningsWaitRepeatsPrevAndReversesARefusedBet()
    {
        using var host = new Host(secondsLeft: 40);
        host.Draws["ts"] = "4";
        host.Open(5);
        host.Do("click coin1", "click bet4");
        host.WaitForSecond(54);
        host.Frame();
        host.Do("click bet4");
        Assert.Equal(("Please TAKE to bet again", "1", "10"), (host.Text("message"), host.Text("bet4"), host.Text("winner")));
        host.Do("key Space", "wait 0.5", "click bet4", "key LeftControl");
        Assert.Equal(("1", "1008"), (host.Text("bet4"), host.Text("score")));
        host.WaitForSecond(12);
        host.Clock += 6;
        host.WaitForSecond(9);
        Assert.Equal(("BET NOT ACCEPTED.BALANCE REVERSE.PREVIOUS BALANCE: 1009", "1009", "0"), (host.Text("message"), host.Text("score"), host.Text("bet")));
    }
}
