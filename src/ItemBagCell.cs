/*
 * Renders one bag slot from an ItemBagCellData: count text, an icon scaled to a fixed width, a
 * star and level for rune items, the new marker and the background sprite. The icon's atlas comes
 * from ConfigManager by the item's atlas type. The cell keeps the data it was filled with, so
 * RefreshByData can redraw it and a button click can pass the slot's GridPos to the data's
 * callback.
 */
using UnityEngine;

[AddComponentMenu("UI/Items/ItemBagCell")]
class ItemBagCell : ItemBase
{
	private const float ICON_WIDTH = 84f;
	protected const string CellBackgroundSelected = "ItemClassSel";
	protected const string CellBackgroundNormal = "ItemClassDisable";
	public UILabel Count;
	public UISprite Icon;
	public UILabel Level;
	public UISprite Star;
	public UISprite Background;
	public ItemButton Btn;
    public Transform NewIndicator;

	private ItemBagCellData m_Data;

	public void SetSel(bool isSel)
	{
		Background.spriteName = isSel ? CellBackgroundSelected : CellBackgroundNormal;
	}

	public void FillData (ItemBagCellData data)
	{
		m_Data = data;
		Count.text = data.Count;

		if (string.IsNullOrEmpty(data.Icon))
		{
			Icon.gameObject.SetActive (false);
		}
		else
		{
			Icon.gameObject.SetActive (true);
			// The atlas is set before the sprite name, so the name is looked up in the atlas that
			// matches this item's type.
			Icon.atlas = ConfigManager.Instance.GetAtlasByType (data.ItemAtlasType);
		    Icon.spriteName = data.Icon;
	    UIAtlas.Sprite iconAtlas = Icon.GetAtlasSprite ();
		if (iconAtlas != null)
		{
			float width;
		    
			Rect rect = iconAtlas.outer;
			float height = rect.height;
			width = rect.width;

			// The icon is always 84 units wide and its height keeps the sprite's aspect: an outer
			// rect of 42x63 gives a ratio of 2 and a scale of 84 x 126.
			float ratio = ICON_WIDTH / width;

			Icon.transform.localScale = new Vector3 (ICON_WIDTH, ratio * height, 1);
		}
		}

		
		if (data.RuneLevel > 0)
		{
			Star.gameObject.SetActive (true);
			Level.gameObject.SetActive (true);
			Level.text = data.RuneLevel.ToString ();
		}
		else
		{
			Star.gameObject.SetActive (false);
			Level.gameObject.SetActive (false);
		}
		
        NewIndicator.gameObject.SetActive(data.ShowNewIndicator);

		Background.spriteName = data.Background;

		// The index is fixed at 0 because OnBtnClick ignores it and reports the stored GridPos
		// instead.
		Btn.SetBtnCallback (0, new ItemButton.OnButtonIdxPressedDelegate (OnBtnClick));
	}

	void OnBtnClick(int idx)
	{
		// Clicks are dropped for a cell with no data, with no callback, or with ItemId 0.
		if (m_Data != null && m_Data.onClickedFunc != null && m_Data.ItemId != 0)
		{
			m_Data.onClickedFunc(m_Data.GridPos);
		}
	}

	public void RefreshByData ()
	{
		if (m_Data != null)
		{
			FillData(m_Data);
		}
	}
}
