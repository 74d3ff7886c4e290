/*
 * Row data for one enemy raid: the group icon, the enemy's name and the raid time.
 */
using UnityEngine;

public class ItemEnemyRaidData : ItemDataBase
{
    public string enemyGroupIcon;
    public string enemyName;
    public long raidTime;   // 毫秒
}
