/*
 * Renders one hero card in three states: hired and assigned, hired but unassigned, and not hired.
 * The not-hired state is further split by whether the hero is unlocked. FillData stores the
 * record, sets names and icons, calls RefreshByData for the state-dependent parts, and binds three
 * buttons by hero type. HeroSelActive reruns RefreshByData from the stored record. Reset also
 * resets any sibling ItemSpinBase component, looked up once and cached.
 */
using UnityEngine;

[AddComponentMenu("UI/Items/ItemHeroButton")]
class ItemHeroButton : ItemBase
{
	public UISprite bg = null;
	public UILabel heroName = null;
	public UILabel heroTitle = null;
	public UILabel heroLevel = null;
	public UISprite heroIcon = null;
	public ItemButton btnInfo = null;
	public UILabel heroDetails = null;
	
	public GameObject RootCurrent = null;
	public GameObject RootBuy = null;
	public GameObject RootSelect = null;
	
	public ItemButton btnOnClickHero;
	public ItemButton ButtonSetCurrent;
	
	public UILabel LabelRequire;
	public ItemButton btnBuy;
	public UILabel cost;
	public UISprite costIcon;
	
	public UISprite SpriteBtnBg;
	public UISprite SpriteBtnBg_2;
	
	const string EnableSprite = "BtnBlue";
	const string DisableSprite = "BtnGray";
	
	ItemHeroButtonData _data = null;
	
	protected ItemSpinBase _spin = null;
	
	private void RefreshByData()
	{
		if(_data == null)
		{
			return;
		}
		
		btnOnClickHero.gameObject.SetActive(true);
		btnOnClickHero.transform.localScale = Vector3.one;
		
		// For hired heroes, exactly one of the select and current roots is shown. An assigned hero
		// also gets the green background.
		if(_data.bHired)
		{	
			RootBuy.gameObject.SetActive(false);
			RootSelect.gameObject.SetActive(!_data.bAssigned);
			RootCurrent.gameObject.SetActive(_data.bAssigned);
			
			string sprite = 
				(_data.bAssigned ?
				"BtnItemBg_Green" : NormalItemBackground);
			
			SetBtnBgSprite(sprite);
			
			heroIcon.color = Color.white;
		}
		else
		{
			RootBuy.gameObject.SetActive(true);
			// With a cost icon, the price shows and the requirement label sits 58 units up, above
			// the buy button. Without one, the buy button is hidden and the label is centred at y
			// 0.
			if(!string.IsNullOrEmpty(_data.costIcon))
			{
				cost.text = _data.cost + string.Empty;
				costIcon.spriteName = _data.costIcon;
				LabelRequire.transform.localPosition = new Vector3(0f, 58f, -1f);
			}
			else
			{
				btnBuy.gameObject.SetActive(false);
				LabelRequire.transform.localPosition = new Vector3(0f, 0f, -1f);
			}
			
			RootSelect.SetActive(false);
			RootCurrent.SetActive(false);
			// The requirement text shows only while the hero is locked. The buy button, hero tap,
			// background and icon tint all follow bUnLock.
			LabelRequire.gameObject.SetActive(!_data.bUnLock);
			btnBuy.useDisableSprite = true;
			btnBuy.SetClickEnable(_data.bUnLock);
			btnBuy.SetBackgoundSprite(_data.bUnLock ? EnableSprite : DisableSprite);
			
			btnOnClickHero.SetClickEnable(_data.bUnLock);
			LabelRequire.text = _data.requireInfo;

			string sprite = (_data.bUnLock ? NormalItemBackground : DisabledItemBackground);
			
			SetBtnBgSprite(sprite);
			
			heroIcon.color = (_data.bUnLock ? Color.white : Color.grey);
		}
	}
	
	void SetBtnBgSprite(string sprite)
	{
		SpriteBtnBg.spriteName = sprite;
		SpriteBtnBg_2.spriteName = sprite;
	}

	public void FillData(ItemHeroButtonData data)
	{
		_data = data;
		
		heroName.text = Localization.instance.Get("HERO_NAME_" + data.heroName);
		// A level of zero or less leaves the level label blank.
		if(data.level > 0)
		{
			heroLevel.text = Localization.instance.Get("HERO_LEVEL") + data.level;
		}
		else
		{
			heroLevel.text = string.Empty;
		}
		
		heroTitle.text =  data.title;
		heroIcon.spriteName = data.icon;
		
		RefreshByData();
		
		heroDetails.text = data.details;
		
		// Buying and tapping the hero share the same select delegate. The set-current button uses
		// the separate assign delegate, and all three pass heroType as the index.
		btnBuy.SetBtnCallback(data.heroType, data.delSelect);
		btnOnClickHero.SetBtnCallback(data.heroType, data.delSelect);
		ButtonSetCurrent.SetBtnCallback(data.heroType, data.dedAssigne);
	}
	
	void HeroSelActive()
	{
		if(_data != null)
		{
			RefreshByData();
		}
	}
	
	public override void SetBtnEnable(bool bEnable) 
	{
		btnOnClickHero.SetClickEnable(bEnable);
		btnInfo.SetClickEnable(bEnable);
	}
	
	/// <summary>
	/// The ItemSpinBase lookup is cached after the first hit. If none is found, it is retried on
	/// each Reset.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		
		if(_spin == null)
		{
			_spin = GetComponent<ItemSpinBase>();
		}
		if(_spin != null)
		{
			_spin.Reset();
		}
	}
}
