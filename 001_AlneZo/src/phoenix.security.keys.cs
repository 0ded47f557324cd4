using UnityEngine;

/// <summary>
/// Shared static key strings; locationKey and multiplayerKey hold the same text.
/// </summary>
public class PhoenixSecurityKeys
{
    public static string locationKey = "oyeee";
    public static string multiplayerKey = "oyeee";
    public static string playerprefabKey = "PlayerObject";
    /// <summary>AES key of the settings links (16 bytes).</summary>
    public static string toolKey = "AlneZoPhoenixKey";
}
