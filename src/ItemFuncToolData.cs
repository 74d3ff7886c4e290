using UnityEngine;

public class ItemFuncToolData : ItemDataBase
{
    public string func;
    public string icon;
    public UIAtlas atlas;
    public bool bEnable = true;
    public int cost;
    public string costIcon;
    public int count;
}
