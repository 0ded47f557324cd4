using AlneZo;
using UnityEngine;

/// <summary>
/// The player's sound settings, kept in storage. GetSound is true while sound effects play;
/// GetMusic is true while the background music is muted (PhoenixSound mutes with it and the
/// settings switch shows "off" for it). A first run has sound on and music playing.
/// </summary>
public class PhoenixUtilityModel : MonoBehaviour
{
    private const string SoundKey = "IsSoundOn";
    private const string MusicKey = "IsMusicMuted";

    public static bool GetSound()
    {
        return DefaultValues.Bool(DatabaseScript.GetDataWithoutKey(SoundKey, string.Empty), true.ToString());
    }

    public static void SetSound(bool isOn)
    {
        DatabaseScript.SetDataWithoutKey(SoundKey, isOn.ToString(), true);
    }

    public static bool GetMusic()
    {
        return DefaultValues.Bool(DatabaseScript.GetDataWithoutKey(MusicKey, string.Empty), false.ToString());
    }

    public static void SetMusic(bool isMuted)
    {
        DatabaseScript.SetDataWithoutKey(MusicKey, isMuted.ToString(), true);
    }
}
