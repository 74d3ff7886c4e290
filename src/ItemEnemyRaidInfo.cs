/*
 * Fills one raid history row with the enemy group icon and name and a "time passed" text. The text
 * comes from the millisecond gap between now and the raid time, converted to seconds. For example,
 * a raid 90,000 ms ago passes 90 to GetTimePassedDesc.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

[AddComponentMenu("UI/Items/ItemEnemyRaidInfo")]
class ItemEnemyRaidInfo : ItemBase
{
	public UILabel enemyName = null;
	public UILabel raidTime = null;
	
	public UISprite enemyGroupIcon = null;

	public void FillData(ItemEnemyRaidData data)
	{
		enemyGroupIcon.spriteName = data.enemyGroupIcon;
		enemyName.text = data.enemyName;
		raidTime.text = TimerManager.GetTimePassedDesc((TimerManager.GetMillisecondFromNow() - data.raidTime)/1000);
	}
}
