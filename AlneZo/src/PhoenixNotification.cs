/*
 * Schedules and cancels local reminder notifications on Android; on iPhone and macOS players the
 * scheduling and clearing methods return without doing anything. SetWeeklyNotification is the
 * entry point. It clears any reminders whose IDs were saved earlier, then schedules new ones from
 * PhoenixNotificationModel. Each notification ID is stored through DatabaseScript so a later clear
 * can cancel it.
 */
using UnityEngine;
using AlneZo;
using UnityEngine.UI;
using UnityEngine.iOS;
using Assets.SimpleAndroidNotifications;
using System;

public class PhoenixNotification : Singleton<PhoenixNotification>
{
    public void RegisterNotification()
    {

    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {

        }
    }

    /// <summary>
    /// Passing false only clears. Passing true also reschedules, unless the reminder message is
    /// empty; in that case nothing changes, not even the clearing.
    /// </summary>
    public void SetWeeklyNotification(bool isClearAndSet)
    {
        if (isClearAndSet)
        {
            if (PhoenixNotificationModel.ReminderMessage == string.Empty)
            {
                return;
            }
            ClearWeeklyNotification();
            // NotificationTime is a numeric string giving seconds from now.
            double time = Convert.ToDouble(PhoenixNotificationModel.NotificationTime);
            SetNotifiction(PhoenixNotificationModel.ReminderMessage, time, true);
        }
        else
        {
            ClearWeeklyNotification();
        }
    }

    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            
        }
    }


    public void SetNotifiction(string notificationMessage, double tim, bool isRepeat)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            return;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Two notifications are posted: one after tim seconds and one after 604800 seconds
            // (60*60*24*7, one week). Each ID is saved under its own key.
            int id = NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(tim), PhoenixGameInfoModel.GameName, notificationMessage, new Color(0, 0.6f, 1), NotificationIcon.Bell);

            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId, id.ToString());

            id = NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(60 * 60 * 24 * 7), PhoenixGameInfoModel.GameName, notificationMessage, new Color(0, 0.6f, 1), NotificationIcon.Bell);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId, id.ToString());
        }
    }

    private void SetData()
    {
        DatabaseScript.SetDataWithoutKey("NotiSet", "weekly");
    }

    private string GetData()
    {
        return DatabaseScript.GetDataWithoutKey("NotiSet");
    }


    public void ClearWeeklyNotification()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            return;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string id = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId);

            // The week ID is read only when the first ID is set, so it is cancelled only together
            // with the first one.
            if (id != string.Empty)
            {
                NotificationManager.Cancel(Convert.ToInt32(id));

                // Resetting the key to empty makes a repeated clear skip the cancel.
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId, string.Empty);

                id = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId);

                if (id != string.Empty)
                {
                    NotificationManager.Cancel(Convert.ToInt32(id));

                    DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId, string.Empty);
                }
            }
        }
    }
}
