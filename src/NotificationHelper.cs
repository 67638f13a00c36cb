/*
 * Static entry points for scheduling a notification message by hour and minute or by date, and for
 * clearing notifications.
 */
using UnityEngine;
using System;


public class NotificationHelper
{
    public static void NotificationMessage( string message, int hour, int minute, bool isRepeatDay)
    {
    }

    public static void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
    {               
    }


    public static void CleanNotification()
    {
    }
}
