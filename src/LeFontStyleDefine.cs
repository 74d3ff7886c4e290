/// <summary>
/// Named label styles (font colour, effect colour, effect) of Toolkit.LeFontStyleSet.
/// </summary>
public enum LeFontStyleDefine
{
    Normal,
    OutlineWhite,
}
