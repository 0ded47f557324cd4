/*
 * Holds the encrypted endpoint strings and builds the decrypted request URLs that PhoenixAPI
 * fetches. It defines the JSON shape both responses are parsed into. It also carries the
 * DataUpdated event that PhoenixAPI raises after all models load.
 */
using System;
using AlneZo;
using UnityEngine;

public class PhoenixAPIModel : MonoBehaviour
{
    public static string ApiProjectOrignalName = StringTable.垲;

    public static string BaseLink = StringTable.垳;

    public static string ApiProjectName = StringTable.垲;

    public static string ApiCrossPromo_Android = StringTable.垴;

    public static string ApiCrossPromo_iOS = StringTable.垴;

    /// <summary>
    /// Starts with an empty delegate, so SetDataUpdate can invoke it with no subscribers and no
    /// null check.
    /// </summary>
    public static event Action<bool> DataUpdated = delegate(bool param0)
    {
    };

    /// <summary>
    /// The decrypted project name is appended directly to the decrypted BaseLink, with no separator
    /// added.
    /// </summary>
    public static string getLink()
    {
        string str = PhoenixSecurity.Decrypt(BaseLink, PhoenixSecurityKeys.toolKey);
        string text = PhoenixSecurity.Decrypt(ApiProjectName, PhoenixSecurityKeys.toolKey);
        return str + text;
    }

    /// <summary>
    /// Every platform other than Android, the editor included, gets the iOS value.
    /// </summary>
    public static string getCrossPromoLink()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return PhoenixSecurity.Decrypt(ApiCrossPromo_Android, PhoenixSecurityKeys.toolKey);
        }
        return PhoenixSecurity.Decrypt(ApiCrossPromo_iOS, PhoenixSecurityKeys.toolKey);
    }

    public static void SetDataUpdate(bool _update)
    {
        PhoenixAPIModel.DataUpdated(_update);
    }

    /// <summary>
    /// Field names must match the JSON keys read by JsonUtility; callers ignore data when status is
    /// false.
    /// </summary>
    [Serializable]
    public struct RootObjectAPIJsonResponse
    {
        [Serializable]
        public struct KeyValueDisc
        {
            public string keyword;

            public string value;
        }

        public bool status;

        public string message;

        public PhoenixAPIModel.RootObjectAPIJsonResponse.KeyValueDisc[] data;
    }
}
