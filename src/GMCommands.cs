using System;

/// <summary>
/// The cheat commands: "gm &lt;name&gt; [value]" on the debug console sends the MsgDebugDefine of
/// that name, with the line's words, to the debug hub, where Role.OnDebugCheat runs it.
/// </summary>
public class GMCommands
{
    public static readonly GMCommands instance = new GMCommands();

    //通过作弊码获得的装备
    public static bool IsDebugEquipment;

    private GMCommands() { }

    public void RegisterCommands()
    {
        DebugConsole.RegisterCommand("gm", OnCommand);
    }

    private void OnCommand(string[] args)
    {
        if (args.Length < 2)
        {
            DebugLog.LogWarning("gm <" + string.Join("|", Enum.GetNames(typeof(MsgDebugDefine))) + "> [value]");
            return;
        }
        MsgDebugDefine type;
        if (!Enum.TryParse(args[1], true, out type))
        {
            DebugLog.LogWarning("unknown gm command: " + args[1]);
            return;
        }
        MsgCenter.DebugCenter.SendMsg(new MsgDebug(type, args));
    }
}
