/*
 * Drives the Fun Target scene (index 3), where stakes go on ten numbers, 0 to 9. Chips are set by
 * button or arrow key, and stakes are placed by click or digit key and taken off by right click or
 * the trash mode. A bet is sent at second 10 and its result comes at second 54. The tests follow
 * the points in scoreD, in PlayerPrefs and, back on the dashboard, on the server, through wins,
 * taking them, Prev Bet, Clear and refusals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FunTargetTests
{
    /// <summary>
    /// Reads the stake texts on0 to on9; "" means that number shows no stake.
    /// </summary>
    static string[] Stakes(Host host) => Enumerable.Range(0, 10).Select(i => host.Text("on" + i)).ToArray();

    [Fact]
    public void BetIsSentAtTenAndItsWinShowsAt54AndTakeAddsItToThePoints()
    {
        using var host = new Host(secondsLeft: 40);
        host.Draws["ft"] = "7";   // the ten past rounds drew 3
        host.Open(3);
        // Three stakes of 10, twice on 7 (the click and Alpha7) and once on 2 (Keypad2), so 1000 -
        // 30 = 970.
        host.Do("click buttonChip10", "click b7", "key Alpha7", "key Keypad2");
        Assert.Equal("970", host.Text("scoreD"));
        host.WaitForSecond(10);
        host.Do("wait 0.5");
        Assert.Equal("BET ACCEPTED", host.Text("MessageDisplay"));
        Assert.Equal("970", PlayerPrefs.GetString("points"));
        host.WaitForSecond(54);
        host.Do("wait 0.5");
        // 20 staked on the drawn 7 pays 9 times, 180.
        Assert.Equal("180", host.Text("winnerD"));
        Assert.Equal("3 3 3 3 3 3 3 3 3 7", host.Text("lastD"));
        // 252 is 7 × 36, seven tenths of a turn, with a tolerance of one degree.
        Assert.Equal(252f, host.Find("FTGameControl.sr1").transform.eulerAngles.z, 1);   // the wheel came to rest on 7
        host.Do("click TakeBtn", "wait 0.3");
        // 970 + 180 = 1150 once the win is taken.
        Assert.Equal("1150", host.Text("scoreD"));
        Assert.Equal("0", host.Text("winnerD"));
        Assert.Equal("1150", PlayerPrefs.GetString("points"));
        host.Do("key Escape", "wait 1");
        Assert.Equal(1, Engine.ActiveSceneIndex);
        Assert.Equal("1150", host.Text("bal"));   // the server agrees
    }

    [Fact]
    public void StakesGoOnByClicksAndKeysAndOffByRightClickAndTrashButNeverBelowZeroOrOverTheBalance()
    {
        using var host = new Host(secondsLeft: 40);
        host.Open(3);
        host.Do("key DownArrow", "key RightArrow", "key RightArrow");   // chip 1 -> 5 -> 10
        // b3 and Alpha3 put 20 on 3, Keypad5 puts 10 on 5, and the right click takes 10 off 3
        // again.
        host.Do("click b3", "key Alpha3", "key Keypad5", "rclick b3");
        Assert.Equal(new[] { "", "", "", "10", "", "10", "", "", "", "" }, Stakes(host));
        host.Do("key RightArrow", "rclick b3");                       // 50 off a stake of 10
        Assert.Equal("Your Minimum Bet Should be 1", host.Text("MessageDisplay"));
        Assert.Equal("10", host.Text("on3"));
        // LeftArrow goes back to chip 10. Between the two trash clicks, b5 has its 10 taken off
        // and shows 0. After them, b9 gets 10, so 1000 - 10 - 10 = 980.
        host.Do("key LeftArrow", "click trashBtn", "click b5", "click trashBtn", "click b9");
        Assert.Equal(new[] { "", "", "", "10", "", "0", "", "", "", "10" }, Stakes(host));
        Assert.Equal("980", host.Text("scoreD"));
        // Overwriting the message first makes the next assertion prove the refusal text was
        // written again.
        host.Do("type MessageDisplay x", "click buttonChip5000", "click b1");   // over the balance
        Assert.Equal("Your Minimum Bet Should be 1", host.Text("MessageDisplay"));
        Assert.Equal("", host.Text("on1"));
        Assert.Equal("980", host.Text("scoreD"));
        // Clear returns the 20 staked, back to 1000, and the Bet Ok button turns into Prev Bet.
        host.Do("click ClearBetBtn");
        Assert.All(Stakes(host), s => Assert.Equal("", s));
        Assert.Equal("1000", host.Text("scoreD"));
        Assert.Equal("Prev Bet", host.Text("BetOkBtn"));
    }

    [Fact]
    public void AWaitingWinBlocksBetsAndPrevBetReappliesTheAcceptedStakesOnlyWithinTheBalance()
    {
        using var host = new Host(secondsLeft: 40);
        host.Draws["ft"] = "7";
        host.Open(3);
        // 500 on 3 and 100 on 7 leave 1000 - 600 = 400 points.
        host.Do("click buttonChip500", "click b3", "click buttonChip100", "click b7", "click BetOkBtn", "wait 0.3");
        Assert.Equal("BET ACCEPTED", host.Text("MessageDisplay"));
        Assert.Equal("400", PlayerPrefs.GetString("points"));
        host.WaitForSecond(54);
        host.Do("wait 0.5");
        // The 100 on the drawn 7 pays 9 times, 900.
        Assert.Equal("900", host.Text("winnerD"));
        host.WaitForSecond(50);
        host.Do("key Alpha1");
        Assert.Equal("Please Take Winning Amount To Bet Again", host.Text("MessageDisplay"));
        host.Do("type MessageDisplay x", "click BetOkBtn");
        Assert.Equal("Please Take Winning Amount To Bet Again", host.Text("MessageDisplay"));
        var shown = Stakes(host);
        host.Do("click PrevBetBtn");                                   // 600 staked before, 400 left
        // Prev Bet needs 600 but only 400 are left, so nothing changes.
        Assert.Equal(shown, Stakes(host));
        Assert.Equal("400", host.Text("scoreD"));
        host.Do("click TakeBtn", "wait 0.3", "click PrevBetBtn");
        // Taking the win gives 400 + 900 = 1300, and reapplying the 600 leaves 700; numbers
        // without a stake now show 0.
        Assert.Equal(new[] { "0", "0", "0", "500", "0", "0", "0", "100", "0", "0" }, Stakes(host));
        Assert.Equal("700", host.Text("scoreD"));
    }

    [Fact]
    public void PrevBetInASceneOpenedAgainWithTheAcceptedStakesStaysWithinTheBalance()
    {
        using var host = new Host(secondsLeft: 40);
        host.Draws["ft"] = "1";
        host.Open(3);
        host.Do("click buttonChip500", "click b3", "click buttonChip100", "click b7", "click BetOkBtn", "wait 0.3");
        host.Do("click exit", "wait 0.3", "scene 3", "wait 0.3");      // the accepted stakes come back
        host.WaitForSecond(50);                                        // lost: 400 left
        host.Do("click PrevBetBtn");
        // The stakes that came back with the scene are not placed, since 600 is more than the 400
        // left.
        Assert.All(Stakes(host), s => Assert.Equal("", s));
        Assert.Equal("400", host.Text("scoreD"));
    }

    [Fact]
    public void ABetTheServerRefusesRollsBackThePointsAndTheStakes()
    {
        using var host = new Host(secondsLeft: 40);
        host.Open(3);
        host.Do("click buttonChip100", "click b2", "click b8");
        host.Clock += 36;                                              // the server's round has closed
        host.Do("click BetOkBtn", "wait 0.3");
        Assert.StartsWith("BET NOT ACCEPTED", host.Text("MessageDisplay"));
        // The 200 staked on 2 and 8 is given back in full after the refusal.
        Assert.Equal("1000", PlayerPrefs.GetString("points"));
        Assert.Equal("1000", host.Text("scoreD"));
        Assert.All(Stakes(host), s => Assert.Equal("", s));
        host.Do("key Escape", "wait 1");
        Assert.Equal("1000", host.Text("bal"));
    }
}
