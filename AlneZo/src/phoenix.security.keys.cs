using UnityEngine;

/// <summary>
/// Shared static key strings. locationKey is the AES key of the bundled country list, so it is
/// 16 bytes long as AES needs.
/// </summary>
public class PhoenixSecurityKeys
{
    public static string locationKey = "oyeeeLocationKey";
    public static string multiplayerKey = "oyeee";
    public static string playerprefabKey = "PlayerObject";
    /// <summary>AES key of the settings links (16 bytes).</summary>
    public static string toolKey = "AlneZoPhoenixKey";
}
