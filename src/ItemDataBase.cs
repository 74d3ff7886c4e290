using UnityEngine;

/// <summary>
/// Base of the data a list row is filled from; rows cast it to their own *Data type.
/// </summary>
public class ItemDataBase
{
    public static Color greenColor = Color.green;
    public static Color darkGreen = new Color(0f, 0.6f, 0f);

    public int type;
    public string lableText;
    public string spriteName;
    public object objectData;
    public ItemButton.OnButtonIdxPressedDelegate callback;

    public ItemDataBase()
    {
    }
}
