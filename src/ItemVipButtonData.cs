/*
 * ItemVipButton reads this and passes vipLevel to Func on a click.
 */
using UnityEngine;

public class ItemVipButtonData : ItemDataBase
{
    public int vipLevel;
    public string Title;
    public string Desc;
    public bool Selected;
    public ItemButton.OnButtonIdxPressedDelegate Func;
}
