/*
 * Data for one troop research row; ItemResearchingTroop turns troopType into an icon name and time
 * into a crystal price.
 */
using UnityEngine;

public class ItemResearchingTroopData : ItemDataBase
{
    public int troopType;
    public int lv;
    public int time;    // 剩余秒数
    public ItemButton.OnButtonIdxPressedDelegate delFinishNow;
}
