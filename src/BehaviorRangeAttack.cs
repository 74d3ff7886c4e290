/// <summary>
/// The attack of units that shoot: the same moves as BehaviorAttack, plus which kind of unit a
/// shooter aims at when it targets units.
/// </summary>
public class BehaviorRangeAttack : BehaviorAttack
{
    private int _rangeAttackUnitType = -1;

    public BehaviorRangeAttack(UnitObj unit)
        : base(unit)
    {
    }

    /// <summary>
    /// A Unit.UnitType value.
    /// </summary>
    public void SetRangeAttakUnitType(int unitType)
    {
        _rangeAttackUnitType = unitType;
    }

}
