using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Starts the game through the host's own scene, as the README's start command does.</summary>
static class Play
{
    public static GameHost Start(string settingsJson = null, bool offline = false, string dataFolder = null, RuntimePlatform platform = RuntimePlatform.Android, Action beforeScene = null)
    {
        string file = null;
        if (settingsJson != null)
        {
            file = Path.Combine(Path.GetTempPath(), "alnezo-settings-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(file, settingsJson);
        }
        return new GameHost(new GameHost.Options { SettingsFile = file, Offline = offline, DataFolder = dataFolder, Platform = platform, BeforeScene = beforeScene });
    }

    /// <summary>Settings with a store_details of seven packs; fields adds or overrides its top-level values.</summary>
    public static string Store(string fields, string more = "")
    {
        return "{\"store_details\":{" + fields + (fields == "" ? "" : ",")
            + "\"Store\":[{\"Type\":\"true\",\"Coins\":\"100\",\"PerOffContent\":\"+10%\"},{\"Type\":\"true\",\"Coins\":\"200+50\",\"PerOffContent\":\"\"},"
            + "{\"Coins\":\"500\",\"PerOffContent\":\"\"},{\"Coins\":\"1000\",\"PerOffContent\":\"\"},{\"Coins\":\"2000\",\"PerOffContent\":\"\"},{\"Coins\":\"4000\",\"PerOffContent\":\"\"},{\"Coins\":\"8000\",\"PerOffContent\":\"\"}],"
            + "\"DailyReward\":{\"Reward\":\"10,20,30,40,50,60,70\",\"Message\":\"Claim your coins\",\"Time\":\"3600\"}}" + more + "}";
    }

    /// <summary>Runs frames until the condition holds, for work that waits on real time (downloads).</summary>
    public static void Until(Func<bool> condition, double seconds = 10)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            Engine.Frame();
            System.Threading.Thread.Sleep(5);
        }
    }

    /// <summary>Runs the typed commands, one a line, and returns what the last one printed.</summary>
    public static string Run(this GameHost host, params string[] commands)
    {
        string output = string.Empty;
        foreach (var c in commands) output = host.Execute(c);
        return output;
    }

    public static T Find<T>(string objectName = null) where T : Component
    {
        return Engine.Components<T>().First(c => objectName == null || c.gameObject.name == objectName);
    }

    /// <summary>An object by its path below the scene's canvas: "Panel/Child/...".</summary>
    public static GameObject Obj(string path)
    {
        Transform t = GameObject.Find("Canvas").transform;
        foreach (var name in path.Split('/'))
            t = t.Cast<Transform>().First(c => c.name == name);
        return t.gameObject;
    }

    public static string Text(string path)
    {
        return Obj(path).GetComponent<UnityEngine.UI.Text>().text;
    }
}
