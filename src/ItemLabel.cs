using UnityEngine;

/// <summary>
/// A single line of text over an actor: a building's name, a trap's fill count, a frozen tower's time.
/// </summary>
[AddComponentMenu("UI/Items/ItemLabel")]
public class ItemLabel : ItemBase
{
    public UILabel label;

    public void FillData(string text)
    {
        label.text = text;
    }
}
