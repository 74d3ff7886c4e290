using UnityEngine;

/// <summary>
/// A status mark over a building (full, train, request, rune): one sprite on a background.
/// </summary>
[AddComponentMenu("UI/Items/ItemSprite")]
public class ItemSprite : ItemBase
{
    public UISprite sprite;
    public UISprite background;

    public void FillData(string spriteName)
    {
        sprite.spriteName = spriteName;
    }

    public void SetBackgroundColor(Color color)
    {
        if (background != null)
        {
            background.color = color;
        }
    }
}
