/*
 * Shows one hero equipment slot. A positive equipment type shows the item's name, owner text and a
 * bonus table. Otherwise the detail block is hidden and a "tap to equip" prompt is shown. The
 * button is always bound to the selection delegate keyed by equipment type, and an EventButton tip
 * is registered on it.
 */
using UnityEngine;

[AddComponentMenu("UI/Items/ItemHeroEquipSlot")]
class ItemHeroEquipSlot : ItemBase
{
	public ItemButton equipBtn = null;
	public UILabel equipBtnInfo = null;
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
			equipBtnInfo.text = string.Empty;
			NGUITools.SetActive(equipName.transform.parent.gameObject, true);
			equipName.text = data.epuipName;
			equipOnlyOwner.text = data.epuipOnlyOwner;
			
			if (addedTitle != null)
			{
				// Rows are filled up to the smaller of the data count and the label count. The
				// title, value and positive-flag lists are read in parallel by the same index.
				for(int i = 0; i < data.addedTitle.Count && i < addedTitle.Length; ++i)
				{
					addedTitle[i].text = data.addedTitle[i];
					addedValue[i].text = (data.addedPositive[i] ? "+" : string.Empty) + data.addedValue[i];
					addedValue[i].color = (data.addedPositive[i] ? ItemDataBase.darkGreen : Color.red);
				}
				
				// Leftover label rows are blanked. With 2 bonuses and 4 rows, rows 2 and 3 are
				// cleared. If the data has more entries than rows, this loop does not run.
				for(int i = data.addedTitle.Count; i < addedTitle.Length; ++i)
				{
					addedTitle[i].text = string.Empty;
					addedValue[i].text = string.Empty;
				}
			}
		}
		else
		{
			equipBtnInfo.text = Localization.instance.Get("TAP_TO_EQUIP");
			NGUITools.SetActive(equipName.transform.parent.gameObject, false);
		}
		
		equipBtn.SetBtnCallback(data.epuipType, data.delSel);
		RegiestTipEvent();
	}
	
	/// <summary>
	/// An existing EventButton is reused, so calling FillData again does not add a second component
	/// to the button.
	/// </summary>
	void RegiestTipEvent()
	{
		EventButton eventButton = equipBtn.GetComponent<EventButton>();
		if(eventButton == null)
		{
			eventButton = equipBtn.gameObject.AddComponent<EventButton>();
		}
		eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnEquip);
	}
}
