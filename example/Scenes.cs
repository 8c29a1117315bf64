// The game's scenes, built in code as the Unity scenes hold them: the objects, names, tags, children and fields
// that the scripts look up or hold, and each button wired to the handler the Unity scene calls.
using System.Linq;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Builds each scene in code when Engine loads it by index. Indices follow BuildList: 0 is the
/// menu, 1 the garage and 2 the lobby, then the races come in pairs per track, with odd indices the
/// networked race and even ones single-player; e.g. 5 is track 1 networked and 6 track 1 single.
/// </summary>
public static class Scenes
{
    public static readonly string[] BuildList = { "menu", "garage", "lobby", "cars", "cars single", "cars 2", "cars single 2", "cars 3", "cars single 3", "cars 4", "cars single 4" };
    /// <summary>
    /// Car price by car index 0 to 9; the menu's and the garage's price texts for car i both show
    /// Prices[i].
    /// </summary>
    static readonly int[] Prices = { 0, 5000, 10000, 15000, 20000, 30000, 40000, 50000, 75000, 100000 };

    public static void Build(int scene)
    {
        if (scene == 0) Menu();
        else if (scene == 1) Garage();
        else if (scene == 2) Lobby();
        else Race(scene);
    }

    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// A button built with interactable false still takes pointer events, but Game's click then
    /// reports that it can't be pressed instead of calling the handler.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction click = null, bool interactable = true)
    {
        var b = Go(name, parent).AddComponent<Button>();
        if (click != null) b.onClick.AddListener(click);
        b.interactable = interactable;
        return b;
    }

    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static InputField Field(string name, Transform parent, string text = "", UnityAction<string> endEdit = null)
    {
        var f = Go(name, parent).AddComponent<InputField>();
        f.text = text;
        if (endEdit != null) f.onEndEdit.AddListener(endEdit);
        return f;
    }

    static Transform Panel(string name, Transform parent, bool active = false) => Go(name, parent, active).transform;

    /// <summary>
    /// A hidden panel with two buttons named by their labels, each wired to its own handler; the
    /// menu and the garage both use it for their exit and review prompts.
    /// </summary>
    static GameObject Dialog(string name, Transform parent, string yes, UnityAction yesClick, string no, UnityAction noClick)
    {
        Transform dialog = Panel(name, parent);
        Btn(yes, dialog, yesClick);
        Btn(no, dialog, noClick);
        return dialog.gameObject;
    }

    /// <summary>
    /// Builds the main menu: an ad object, then the Splashcontroller, whose fields receive the
    /// panels, texts and buttons it is wired to.
    /// </summary>
    static void Menu()
    {
        // Adsdisplay keeps only its first instance across loads, so reloading the menu destroys
        // this new object.
        Go("Ads").AddComponent<Adsdisplay>();
        var sc = Go("Menu").AddComponent<Splashcontroller>();
        Transform ui = sc.transform;
        sc.coint = Txt("Coins", ui);
        // The typed text is dropped, since the handler takes no argument.
        sc.pname = Field("PlayerName", ui, "Noobie", s => sc.nameendedit());
        Btn("Settings", ui, sc.setingbtnclk);
        Btn("Info", ui, sc.infoclk);
        Btn("Coin Store", ui, sc.inappclk);
        Btn("Free Coins", ui, sc.Watchclk);

        // Of the menu's groups, only MainPanel and LMP start active; LSP, LTP, LLP and the car,
        // track, lap and other panels start hidden.
        Transform main = Panel("MainPanel", ui, true);
        sc.mainpanel = main.gameObject;
        Btn("Single Player", main, sc.singleplayerclk);
        Btn("Multiplayer", main, sc.Multiplayerclk);
        Btn("Help", main, sc.helpclk);
        Btn("Leaderboard", main, sc.leaderclk);
        Btn("Achievements", main, sc.achieveclk);
        Btn("Facebook", main, sc.facebookclk);
        Btn("Twitter", main, sc.twitterclk);
        Btn("Rate Us", main, sc.ratebtnclk);
        Btn("More Apps", main, sc.moreappclk);
        sc.lmp = Go("LMP", ui);
        sc.lsp = Go("LSP", ui, false);
        Btn("CarBack", sc.lsp.transform, sc.lspbackclk);
        sc.ltp = Go("LTP", ui, false);
        Btn("TrackBack", sc.ltp.transform, sc.ltpbackclk);
        Btn("TrackNext", sc.ltp.transform, sc.tracktolapclk);
        sc.llp = Go("LLP", ui, false);
        Btn("LapBack", sc.llp.transform, sc.llpbackclk);
        Btn("LapNext", sc.llp.transform, sc.llpnextclk);

        Transform cars = Panel("CarPanel", ui);
        sc.carpanel = cars.gameObject;
        // Car objects and price texts are parallel arrays of ten, with entry i matching Prices[i].
        sc.scars = Enumerable.Range(0, 10).Select(i => Go("Car" + i, cars)).ToArray();
        sc.pricelist = Enumerable.Range(0, 10).Select(i => Txt("Price" + i, cars, Prices[i].ToString()).gameObject).ToArray();
        sc.coinimg = Go("CoinImg", cars);
        Btn("Left", cars, sc.leftclk);
        Btn("Right", cars, sc.rightclk);
        sc.buybtn = Btn("Buy", cars, sc.buybtnclk).gameObject;
        sc.nextbtn = Btn("Next", cars, sc.nextbtnclk).gameObject;

        Transform tracks = Panel("TrackPanel", ui);
        sc.trackpanel = tracks.gameObject;
        // Each lambda captures its own i, so track buttons pass 0 to 3, while lap buttons and
        // best-time texts run from 1 to 4.
        sc.trackbtns = Enumerable.Range(0, 4).Select(i => Btn("Track" + i, tracks, () => sc.trackclk(i))).ToArray();
        Transform laps = Panel("LapPanel", ui);
        sc.lappanel = laps.gameObject;
        sc.lapbtns = Enumerable.Range(1, 4).Select(i => Btn("Lap" + i, laps, () => sc.lapclk(i))).ToArray();
        sc.laptts = Enumerable.Range(1, 4).Select(i => Txt("Best" + i, laps)).ToArray();

        Transform set = Panel("SettingsPanel", ui);
        sc.seti = set.gameObject;
        sc.low = Btn("Low", set, () => sc.qualitybtnsclk("Low"));
        sc.med = Btn("Medium", set, () => sc.qualitybtnsclk("Medium"));
        sc.high = Btn("High", set, () => sc.qualitybtnsclk("High"));
        sc.tilt = Btn("Tilt", set, sc.tiltclk);
        sc.wheel = Btn("Wheel", set, sc.wheelclk);
        sc.ons = Btn("Sound On", set, sc.onsclk);
        sc.offs = Btn("Sound Off", set, sc.offsclk);
        Btn("SettingsClose", set, sc.closeseticlk);
        sc.info = Panel("InfoPanel", ui).gameObject;
        Btn("InfoClose", sc.info.transform, sc.closeinfoclk);
        sc.helpui = Panel("HelpPanel", ui).gameObject;
        Btn("HelpClose", sc.helpui.transform, sc.closehelpclk);

        Transform store = Panel("InAppPanel", ui);
        sc.inappui = store.gameObject;
        // Four purchase buttons, each an IAPButton whose product id is built from its pack name;
        // all four report success and failure to the same two handlers.
        foreach (string pack in new[] { "50k", "100k", "250k", "600k" })
        {
            var iap = Btn("Pack" + pack, store).gameObject.AddComponent<IAPButton>();
            iap.productId = "com.cyvivio.miniracingmania." + pack + "coin";
            iap.onPurchaseComplete.AddListener(sc.PurSuccess);
            iap.onPurchaseFailed.AddListener(sc.purfailed);
        }
        Btn("InAppClose", store, sc.inappclose);

        Transform got = Panel("CoinGet", ui);
        sc.coingetui = got.gameObject;
        sc.coinheadfail = new[] { Txt("CoinHead", got, "You Got"), Txt("CoinSub", got, "Coins") };
        sc.coinerant = Txt("CoinAmount", got);
        Btn("CoinGetClose", got, sc.earnclose);
        sc.exit = Dialog("ExitDialog", ui, "ExitYes", sc.exityesclk, "ExitNo", sc.exitnoclk);
        sc.review = Dialog("ReviewDialog", ui, "Rate Now", sc.Rateclk, "Later", sc.laterclk);
    }

    /// <summary>
    /// Builds the garage. SelectionController and GarageAnimation must share the rig with its
    /// Animator, because GarageAnimation reads the animator's Left and Right flags and calls
    /// animevent through GetComponent on its own object.
    /// </summary>
    static void Garage()
    {
        Go("Ads").AddComponent<Adsdisplay>();
        var rig = Go("CarRig");
        rig.AddComponent<Animator>();
        var gc = rig.AddComponent<SelectionController>();
        rig.AddComponent<GarageAnimation>();
        Transform ui = Go("Garage").transform;
        gc.coint = Txt("Coins", ui);
        gc.pname = Field("PlayerName", ui, "Noobie", s => gc.nameendedit());
        gc.la = Btn("Left", ui, gc.leftarrowclk);
        gc.ra = Btn("Right", ui, gc.rightarrowclk);
        gc.lat = Btn("TrackLeft", ui, gc.tleftarrowclk);
        gc.rat = Btn("TrackRight", ui, gc.trightarrowclk);
        gc.racebtn = Btn("Race", ui, gc.raceclk);
        Btn("Back", ui, gc.backclk);
        Btn("AddCoins", ui, gc.addbtnclk);
        // Unlike in the menu, pricelist here holds each CarInfo parent: a select button labelled
        // Buy, a model, a price text and a damage slider whose Background and Fill Area/Fill
        // children follow a slider's usual layout.
        gc.pricelist = Enumerable.Range(0, 10).Select(i =>
        {
            Transform car = Go("CarInfo" + i, ui).transform;
            Txt("Car" + i + "Label", Btn("Car" + i, car, () => gc.selectcarclk(i)).transform, "Buy");
            Go("Car" + i + "Model", car);
            Txt("Car" + i + "Price", car, Prices[i].ToString());
            Transform damage = Go("Car" + i + "Damage", car).AddComponent<Slider>().transform;
            Go("Background", damage);
            Go("Fill", Go("Fill Area", damage).transform).AddComponent<Image>();
            return car.gameObject;
        }).ToArray();
        gc.tracklist = Enumerable.Range(0, 4).Select(i => Go("TrackView" + i, ui)).ToArray();
        gc.selectlist = Enumerable.Range(0, 4).Select(i =>
        {
            Transform select = Go("TrackSelect" + i, ui).transform;
            Txt("SelectTrack" + i + "Label", Btn("SelectTrack" + i, select, () => gc.selecttrackclk(i)).transform, "Select");
            return select.gameObject;
        }).ToArray();
        Transform service = Panel("ServicePanel", ui);
        gc.serviceui = service.gameObject;
        gc.pay3 = Btn("Pay 3000", service, gc.payserviceclk);
        // The two watch buttons call Watchclk with different keys, "Servicead" here and "rupiya"
        // below.
        gc.watch = Btn("Watch Video", service, () => gc.Watchclk("Servicead"));
        Btn("ServiceClose", service, gc.closeserviceclk);
        Transform poor = Panel("NotEnoughPanel", ui);
        gc.notenough = poor.gameObject;
        gc.watch2 = Btn("Watch For Coins", poor, () => gc.Watchclk("rupiya"));
        Btn("NotEnoughClose", poor, gc.closenotenoughclk);
        gc.exit = Dialog("ExitDialog", ui, "ExitYes", gc.exityclk, "ExitNo", gc.exitnclk);
        gc.review = Dialog("ReviewDialog", ui, "Rate Now", gc.Rateclk, "Later", gc.laterclk);
    }

    /// <summary>
    /// Builds the lobby. NetworkLobbyHook sits on the LobbyManager's object, the discovery
    /// component is handed to the manager, and the La and Ra buttons start disabled.
    /// </summary>
    static void Lobby()
    {
        var manager = Go("LobbyManager");
        var lobby = manager.AddComponent<LobbyManager>();
        manager.AddComponent<NetworkLobbyHook>();
        Go("Lobby Camera", manager.transform).AddComponent<Camera>();
        var sip = Go("Discovery").AddComponent<serverip>();
        Transform ui = Go("Lobby").transform;
        lobby.discovery = sip;
        lobby.ipInput = Field("InputFieldip", ui);
        Field("InputName", ui);
        Txt("found", ui);
        Btn("La", ui, sip.laclk, false);
        Btn("Ra", ui, sip.raclk, false);
        lobby.nameInput = Field("LobbyPlayerName", ui);
        // Host starts the lobby host first and then the discovery server.
        Btn("Host", ui, () => { lobby.StartHost(); sip.server(); });
        Btn("Find", ui, sip.client);
        Btn("Join", ui, lobby.Join);
        Btn("Start", ui, lobby.StartGame);
        // Picks the networked race for the stored track: track t loads BuildList[3 + 2t], so track
        // 2 loads "cars 3". The value is read when the lobby is built, and a missing key gives
        // track 0.
        lobby.playScene = BuildList[3 + 2 * PlayerPrefs.GetInt("SelectedTrack")];
        // Networked players get a CarControllerM car with MultiManager and a fixed throttle of
        // 0.7, which becomes the manager's player prefab.
        lobby.gamePlayerPrefab = Engine.Prefab(Car("MultiCar", 0.7f, true));
    }

    /// <summary>
    /// Places a trigger collider at along on the z axis, shifted sideways on x by aside.
    /// </summary>
    static Collider Trigger(string name, float along, float aside = 0)
    {
        var c = Go(name).AddComponent<Collider>();
        c.isTrigger = true;
        c.transform.position = new Vector3(aside, 0, along);
        return c;
    }

    // Prefabs that every car shares, made once: a dropped spike or bomb and a skid trail, each gone after its life.
    static GameObject spike, bomb, trail;

    /// <summary>
    /// Makes a prefab that destroys itself after life seconds; spike and bomb are triggers, and the
    /// skid trail is a plain object.
    /// </summary>
    static GameObject Dropped(string name, float life, bool trigger = true)
    {
        GameObject g = trigger ? Trigger(name, 0).gameObject : Go(name);
        g.AddComponent<SelfDestruct>().LifeTime = life;
        return Engine.Prefab(g);
    }

    /// <summary>
    /// Builds one car with the children and components its scripts look up, such as CarCamera,
    /// RearCamera and NameLabel, and four wheels under Body, whose array CarPhysics and
    /// SkidMarksGenerate share.
    /// </summary>
    static GameObject Car(string name, float throttle, bool multi)
    {
        var car = Go(name);
        var view = Go("CarCamera", car.transform);
        view.AddComponent<Camera>().enabled = false;
        view.AddComponent<AudioListener>();
        Transform body = Go("Body", car.transform).transform;
        Go("Extras", car.transform, false);
        Go("RearCamera", car.transform).AddComponent<Camera>().enabled = false;
        Go("Marker", car.transform).AddComponent<MeshRenderer>();
        Txt("NameText", Go("NameLabel", car.transform).transform);
        var rigidbody = car.AddComponent<Rigidbody>();
        rigidbody.centerOfMass = new Vector3(0, -0.5f, 0);
        car.AddComponent<Collider>();
        var wheels = Enumerable.Range(0, 4).Select(i => Go("Wheel" + i, body).AddComponent<WheelCollider>()).ToArray();
        var physics = car.AddComponent<CarPhysics>();
        physics.throttle = throttle;
        physics.wheels = wheels;
        CarController controller = multi ? car.AddComponent<CarControllerM>() : car.AddComponent<CarController>();
        if (multi) car.AddComponent<MultiManager>();
        // ??= makes each shared prefab on first use and keeps it in a static field, so later cars
        // and scenes reuse it; every car in every race drops the same spike and bomb prefabs.
        controller.spikeeee = spike ??= Dropped("spikeeee", 30);
        controller.Bombee = bomb ??= Dropped("Bombee", 30);
        car.AddComponent<WaypointProgressTracker>();
        var skid = car.AddComponent<SkidMarksGenerate>();
        skid.WC = wheels;
        skid.cont = wheels.Select(w => w.gameObject).ToArray();
        skid.skidtrailprefab = trail ??= Dropped("SkidTrail", 5, false);
        car.AddComponent<rpmcalc>().tyre = wheels[0].transform;
        car.AddComponent<setCG>().Car = rigidbody;
        return car;
    }

    /// <summary>
    /// Builds a race scene; the track index is (scene - 3) / 2, so scene 8 is track 2,
    /// single-player, with length 2020.
    /// </summary>
    static void Race(int scene)
    {
        bool single = scene % 2 == 0;
        float length = new[] { 1040f, 1700f, 2020f, 2135f }[(scene - 3) / 2];
        Transform route = Go("Route").transform;
        // The four waypoints make a rectangle 0.2 by 0.3 of length, whose loop is exactly length
        // long. For 1040 the sides are 208 and 312, and the perimeter 2 × (208 + 312) = 1040 is
        // the route Length the trackers measure.
        foreach (var (x, z) in new[] { (0f, 0f), (0f, 0.3f), (0.2f, 0.3f), (0.2f, 0f) })
            Go("Waypoint", route).transform.position = new Vector3(x * length, 0, z * length);
        // Nitro, spike and bomb pick-ups lie on the first straight at 100, 150 and 200, inside
        // even the shortest track's 312-long first side.
        Trigger("nitro", 100);
        Trigger("spike", 150);
        Trigger("bomb", 200);
        // Off-track triggers sit at x = -50, beside the route, which runs from x = 0 to 0.2 ×
        // length.
        foreach (string offtrack in new[] { "Cube", "GrassTile", "Uneven_Ground_Dirt", "Tile_Area2" }) Trigger(offtrack, 0, -50);

        if (single) Go("positionfinder").AddComponent<singlepositionfinder>();
        else Go("positionfinder").AddComponent<positionfinder>();
        Transform hud = Go("HUD").transform;
        foreach (string text in new[] { "Timet", "speedt", "POS", "Lap" }) Txt(text, hud);
        Go("Nitrobar", hud).AddComponent<Image>();
        // The nitro, spike and bomb buttons start disabled, while Reset and Pause start enabled.
        Btn("Nitrobtn", hud, null, false).gameObject.AddComponent<nitrobuttontouch>();
        Btn("Spikebtn", hud, null, false);
        Btn("Bombbtn", hud, null, false);
        Btn("Reset", hud);
        Btn("Pausebtn", hud);
        Go("Dashboard", hud);
        Transform pause = Go("Pause", hud).transform;
        Txt("Gamest", pause);
        Txt("ResText", Btn("Restart", pause).transform);
        Btn("Main Menu", pause);
        for (int i = 1; i <= 5; i++)
        {
            Txt("Posi" + i, pause);
            Txt("Name" + i, pause);
            Txt("Time" + i, pause);
        }

        if (!single)
        {
            // Networked races only place four start points, at z 2, 6, 10 and 14; their cars come
            // from the network, so the single-player setup is skipped.
            for (int i = 0; i < 4; i++) Go("Start" + i).AddComponent<NetworkStartPosition>().transform.position = new Vector3(0, 0, 2 + 4 * i);
            return;
        }
        var spawn = Go("Spawn").AddComponent<SinglePlayerSpawn>();
        spawn.playerpos = Go("PlayerPos").transform;
        // The player starts at z 2, and the computer cars at 6, 10, 14 and 18.
        spawn.playerpos.position = new Vector3(0, 0, 2);
        spawn.otherpos = Enumerable.Range(1, 4).Select(i => Go("CPUPos" + i).transform).ToArray();
        for (int i = 0; i < 4; i++) spawn.otherpos[i].position = new Vector3(0, 0, 2 + 4 * (i + 1));
        // Ten player car prefabs, one per car index, each with throttle 0 and SinglePlayerMan.
        spawn.scars = Enumerable.Range(0, 10).Select(i =>
        {
            GameObject car = Car("PlayerCar" + i, 0, false);
            car.AddComponent<SinglePlayerMan>();
            return Engine.Prefab(car);
        }).ToArray();
        spawn.aicars = Enumerable.Range(0, 4).Select(i =>
        {
            // Computer cars get throttles 0.6, 0.65, 0.7 and 0.75 and the MPlayer tag; CarPhysics
            // reads the typed throttle only for the tag Player, so these cars drive at their fixed
            // throttle.
            GameObject car = Car("CPU" + i, 0.6f + 0.05f * i, false);
            car.tag = "MPlayer";
            car.AddComponent<SingleManager>();
            return Engine.Prefab(car);
        }).ToArray();
    }
}
