/*
 * Shows an equipment slot like ItemHeroEquipSlot, but without the "tap to equip" prompt label or
 * the tip-button registration. A positive equipment type shows the name, owner text and bonus rows
 * with signed, coloured values. An empty slot only hides the detail block's parent object.
 */
using UnityEngine;

[AddComponentMenu("UI/Items/ItemHeroEquipmentSlot")]
class ItemHeroEquipmentSlot : ItemBase
{
	public ItemButton equipBtn = null;
	public UISprite equipIcon = null;
	public UILabel equipName = null;
	public UILabel equipOnlyOwner = null;
	public UILabel[] addedTitle = null;
	public UILabel[] addedValue = null;
	
	public void FillData(ItemHeroEquipSlotData data)
	{
		equipIcon.spriteName = data.icon;
		
		if (data.epuipType > 0)
		{	
			NGUITools.SetActive(equipName.transform.parent.gameObject, true);
			equipName.text = data.epuipName;
			equipOnlyOwner.text = data.epuipOnlyOwner;
			
			if (addedTitle != null)
			{
				// Bonus rows fill up to the shorter of the data and label lists. Positive values
				// get a "+" and dark green, others red.
				for(int i = 0; i < data.addedTitle.Count && i < addedTitle.Length; ++i)
				{
					addedTitle[i].text = data.addedTitle[i];
					addedValue[i].text = (data.addedPositive[i] ? "+" : string.Empty) + data.addedValue[i];
					addedValue[i].color = (data.addedPositive[i] ? ItemDataBase.darkGreen : Color.red);
				}
				
				// Rows past the data count are blanked, so rows from a record with more bonuses do
				// not linger.
				for(int i = data.addedTitle.Count; i < addedTitle.Length; ++i)
				{
					addedTitle[i].text = string.Empty;
					addedValue[i].text = string.Empty;
				}
			}
		}
		else
		{
			NGUITools.SetActive(equipName.transform.parent.gameObject, false);
		}
		
		equipBtn.SetBtnCallback(data.epuipType, data.delSel);
	}
}
