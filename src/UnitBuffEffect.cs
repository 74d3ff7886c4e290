/// <summary>
/// What a unit buff shows while it lasts; UnitBuff.ShowBuffEffect starts it and the buff's end
/// stops it.
/// </summary>
public abstract class UnitBuffEffect
{
    public abstract void Show();

    public abstract void Hide();
}
