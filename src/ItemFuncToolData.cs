/*
 * Row data for a function tool; a new row starts enabled, with no atlas and empty icon names.
 */
using UnityEngine;

public class ItemFuncToolData : ItemDataBase
{
    public string func;
    public string icon = string.Empty;
    public UIAtlas atlas;
    public bool bEnable = true;
    public int cost;
    public string costIcon = string.Empty;
    public int count;
}
