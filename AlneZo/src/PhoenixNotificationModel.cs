/*
 * Loads the reminder text and delay for this platform from the stored "notification_details"
 * settings. SetData falls back to the built-in default text when nothing is stored, writes the
 * chosen text back and parses it. Android reads the Android block; every other platform reads the
 * iOS block.
 */
using System;
using AlneZo;
using UnityEngine;

/// <summary>
/// The reminder notification from the stored "notification_details" JSON, else the built-in
/// default. An empty ReminderMessage turns the reminder off.
/// </summary>
public class PhoenixNotificationModel : MonoBehaviour
{
    [Serializable]
    public struct RootNotificationObject
    {
        public Data Android;
        public Data iOS;

        [Serializable]
        public struct Data
        {
            public string ReminderMessage;
            public string NotificationTime;
        }
    }

    private static string Default_ReminderMessage = "The missiles are waiting - come back and beat your best!";
    /// <summary>
    /// 86400 seconds is one day.
    /// </summary>
    private static string Default_NotificationTime = 86400.ToString();
    private static string DefaultString = "{\"Android\":{\"ReminderMessage\":\"" + Default_ReminderMessage + "\",\"NotificationTime\":\"" + Default_NotificationTime + "\"},\"iOS\":{\"ReminderMessage\":\"" + Default_ReminderMessage + "\",\"NotificationTime\":\"" + Default_NotificationTime + "\"}}";

    internal static string ReminderMessage = string.Empty;
    /// <summary>Seconds until the first reminder.</summary>
    internal static int NotificationTime;

    public static void SetData()
    {
        string data = DatabaseScript.GetDataWithoutKey("notification_details", string.Empty);
        if (data == string.Empty) data = DefaultString;
        DatabaseScript.SetDataWithoutKey("notification_details", data, true);
        RootNotificationObject root = JsonUtility.FromJson<RootNotificationObject>(data);
        RootNotificationObject.Data d = Application.platform == RuntimePlatform.Android ? root.Android : root.iOS;

        // A missing message stays empty rather than being replaced by the default message.
        ReminderMessage = d.ReminderMessage ?? string.Empty;
        // A missing or unparseable delay falls back to 86400 through the text fallback, which is
        // parsed as well.
        NotificationTime = DefaultValues.Int(d.NotificationTime, Default_NotificationTime);
    }
}
