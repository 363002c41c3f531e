using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void KeypadEnterLogsInAndOpensTheDashboardWithThePointsStored()
    {
        using var host = new Host();
        host.Login();
        Assert.Equal(1, Engine.ActiveSceneIndex);
        Assert.Equal("1000", PlayerPrefs.GetString("points"));
        Assert.Equal("GKplayer1", PersistanceManagerScript.Instance.user_session);
    }
}
