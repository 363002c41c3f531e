// Stand-in for the Unity player: the scene table. Each build index lists the scene's objects and components and only the
// values a scene file would set that the code can't tell (ids, names, tags, button calls, shared art); the engine fills the rest.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code once Install has handed Build to Engine.SceneBuilder: Build creates
/// the objects for build indices 0 to 6 and does nothing for any other index. Add names a new
/// object after its component and adds the listed component types first. Make, Btn, Obj and Popup
/// create named UI objects, optionally under a parent. Set and Call reach fields and methods by
/// names built from strings such as "chips" + v or "b" + i, so those names must match members of
/// the game scripts, and Set with ifPresent skips a field the target type does not declare.
/// </summary>
public static class Scenes
{
    public static void Install() => Engine.SceneBuilder = Build;

    public static void Build(int index)
    {
        switch (index)
        {
            case 0: LoginScene(); break;
            case 1: Dashboard(); break;
            case 2: Roulette(); break;
            case 3: FunTarget(); break;
            case 4: TitliSorat(); break;
            case 5: NewTitli(); break;
            case 6: Add<TestingViewPrefs>(); break;
        }
    }

    static readonly int[] Chips = { 1, 5, 10, 50, 100, 500, 1000, 5000 };

    static void LoginScene()
    {
        Add<PersistanceManagerScript>();
        Add<ConfigLoader>();
        var l = Add<Login>();
        l.login = Btn("login", l.LoginDB);
        l.close = Btn("close", l.exitApp);
    }

    static void Dashboard()
    {
        var d = Add<DashboardNav>();
        d.mt = Add<myTimer>();
        // PlayerPrefs_FT.ft is left empty in this scene: an unattached placeholder keeps the engine from building a Fun Target table here.
        (d.preP_FT = Add<PlayerPrefs_FT>()).ft = new FTGameControl();
        d.FT = Btn("FT", d.FunTarget);
        d.TS = Btn("TS", d.TitliSorat);
        d.R = Btn("R", d.Roulette);
        var he = d.R.gameObject.AddComponent<HowverEffect>();   // before DashboardHover, so leaving ends on R's own image
        he.roulette = d.R;
        he.menu1 = d.R.image;
        foreach (var b in new[] { d.FT, d.TS, d.R })
        {
            b.gameObject.AddComponent<DashboardHover>().b = b;
            var h4 = b.gameObject.AddComponent<OnHover4>();
            h4.b1 = h4.b2 = h4.b3 = h4.b4 = b;
        }
        Btn("transfer", d.display_transp);
        Btn("logout", d.Logout);
        Btn("exit", d.AppExit);
        Btn("updateInfo", d.UpdateUserInfo);
        Btn("refresh", d.RefreshScreen);
        d.bal = Make<InputField>("bal");
        var pop = d.popupPanel = Obj("popupPanel");
        var p = pop.AddComponent<PointsTransferScreen>();
        p.dashboardNav = d;
        p.balance = d.bal;
        p.toAccount = Make<InputField>("toAccount", pop);
        p.pin = Make<InputField>("pin", pop);
        p.amount = Make<InputField>("amount", pop);
        p.status = Make<Text>("status", pop);
        Btn("transferOk", p.TransferPoints, pop);
        Btn("closeTransfer", d.close_transp, pop);
        var cn = Add<CheckNetwork>();
        cn.popupPanel = Popup("networkPopup", "Network Not Available");
        cn.scoreD = d.bal;
        var u = Add<UpdateCheck>();
        u.gameVersion = "1.0";
        u.CheckUpdate = Popup("updatePopup", "New Version Available", true);
        Add<SyncManager>();
        Add<TitliDBManager>();
    }

    static void Roulette()
    {
        var rg = Add<RGameControl>();
        var mb = rg.maskButtons = Add<MaskButtons>();
        var rb = Add<ResultBlinkR>();
        var oma = Add<OnMouseAll>();
        var hint = Make<InputField>("Message");
        // (MaskButtons field, button name): RBetHandler turns the name into the spot's key, B21 -> 21c, Red -> red, 00 -> 00.
        var spots = new List<(string field, string name)> { ("b00", "00") };
        for (int n = 0; n <= 36; n++) spots.Add(("b" + n, n + ""));
        foreach (var s in new[] { "F12", "S12", "T12", "Even", "Odd", "Red", "1_18", "19_36", "1_34", "2_35", "3_36" }) spots.Add(("b" + s, s));
        spots.Add(("bBlack", "black")); // a name starting with B would be read as a combination
        for (int n = 1; n <= 22; n++) spots.Add(("b4" + n, "B4" + n));
        for (int n = 1; n <= 27; n++) if (n <= 12 || n >= 25) spots.Add(("b3" + n + "c", "B3" + n));
        for (int n = 1; n <= 60; n++) spots.Add(("b2" + n + "c", "B2" + n));
        for (int n = 1; n <= 11; n++) spots.Add(("b6" + n, "B6" + n));
        var byName = new Dictionary<string, Button>();
        foreach (var (field, name) in spots)
        {
            var b = byName[name] = Btn(name);
            b.gameObject.AddComponent<RBetHandler>();
            Set(mb, field, b);
            Set(rb, field, b, true);
            Set(oma, "btn" + field.Substring(1), b, true);
        }
        var red = byName["Red"].gameObject.AddComponent<OnMouseRed>();
        red.Message = hint;
        foreach (var f in typeof(OnMouseRed).GetFields())
            if (f.FieldType == typeof(Button)) f.SetValue(red, byName[f.Name.Substring(3)]);
        foreach (var k in new[] { "21", "210", "211", "212", "213", "214", "215", "216", "217", "218" })
            Set(byName["B" + k].gameObject.AddComponent(typeof(OnMouseAll).Assembly.GetType("OnMouseBtn" + k)), "Message", hint);
        rg.BetOkBtn = Btn("BetOkBtn", rg.betOk);
        rg.TakeBtn = Btn("TakeBtn", rg.takeBtn);
        rg.ClearBetBtn = Btn("ClearBetBtn", rg.OnlyClearBet);
        foreach (var v in Chips) Btn("chip" + v, () => rg.chips(v));
        Btn("exit", rg.ExitGame);
        Add<RLast10Data>();
        var rcn = Add<RCheckNetwork>();
        rcn.popupPanel = Popup("networkPopup", "Network Not Available");
        rcn.scoreD = rg.scoreD = Make<InputField>("scoreD");
        Add<PlayerPrefs_R>();
        Add<UpdateDB_R>();
        Add<myTimer>();
        var a = Add<AudioPlayR>(typeof(AudioSource));
        a.sound = a.GetComponent<AudioSource>();
        Add<blinkingR>(typeof(Image));
        Add<BlinkR>(typeof(Image));
        Add<BlinkingWheelSide>(typeof(SpriteRenderer));
        Add<WheelCamera>();
        Add<Orbit>();
        Add<RouletteComboBtn>();
    }

    static void FunTarget()
    {
        var ft = Add<FTGameControl>();
        var rb = Add<ResultBlinkFT>();
        for (int i = 0; i < 10; i++)
        {
            var b = Btn("b" + i);
            b.gameObject.AddComponent<FTBetButtonHandler>().betButtonId = i;
            Digit(ft, rb, i, b);
        }
        ft.BetOkBtn = Btn("BetOkBtn", ft.betOk);
        ft.TakeBtn = Btn("TakeBtn", ft.takeBtn);
        ft.ClearBetBtn = Btn("ClearBetBtn", ft.ClearBet);
        ft.PrevBetBtn = Btn("PrevBetBtn", ft.PrevBet);
        ft.trashBtn = Btn("trashBtn", ft.TrashBet);
        foreach (var v in Chips) Set(ft, "buttonChip" + v, Btn("buttonChip" + v, Call(ft, "chips" + v)));
        Btn("exit", ft.ExitGame);
        ft.animationCurves = new List<AnimationCurve> { new AnimationCurve() };
        Add<PlayerPrefs_FT>();
        Add<UpdateDB_FT>();
        var cn = Add<CheckNetworkFT>();
        cn.popupPanel = Popup("networkPopup", "Network Not Available");
        cn.scoreD = ft.scoreD = Make<InputField>("scoreD");
        Add<DataLoadingError>().popupPanel = Popup("dataPopup", "Data Loading Error");
        Add<myTimer>();
        var a = Add<AudioPlayFT>(typeof(AudioSource));
        a.sound = a.GetComponent<AudioSource>();
        Add<blinking>(typeof(SpriteRenderer));
        Add<blink>(typeof(Image));
        var t = Add<tSound>(typeof(AudioSource));
        t.tSound1 = t.GetComponent<AudioSource>();
    }

    static void TitliSorat()
    {
        var ts = Add<TSGameControl>();
        var rb = Add<ResultBlinkTS>();
        for (int i = 0; i < 12; i++) Digit(ts, rb, i, Btn("b" + i, Call(ts, "LoadOn" + i)));
        ts.BetOkBtn = Btn("BetOkBtn", ts.betOk);
        ts.TakeBtn = Btn("TakeBtn", ts.takeBtn);
        ts.ClearBetBtn = Btn("ClearBetBtn", ts.ClearBet);
        ts.PreBetBtn = Btn("PreBetBtn", ts.PrevBet);
        foreach (var v in Chips) Set(ts, "buttonChip" + v, Btn("buttonChip" + v, Call(ts, "chips" + v)));
        Btn("exit", ts.ExitGame);
        ts.animationCurves = new List<AnimationCurve> { new AnimationCurve() };
        Add<WinnerLoad>().winner = ts.winnerD = Make<InputField>("winnerD");
        Add<BalLoader>().scoreD = ts.scoreD = Make<InputField>("scoreD");
        Add<PlayerPrefs_TS>();
        Add<UpdateDB_TS>();
        Add<TSLast10Data>();
        Add<CheckNetworkTS>().popupPanel = Popup("networkPopup", "Network Not Available");
        Add<DataLoadErrorTS>().popupPanel = Popup("dataPopup", "Data Loading Error");
        Add<myTimer>();
        var a = Add<AudioPlayTS>(typeof(AudioSource));
        a.sound = a.GetComponent<AudioSource>();
        Add<blinkTS>(typeof(Image));
        Add<blinkingT>(typeof(Image));
        Add<blinkingTS>(typeof(SpriteRenderer));
        Add<BlinkingTS1>(typeof(SpriteRenderer));
    }

    static void NewTitli()
    {
        var nt = Add<NewTitliGameControl>();
        for (int i = 0; i < 12; i++)
        {
            var b = nt.betBtns[i] = Btn("bet" + i, null, null, "btn_bet");
            b.gameObject.AddComponent<BetButtonHandler>().betButtonId = i;
            // The symbol's art, and its lit art that the winning symbol blinks to.
            b.image.sprite = Resources.Load<Sprite>("new_titli_bet_icons/" + i);
            b.spriteState = new SpriteState { highlightedSprite = Resources.Load<Sprite>("new_titli_bet_icons/" + i + "-lit") };
        }
        for (int i = 0; i < 6; i++) nt.splitBetBtns[i] = Btn("split" + i, null, null, "btn_split_2");
        for (int i = 0; i < 5; i++) nt.quadBetBtns[i] = Btn("quad" + i, null, null, "btn_split_4");
        foreach (var v in Chips) Btn("coin" + v, null, null, "btn_coin").gameObject.AddComponent<BetCoinHandler>().betCoinVal = v;
        foreach (var (action, name, key) in new[] { ("bet_ok", "btn_ok", KeyCode.KeypadEnter), ("bet_take", "btn_take", KeyCode.Space),
            ("bet_cancel", "btn_cancel", KeyCode.Backspace), ("bet_prev", "btn_prev", KeyCode.LeftControl) })
        {
            var b = Btn(name, () => nt.actionClick(action), null, "btn_action");
            var k = b.gameObject.AddComponent<KeyPressHandler>();
            k.button = b;
            k.keyCode = key;
        }
        nt.specificBetcancel = Btn("specificBetcancel");
        nt.specificBetcancel.gameObject.AddComponent<SpecifiBetCancel>();
        Btn("btn_exit", nt.ExitGame, null, "btn_exit");
        var states = new[] { "score", "timer", "bet", "winner", "last" };
        for (int i = 0; i < states.Length; i++)
        {
            var g = nt.displayStateObjects[i] = Obj(states[i]);
            g.AddComponent<Image>();
            var text = Make<Text>("Text", g);
            if (i == 1) g.AddComponent<GameClock>().gameClock = text;
        }
        nt.lastData = Obj("lastData");
        for (int i = 0; i < 5; i++) Make<Image>("last" + i, nt.lastData);
        var sw = Add<SpinWheel>();
        sw.sphere = Obj("sphere");
        sw.joker = Obj("joker");
        Add<ArrowBlink>(typeof(SpriteRenderer));
        Add<Blinking>(typeof(SpriteRenderer)).timerControl = true;
        Add<TickAudio>(typeof(AudioSource));
        Add<RotateAudio>(typeof(AudioSource));
    }

    // A digit button of Fun Target or Titli Sorat: the game's b<i> and the result blinker's, sharing the digit's art
    // (the game's db/ab are the blinker's dn/an).
    static void Digit(object game, object blink, int i, Button b)
    {
        Set(game, "b" + i, b);
        Set(blink, "b" + i, b);
        var (on, off) = (Resources.Load<Sprite>("ab" + i), Resources.Load<Sprite>("db" + i));
        b.image.sprite = off; // the cell's art in the scene is its unlit sprite
        Set(game, "ab" + i, on);
        Set(game, "db" + i, off);
        Set(blink, "an" + i, on);
        Set(blink, "dn" + i, off);
    }

    // An object named after the component, holding first the components it looks up on itself.
    static T Add<T>(params Type[] with) where T : Component
    {
        var g = new GameObject(typeof(T).Name);
        foreach (var t in with) g.AddComponent(t);
        return g.AddComponent<T>();
    }

    // A new object with the component (a Button or InputField gets its Image and child Text), under parent if given.
    static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        var c = Engine.Create<T>(name);
        if (parent != null) c.transform.SetParent(parent.transform, false);
        return c;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    // A popup with its message; hidden at start unless shown says otherwise.
    static GameObject Popup(string name, string message, bool shown = false)
    {
        var g = Obj(name, null, shown);
        Make<Text>("Text", g).text = message;
        return g;
    }

    static Button Btn(string name, UnityAction onClick = null, GameObject parent = null, string tag = null)
    {
        var b = Make<Button>(name, parent);
        if (onClick != null) b.onClick.AddListener(onClick);
        if (tag != null) b.tag = tag;
        return b;
    }

    static void Set(object o, string field, object value, bool ifPresent = false)
    {
        var f = o.GetType().GetField(field);
        if (f != null || !ifPresent) f.SetValue(o, value);
    }

    static UnityAction Call(object o, string method) => (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), o, method);
}
