/*
 * Checks the dashboard against the server that Host starts with its default balances, 1000 points
 * and a tempBal of 250. It covers the texts shown after login, moving tempBal into the balance,
 * the version popup, opening each game scene, and point transfers with their refusals.
 */
using UnityEngine;
using Xunit;

public class DashboardTests
{
    [Fact]
    public void DashboardShowsTheUserFetchesTheBalanceMovesTempBalAndOpensTheGames()
    {
        using var host = new Host();
        host.Login();
        // The first balance answer seen in the log carries points 1000 and tempBal 250.
        Assert.Contains("{\"result\":[{\"points\":\"1000\",\"tempBal\":\"250\"", string.Join("\n", host.Log)); // /bal at start
        Assert.Equal("GKplayer1", host.Text("DashboardNav.ID"));
        Assert.Equal("1000", host.Text("bal"));
        Assert.Equal("250", host.Text("DashboardNav.points"));
        host.Do("click updateInfo", "wait 0.5");
        // updateInfo moves tempBal into the balance, so 1000 + 250 = 1250 and the temp points drop
        // to 0.
        Assert.Equal("1250", host.Text("bal"));
        Assert.Equal("0", host.Text("DashboardNav.points"));
        // A local change to points must not show after refresh, which proves the balance is read
        // from the server.
        PlayerPrefs.SetString("points", "7");
        host.Do("click refresh", "wait 0.5");
        Assert.Equal("1250", host.Text("bal")); // fetched again from the server
        // Each button pairs with the scene index it opens, and the loop goes back to the
        // dashboard, scene 1, before the next one.
        foreach (var (button, scene) in new[] { ("FT", 3), ("TS", 4), ("R", 2) })
        {
            host.Do("click " + button, "wait 0.5");
            Assert.Equal(scene, Engine.ActiveSceneIndex);
            host.Do("scene 1", "wait 0.5");
        }
    }

    [Fact]
    public void TheVersionPopupShowsOnlyForANewerServerVersion()
    {
        // The server reports the given version; 1.0 must not bring up the popup and 1.2 must.
        foreach (var (version, shown) in new[] { ("1.0", false), ("1.2", true) })
        {
            using var host = new Host(version: version);
            host.Login();
            Assert.Equal(shown, host.Find("updatePopup").activeSelf);
        }
    }

    [Fact]
    public void TransferToAKnownUserWithThePinRefreshesTheBalanceAndClosingClearsTheFields()
    {
        using var host = new Host();
        host.Login();
        Assert.False(host.Find("popupPanel").activeSelf);
        host.Do("click transfer", "type toAccount player2", "type pin 1111", "type amount 100", "click transferOk", "wait 0.5");
        Assert.Equal("Points Transferred", host.Text("status"));
        // 1000 - 100 = 900 after the transfer to player2.
        Assert.Equal("900", host.Text("bal"));
        host.Do("click closeTransfer");
        Assert.False(host.Find("popupPanel").activeSelf);
        host.Do("click transfer");
        Assert.True(host.Find("popupPanel").activeSelf);
        // Reopening the popup after closing it leaves every field and the status empty.
        foreach (var field in new[] { "toAccount", "pin", "amount", "status" }) Assert.Equal("", host.Text(field));
    }

    [Fact]
    public void TransferRefusalsLeaveTheBalance()
    {
        using var host = new Host();
        host.Login();
        // 1001 is more than the 1000 held, so the transfer is refused before the pin or the user
        // matter.
        host.Do("click transfer", "type toAccount player2", "type pin 1111", "type amount 1001", "click transferOk", "wait 0.5");
        Assert.Equal("Low Balance", host.Text("status"));
        host.Do("type amount 10", "type pin 9999", "click transferOk", "wait 0.5");
        Assert.Equal("HTTP/1.1 403 Forbidden", host.Text("status"));
        host.Do("type pin 1111", "type toAccount nobody", "click transferOk", "wait 0.5");
        Assert.Equal("HTTP/1.1 404 Not Found", host.Text("status"));
        host.Do("click refresh", "wait 0.5");
        // None of the three refusals moved the balance.
        Assert.Equal("1000", host.Text("bal"));
    }
}
