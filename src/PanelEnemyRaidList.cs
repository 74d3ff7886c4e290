/*
 * Fills the enemy raid rows into the grid's buttons and moves an optional divider sprite to just
 * below the last row.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelEnemyRaidList")]
class PanelEnemyRaidList : PanelGrid
{  
    public UISprite spliteLine;    
	protected override void FillDataByItemData(List<ItemDataBase> data)
	{
        for (int i = 0; i < data.Count; i++)
        {
            // Buttons that are not ItemEnemyRaidInfo are skipped. This assumes _buttons has at
            // least data.Count entries.
            ItemEnemyRaidInfo button = _buttons[i] as ItemEnemyRaidInfo;
            if (button == null)
            {
                continue;
            }
            ItemEnemyRaidData itemData = data[i] as ItemEnemyRaidData;
            button.FillData(itemData);          
        }
        if (spliteLine != null)
        {
            Vector3 pos = spliteLine.transform.localPosition;
            // With cellHeight 40 and 3 rows, y becomes -125, which is 5 units below the third row.
            // x is kept and z is set to 0.
            spliteLine.transform.localPosition = new Vector3(pos.x,-cellHeight * data.Count -5.0f, 0);
            Debug.LogWarning("set the splite line pos is " + cellHeight + " " + data.Count);
        }
	}

	
}
