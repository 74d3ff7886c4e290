/// <summary>
/// One row of an editor list: its text, its index in the list and what a click on it calls.
/// </summary>
class EditorItemListButtonData : ItemDataBase
{
    public int idx;
    public string txt;
    public ItemButton.OnButtonIdxPressedDelegate del;
}
