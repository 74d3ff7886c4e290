/*
 * Shows one function button with an icon, name, cost and optional count badge, filled from
 * ItemFuncToolData by FillData. Update then polls game state every frame for two button types that
 * keep live text. Type 11 tracks the clan donation request cooldown and type 20 tracks challenge
 * charges. Both rewrite the labels and re-enable the button from fresh state each frame. Update
 * reads the record cached by FillData, so FillData must run first.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

class ItemFuncToolBtn : ItemBase
{
	public UISprite icon = null;
	public UILabel funcName = null;
	public UILabel cost = null;
	public UISprite costIcon = null;
	public ItemButton btn = null;
	public ItemPosAnchorAdjuster adjuster = null;
	
	public ItemInfoCount count = null;
	
	ItemFuncToolData _data;
	
	/// <summary>
	/// The prefab's own atlas, captured on the first fill so a later record with no atlas can
	/// switch the icon back after an earlier record swapped it.
	/// </summary>
	UIAtlas orignalAtlas = null;
	
	public void FillData(ItemFuncToolData data, ItemButton.OnButtonIdxPressedDelegate callBack)
	{
		if(orignalAtlas == null)
		{
			orignalAtlas = icon.atlas;
		}
		
		_data = data;
		
		if(data.icon.Equals(string.Empty))
		{
			icon.gameObject.SetActive(false);
		}
		else
		{
			icon.gameObject.SetActive(true);
			if(data.atlas != null)
			{
				icon.atlas = data.atlas;
			}
			else
			{
				icon.atlas = orignalAtlas;
			}
			icon.spriteName = data.icon;
		}

		funcName.text = data.func;
		// A cost of zero or less leaves the cost label blank rather than showing "0".
		if(data.cost > 0)
		{
			cost.text = data.cost + string.Empty;
		}
		else
		{
			cost.text = string.Empty;
		}
		
		if(data.costIcon.Equals(string.Empty))
		{
			costIcon.gameObject.SetActive(false);
		}
		else
		{
			costIcon.gameObject.SetActive(true);
			costIcon.spriteName = data.costIcon;
		}
		
		if(btn != null)
		{
			btn.SetBackgroundColor(Color.white);
			// The callback is keyed by data.type, the same value Update switches on.
			btn.SetBtnCallback(data.type, callBack);
			btn.SetClickEnable(data.bEnable);
		}
		
		if(count != null)
		{
			// A negative count hides the badge. Zero or more is passed to ItemInfoCount, which may
			// still hide zero.
			if(data.count < 0)
			{
				count.gameObject.SetActive(false);
			}
			else
			{
				count.gameObject.SetActive(true);
				count.SetInfo(data.count);
			}
		}
		
		if(adjuster != null)
		{
			// Label contents and icon visibility change widths, so the anchor adjuster is told to
			// re-lay out.
			adjuster.repositionNow = true;
		}
	}
	
	void Update()
	{
		if(_data.type == 11)
		{
			ClanManager clanManager = Level.Instance.PlayerRole.ClanManager;
			bool bEnable = Level.Instance.PlayerRole.ClanManager.CanRequestDonate();
			// Not allowed with zero free capacity shows the "full" text and hides the cost. Any
			// other refusal shows the remaining cooldown in the cost label.
			if(!bEnable)
			{
				if(Level.Instance.PlayerRole.ClanManager.GetFreeDonateCapacity() == 0)
				{
					cost.gameObject.SetActive(false);
					funcName.text = Localization.instance.Get("ALLIANCECENTER_DONATE_FULL");
				}
				else
				{
					cost.gameObject.SetActive(true);
					cost.text = TimerManager.SecondFormatToString(clanManager.TimeToRequestHelp.RealTimeLeft, 2);
					
					funcName.text = Localization.instance.Get("ALLIANCECENTER_DONATE_NEXT");
					
					if(adjuster != null)
					{
						adjuster.repositionNow = true;
					}
				}
			}
			else
			{
				// When a request is allowed, the label switches to the prompt key and the cost
				// label is hidden.
				cost.gameObject.SetActive(false);
				funcName.text = Localization.instance.Get("ALLIANCE_MSG_NEED_REINFORCE");
			}
			
			btn.SetBackgroundColor(bEnable ? Color.white : Color.grey);
			btn.SetClickEnable(bEnable);
		}
		else if(_data.type == 20)
		{
			// Passing showZero keeps the badge visible even at zero charges.
			count.SetInfo(Level.Instance.PlayerRole.ChallengeCount, false, true);
			if(Level.Instance.PlayerRole.ChallengeCount >= Level.Instance.PlayerRole.MaxChallengCount)
			{
				cost.gameObject.SetActive(false);
			}
			else
			{
				cost.gameObject.SetActive(true);
				// The recovery time is divided by 1000, treating it as milliseconds, before it is
				// formatted as seconds left.
				cost.text = TimerManager.GetTimeLeftBySecond(Level.Instance.PlayerRole.LeftRecoverChallengeTime/1000, 2);
				
				if(adjuster != null)
				{
					adjuster.repositionNow = true;
				}
			}
		}
	}
	
	public override void SetBtnEnable(bool bEnable) 
	{
		btn.SetClickEnable(bEnable);
	}
}
