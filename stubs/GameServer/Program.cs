// Stand-in for the game's server: logins, balances, transfers and the one-minute rounds of Fun Target (ft),
// Titli Sorat (ts) and Roulette (r), held in memory and answered in the shapes the game's scripts read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

public static class GameServerApp
{
    public static void Main(string[] args) => Build(args).Run();

    /// <summary>
    /// Builds the server (not started). Settings: --urls, --version (default 1.0), --users (default users.json
    /// beside the program). clock gives the server's seconds (default Unix time); draw(game) gives a round's
    /// result as text, game being "ft" ("0".."9"), "ts" ("0".."11") or "r" ("0".."36", "00") (default random).
    /// draw is called once per round as it closes, in order, the ten past rounds filled in at start included.
    /// </summary>
    public static WebApplication Build(string[] args, Func<double> clock = null, Func<string, string> draw = null)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
        var app = builder.Build();
        new GameServerState(app.Configuration, clock ?? (() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0), draw).Map(app);
        return app;
    }

    /// <summary>The first address the started server listens on, e.g. "http://127.0.0.1:41234" after --urls http://127.0.0.1:0.</summary>
    public static string Address(WebApplication app) => app.Urls.First();
}

class GameUser
{
    public string Name { get; set; }
    public string Password { get; set; }
    public string Pin { get; set; }
    public decimal Points { get; set; }
    public decimal TempBal { get; set; }
    public bool Blocked { get; set; }
    public string Session = "0";
    public Dictionary<string, decimal> Win = new Dictionary<string, decimal> { ["ft"] = 0, ["ts"] = 0, ["r"] = 0 };
}

class GameRound
{
    public long N;
    public string Result, Wheel;
    public int Ball;
}

class GameTable
{
    public string Id;
    public string[] Keys;   // the results, and the stakes' names after "on"
    public int Pays, ListLength;
    public Func<string, decimal> Wheel;
    public long Closed;     // the last closed round
    public List<GameRound> Past = new List<GameRound>();   // newest first
    public Dictionary<(long, string), Dictionary<string, decimal>> Bets = new Dictionary<(long, string), Dictionary<string, decimal>>();
    public Dictionary<string, decimal> LastWins = new Dictionary<string, decimal>();   // wins in round Past[0]
}

class GameServerState
{
    const double RoundSeconds = 60, BetsClose = 55;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    readonly object gate = new object();
    readonly Random rnd = new Random();
    readonly IConfiguration config;
    readonly Func<double> now;
    readonly Func<string, string> draw;
    readonly Dictionary<string, GameUser> users;
    readonly Dictionary<string, (GameUser User, string Session)> tokens = new Dictionary<string, (GameUser, string)>();
    readonly Dictionary<string, GameTable> games = new Dictionary<string, GameTable>();

    public GameServerState(IConfiguration config, Func<double> clock, Func<string, string> draw)
    {
        this.config = config;
        now = clock;
        string file = config["users"] ?? Path.Combine(AppContext.BaseDirectory, "users.json");
        users = JsonSerializer.Deserialize<List<GameUser>>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true })
            .ToDictionary(u => u.Name);
        var digits = Enumerable.Range(0, 37).Select(i => i.ToString(Inv));
        Add("ft", digits.Take(10).ToArray(), 9, 10, r => int.Parse(r, Inv) * 36m);
        Add("ts", digits.Take(12).ToArray(), 10, 5, r => int.Parse(r, Inv) * 30m);
        Add("r", new[] { "00" }.Concat(digits).ToArray(), 36, 5, r => Math.Round((r == "00" ? 37 : int.Parse(r, Inv)) * 360m / 38, 2));
        this.draw = draw ?? (g => games[g].Keys[rnd.Next(games[g].Keys.Length)]);
        // Ten rounds before the first open one close now, so every list of past results is full.
        long first = LastToClose() - 10;
        foreach (var g in games.Values) g.Closed = first;
        CloseRounds();
    }

    void Add(string id, string[] keys, int pays, int listLength, Func<string, decimal> wheel) =>
        games[id] = new GameTable { Id = id, Keys = keys, Pays = pays, ListLength = listLength, Wheel = wheel };

    // Round n takes bets until 60n+55 and closes then: its result is drawn and its bets settled.
    long LastToClose() => (long)Math.Floor((now() - BetsClose) / RoundSeconds);

    void CloseRounds()
    {
        long last = LastToClose();
        foreach (var g in games.Values)
            while (g.Closed < last)
            {
                long n = ++g.Closed;
                string res = draw(g.Id);
                g.Past.Insert(0, new GameRound { N = n, Result = res, Wheel = F(g.Wheel(res)), Ball = rnd.Next(8) * 45 });
                if (g.Past.Count > 10) g.Past.RemoveAt(10);
                g.LastWins.Clear();
                foreach (var bet in g.Bets.Where(b => b.Key.Item1 == n).ToList())
                {
                    g.Bets.Remove(bet.Key);
                    decimal win = Math.Round(bet.Value.GetValueOrDefault(res) * g.Pays, 2);
                    g.LastWins[bet.Key.Item2] = win;
                    users[bet.Key.Item2].Win[g.Id] += win;
                }
            }
    }

    // Amounts go out as invariant plain numbers in strings ("1000", "12.5"), which double.Parse and int.Parse read.
    static string F(decimal d) => Math.Round(d, 2).ToString("0.##", Inv);

    static IResult J(object result) => Results.Content(JsonSerializer.Serialize(new { result }), "application/json");

    static IResult Refuse(int status, string message) => Results.Text(message, statusCode: status);

    static object Bal(GameUser u) => new
    {
        points = F(u.Points), tempBal = F(u.TempBal), winnerR = F(u.Win["r"]), winnerFT = F(u.Win["ft"]), winnerTS = F(u.Win["ts"])
    };

    static string Decode(string s)
    {
        try { return Encoding.UTF8.GetString(Convert.FromBase64String(Encoding.UTF8.GetString(Convert.FromBase64String(s)))); }
        catch (FormatException) { return null; }
    }

    string NewToken() => Convert.ToHexString(Guid.NewGuid().ToByteArray()).ToLowerInvariant();

    // "Authorization: bearer <token>"; the token's session must be the user's current one, except where loose.
    GameUser Auth(HttpContext c, bool loose)
    {
        var h = c.Request.Headers.Authorization.ToString().Trim().Split(' ', 2);
        if (h.Length == 2 && h[0].Equals("bearer", StringComparison.OrdinalIgnoreCase) && tokens.TryGetValue(h[1].Trim(), out var t)
            && (loose || t.Session == t.User.Session))
            return t.User;
        return null;
    }

    void On(WebApplication app, string method, string path, Func<GameUser, string, IResult> handle, bool loose = false) =>
        app.MapMethods(path, new[] { method }, async (HttpContext c) =>
        {
            string body = await new StreamReader(c.Request.Body).ReadToEndAsync();
            lock (gate)
            {
                var u = Auth(c, loose);
                if (u == null) return Refuse(401, "missing or invalid token");
                CloseRounds();
                try { return handle(u, body); }
                catch (Exception e) when (e is JsonException || e is FormatException || e is OverflowException || e is InvalidOperationException)
                {
                    return Refuse(400, "bad request: " + e.Message);
                }
            }
        });

    // A stake or amount: a JSON number, or a string holding one; empty or null is 0.
    static decimal Num(JsonElement v) => v.ValueKind switch
    {
        JsonValueKind.Number => decimal.Parse(v.GetRawText(), NumberStyles.Float, Inv),
        JsonValueKind.String => string.IsNullOrWhiteSpace(v.GetString()) ? 0 : decimal.Parse(v.GetString().Trim(), NumberStyles.Float, Inv),
        JsonValueKind.Null => 0,
        _ => throw new FormatException("not a number")
    };

    public void Map(WebApplication app)
    {
        app.MapPost("/login", async (HttpContext c) =>
        {
            if (!c.Request.HasFormContentType) return Refuse(400, "form expected");
            var form = await c.Request.ReadFormAsync();
            lock (gate)
            {
                string name = Decode(form["uname"].ToString());
                if (name == null || !users.TryGetValue(name, out var u) || u.Password != Decode(form["upass"].ToString()))
                    return Refuse(401, "unknown user or wrong password");
                u.Session = rnd.Next(100000, 1000000).ToString(Inv);
                string token = NewToken();
                tokens[token] = (u, u.Session);
                return J(new
                {
                    status = u.Session,
                    on_off = u.Blocked ? "1" : "0",
                    token = new { access_token = token, expires_in = "3600", token_type = "bearer", scope = "game", refresh_token = NewToken() },
                    points = F(u.Points), tempBal = F(u.TempBal), winnerR = F(u.Win["r"]), winnerFT = F(u.Win["ft"]), winnerTS = F(u.Win["ts"])
                });
            }
        });
        On(app, "GET", "/logout", (u, _) => { u.Session = "0"; return J(new { status = u.Session }); });
        On(app, "GET", "/login/check", (u, _) => J(new[] { new { status = u.Session } }), loose: true);
        On(app, "GET", "/on_status", (u, _) => Results.Text(u.Session));
        On(app, "GET", "/version", (u, _) => Results.Text(config["version"] ?? "1.0"));
        On(app, "GET", "/time", (u, _) =>
        {
            double t = now();
            return Results.Text((RoundSeconds - (t - Math.Floor(t / RoundSeconds) * RoundSeconds)).ToString("0.###", Inv));
        });
        On(app, "GET", "/bal", (u, _) => J(new[] { Bal(u) }));
        On(app, "POST", "/addBal", (u, _) =>
        {
            u.Points += u.TempBal;
            u.TempBal = 0;
            return J(new[] { Bal(u) });
        });
        On(app, "POST", "/transferPoints", (u, body) =>
        {
            var root = JsonDocument.Parse(body).RootElement;
            string to = root.GetProperty("toAccount").GetString() ?? "";
            decimal amount = Num(root.GetProperty("amount"));
            if (root.GetProperty("password").ToString() != u.Pin) return Refuse(403, "wrong pin");
            if (!users.TryGetValue(to, out var receiver) && !users.TryGetValue("GK" + to, out receiver)) return Refuse(404, "unknown account");
            if (amount <= 0) return Refuse(400, "amount must be above 0");
            if (amount > u.Points) return Refuse(400, "points short");
            u.Points -= amount;
            receiver.TempBal += amount;
            return J(new[] { new { toAccount = receiver.Name, amount = F(amount), points = F(u.Points) } });
        });
        foreach (var g in games.Values)
        {
            string prefix = "/" + g.Id;
            On(app, "GET", prefix + "/game", (u, _) => Game(g, u));
            On(app, "POST", prefix + "/bet", (u, body) => Bet(g, u, body));
            On(app, "POST", g.Id == "ts" ? "/winn" : prefix + "/winn", (u, _) =>
            {
                decimal w = u.Win[g.Id];
                u.Points += w;
                u.Win[g.Id] = 0;
                return J(new[] { new { taken = F(w), points = F(u.Points) } });
            });
        }
        foreach (var g in new[] { games["ft"], games["ts"] })
        {
            On(app, "GET", "/" + g.Id + "/lt", (u, _) => J(g.Past.Take(g.ListLength).Select(p => new { game_result = p.Result })));
            On(app, "POST", "/upd_" + g.Id, (u, _) => Results.Ok());
        }
    }

    // The last closed round; win_amt is the caller's win in it. The fields' order matters (the fifth is win_amt).
    IResult Game(GameTable g, GameUser u)
    {
        var r = g.Past[0];
        string id = r.N.ToString(Inv), win = F(g.LastWins.GetValueOrDefault(u.Name)), ball = r.Ball.ToString(Inv);
        object head = g.Id == "r"
            ? new { game_id = id, wheel_angle = r.Wheel, ball_angle = ball, game_result = r.Result, win_amt = win }
            : (object)new { game_id = id, wheel_angle = r.Wheel, sphere_angle = ball, game_result = r.Result, win_amt = win };
        return J(new object[] { head, new { last = g.Past.Take(5).Select(p => new { game_result = p.Result }) } });
    }

    // Stakes "on<key>" for the open round; their total leaves the points.
    IResult Bet(GameTable g, GameUser u, string body)
    {
        double t = now();
        long n = (long)Math.Floor(t / RoundSeconds);
        if (t - n * RoundSeconds >= BetsClose) return Refuse(409, "round closed");
        var root = JsonDocument.Parse(body).RootElement;
        var stakes = g.Keys.ToDictionary(k => k, k => root.TryGetProperty("on" + k, out var v) ? Num(v) : 0);
        if (stakes.Values.Any(s => s < 0)) return Refuse(400, "negative stake");
        decimal total = Math.Round(stakes.Values.Sum(), 2);
        if (total > u.Points) return Refuse(400, "points short");
        u.Points -= total;
        if (!g.Bets.TryGetValue((n, u.Name), out var held)) g.Bets[(n, u.Name)] = held = new Dictionary<string, decimal>();
        foreach (var s in stakes) held[s.Key] = held.GetValueOrDefault(s.Key) + s.Value;
        return J(new[] { new { game_id = n.ToString(Inv), bet = F(total), points = F(u.Points) } });
    }
}
