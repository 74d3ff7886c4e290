using UnityEngine;

/// <summary>
/// The game's log, written to the engine log. The filtered calls name the area a message belongs
/// to (ui, gameplay, msg), which the message carries as its prefix.
/// </summary>
public class DebugLog
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }

    public static void LogFilter(DebugFilter filter, object message)
    {
        Debug.Log("[" + filter + "] " + message);
    }

    public static void LogWarningFilter(DebugFilter filter, object message, Object context = null)
    {
        Debug.LogWarning("[" + filter + "] " + message + (context == null ? string.Empty : " (" + context.name + ")"));
    }

    /// <summary>
    /// A failed assertion is logged as an error; the game goes on.
    /// </summary>
    public static void Assert(bool condition, string message = null)
    {
        if (!condition)
        {
            Debug.LogError("Assert failed" + (message == null ? string.Empty : ": " + message));
        }
    }
}
