// Stand-in for the native-notifications plug-in: there is no device, so a scheduled notification is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NativeNotifications;

public static class NativeNotification {
    public static void CreateNotification(int id, string smallIcon, string largeIcon, string title, string text,
        Dictionary<string, string> userInfo, bool sound, Color color, bool vibrate, string channel, bool autoCancel, int delaySeconds) {
        Console.WriteLine("Notification " + id + " in " + delaySeconds + " s: " + title + " / " + text);
    }
}
