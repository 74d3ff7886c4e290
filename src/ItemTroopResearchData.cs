/*
 * ItemTroopResearchButton reads this: a level at or past maxLevel means maxed, and a positive
 * requiredHightLvBuildingType means locked, with 2 naming the barracks.
 */
using UnityEngine;

public class ItemTroopResearchData : ItemDataBase
{
    public int troopType;
    public string icon;
    public int level;
    public int maxLevel;
    public int cost;
    public string costIcon;
    public int requiredLv;
    public int requiredHightLvBuildingType;
    public BuildingResearchCenter researchCenter;
}
