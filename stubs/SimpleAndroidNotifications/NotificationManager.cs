// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications). Not rebuilt:
// notifications are recorded with their ids and printed; Cancel removes them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        static int nextId = 1;
        /// <summary>Scheduled notifications by id: the delay and the message.</summary>
        public static readonly Dictionary<int, (TimeSpan delay, string title, string message)> Scheduled = new Dictionary<int, (TimeSpan, string, string)>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            int id = nextId++;
            Scheduled[id] = (delay, title, message);
            Console.WriteLine("[notification] " + id + " scheduled in " + delay.TotalSeconds + " s: " + message);
            return id;
        }

        public static void Cancel(int id)
        {
            if (Scheduled.Remove(id)) Console.WriteLine("[notification] " + id + " cancelled");
        }
    }
}
