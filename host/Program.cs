/*
 * Parses the command-line options into a GameHost.Options and the static Device fields, then runs
 * a read-and-execute loop: each stdin line goes to host.Execute, and any non-empty result is
 * printed. The loop ends at end of input, on a line that trims to "quit", or once
 * Application.QuitRequested is set. The using block then disposes the host.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project host -- [--platform Android|iOS|Editor] [--offline]
/// [--data FOLDER] [--settings FILE] [--installed PKG[,PKG...]] [--android-id ID]; then one command a line on stdin (see README).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        var options = new GameHost.Options();
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--platform":
                    string p = args[++i];
                    // Any value other than exactly "iOS" or "Editor", in any spelling or case,
                    // selects Android.
                    options.Platform = p == "iOS" ? RuntimePlatform.IPhonePlayer : p == "Editor" ? RuntimePlatform.WindowsEditor : RuntimePlatform.Android;
                    break;
                case "--offline": options.Offline = true; break;
                case "--data": options.DataFolder = args[++i]; break;
                case "--settings": options.SettingsFile = Path.GetFullPath(args[++i]); break;
                case "--installed": Device.InstalledPackages.AddRange(args[++i].Split(',')); break;
                case "--android-id": Device.AndroidId = args[++i]; break;
                default:
                    Console.Error.WriteLine("unknown option " + args[i]);
                    // Exit code 2 marks an unknown option, and no host is created. A run that
                    // reaches the end returns 0.
                    return 2;
            }
        }
        using (var host = new GameHost(options))
        {
            Console.WriteLine("ready (data folder " + host.DataFolder + ")");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit" && !Application.QuitRequested)
            {
                string output = host.Execute(line);
                if (output != string.Empty) Console.WriteLine(output);
            }
        }
        return 0;
    }
}
