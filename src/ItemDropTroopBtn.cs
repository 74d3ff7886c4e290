/*
 * Drives one troop slot button in a deploy bar from an ItemTrainedSlotData record: FillData wires
 * the info button's callback by slot index and then hands off to RefreshCount, which can also be
 * called alone to update the icon, count label, level bar and greying. A slot counts as
 * unavailable when its troop type is -1 or its count is zero or less. That rule is applied in
 * RefreshCount, FillData and SetBtnEnable. SetBtnEnable relies on the record cached by
 * RefreshCount, so a slot must be filled before it is enabled.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

[AddComponentMenu("UI/Items/ItemDropTroopBtn")]
public class ItemDropTroopBtn : ItemBase
{
	public ItemButton btnInfo = null;
	public UISprite icon = null;
	public UISprite bgMask = null;
	public UILabel troopNumber = null;
	public UISprite troopLv = null;
	public UISlider cdProgress = null;
	public UISprite bgCount = null;
	public int type = 0;
	
	/// <summary>
	/// Last record passed to RefreshCount, read back by SetBtnEnable to keep empty slots disabled.
	/// </summary>
	ItemTrainedSlotData _data = null;

	public void FillData(ItemTrainedSlotData data,int idx)
	{
		RefreshCount(data);
		// The callback is keyed by the slot index idx, not by troop type, so the handler learns
		// which slot was pressed.
		btnInfo.SetBtnCallback(idx, data.delInfo);
		bgMask.gameObject.SetActive(false);
		
		if(data.troopType == -1 || data.count <= 0)
		{
			Select(false);
		}
	}
	
	public void RefreshCount(ItemTrainedSlotData data)
	{
		type = data.troopType;
		_data = data;
		
		if(type == -1)
		{
			NGUITools.SetActive(icon.gameObject, false);
		}
		else
		{
			if(icon.gameObject.activeSelf == false)
			{
				NGUITools.SetActive(icon.gameObject, true);
			}
		}
		
		icon.spriteName = data.icon;
		if(troopNumber != null)
		{
			// A negative count or a clan troop shows no number at all, while zero still shows as
			// "x0".
			if(data.count >= 0 && !data.IsClanTroop)
			{
				troopNumber.text = "x" + data.count;
				if(bgCount != null){bgCount.gameObject.SetActive(false);}
			}
			else
			{
				troopNumber.text = string.Empty;
				if(bgCount != null){bgCount.gameObject.SetActive(false);}
			}
		}	
		if(troopLv != null)
		{
			if(data.count >=0 && !data.IsClanTroop)
			{
				troopLv.gameObject.SetActive(true);
				// The bar width is the normal height times the level, and the height stays put. A
				// level-3 troop with a height of 20 gets a width of 60. Because x is always
				// rebuilt from y, repeated refreshes do not compound.
				float normalScaleY = troopLv.transform.localScale.y;
				float newScale = normalScaleY * data.lv;
				troopLv.transform.localScale = new Vector3(newScale, normalScaleY, 1f);
			}
			else
			{
				troopLv.gameObject.SetActive(false);
			}
		}
		
		if(data.troopType == -1 || data.count <= 0)
		{
			btnInfo.SetClickEnable(false);
			if(troopNumber != null)
			{
				troopNumber.color = Color.gray;
			}
			if (troopLv != null)
			{
				troopLv.color = Color.gray;	
			}
		}
		else
		{
			// While an event is running, an available slot's click state is left as it was instead
			// of being switched on.
			if(!EventManage.Instance.GetEventRun)
			{
				btnInfo.SetClickEnable(true);
			}
			if(troopNumber != null)
			{
				troopNumber.color = Color.white;
			}
			if (troopLv != null)
			{
				troopLv.color = Color.white;	
			}
		}
	}
	
	public void UpdateCdProgress(float v)
	{
		if(cdProgress)
		{
			cdProgress.sliderValue = v;
		}
	}
	
	public void Select(bool bSelect)
	{
		if(bSelect)
		{
			bgMask.gameObject.SetActive(true);
		}
		else
		{
			bgMask.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Enabling is refused for an unavailable slot, so re-enabling a whole bar leaves empty slots
	/// grey and unclickable, while disabling always applies.
	/// </summary>
	public override void SetBtnEnable(bool bEnable) 
	{
		if(bEnable)
		{
			if(_data.troopType == -1 || _data.count <= 0)
			{
				return;
			}
		}
		
		if(btnInfo.background != null)
		{
			btnInfo.background.color = (bEnable ? Color.white : Color.gray);
		}
		btnInfo.SetClickEnable(bEnable);
	}
	
	public void SetBtnForbid(bool bForbid)
	{
		if(btnInfo.maskIcon != null)
		{
			btnInfo.maskIcon.gameObject.SetActive(bForbid);
		}
	}
}
