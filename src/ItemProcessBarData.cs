using UnityEngine;

/// <summary>
/// One attribute row of the info panels: an icon, a label, the current and maximum values, and
/// what the next level adds.
/// </summary>
public class ItemProcessBarData : ItemDataBase
{
    public string spriteName;
    public string lableText;
    public float maxValue;
    public float curValue;
    public float plusValue;
    public ItemProgressBar.TextSuffixFormat textSuffix = ItemProgressBar.TextSuffixFormat.Current;
}
