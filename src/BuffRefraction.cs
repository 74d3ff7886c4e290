/// <summary>
/// The ninja's refraction shield: its start effect while charges last, the end effect and the
/// charge hint cleared when the buff goes.
/// </summary>
public class BuffRefraction : UnitBuffEffect
{
    private readonly HeroBase _hero;

    public BuffRefraction(HeroBase hero)
    {
        _hero = hero;
    }

    public override void Show()
    {
        _hero.PlayPreLoadFx(FxPool.PreLoadFxName.Refraction_start, 0);
    }

    public override void Hide()
    {
        _hero.ClearPreLoadFx(FxPool.PreLoadFxName.Refraction_start);
        _hero.PlayPreLoadFx(FxPool.PreLoadFxName.Refraction_end, 0);
        _hero.StopRefraction();
    }
}
