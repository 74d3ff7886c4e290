// Stands in for NGUI 2.x's UIDrawCall, of which the game uses only the clipping kinds a panel can have.

public class UIDrawCall
{
    public enum Clipping
    {
        None,
        HardClip,
        AlphaClip,
        SoftClip,
    }
}
