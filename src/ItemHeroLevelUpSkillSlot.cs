/*
 * Displays a skill's level-up preview, with the current damage and maximum quantity next to their
 * increases. Increases are always tinted dark green regardless of sign. A locked skill shows its
 * requirement text. OnLimitRecharge turns the same stored record into a floating red screen
 * message.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

[AddComponentMenu("UI/Items/ItemHeroLevelUpSkillSlot")]
class ItemHeroLevelUpSkillSlot : ItemBase
{
	public UISprite skillIcon = null;
	
	public UILabel skillName = null;
	public UILabel skillDamage = null;
	public UILabel skillDamageAdd = null;
	
	public UILabel skillMaxQuantity = null;
	public UILabel skillMaxQuantityAdd = null;
	
	public UILabel unlockLevel = null;
	
	ItemHeroSkillSlotData _data = null;
	public void FillData(ItemHeroSkillSlotData data)
	{
		_data = data;
		
		skillIcon.spriteName = data.icon;
		
		skillName.text = data.skillName;
		skillDamage.text = data.damage + string.Empty;
		
		skillDamageAdd.text = data.damageAdd + string.Empty;
		skillDamageAdd.color = ItemDataBase.darkGreen;
		
		skillMaxQuantity.text = data.maxQuantity + string.Empty;
		skillMaxQuantityAdd.text = data.maxQuantityAdd + string.Empty;
		skillMaxQuantityAdd.color = ItemDataBase.darkGreen;
		
		if(data.bUnLock)
		{
			// The unlock label is visible only for a locked skill, and carries the requirement
			// text.
			NGUITools.SetActive(unlockLevel.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(unlockLevel.gameObject, true);
			unlockLevel.text = data.requireInfo;
		}
	}
	
	void OnLimitRecharge(int idx)
	{
		if(_data != null && !_data.bUnLock)
		{
			string text = _data.requireInfo;
			// Newlines are flattened to spaces so the requirement fits on one line as floating
			// text.
			text = text.Replace('\n', ' ');
			LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", text, LeTextAnimatorManager.Red, false);
		}
		else
		{
			// An unlocked skill reaching here gets the localized maximum-quantity hint instead.
			LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_SKILL_MAXQUANTITY"), LeTextAnimatorManager.Red, false);
		}
	}
}
