using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 12 and 13: the animations and sounds on the round's seconds, the dashboard hover effects, the prefs view.</summary>
public class AnimationTests
{
    // Per frame: the round (counting from the one the scene opened in), its second, and what each probe shows.
    sealed class Watch : List<(int round, int second, string[] shows)>
    {
        public Watch(Host host, int frames, Func<int> second, params Func<string>[] probes)
        {
            int round = 0, last = second();
            for (int i = 0; i < frames; i++)
            {
                host.Frame();
                int s = second();
                if (s > last) round++;
                Add((round, last = s, probes.Select(p => p()).ToArray()));
            }
        }

        // The values probe k showed from second hi down to lo of the round, sorted and distinct.
        public string Seen(int k, int round, int hi, int lo) => string.Join(" ",
            this.Where(f => f.round == round && f.second <= hi && f.second >= lo).Select(f => f.shows[k]).Distinct().OrderBy(v => v));

        // The most frames in a row that probe k showed value from second hi down to lo of the round.
        public int Longest(int k, int round, int hi, int lo, string value) =>
            this.Where(f => f.round == round && f.second <= hi && f.second >= lo)
                .Aggregate((run: 0, best: 0), (a, f) => f.shows[k] == value ? (a.run + 1, Math.Max(a.best, a.run + 1)) : (0, a.best)).best;
    }

    static Func<string> Shows(Host host, string spec) => () =>
    {
        var g = host.Find(spec);
        if (g.GetComponent<AudioSource>() is AudioSource a) return a.isPlaying ? "on" : "off";
        if (g.GetComponent<Image>() is Image i) return i.overrideSprite?.name;
        var r = g.GetComponent<SpriteRenderer>();
        return r.sprite?.name ?? $"{r.color.r:F2}/{r.color.g:F2}/{r.color.b:F2}";
    };

    static int RoundSecond() => (int)SyncManager.Instance.timer;

    [Fact]
    public void DashboardGameButtonsChangeArtOnHoverAndLeave()
    {
        using var host = new Host();
        host.Login();
        var ft = host.Find("DashboardNav.FT").GetComponent<Button>();
        var ts = host.Find("DashboardNav.TS").GetComponent<Button>();
        ft.GetComponent<OnHover4>().b2 = ts;                        // OnHover4's buttons may be others
        host.Do("hover DashboardNav.FT");
        Assert.Equal("star1", ft.image.overrideSprite.name);      // DashboardHover
        Assert.Equal(new Color(0, 0, 0, 1), ft.image.color);      // OnHover4
        Assert.Equal(new Color(0, 0, 0, 1), ts.image.color);
        host.Do("leave DashboardNav.FT");
        Assert.Equal("star2", ft.image.overrideSprite.name);
        var r = host.Find("DashboardNav.R").GetComponent<Button>();
        var h = r.GetComponent<HowverEffect>();
        host.Do("hover DashboardNav.R");
        Assert.Same(h.menu, r.image);
        host.Do("leave DashboardNav.R");
        Assert.Same(r.GetComponent<Image>(), r.image);
        Assert.Equal("star2", r.image.overrideSprite.name);
    }

    [Fact]
    public void FunTargetBlinksAndSoundsFollowTheRound()
    {
        using var host = new Host();
        host.Open(3);
        var res = PlayerPrefs.GetString("res_ft");
        var w = new Watch(host, 650, RoundSecond, Shows(host, "blink"), Shows(host, "blinking"), Shows(host, "tSound"),
            Shows(host, "AudioPlayFT"), Shows(host, "ResultBlinkFT.b" + res));
        Assert.Equal("star1 star2", w.Seen(0, 0, 15, 11));      // blink: 15 to 11 only
        Assert.True(w.Longest(0, 0, 15, 11, "star2") > 1);
        Assert.Equal("star1", w.Seen(0, 0, 36, 16));
        Assert.Equal("star1", w.Seen(0, 0, 10, 0));
        Assert.Equal("star2", w.Seen(1, 1, 59, 56));             // blinking: rests above 55
        Assert.Equal("star1 star2", w.Seen(1, 1, 54, 40));
        Assert.Equal("off", w.Seen(2, 1, 59, 55));               // tSound: stops at 59, back below 55
        Assert.Equal("on", w.Seen(2, 1, 54, 40));
        Assert.Equal("off", w.Seen(3, 0, 36, 0));                // AudioPlayFT: from the round's start
        Assert.Equal("on", w.Seen(3, 1, 59, 40));
        Assert.Equal($"ab{res} db{res}", w.Seen(4, 0, 36, 11));  // ResultBlinkFT: the winning digit, 53 to 11
        Assert.Single(w.Seen(4, 0, 10, 0).Split(' '));
    }

    [Fact]
    public void RouletteBlinksCameraOrbitAndSoundFollowTheRound()
    {
        using var host = new Host();
        host.Open(2);
        var orbit = host.Find("Orbit").transform;
        float start = orbit.eulerAngles.y;
        var w = new Watch(host, 650, RoundSecond, Shows(host, "blinkingR"), Shows(host, "BlinkingWheelSide"), Shows(host, "BlinkR"),
            Shows(host, "AudioPlayR"), () => host.Find("WheelCamera").transform.position.y.ToString("F1"));
        Assert.Equal("star1 star2", w.Seen(0, 0, 36, 0));       // blinkingR, BlinkingWheelSide: 54 and below
        Assert.Single(w.Seen(0, 1, 59, 55).Split(' '));
        Assert.Equal("star1 star2", w.Seen(1, 0, 36, 0));
        Assert.Single(w.Seen(1, 1, 59, 55).Split(' '));
        Assert.Equal("star1 star2", w.Seen(2, 0, 15, 11));      // BlinkR: 15 to 11 only
        Assert.Equal("star1", w.Seen(2, 0, 36, 16));
        Assert.Equal("star1", w.Seen(2, 0, 10, 0));
        Assert.Equal("off", w.Seen(3, 0, 36, 0));               // AudioPlayR: from 59
        Assert.Equal("on", w.Seen(3, 1, 59, 40));
        Assert.Equal("0.0", w.Seen(4, 0, 36, 3));               // WheelCamera: onto the wheel at 2, back 2 s after 54
        Assert.Equal("10.3", w.Seen(4, 1, 59, 53));
        Assert.Equal("0.0", w.Seen(4, 1, 49, 40));
        Assert.InRange(((orbit.eulerAngles.y - start - 650 * Host.Dt * 10) % 360 + 540) % 360 - 180, -1, 1); // Orbit: 10 degrees a second
    }

    [Fact]
    public void TitliSoratBlinksAndSoundFollowTheRound()
    {
        using var host = new Host();
        host.Open(4);
        var res = PlayerPrefs.GetString("res_ts");
        var w = new Watch(host, 650, RoundSecond, Shows(host, "blinkTS"), Shows(host, "blinkingT"), Shows(host, "blinkingTS"),
            Shows(host, "BlinkingTS1"), Shows(host, "AudioPlayTS"), Shows(host, "ResultBlinkTS.b" + res));
        Assert.Contains("star2", w.Seen(0, 0, 15, 11));         // blinkTS: 15 to 11 only
        Assert.True(w.Longest(0, 0, 15, 11, "star2") > 1);
        Assert.Equal("star1", w.Seen(0, 0, 36, 16));
        Assert.Equal("star1", w.Seen(0, 0, 10, 0));
        for (int k = 1; k <= 3; k++)                            // blinkingT, blinkingTS, BlinkingTS1: 55 and below
        {
            Assert.Equal("star1 star2", w.Seen(k, 0, 36, 0));
            Assert.Single(w.Seen(k, 1, 59, 56).Split(' '));
        }
        Assert.Equal("off", w.Seen(4, 0, 36, 0));               // AudioPlayTS: from the round's start
        Assert.Equal("on", w.Seen(4, 1, 59, 40));
        Assert.Equal($"ab{res} db{res}", w.Seen(5, 0, 36, 11)); // ResultBlinkTS: the winning symbol, 53 to 11
        Assert.Single(w.Seen(5, 0, 10, 0).Split(' '));
    }

    [Fact]
    public void NewTitliArrowWinnerAndSoundsFollowTheClock()
    {
        using var host = new Host();
        host.Open(5);
        var w = new Watch(host, 650, () => TSDataManager.Instance.Timer, Shows(host, "ArrowBlink"), Shows(host, "Blinking"),
            Shows(host, "TickAudio"), Shows(host, "RotateAudio"));
        Assert.True(w.Seen(0, 1, 53, 51).Split(' ').Length >= 4); // ArrowBlink: through the colours at 54 and below,
        Assert.Equal("1.00/0.00/0.00", w.Seen(0, 1, 58, 55)); // red above (from the next half second)
        Assert.Equal("star1 star2", w.Seen(1, 0, 36, 0));       // Blinking: 55 and below
        Assert.Single(w.Seen(1, 1, 59, 56).Split(' '));
        Assert.Equal("on", w.Seen(2, 0, 36, 0));                // TickAudio: below 55
        Assert.Equal("off", w.Seen(2, 1, 59, 55));
        Assert.Equal("on", w.Seen(2, 1, 54, 40));
        Assert.Equal("off", w.Seen(3, 0, 36, 0));               // RotateAudio: from 59 until below 55
        Assert.Equal("on", w.Seen(3, 1, 59, 55));
        Assert.Equal("off", w.Seen(3, 1, 54, 40));
    }

    [Fact]
    public void PrefsViewAndTitliSoratShowTheStoredValues()
    {
        using var host = new Host();
        host.Login();
        host.Do("scene 6", "wait 1");
        Assert.Equal("1000", host.Text("TestingViewPrefs.points"));
        foreach (var (field, key) in new[] { ("lastFT", "ltFT"), ("lastTS", "ltTS"), ("lastR", "ltR") })
        {
            Assert.NotEqual("", PlayerPrefs.GetString(key));
            Assert.Equal(PlayerPrefs.GetString(key), host.Text("TestingViewPrefs." + field));
        }
        host.Do("scene 1", "wait 1", "scene 4", "wait 1");
        Assert.Equal("1000", host.Text("BalLoader.scoreD"));
        Assert.Equal("0", host.Text("WinnerLoad.winner"));
        PlayerPrefs.SetString("winnerTS", "40");
        host.Do("wait 5");
        Assert.Equal("40", host.Text("WinnerLoad.winner"));     // WinnerLoad reads the winnings again every 5 s
    }
}
