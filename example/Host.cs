// The console host: plays the Unity engine's part for the Home and Help scenes. It signs a player in,
// builds the scenes, runs frames in real time and presses the buttons typed on standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using DeadMosquito.AndroidGoodies;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Defaults set in Start and overridden by name=value arguments; Build reads the per-scene
    /// values from here.
    /// </summary>
    static Dictionary<string, string> settings;
    /// <summary>
    /// The loaded scene's scripts, in the order Build added them; Type searches them in that order.
    /// </summary>
    static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    /// <summary>
    /// Objects handed out by field name in the current scene, so two scripts with a field of the
    /// same name share one object.
    /// </summary>
    static Dictionary<string, object> wired;

    /// <summary>
    /// Frames run about every 50 ms with the real elapsed time, and typed lines are handled after
    /// each frame. The loop ends once standard input has closed and every queued line has been
    /// taken.
    /// </summary>
    public static void Main(string[] args) {
        Start(args);
        var lines = new BlockingCollection<string>();
        // Console.ReadLine blocks, so a background thread reads and queues lines while frames keep
        // running; being a background thread, it does not keep the process alive.
        new Thread(() => {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            // Marking the queue complete makes IsCompleted true once it is drained, which ends the
            // frame loop.
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        var clock = Stopwatch.StartNew();
        double last = 0;
        while (!lines.IsCompleted) {
            Thread.Sleep(50);
            double now = clock.Elapsed.TotalSeconds;
            // The delta is measured rather than fixed, so a slow frame still advances engine time,
            // and WaitForSeconds waits, by the real seconds that passed.
            Engine.Frame((float)(now - last));
            last = now;
            while (lines.TryTake(out var line)) Type(line);
        }
    }

    // Settings as name=value; signs the player in and saves its id as the authentication scene would, then loads HomeScene.
    public static void Start(string[] args) {
        settings = new Dictionary<string, string> {
            { "PlayfabId", "LOCALPLAYER1" }, { "DisplayName", "Player" },
            { "CO", "100" }, { "ST", "10" }, { "CP", "0" }, { "RP", "0" },
            { "version", "1.0" }, { "latestVersion", "1.0" }, { "showRatingsPage", "5" },
            { "OriginalJsonSite", "http://127.0.0.1:8000/json" }, { "package", "com.example.diceroll" }
        };
        foreach (var arg in args) {
            // Splits at the first '=' only, so a value such as a URL may itself contain '='; every
            // argument needs at least one '='.
            var pair = arg.Split('=', 2);
            settings[pair[0]] = pair[1];
        }
        // Reset clears PlayerPrefs, so it must come before the saved id is written below.
        Engine.Reset();
        PlayFabClientAPI.SignIn(settings["PlayfabId"], settings["DisplayName"],
            int.Parse(settings["CO"]), int.Parse(settings["ST"]), int.Parse(settings["CP"]), int.Parse(settings["RP"]));
        PlayerPrefs.SetString("SavePlayfabId", settings["PlayfabId"]);
        Application.version = settings["version"];
        AGDeviceInfo.Package = settings["package"];
        // LoadScene calls this after destroying the old objects; if it were not set first,
        // HomeScene would get no objects.
        Engine.BuildScene = Build;
        SceneManager.LoadScene("HomeScene");
    }

    static void Build(string scene) {
        scripts.Clear();
        wired = new Dictionary<string, object>();
        if (scene == "HomeScene") {
            // The tag lets scripts find it with FindGameObjectsWithTag, and both scripts below sit
            // on this one object.
            var table = new GameObject("DiceRollTable", "DiceRollTable");
            Add<DiceRollTable_DontDestroyScript>(table);
            Add<DiceController>(table);
            var home = Add<HomeSceneScript>();
            home.latestVersion = settings["latestVersion"];
            home.showRatingsPage = int.Parse(settings["showRatingsPage"]);
            Add<EnableRequiredPermissionsScript>();
            Add<InternetConnectionCheck>();
            Add<IpAddressLocater>().OriginalJsonSite = settings["OriginalJsonSite"];
        }
        else if (scene == "HelpScene") {
            Add<HelpSceneScript>();
            Add<GameOverviewPageScript>();
            Add<HowToPlayPageScript>();
            Add<HowToGetMoreStaminaScript>();
            Add<WhenWillIGetPaidScript>();
            Add<HowDoIGetPaidScript>();
            Add<WhySubmitButtonIsLockedScript>();
        }
    }

    // Adds the script and gives its GameObject and Text fields the scene's object of the field's name.
    static T Add<T>(GameObject obj = null) where T : MonoBehaviour, new() {
        // Without an object, each script gets its own, named after its class. AddComponent runs
        // Awake at once, so Awake sees these fields still unset.
        var script = (obj ?? new GameObject(typeof(T).Name)).AddComponent<T>();
        foreach (var field in typeof(T).GetFields()) {
            // Only public GameObject and Text fields are filled; all other fields keep their
            // defaults.
            if (field.FieldType != typeof(GameObject) && field.FieldType != typeof(Text)) continue;
            if (!wired.TryGetValue(field.Name, out var value))
                wired[field.Name] = value = field.FieldType == typeof(Text) ? new GameObject(field.Name).AddComponent<Text>() : new GameObject(field.Name);
            field.SetValue(script, value);
        }
        scripts.Add(script);
        return script;
    }

    // A typed line: a button's handler on the loaded scene's scripts, or grant PERMISSION.
    public static void Type(string line) {
        // "grant NAME" adds a permission as the phone's settings would, so IsPermissionGranted
        // then reports it as granted.
        if (line.StartsWith("grant ")) {
            AGPermissions.Granted.Add(line.Substring(6).Trim());
            return;
        }
        // Iterates over a copy, since a handler may load a scene, and Build then clears this list.
        foreach (var script in scripts.ToArray()) {
            // Only public methods declared on the script's own class match, so inherited members
            // such as StartCoroutine cannot be typed; the first matching script in scene order
            // wins.
            if (script.GetType().GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null) {
                script.Call(line);
                return;
            }
        }
        Console.WriteLine("No such button: " + line);
    }
}
