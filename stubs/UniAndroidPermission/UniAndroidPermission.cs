// Stand-in for UniAndroidPermission. The device is not rebuilt: a request prints one line and is
// granted on a later frame (onAllow is called); Granted holds what has been granted so far.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidPermission
{
    ACCESS_COARSE_LOCATION,
    ACCESS_FINE_LOCATION,
    CAMERA,
    READ_EXTERNAL_STORAGE,
    WRITE_EXTERNAL_STORAGE
}

public class UniAndroidPermission : MonoBehaviour
{
    public static readonly HashSet<AndroidPermission> Granted = new HashSet<AndroidPermission>();

    public static bool IsPermitted(AndroidPermission permission) { return Granted.Contains(permission); }

    public static void RequestPermission(AndroidPermission permission, Action onAllow = null, Action onDeny = null, Action onDenyAndNeverAskAgain = null)
    {
        Console.WriteLine("[permission] " + permission + " requested: granted");
        Engine.Later(() =>
        {
            Granted.Add(permission);
            onAllow?.Invoke();
        });
    }
}
