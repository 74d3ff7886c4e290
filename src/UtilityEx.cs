using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Small helpers shared by views, platforms and loading: text placeholders, input checks, parsing
/// and load-time measuring.
/// </summary>
public static class UtilityEx
{
    private const int NameMaxLength = 16;

    private static readonly Stack<Stopwatch> Counters = new Stack<Stopwatch>();

    /// <summary>
    /// Replaces each placeholder in symbols with the value at the same place in values. Several
    /// placeholders and values are separated by commas ("{0},{1}" and "a,b"); a single placeholder
    /// takes the whole value, commas included.
    /// </summary>
    public static string TranTextBySymbol(this string text, string symbols, string values)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(symbols))
        {
            return text;
        }
        string[] symbolList = symbols.Split(',');
        string[] valueList = symbolList.Length == 1 ? new[] { values ?? string.Empty } : (values ?? string.Empty).Split(',');
        for (int i = 0; i < symbolList.Length && i < valueList.Length; i++)
        {
            text = text.Replace(symbolList[i], valueList[i]);
        }
        return text;
    }

    /// <summary>
    /// The sprite name of an icon that differs by language: the name followed by the current
    /// language, e.g. "Flag_English".
    /// </summary>
    public static string GetMultLanIcon(this string iconName)
    {
        return iconName + "_" + Localization.instance.currentLanguage;
    }

    /// <summary>
    /// The number a platform SDK reports as text; text that is not a number gives 0.
    /// </summary>
    public static int GetIntFromString(this string param)
    {
        int value;
        return int.TryParse(param, out value) ? value : 0;
    }

    public static string GetStringForPlayerId(long playerId)
    {
        return playerId.ToString();
    }

    /// <summary>
    /// The feedback page on the game server's file host (as the download address), told who is
    /// writing.
    /// </summary>
    public static string GetURLForFeedback(long playerId, string nickName)
    {
        string host = string.IsNullOrEmpty(ConfigManager.GameServer) ? ConfigManager.Instance.ServerIp + ":80" : ConfigManager.GameServer;
        return "http://" + host + "/res/feedback?playerId=" + playerId + "&name=" + Uri.EscapeDataString(nickName ?? string.Empty);
    }

    /// <summary>
    /// count different numbers from 0 to max - 1, in random order.
    /// </summary>
    public static int[] GetRandoms(int max, int count)
    {
        List<int> pool = new List<int>();
        for (int i = 0; i < max; i++)
        {
            pool.Add(i);
        }
        int[] result = new int[Math.Min(count, max)];
        for (int i = 0; i < result.Length; i++)
        {
            int idx = UnityEngine.Random.Range(0, pool.Count);
            result[i] = pool[idx];
            pool.RemoveAt(idx);
        }
        return result;
    }

    public static bool CheckEmailFormat(string email)
    {
        return !string.IsNullOrEmpty(email) && Regex.IsMatch(email, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
    }

    /// <summary>
    /// A name is 1 to 16 characters, not only blanks; a bad name is told on screen.
    /// </summary>
    public static bool CheckInputNameValid(string name)
    {
        if (string.IsNullOrEmpty(name) || name.Trim().Length == 0 || name.Length > NameMaxLength)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                Localization.instance.Get("HINT_CLIENT_INVALID_NAME"), LeTextAnimatorManager.Red, false, 0);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Starts timing a load step; EndCount logs how long the innermost open step took.
    /// </summary>
    public static void StartCount()
    {
        Counters.Push(Stopwatch.StartNew());
    }

    public static void EndCount(string name)
    {
        if (Counters.Count == 0)
        {
            return;
        }
        Stopwatch watch = Counters.Pop();
        DebugLog.Log(name + " takes " + watch.ElapsedMilliseconds + " ms");
    }
}
