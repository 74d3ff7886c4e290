using System.Collections.Generic;

/// <summary>
/// The menu a tutorial step walks through from a store button: the buttons listed beside it, and
/// the buttons that go back and close.
/// </summary>
public class EventMenuItem
{
    public List<ItemBase> ItemList;
    public ItemButton EventItemBack;
    public ItemButton EventItemClose;
}
