/// <summary>
/// One command of a controller and its target, linked to the command that follows it.
/// </summary>
public class CommandChain
{
    public int command;
    public CommandParam param;
    public CommandChain next;

    public CommandChain(int command, CommandParam param)
    {
        this.command = command;
        this.param = param;
    }
}
