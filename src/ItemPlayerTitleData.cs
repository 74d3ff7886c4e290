/*
 * Title row data; Id becomes the button's index for OnClickFunc.
 */
using UnityEngine;

public class ItemPlayerTitleData : ItemDataBase
{
    public int Id;
    public string Title;
    public bool Selected;
    public ItemButton.OnButtonIdxPressedDelegate OnClickFunc;
}
