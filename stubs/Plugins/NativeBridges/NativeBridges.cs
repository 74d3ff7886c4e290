// Stands in for the phone's native bridge (outside code), in the plugins' assembly.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Stands in for the phone's native bridge (network status alert, analytics events, rating
/// alert, web pages) on the desktop: the network is reachable, events go to the log, and pages
/// open through Application.OpenURL.
/// </summary>
public class NativeBridges
{
    public static bool CheckNetworkUseableState()
    {
        return true;
    }

    /// <summary>
    /// The native side blocks with an alert until the network is back, then calls back; here the
    /// network is reachable, so it calls back at once.
    /// </summary>
    public static void StartBlockCheckNetworkStatus(Action<string> callback)
    {
        if (callback != null)
        {
            callback(string.Empty);
        }
    }

    public static void LogEvent(string eventId)
    {
        Debug.Log("LogEvent:" + eventId);
    }

    public static void LogEventWithParam(string eventId, string key, string value)
    {
        Debug.Log("LogEvent:" + eventId + " " + key + "=" + value);
    }

    public static void LogEventWithParam(string eventId, Dictionary<string, string> param)
    {
        StringBuilder sb = new StringBuilder("LogEvent:" + eventId);
        if (param != null)
        {
            foreach (KeyValuePair<string, string> item in param)
            {
                sb.Append(" " + item.Key + "=" + item.Value);
            }
        }
        Debug.Log(sb.ToString());
    }

    /// <summary>
    /// The native alert asks the player to rate the game and calls back only when the player asks
    /// never to see it again; the desktop shows no alert.
    /// </summary>
    public static void SendRateAlert(int type, Action<string> onNeverShow)
    {
        Debug.Log("SendRateAlert:" + type);
    }

    public static void OpenWebSiteWithAddress(string address)
    {
        Application.OpenURL(address);
    }
}
