using System;
using System.Collections.Generic;

/// <summary>
/// 本地推送: keeps at most one pending local notification of each type and key, and hands all of
/// them to the device when the game goes to the background (CommitAllNotification). The device
/// side is this machine's log: a desktop player has no notification centre.
/// </summary>
public class NotificationManager
{
    private class Notify
    {
        public LeNotification.NotifyType type;
        public string key;
        public DateTime fireTime;
        public string text;
    }

    private static NotificationManager _instance;

    public static NotificationManager Instance
    {
        get { return _instance ?? (_instance = new NotificationManager()); }
    }

    private readonly List<Notify> _notifies = new List<Notify>();

    private NotificationManager() { }

    /// <summary>
    /// Drops what was scheduled by an earlier run, as the game is in front again.
    /// </summary>
    public void Init()
    {
        _notifies.Clear();
    }

    /// <summary>
    /// Schedules the notice seconds from now, replacing one of the same type and key.
    /// </summary>
    public void SetOrUpdateNotifySameType(LeNotification.NotifyType type, int seconds, string text, string key)
    {
        CancelNotify(type, key);
        _notifies.Add(new Notify { type = type, key = key, fireTime = DateTime.Now.AddSeconds(seconds), text = text });
    }

    public void CancelNotify(LeNotification.NotifyType type, string key)
    {
        _notifies.RemoveAll(item => item.type == type && item.key == key);
    }

    public void CommitAllNotification()
    {
        foreach (Notify notify in _notifies)
        {
            if (notify.fireTime > DateTime.Now)
            {
                DebugLog.Log("local notification " + notify.type + " at " + notify.fireTime + ": " + notify.text);
            }
        }
    }
}
