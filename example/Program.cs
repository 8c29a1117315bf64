// The start: it does Unity's part for the game's scripts. It registers the build list and the scenes' code,
// runs the frames, takes one typed command a line as the player's touches, and prints what is on screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

public static class Game
{
    static void Main()
    {
        string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        Start(Path.Combine(home, ".config", "unity3d", "Cyvivio", "Mini Racing Mania", "prefs"));
        // Reads until input ends or a handler sets Application.quit; the flag is checked before
        // each read, so a quit stops before another line is taken.
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
        {
            // A failing command only prints itself with its error, e.g. "click Nope: no Button
            // named Nope on screen", and the loop goes on.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine($"{line}: {e.Message}"); }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Engine.Reset comes first, then the build list, scene builder and script order are set before
    /// scene 0 loads. Lower order runs earlier: CarPhysics at -10 sets velocity before
    /// CarController, at the default order, caps it, and the position finders at 100 read progress
    /// after the trackers have moved it.
    /// </summary>
    public static void Start(string prefsFile)
    {
        Engine.Reset(prefsFile);
        Engine.buildList = Scenes.BuildList;
        Engine.buildScene = Scenes.Build;
        Engine.executionOrder[typeof(CarPhysics)] = -10;
        Engine.executionOrder[typeof(singlepositionfinder)] = 100;
        Engine.executionOrder[typeof(positionfinder)] = 100;
        // Static state outlives a scene and an earlier Start, so the typed throttle and the quit
        // flag are cleared here.
        CarPhysics.input = 0;
        Application.quit = false;
        SceneManager.LoadScene(0);
        // One frame runs so the menu is up before the first command.
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Only the first word is split off, so the rest keeps its spaces: "type PlayerName Speedy
        // Joe" gives the command "type" and the rest "PlayerName Speedy Joe".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "scene": SceneManager.LoadScene(int.Parse(rest)); break;
            case "click": Click(rest); break;
            case "hold": Pointer(Named<Button>(rest).gameObject, true); break;
            case "release": Pointer(Named<Button>(rest).gameObject, false); break;
            case "type":
                InputField field = Named<InputField>(rest.Split(' ')[0]);
                // The text is everything after the field name; a bare "type PlayerName" empties
                // the field.
                field.text = rest.Contains(' ') ? rest.Substring(rest.IndexOf(' ') + 1) : "";
                field.onEndEdit.Invoke(field.text);
                break;
            case "key":
                // The key is held for exactly one frame and then released, so it counts as one
                // press.
                Input.held.Add(Enum.Parse<KeyCode>(rest));
                Engine.Frame();
                Input.held.Clear();
                return;
            // Clamped to 0..1 and parsed with a dot as the decimal point: "drive 2" gives 1,
            // "drive 0.5" gives 0.5.
            case "drive": CarPhysics.input = Mathf.Clamp01(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "hit":
                string[] names = rest.Split(' ');
                // Without a second word, the object tagged Player does the touching.
                GameObject car = names.Length > 1 ? GameObject.Find(names[1]) : GameObject.FindGameObjectWithTag("Player");
                Engine.Touch(car, Named<Collider>(names[0]));
                break;
            case "lan":
                // Split at the last space, so the name may hold spaces and the final word is the
                // address.
                int ip = rest.LastIndexOf(' ');
                NetworkDiscovery.hosts[rest.Substring(ip + 1)] = rest.Substring(0, ip);
                break;
            case "peer": Named<LobbyManager>("LobbyManager").AddPlayer(rest); break;
            // Runs N frames and returns, skipping the extra frame that other commands get.
            case "frames": for (int i = int.Parse(rest); i > 0; i--) Engine.Frame(); return;
            case "show": Show(); return;
            case "prefs": if (File.Exists(Engine.prefsFile)) Console.Write(File.ReadAllText(Engine.prefsFile)); return;
            default: Console.WriteLine("commands: scene N, click NAME, hold NAME, release NAME, type NAME TEXT, key Escape, drive T, hit OBJECT [CAR], lan NAME IP, peer NAME, frames N, show, prefs"); return;
        }
        Engine.Frame();
    }

    /// <summary>
    /// Finds the first component of type T whose object has exactly this name; if there is none, it
    /// throws an ArgumentException, which Main prints.
    /// </summary>
    static T Named<T>(string name) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name) ?? throw new ArgumentException($"no {typeof(T).Name} named {name} on screen");

    static void Click(string name)
    {
        Button button = Named<Button>(name);
        Pointer(button.gameObject, true);
        Pointer(button.gameObject, false);
        // Pointer down and up reach the button even when it is not interactable; only onClick is
        // held back then.
        if (button.interactable) button.onClick.Invoke();
        else Console.WriteLine(name + " can't be pressed");
    }

    static void Pointer(GameObject g, bool down)
    {
        if (down) foreach (var h in g.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
        else foreach (var h in g.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
    }

    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // Each component prints by the first type it matches, and Text only when it is non-empty.
        // A car's CurrentSpeed is in miles per hour, so 1.609344 turns it into km/h: 10 m/s is
        // 22.4 mph and prints 36 KMH.
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            if (c is Text t && t.text != "") Console.WriteLine($"  {t.name}: {t.text}");
            else if (c is Button b) Console.WriteLine($"  [{b.name}]" + (b.interactable ? "" : " (off)") + (Selectable.selected == b ? " (selected)" : ""));
            else if (c is InputField f) Console.WriteLine($"  {f.name}: <{f.text}>");
            else if (c is Slider s) Console.WriteLine($"  {s.name}: {s.value:0.#}");
            else if (c is Image i) Console.WriteLine($"  {i.name}: {i.fillAmount:P0}");
            else if (c is SelfDestruct d) Console.WriteLine($"  {d.name} at {d.transform.position}, gone in {d.LifeTime - d.elapsed:F1} s");
            else if (c is CarController car)
                Console.WriteLine($"  {car.tag} {car.name}: {car.CurrentSpeed * 1.609344f:F0} KMH, {car.GetComponent<WaypointProgressTracker>().progressDistance:F0} m, "
                    + $"at {car.transform.position}, wheel {car.GetComponent<rpmcalc>().rpm:F0} rpm, centre of mass {car.GetComponent<Rigidbody>().centerOfMass}");
        }
    }
}
