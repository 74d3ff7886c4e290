/// <summary>
/// A unit's facing as a number of 45-degree steps, taken from its orientation.
/// </summary>
public struct AnimDirection
{
    private readonly int _step;

    private AnimDirection(int step)
    {
        _step = step;
    }

    public static implicit operator AnimDirection(Unit.UnitOrientation orientation)
    {
        return new AnimDirection((int)orientation);
    }

    public static explicit operator int(AnimDirection direction)
    {
        return direction._step;
    }
}
