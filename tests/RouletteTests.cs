/*
 * Exercises a roulette table through a Host that opens scenes, clicks buttons, waits on the
 * countdown and reads labels, logged server traffic and PlayerPrefs. One test follows a stake from
 * chip choice through acceptance and spreading to a paid and taken win. Another checks the numbers
 * each betting spot covers against RGameControl.Covers. The last two check the table lock,
 * right-click removal, the balance limit and the rollback after a refused bet. Each test builds
 * its own Host with 40 seconds left and disposes it on exit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RouletteTests
{
    /// <summary>
    /// Object paths read through host.Text for the message label and the balance label.
    /// </summary>
    const string Msg = "RGameControl.MessageDisplay", Score = "RGameControl.scoreD";

    [Fact]
    public void StakesAreSentSpreadAtTenAndTheWinShowsWithTheCrownAndIsTaken()
    {
        using var host = new Host(secondsLeft: 40);
        // Fixes the draw under "r" to 5, so the stake on 5 wins.
        host.Draws["r"] = "5";
        host.Open(2);
        host.Do("click chip10", "click 5", "click B41");   // 5, and the corner 2-3-5-6
        Assert.Equal("10", host.Text("B41"));
        // Two 10 chips come off the 1000 balance: 1000 - 20 = 980.
        Assert.Equal("980", host.Text(Score));
        host.WaitForSecond(9);
        Assert.Equal("BET ACCEPTED", host.Text(Msg));
        // The corner's 10 is split as 2.5 onto each of 2, 3, 5 and 6, so 5 carries 10 + 2.5 =
        // 12.5.
        Assert.True(host.Logged("\"on5\":\"12.5\""), "5 gets its own stake and a quarter of the corner's");
        Assert.True(host.Logged("\"on2\":\"2.5\"") && host.Logged("\"bet\":\"20\",\"points\":\"980\""));
        host.WaitForSecond(52);
        // 12.5 × 36 = 450.
        Assert.Equal("450", host.Text("RGameControl.winnerD"));   // 12.5 on 5, paid 36 times by the server
        Assert.Equal("Congratulations You Win!! Please Take to bet again.", host.Text(Msg));
        host.Find("winning_crown");
        Assert.Equal("5", host.Text("RLast10Data.m5"));
        host.Do("click TakeBtn", "wait 0.2");
        // Taking the win adds it to the balance: 980 + 450 = 1430, and the winner label returns to
        // 0.
        Assert.True(host.Logged("\"taken\":\"450\",\"points\":\"1430\""));
        Assert.Equal("1430", host.Text(Score));
        Assert.Equal("0", host.Text("RGameControl.winnerD"));
    }

    /// <summary>
    /// Builds count numbers from `from` in equal steps; Run(1, 12, 3) gives 1, 4, …, 34.
    /// </summary>
    static int[] Run(int from, int count, int step = 1) => Enumerable.Range(0, count).Select(k => from + k * step).ToArray();

    [Fact]
    public void EachSpotCoversTheNumbersOfItsGroup()
    {
        int[] C(string key) => RGameControl.Covers(key).OrderBy(n => n).ToArray();
        var ends = new Dictionary<string, int[]>   // -1 is 00
        {
            ["00"] = new[] { -1 }, ["0"] = new[] { 0 }, ["36"] = new[] { 36 },
            ["f12"] = Run(1, 12), ["s12"] = Run(13, 12), ["t12"] = Run(25, 12), ["1_18"] = Run(1, 18), ["19_36"] = Run(19, 18),
            ["1_34"] = Run(1, 12, 3), ["2_35"] = Run(2, 12, 3), ["3_36"] = Run(3, 12, 3), ["even"] = Run(2, 18, 2), ["odd"] = Run(1, 18, 2),
            ["21c"] = new[] { 3, 6 }, ["211c"] = new[] { 33, 36 }, ["212c"] = new[] { 2, 5 }, ["222c"] = new[] { 32, 35 },
            ["223c"] = new[] { 1, 4 }, ["233c"] = new[] { 31, 34 }, ["234c"] = new[] { 2, 3 }, ["245c"] = new[] { 35, 36 },
            ["246c"] = new[] { 1, 2 }, ["257c"] = new[] { 34, 35 }, ["258c"] = new[] { 0, 1 }, ["259c"] = new[] { -1, 0 }, ["260c"] = new[] { -1, 3 },
            ["325c"] = new[] { 0, 1, 2 }, ["326c"] = new[] { -1, 0, 2 }, ["327c"] = new[] { -1, 2, 3 },
        };
        // On failure the message names the spot and the numbers it actually covers.
        foreach (var e in ends) Assert.True(e.Value.SequenceEqual(C(e.Key)), e.Key + ": " + string.Join(" ", C(e.Key)));
        // Between the ends: splits down a column (1-11 the third, 12-22 the second, 23-33 the first), then across a row
        // between the second and third column (34-45) and the first and second (46-57), each down the table.
        for (int i = 1, prev = 0; i <= 57; i++)
        {
            var s = C("2" + i + "c");
            // Expected column of the split's lower number; i = 12 gives 3 - 11 / 11 = 2.
            int column = i <= 33 ? 3 - (i - 1) / 11 : i <= 45 ? 2 : 1;
            bool first = i == 1 || i == 12 || i == 23 || i == 34 || i == 46;
            // Splits down a column differ by 3 and across a row by 1, and (s[0] - 1) % 3 + 1 maps
            // a number to its column (2 → 2). Within a run the lower number must rise from spot to
            // spot.
            Assert.True(s[1] - s[0] == (i <= 33 ? 3 : 1) && (s[0] - 1) % 3 + 1 == column && (first || s[0] > prev), "2" + i + "c");
            prev = s[0];
        }
        // Streets and six lines start each row; corners 1-11 start in the second column (2-3-5-6), 12-22 in the first.
        for (int i = 1; i <= 12; i++) Assert.Equal(Run(3 * i - 2, 3), C("3" + i + "c"));
        for (int i = 1; i <= 22; i++)
        {
            // i = 1 gives a = 2, the corner 2-3-5-6; i = 12 gives a = 1, the corner 1-2-4-5.
            int a = i <= 11 ? 3 * i - 1 : 3 * (i - 11) - 2;
            Assert.Equal(new[] { a, a + 1, a + 3, a + 4 }, C("4" + i + "c"));
        }
        for (int i = 1; i <= 11; i++) Assert.Equal(Run(3 * i - 2, 6), C("6" + i + "c"));
        // Red is the numbers OnMouseRed lights; black the other eighteen.
        var red = typeof(OnMouseRed).GetFields().Where(f => f.FieldType == typeof(Button)).Select(f => int.Parse(f.Name.Substring(3))).OrderBy(n => n);
        // The red list comes from OnMouseRed's Button fields, each number parsed from the name
        // after its first three characters.
        Assert.Equal(red, C("red"));
        Assert.Equal(Run(1, 36).Except(red), C("black"));
    }

    [Fact]
    public void WinningsWaitingLockTheTableAndBetOkThenRightClickTakesOffAndChipsOverTheBalanceAreRefused()
    {
        using var host = new Host(secondsLeft: 40);
        host.Login();
        // A waiting win of 90, stored before the scene opens, locks the table.
        PlayerPrefs.SetString("new_winnerR", "90");
        host.Do("scene 2", "wait 1", "click chip10", "click 17", "click BetOkBtn");
        Assert.False(host.Find("17").GetComponent<Button>().interactable);
        Assert.Equal("", host.Text("17"));
        Assert.Equal("Please Take Winning Amount To Bet Again", host.Text(Msg));
        // After the take, two 10 chips and one right click leave 10 on 17.
        host.Do("click TakeBtn", "wait 0.2", "click 17", "click 17", "rclick 17");
        Assert.Equal("10", host.Text("17"));
        Assert.Equal("990", host.Text(Score));
        host.Do("rclick 17", "rclick 17");   // the stake may not go below zero
        Assert.Equal("0", host.Text("17"));
        Assert.Equal("Your Minimum Bet Should be 1", host.Text(Msg));
        // A 5000 chip is more than the balance, so the stake is refused and the balance stays the
        // same.
        host.Do("click chip5000", "click 18");
        Assert.Equal("", host.Text("18"));
        Assert.Equal("1000", host.Text(Score));
    }

    [Fact]
    public void ABetTheServerRefusesRollsThePointsBackAndClearsTheStakes()
    {
        using var host = new Host(secondsLeft: 40);
        host.Login();
        PlayerPrefs.SetString("points", "5000");   // more than the server holds
        // Two 1000 chips on Red take the local balance from 5000 to 3000.
        host.Do("scene 2", "wait 1", "click chip1000", "click Red", "click Red");
        Assert.Equal("3000", host.Text(Score));
        host.WaitForSecond(9);
        Assert.StartsWith("BET NOT ACCEPTED", host.Text(Msg));
        // After the refusal, both the label and PlayerPrefs go back to 5000 and Red's stake is
        // cleared.
        Assert.Equal("5000", host.Text(Score));
        Assert.Equal("5000", PlayerPrefs.GetString("points"));
        Assert.Equal("", host.Text("Red"));
    }
}
