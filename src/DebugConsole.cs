using System;
using System.Collections.Generic;

/// <summary>
/// 调试控制台: IsOpen is toggled by a press in the top-left corner (DebugCheatUi); a typed line
/// runs the command named by its first word with all its words as arguments.
/// </summary>
public static class DebugConsole
{
    public delegate void CommandHandler(string[] args);

    public static bool IsOpen;

    private static readonly Dictionary<string, CommandHandler> Commands = new Dictionary<string, CommandHandler>(StringComparer.OrdinalIgnoreCase);

    public static void RegisterCommand(string name, CommandHandler handler)
    {
        Commands[name] = handler;
    }

    /// <summary>
    /// False when the line names no registered command.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] args = (line ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        CommandHandler handler;
        if (args.Length == 0 || !Commands.TryGetValue(args[0], out handler))
        {
            DebugLog.LogWarning("unknown command: " + line);
            return false;
        }
        handler(args);
        return true;
    }
}
