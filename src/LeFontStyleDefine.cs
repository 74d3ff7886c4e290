/// <summary>
/// Named label styles (font colour, effect colour, effect) of ItemDragDrop.LeFontStyleSet.
/// </summary>
public enum LeFontStyleDefine
{
    Normal,
    OutlineWhite,
}
