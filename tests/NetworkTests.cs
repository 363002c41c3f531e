using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NetworkTests
{
    static bool Shown(Host host, string popup) => host.Find(popup).activeSelf;

    [Fact]
    public void OfflineShowsEachScenesNetworkPopupAndOnlineHidesItAfterTheResync()
    {
        using var host = new Host(secondsLeft: 45);
        host.Login();
        foreach (var (scene, balance) in new[] { (1, "bal"), (2, "scoreD"), (3, "scoreD"), (4, "scoreD") })
        {
            if (scene > 1) host.Do("scene " + scene, "wait 3.5");   // the games check from 3 s after the scene opens
            host.Do("offline", "wait 0.5");
            Assert.True(Shown(host, "networkPopup"), "scene " + scene);
            // A stale balance: only the resync's fetch of /bal shows the server's again.
            PlayerPrefs.SetString("points", "5");
            host.Find(balance).GetComponent<InputField>().text = "";
            host.Do("online", "wait 1");
            Assert.False(Shown(host, "networkPopup"), "scene " + scene);
            Assert.Equal("1000", host.Text(balance));
        }
    }

    [Fact]
    public void RouletteResyncPutsTheWheelAtTheRouletteAnglesAndHidesTheOverlay()
    {
        using var host = new Host(secondsLeft: 40);
        host.Open(2);
        host.Do("wait 3", "offline", "wait 0.5");
        var game = host.Find("RGameControl").GetComponent<RGameControl>();
        game.Wheel_Ball(0, 0);
        host.Do("online", "wait 1");
        Assert.False(Shown(host, "networkPopup"));
        Assert.NotEqual(PlayerPrefs.GetString("w_a_ft"), PlayerPrefs.GetString("w_a_r"));
        Assert.Equal(float.Parse(PlayerPrefs.GetString("w_a_r")), game.sr1.transform.eulerAngles.z, 0.01);
        Assert.Equal(float.Parse(PlayerPrefs.GetString("b_a_r")), game.mr.transform.eulerAngles.y, 0.01);
        string answer = null;
        var prefs = host.Find("PlayerPrefs_R").GetComponent<PlayerPrefs_R>();
        prefs.StartCoroutine(prefs.GetUserBal("", res => answer = res));
        host.Frame();
        host.Frame();
        Assert.Contains("\"points\":\"1000\"", answer);          // the resync's balance callback gets the answer
    }

    [Fact]
    public void TitliSoratsResyncTriesAgainWhileTheServerAnswersWithNoBody()
    {
        using var host = new Host(secondsLeft: 40);
        host.Open(4);
        host.Do("wait 3", "offline", "wait 0.5");
        foreach (var blank in new[] { "/ts/lt", "/ts/game", "/bal" })
        {
            host.Answer = path => path == blank ? 200 : null;
            host.Do("online", "wait 1");
            Assert.True(Shown(host, "networkPopup"), blank);
        }
        host.Answer = path => null;
        host.Do("wait 1");
        Assert.False(Shown(host, "networkPopup"));
    }

    [Fact]
    public void DataLoadPopupsShowOnlyWhileTheLastResultsAreMissing()
    {
        using var host = new Host(secondsLeft: 40);
        host.Open(3);
        host.Do("offline", "wait 3.5");                // DataLoadingError checks every 3 s; its status check fails here
        Assert.False(Shown(host, "dataPopup"));        // Fun Target's last results (ltFT) are stored
        PlayerPrefs.SetString("ltFT", "");
        host.Do("wait 3");
        Assert.True(Shown(host, "dataPopup"));
        host.Do("online", "wait 3.5");                 // the resync stores ltFT again
        Assert.False(Shown(host, "dataPopup"));
        PlayerPrefs.SetString("ltTS", "");             // Titli Sorat opens before its last results are stored
        host.Do("click exit", "wait 0.3", "scene 4", "wait 0.5");
        Assert.True(Shown(host, "dataPopup"));
        Assert.False(host.Logged("NullReferenceException"));   // TSLast10Data waits for five results
        host.WaitForSecond(53);                        // the round's results are loaded
        host.Frame();
        Assert.False(Shown(host, "dataPopup"));
    }

    [Fact]
    public void AFailedResultFetchPutsTheGamesNetworkPopupUpUntilTheResync()
    {
        using var host = new Host(secondsLeft: 20);
        host.Open(3);
        var url = ConfigLoader.URL;
        foreach (var scene in new[] { 3, 2 })
        {
            if (scene == 2)
            {
                host.Do("click exit", "wait 0.3");
                Assert.Null(SyncManager.Instance.OnRetrieveErrorFT);   // Fun Target's callback left with its scene
                host.Do("scene 2", "wait 0.5");
            }
            host.WaitForSecond(6);
            ConfigLoader.URL = "http://127.0.0.1:1";   // the server can't be reached when the round's results are fetched
            host.WaitForSecond(4);
            host.Do("wait 0.3");
            Assert.True(Shown(host, "networkPopup"));
            ConfigLoader.URL = url;
            host.WaitForSecond(53);                    // the resync waits for the betting window
            host.Do("wait 0.6");
            Assert.False(Shown(host, "networkPopup"));
        }
    }
}
