/*
 * Holds the record for an inventory item detail pad and renders it. ItemInfoPadData carries the
 * display fields, the rune fields and the use/sell delegates. ItemInfoPad binds its use and sell
 * buttons in Init and forwards clicks with the item id. FillData calls Init, stores the record and
 * shows either an empty state or the item. A positive RuneLevel selects the rune layout; otherwise
 * it shows the property list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

class ItemInfoPadData : ItemDataBase
{
	public int id;
	public string Name;
	public string Icon;
	public ConfigManager.ItemAtlasType ItemAtlasType;
	public string Description;
	public bool UseAble;
	public string UseBtnText;
	
	/// <summary>
	/// The default -1 keeps a non-rune item in the common property layout.
	/// </summary>
	public int RuneLevel = -1;
	public string RuneTarget;

	public ItemButton.OnButtonIdxPressedDelegate onBtnUseClicked;
	public ItemButton.OnButtonIdxPressedDelegate onBtnSellClicked;

	public List<ItemDataBase> ItemPropertys;
}

[AddComponentMenu("UI/Items/ItemInfoPad")]
class ItemInfoPad : ItemBase
{
	const float ICON_WIDTH = 96f;

	public UILabel Name;
	public ItemButton btnUse;
	public ItemButton btnSell;
	public UILabel Description;
	public UISprite icon;
	public PanelInventoryPropertyList propertyList;

	public Transform ItemRoot;
	public Transform EmptyRoot;
	public Transform RuneStarRoot;
	public Transform CommonRoot;

	public UILabel RuneLevel;		//符文等级
	public UILabel RuneTarget;


	ItemInfoPadData _data;

	/// <summary>
	/// Both buttons bind index 0 because the handlers ignore the index and pass the stored item id
	/// instead.
	/// </summary>
	protected override void Init()
	{
		base.Init();
		btnSell.SetBtnCallback(0, OnBtnSellClicked);
		btnUse.SetBtnCallback(0, OnBtnUseClicked);
	}

	void OnBtnUseClicked(int idx)
	{
		if (_data != null && _data.onBtnUseClicked != null)
		{
			_data.onBtnUseClicked(_data.id);
		}
	}

	void OnBtnSellClicked(int idx)
	{
		if (_data != null && _data.onBtnSellClicked != null)
		{
			_data.onBtnSellClicked(_data.id);
		}
	}

	public void FillData(ItemInfoPadData data)
	{
		Init();
		
		_data = data;
		
		// An id of zero or less shows the empty root and returns early, leaving the item widgets
		// as they were.
		if(data.id <= 0)
		{
			ItemRoot.gameObject.SetActive(false);
			EmptyRoot.gameObject.SetActive(true);
			return;	
		}
		
		ItemRoot.gameObject.SetActive(true);
		EmptyRoot.gameObject.SetActive(false);
		btnUse.SetLabelText(data.UseBtnText);
		Name.text = data.Name;

		icon.atlas = ConfigManager.Instance.GetAtlasByType(data.ItemAtlasType);
		icon.spriteName = data.Icon;

		UIAtlas.Sprite sprite = icon.GetAtlasSprite();
		if (sprite != null)
		{
			Rect outer = sprite.outer;

			float height = outer.height;
			float width = outer.width;
			
			// Width is fixed at 96 and height keeps the sprite's aspect ratio. A 48×64 sprite
			// gives a factor of 2, so the icon becomes 96×128.
			float inverseAspect = ICON_WIDTH / width;
			
			icon.transform.localScale = new Vector3(ICON_WIDTH, inverseAspect * height, 1f);
		}
		Description.text = data.Description;

		if (data.RuneLevel > 0)
		{
			RuneStarRoot.gameObject.SetActive(true);
			RuneTarget.text = data.RuneTarget;
			RuneLevel.text = data.RuneLevel.ToString();

			CommonRoot.gameObject.SetActive(false);
		}
		else
		{
			RuneStarRoot.gameObject.SetActive(false);

			CommonRoot.gameObject.SetActive(true);
			propertyList.RefreshItemsByData(_data.ItemPropertys, false);
		}
		
		// UseAble only swaps the use button's background sprite. It does not change whether the
		// button accepts clicks.
		if(_data.UseAble)
		{
			btnUse.SetBackgoundSprite("BtnBlue");
		}
		else
		{
			btnUse.SetBackgoundSprite("BtnGray");
		}
	}

	/// <summary>
	/// Returns the last record given to FillData, including empty ones, or null before the first
	/// fill.
	/// </summary>
	public ItemDataBase GetData()
	{
		return _data;
	}
}
