/*
 * Drives a Unity player in-process and turns text commands into input. The constructor does four
 * things in order: it resets the engine and every writable static field of the game's assembly,
 * then sets platform, reachability and the PlayerPrefs folder. It can start a SettingsServer and
 * point the game's API, cross-promo and geo links at it. Last, it builds the scene and runs 60
 * frames. After that, Execute splits each line into words and Run sends the first word to pointer
 * input, key presses, reflected button calls, ad taps, pause/resume, frame stepping or the state
 * report. Dispose stops the server if one was started.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using AlneZo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part and no more: sets up the player (platform, network, data folder, the stand-in
/// settings server), loads the scene, runs frames and turns typed commands into taps, keys and
/// button calls.
/// </summary>
public sealed class GameHost : IDisposable
{
    /// <summary>
    /// Only Platform has a non-null default, so a bare Options gives an online Android player in a
    /// new temporary folder with no settings server.
    /// </summary>
    public sealed class Options
    {
        public RuntimePlatform Platform = RuntimePlatform.Android;
        /// <summary>
        /// True sets internetReachability to NotReachable, false to ReachableViaLocalAreaNetwork.
        /// </summary>
        public bool Offline;
        /// <summary>
        /// Null picks a new folder under the temp path, named with a fresh GUID, so starts without
        /// a folder do not share stored data.
        /// </summary>
        public string DataFolder;
        /// <summary>
        /// When set, a SettingsServer is built from this path and the game's links point at its
        /// Url; when null, Server stays null.
        /// </summary>
        public string SettingsFile;
        /// <summary>Runs after the player's fresh start and before the scene loads (tests set build-time flags here).</summary>
        public Action BeforeScene;
    }

    public SettingsServer.SettingsServer Server { get; private set; }
    public string DataFolder { get; }

    public GameHost(Options options)
    {
        Engine.Reset();
        // Must run before the assignments below, or the restore would overwrite the platform,
        // folder and links they set.
        FreshStatics();
        Application.platform = options.Platform;
        Application.internetReachability = options.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        DataFolder = options.DataFolder ?? Path.Combine(Path.GetTempPath(), "alnezo-" + Guid.NewGuid().ToString("N"));
        PlayerPrefs.DataFolder = DataFolder;
        if (options.SettingsFile != null)
        {
            Server = new SettingsServer.SettingsServer(options.SettingsFile);
            // These API fields are given encrypted values, so the server Url and project name pass
            // through PhoenixSecurity.Encrypt with toolKey first; GeoLink below takes the plain
            // Url.
            PhoenixAPIModel.BaseLink = PhoenixSecurity.Encrypt(Server.Url, PhoenixSecurityKeys.toolKey);
            PhoenixAPIModel.ApiProjectName = PhoenixSecurity.Encrypt("main", PhoenixSecurityKeys.toolKey);
            // Both platforms' cross-promo links get the same encrypted Url + "crosspromo".
            PhoenixAPIModel.ApiCrossPromo_Android = PhoenixAPIModel.ApiCrossPromo_iOS = PhoenixSecurity.Encrypt(Server.Url + "crosspromo", PhoenixSecurityKeys.toolKey);
            CountryModel.GeoLink = Server.Url + "geo";
        }
        options.BeforeScene?.Invoke();
        GameScene.Build();
        Engine.Frames(60);
    }

    /// <summary>
    /// A start is a new player process: the game's static state starts from its initial values, as
    /// after a real launch, even when several starts share one process (the tests').
    /// </summary>
    static void FreshStatics()
    {
        // Static fields of an open generic type cannot be read or written without a closed type,
        // so those types are left out.
        var types = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
        // DeclaredOnly lists each field once, under its declaring type; const and readonly fields
        // are skipped, so only reassignable fields are recorded.
        var fields = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToList();
        // The first start in a process records the initial values; every later start writes them
        // back.
        if (initialStatics == null)
        {
            // Running every static constructor first makes each recorded value the initializer's
            // result, not a default left by an uninitialised type.
            foreach (Type t in types) System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            initialStatics = fields.ToDictionary(f => f, f => Copy(f.GetValue(null)));
        }
        else
        {
            // Copied again on each restore. For example, a static List<T> that started empty and
            // ended a run with 3 items gets a new empty list.
            foreach (FieldInfo f in fields) f.SetValue(null, Copy(initialStatics[f]));
        }
    }

    static Dictionary<FieldInfo, object> initialStatics;

    /// <summary>Collections are copied, so the initial values stay as they were.</summary>
    static object Copy(object value)
    {
        // Array.Clone is shallow, so reference elements stay shared with the record.
        if (value is Array array) return array.Clone();
        // Generic collections such as List<T> or Dictionary<K,V> are rebuilt by passing the old
        // instance to the type's own constructor, which copies its entries.
        if (value is System.Collections.ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
        // Everything else, including non-generic collections and other objects, is shared between
        // the record and the field.
        return value;
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public string Execute(string line)
    {
        // A null separator array splits on any whitespace, and empty entries are dropped, so "
        // click   A.B " gives ["click", "A.B"].
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return string.Empty;
        // Only the exception types raised by malformed arguments become a message; any other
        // exception from the game reaches the caller.
        try
        {
            return Run(words);
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
        {
            // For example, "down 5" lacks its second coordinate, reading words[2] throws, and the
            // reply is "bad command 'down 5': an argument is missing".
            return "bad command '" + line.Trim() + "': " + (e is IndexOutOfRangeException ? "an argument is missing" : e.Message.Split('\n')[0]);
        }
    }

    string Run(string[] words)
    {
        switch (words[0])
        {
            // Words after the target become the method's arguments: "click Type.Method a b" passes
            // ["a", "b"].
            case "click": return Click(words[1], words.Skip(2).ToArray());
            case "down": Input.PointerDown(F(words[1]), F(words[2])); return string.Empty;
            case "move": Input.PointerMove(F(words[1]), F(words[2])); return string.Empty;
            case "up": Input.PointerUp(); return string.Empty;
            // The name must match a KeyCode member exactly, since Enum.Parse here is
            // case-sensitive; a wrong name throws ArgumentException, which Execute reports.
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); return string.Empty;
            case "adclick": return ClickAd();
            case "pause": Engine.ApplicationPause(true); return string.Empty;
            case "resume": Engine.ApplicationPause(false); return string.Empty;
            // "frames" alone runs one frame; "frames 30" runs 30.
            case "frames": Engine.Frames(words.Length > 1 ? int.Parse(words[1]) : 1); return string.Empty;
            case "state": return State();
            default: return "unknown command: " + words[0];
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// A UI button: finds the component ("Type", or "Object/Type" for one of several) and calls the
    /// public method, as Unity's Button does.
    /// </summary>
    public string Click(string target, string[] args)
    {
        // The method is what follows the last dot, so "Obj/Type.Method" splits into "Obj/Type" and
        // "Method".
        int dot = target.LastIndexOf('.');
        if (dot < 0) return "click takes Type.Method: " + target;
        string typePart = target.Substring(0, dot), method = target.Substring(dot + 1);
        string objectName = typePart.Contains("/") ? typePart.Substring(0, typePart.IndexOf('/')) : null;
        // With no slash, IndexOf gives -1 and Substring(0) keeps all of typePart as the type name.
        string typeName = typePart.Substring(typePart.IndexOf('/') + 1);
        // Refuses both whole types and single Type.Method entries from NotButtons before any
        // lookup.
        if (NotButtons.Contains(typeName) || NotButtons.Contains(typeName + "." + method))
            return target + " is not a button: it is billing's or the game's own answer";
        // Matches the short type name only; among several matches an active one wins, because
        // OrderByDescending puts true first and keeps Engine.Components' order among equals.
        MonoBehaviour component = Engine.Components<MonoBehaviour>()
            .Where(c => c.GetType().Name == typeName && (objectName == null || c.gameObject.name == objectName))
            .OrderByDescending(c => c.gameObject.activeInHierarchy).FirstOrDefault();
        if (component == null) return "no " + typePart + " in the scene";
        // Overloads are chosen by argument count alone: the first public instance method with that
        // name and count is used, whatever its parameter types.
        MethodInfo m = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
        if (m == null) return "no button method " + target + " taking " + args.Length + " argument(s)";
        // Enum parameters take a member name; the rest use Convert.ChangeType with invariant
        // culture, so "2" becomes int 2 and "true" becomes bool true.
        object[] values = m.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // A throw inside the game method is logged with its inner exception, and the command still
        // prints nothing.
        try
        {
            m.Invoke(component, values);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        return string.Empty;
    }

    /// <summary>Billing's answers and the game's own rewards, which no tap reaches.</summary>
    static readonly string[] NotButtons = { "PhoenixIAP", "PhoenixIAPManager", "CoinManager", "CharacterManager.Unlock" };

    /// <summary>A tap on the full-screen or banner ad the player sees now.</summary>
    static string ClickAd()
    {
        // Tried in order: the Google full-screen ad, then the Audience Network interstitial, then
        // its banner; only the first one found is tapped.
        if (GoogleMobileAds.Api.StandInAd.Showing != null) GoogleMobileAds.Api.StandInAd.Showing.Click();
        else if (AudienceNetwork.InterstitialAd.Showing != null) AudienceNetwork.InterstitialAd.Showing.Click();
        else if (AudienceNetwork.AdView.Showing != null) AudienceNetwork.AdView.Showing.Click();
        else return "no ad is showing";
        return string.Empty;
    }

    /// <summary>Game state, score, best, coins, the open panels with their texts, and the missiles.</summary>
    public string State()
    {
        var sb = new StringBuilder();
        sb.AppendLine("state: " + GameManagerModel._gameState);
        sb.AppendLine("score: " + ScoreManager.CurrentScore() + "  best: " + ScoreManager.CurrentHighScore() + "  coins: " + Singleton<CoinManager>.Instance.Coins);
        UImanager ui = UImanager.instance;
        // The in-game score line is printed only while its Text's object is active in the
        // hierarchy.
        if (ui != null && ui.inGameScoreTxt.gameObject.activeInHierarchy) sb.AppendLine("in-game score: " + ui.inGameScoreTxt.text);
        GameManager gm = GameManager.instance;
        // isInFeverMode is private to GameManager, so it is read by reflection; with no
        // GameManager, fever reports off.
        bool fever = gm != null && (bool)typeof(GameManager).GetField("isInFeverMode", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gm);
        // GetMusic is true when muted, hence the inverted words for music.
        sb.AppendLine("fever: " + (fever ? "on" : "off") + "  sound: " + (PhoenixUtilityModel.GetSound() ? "on" : "off") + "  music: " + (PhoenixUtilityModel.GetMusic() ? "off" : "on"));
        // Lists only panels active in the hierarchy, in the order GameScene.Build added them to
        // the dictionary.
        foreach (var panel in GameScene.Panels.Where(p => p.Value != null && p.Value.activeInHierarchy))
        {
            // Empty texts are dropped; each remaining entry reads "ObjectName=text".
            var texts = Texts(panel.Value.transform).Where(t => t != string.Empty).ToList();
            sb.AppendLine("panel " + panel.Key + (texts.Count > 0 ? ": " + string.Join(" | ", texts) : string.Empty));
        }
        // This line needs a GameManager whose rockets list exists; "coins dropped" is the child
        // count of CoinBasement.
        if (gm != null && gm.rockets != null)
            sb.AppendLine("missiles: " + gm.rockets.Count + "  plane: " + gm.player.transform.position + "  coins dropped: " + gm.CoinBasement.transform.childCount);
        // TrimEnd removes the last line break that AppendLine added.
        return sb.ToString().TrimEnd();
    }

    /// <summary>
    /// Depth-first: first the object's own enabled Text, then each child whose own active flag is
    /// set; a child switched off hides its whole subtree.
    /// </summary>
    static IEnumerable<string> Texts(Transform t)
    {
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled) yield return t.name + "=" + text.text;
        foreach (Transform child in t)
            if (child.gameObject.activeSelf)
                foreach (var s in Texts(child)) yield return s;
    }

    public void Dispose()
    {
        // Server is null when no settings file was given, hence the null-conditional call.
        Server?.Dispose();
    }
}
