/// <summary>
/// Flashes the unit while the buff lasts, as the priest's guardian does on the soldiers it covers.
/// </summary>
public class BuffFlush : UnitBuffEffect
{
    private readonly Unit _unit;

    public BuffFlush(Unit unit)
    {
        _unit = unit;
    }

    public override void Show()
    {
        if (_unit.animatedSprite != null)
        {
            _unit.SetFlash(true, 0.5f);
        }
    }

    public override void Hide()
    {
        if (_unit.animatedSprite != null)
        {
            _unit.SetFlash(false);
        }
    }
}
