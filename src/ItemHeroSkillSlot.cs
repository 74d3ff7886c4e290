/*
 * Drives one hero skill slot in the management view. It shows the damage bonus, the quantity out
 * of its boosted maximum, and recharge time, count and progress. FillData picks the main button's
 * handler from the state: an unlocked skill below its maximum binds the recharge delegate. Any
 * other state binds OnLimitRecharge, which explains the refusal as floating text. The info button
 * always binds the info delegate.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

[AddComponentMenu("UI/Items/ItemHeroSkillSlot")]
class ItemHeroSkillSlot : ItemBase
{
	public ItemButton skillBtn = null;
	public ItemButton skillInfoBtn = null;
	public UISprite skillIcon = null;
	public UILabel skillName = null;
	public UILabel skillRequire = null;
	public UILabel skillDamage = null;
	public UILabel skillDamageAdd = null;
	
	public UILabel skillMaxQuantity = null;
	public UILabel skillMaxQuantityAdd = null;
	
	public UILabel skillQuantity = null;
	public UILabel rechargeTime = null;
	public UILabel rechargeCount = null;
	public UISlider rechargeProgress = null;
	
	ItemHeroSkillSlotData _data = null;
	public void FillData(ItemHeroSkillSlotData data)
	{
		_data = data;
		skillIcon.spriteName = data.icon;
		
		if(data.bUnLock)
		{
			NGUITools.SetActive(skillRequire.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(skillRequire.gameObject, true);
			skillRequire.text = data.requireInfo;
		}
		
		skillName.text = data.skillName;
		skillDamage.text = data.damage + string.Empty;
		// The damage bonus shown is damage times damageAdd, so damageAdd scales the base value.
		// Zero shows nothing, and only positive results get a "+" prefix.
		if(data.damageAdd == 0)
		{
			skillDamageAdd.text = string.Empty;	
		}
		else
		{
			if(data.damageAdd > 0)
			{
				skillDamageAdd.text = "+" + ItemProgressBar.ValueStrByType(data.damage * data.damageAdd, ItemProgressBar.ProgressType.Common);
			}
			else
			{
				skillDamageAdd.text = string.Empty + ItemProgressBar.ValueStrByType(data.damage * data.damageAdd, ItemProgressBar.ProgressType.Common);
			}
		}
		
		skillDamageAdd.color = (data.damageAdd >= 0 ? ItemDataBase.darkGreen : Color.red);
		
		// Current over boosted maximum: quantity 2 with a maximum of 3 plus 1 shows "2/4".
		skillQuantity.text = data.quantity + "/" + (data.maxQuantity + data.maxQuantityAdd);
		skillMaxQuantity.text = data.maxQuantity + string.Empty;
		
		if(data.maxQuantityAdd == 0)
		{
			skillMaxQuantityAdd.text = string.Empty;
		}
		else
		{
			if(data.maxQuantityAdd > 0)
			{
				skillMaxQuantityAdd.text = "+" + data.maxQuantityAdd;
			}
			else
			{
				skillMaxQuantityAdd.text = string.Empty + data.maxQuantityAdd;
			}
		}
		
		skillMaxQuantityAdd.color = (data.maxQuantityAdd >= 0 ? ItemDataBase.darkGreen :Color.red);
		
		rechargeTime.text = TimerManager.SecondFormatToString(data.rechargeLeftTotalTime);
		
		// The skill can recharge only when unlocked and below its boosted maximum. In the "2/4"
		// case this is true. At "4/4" the slot falls back to OnLimitRecharge.
		bool bActive = data.bUnLock && (data.maxQuantity + data.maxQuantityAdd > data.quantity);
		
		if(data.rechargeTime > 0)
		{
			rechargeCount.text = data.rechargeTime + string.Empty;
		}
		else
		{
			rechargeCount.text = string.Empty;
		}
		
		// A zero total is guarded so the progress never divides by zero. A time of 30 against a
		// total of 120 gives 0.25.
		if(data.rechargeTotalTime == 0)
		{
			rechargeProgress.sliderValue = 0;
		}
		else
		{
			rechargeProgress.sliderValue = (float)data.rechargeTime/(float)data.rechargeTotalTime;
		}
		
		if(bActive)
		{
			skillBtn.SetBtnCallback(data.skillType, data.delRecharge);
		}
		else
		{
			skillBtn.SetBtnCallback(data.skillType, OnLimitRecharge);
		}
		
		skillInfoBtn.SetBtnCallback(data.skillType, data.delInfo);
	}
	
	/// <summary>
	/// A locked skill shows its requirement flattened to one line. Otherwise the skill is full and
	/// the maximum-quantity hint is shown.
	/// </summary>
	void OnLimitRecharge(int idx)
	{
		if(_data != null && !_data.bUnLock)
		{
			string text = _data.requireInfo;
			text = text.Replace('\n', ' ');
			LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", text, LeTextAnimatorManager.Red, false);
		}
		else
		{
			LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_SKILL_MAXQUANTITY"), LeTextAnimatorManager.Red, false);
		}
	}
	
	public override void SetBtnEnable(bool bEnable) 
	{
		if(skillBtn != null)
		{
			skillBtn.SetClickEnable(bEnable);
		}
		if(skillInfoBtn != null)
		{
			skillInfoBtn.SetClickEnable(bEnable);	
		}
	}
}
