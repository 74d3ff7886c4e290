/*
 * Fills one building shop entry from an ItemBuildingData: name, icon, cost, build time, count
 * against limit, details and buff text, and whether the entry is unlocked. The button is enabled
 * only while the count is below the limit. The LuckyHouse type is always shown disabled and
 * locked, with a coming-soon label and no cost. Decorations (IsAdorning) hide the time row and,
 * when locked, show their own requirement text. Reset also resets an ItemSpinBase on the same
 * object if one is found, and caches that lookup.
 */
using UnityEngine;
using AutoGenerate.Type;

[AddComponentMenu("UI/Items/ItemBuildingButton")]
class ItemBuildingButton : ItemBase
{
	public UILabel buildingName;
	public UILabel buildingCount;
	public UISprite buildingIcon;
	public UILabel cost;
	public UISprite costIcon;
	public UILabel costTime;
	public ItemButton btnSelect;
	public UILabel buildingDetails;
	
	public UILabel LabelLocked;
	public GameObject InfoRoot;
	
	public ItemPosAnchorAdjuster Adjuster;
	public Transform timeRoot;

	public UILabel buffDesc;

	public UISprite SpriteBtnBg;
	public UISprite SpriteBtnBg_2;
	public UISprite SpriteBar;
	
	protected ItemSpinBase _spin;
	
	ItemBuildingData _data;
	
	public void FillData ( ItemBuildingData data  )
	{
		_data = data;

		// LuckyHouse is treated as unavailable everywhere below: disabled, locked and without
		// cost.
		bool isDraconis = _data.buildingType == (int)BuildingType.LuckyHouse;
		

		buildingName.text = data.buildingName;
		
		buildingIcon.spriteName = data.icon;
		buildingIcon.MakePixelPerfect();

		cost.text = "" + data.cost;
		costIcon.spriteName = data.costIcon;
		// The build time is given in seconds to TimerManager's formatter, with 2 passed as its
		// second argument.
		costTime.text = TimerManager.SecondFormatToString(data.costTime, 2, false);
		btnSelect.SetBtnCallback(data.buildingType, data.delSelect);

		buildingCount.text = data.buildingNum + "/" + data.limitNum;
		

		// With a count of 2 and a limit of 3 the entry is enabled with a white count. With 3 of 3,
		// or a limit of 0, it is greyed and the count turns red.
		if (data.buildingNum < data.limitNum && !isDraconis)
		{
			btnSelect.SetButtonEnable(true);
			SetBtnBgSprite(NormalItemBackground);
			SpriteBar.spriteName = NormalItemBar;
			buildingCount.color = Color.white;
			buildingIcon.color = Color.white;
		}
		else
		{
			SpriteBar.spriteName = DisabledItemBar;
			btnSelect.SetButtonEnable(false);
			buildingCount.color = Color.red;
			SetBtnBgSprite(DisabledItemBackground);
			buildingIcon.color = Color.gray;
		}
		
		// Affordability only colours the cost. Whether the button is enabled depends on the count
		// alone.
		cost.color = data.bCanCost ? Color.white : Color.red;
		
		buildingDetails.text = data.details;
		
		
		bool unlocked = (data.limitNum > 0); //改为建筑的解锁依据主城解锁还是建筑本身的（解锁条件是总数是否达到0）
		if (isDraconis)
			unlocked = false;

		cost.gameObject.SetActive(!isDraconis);
		costIcon.gameObject.SetActive(!isDraconis);

		InfoRoot.gameObject.SetActive(unlocked);
		LabelLocked.gameObject.SetActive(!unlocked);

		if (!unlocked)
		{
			int unlockLvl = BuildingFactory.GetUnlockLevel(data.buildingType);
			// The "&l&" token in the localized unlock message is replaced by the level from
			// BuildingFactory.GetUnlockLevel.
			LabelLocked.text = isDraconis ? Localization.instance.Get("COMMING_SOON") : UtilityEx.TranTextBySymbol(Localization.instance.Get("MESSAGE_UPGRADE_TO_UNLOCK"), "&l&", unlockLvl.ToString());
		}

		if (data.IsAdorning)
		{
			if(!unlocked)
			{
				// For a locked decoration, the localization key is the AdorningType name plus
				// "_REQUIREMENT", and that text replaces the one set above.
				LabelLocked.text = Localization.instance.Get(((AdorningType)data.buildingType).ToString() + "_REQUIREMENT");
			}
			timeRoot.gameObject.SetActive(false);
		}
		else
		{
			timeRoot.gameObject.SetActive(true);
		}
		buffDesc.text = data.additionalEff;

		//Adjust the position of exp label for it is not align to icon.
		Adjuster.repositionNow = true;
	}
	
	private void SetBtnBgSprite(string sprite)
	{
		SpriteBtnBg.spriteName = sprite;
		SpriteBtnBg_2.spriteName = sprite;
	}

	public override void Reset ()
	{
		btnSelect.Reset();
		if (_spin == null)
		{
			_spin = GetComponent("ItemSpinBase") as ItemSpinBase;
		}
		if (_spin!=null)
		{
			_spin.Reset();
		}
	}

	/// <summary>
	/// Recomputes only the lock display from the stored data and uses the generic unlock message
	/// even for LuckyHouse. It does nothing before FillData has run.
	/// </summary>
	private void OnSelActive()
	{
		if (_data == null) 
		{
			return;
		}

		bool unlocked = (_data.limitNum > 0);		
		InfoRoot.gameObject.SetActive(unlocked);
		LabelLocked.gameObject.SetActive(!unlocked);
		
		if (!unlocked)
		{
			int unlockLvl = BuildingFactory.GetUnlockLevel(_data.buildingType);
			LabelLocked.text = UtilityEx.TranTextBySymbol(Localization.instance.Get("MESSAGE_UPGRADE_TO_UNLOCK"), "&l&",unlockLvl.ToString());
		}
	}

	/// <summary>
	/// Only passes the flag to the button's SetClickEnable. The sprites and colours that FillData
	/// set are left as they are.
	/// </summary>
	public override void SetBtnEnable(bool bEnable)
	{
		btnSelect.SetClickEnable(bEnable);
	}

	public void EventSetBtnBgSprite(){
		SetBtnBgSprite(DisabledItemBackground);
	}
}
