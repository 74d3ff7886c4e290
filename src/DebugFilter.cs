/// <summary>
/// Areas of the filtered debug log; all stands for every area.
/// </summary>
public enum DebugFilter
{
    all,
    ui,
    gameplay,
    msg,
}
