/*
 * Shows the player's VIP level, remaining time and point progress, plus a row of per-level buttons
 * whose description follows the selected level. The button data is built once from VipManager's
 * affect list and reused, with each entry calling OnVipButtonClick. Closing can reopen the
 * treasure store when OpenView asked for it.
 */
using System.Collections.Generic;

[UnityEngine.AddComponentMenu("UI/Views/ViewVipDetail")]
internal class ViewVipDetail : ViewBase
{
	public ItemButton BtnVipCharge;

	public ItemButton BtnVipInfo;

	public UILabel VipLevel;

	public UILabel VipLefttime;

	public UILabel GrownSpeed;

	public UILabel VipDesc;

	public PanelVipButton VipButtons;

	public UILabel VipPoint;

	public UISlider VipGrownProcess;

	protected List<ItemDataBase> VipBtnDatas;

	protected int SelectedLevel = 1;

	protected bool _closeOpenStore;

	protected override void Init()
	{
		base.Init();
		BtnVipCharge.SetBtnCallback(0, OnVipChargeClick);
		BtnVipInfo.SetBtnCallback(0, OnVipInfoClick);
		btnClose.SetBtnCallback(0, CloseView);
	}

	private void OnVipInfoClick(int idx)
	{
		MessageBoxManager.Instance.OpenMessageBoxServerNotice(Localization.instance.Get("VIP_POINT_DESCRIPTIOIN"));
	}

	/// <summary>
	/// SelectedLevel is stored even before the button data exists. Once the data exists, each entry
	/// is flagged selected only if its level matches, and the matching level's description fills
	/// VipDesc.
	/// </summary>
	private void OnVipButtonClick(int level)
	{
		SelectedLevel = level;
		if (VipBtnDatas == null)
		{
			return;
		}
		foreach (ItemDataBase vipBtnData in VipBtnDatas)
		{
			ItemVipButtonData itemVipButtonData = vipBtnData as ItemVipButtonData;
			itemVipButtonData.Selected = itemVipButtonData.vipLevel == SelectedLevel;
			if (itemVipButtonData.vipLevel == level)
			{
				VipDesc.text = itemVipButtonData.Desc;
			}
		}
		VipButtons.RefreshItemsByData(VipBtnDatas, false);
	}

	private void OnVipChargeClick(int idx)
	{
		ViewStoreBuilding viewStoreBuilding = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
		if (viewStoreBuilding != null)
		{
			viewStoreBuilding.SetStoreType(ViewStore.StoreType.Treasure);
			viewStoreBuilding.ActiveAnim();
		}
	}

	public override bool IsShowBackground()
	{
		return !ItemAdjusterBase.Is3and2Resolution();
	}

	public void OpenView(bool closeOpenStore = false)
	{
		_closeOpenStore = closeOpenStore;
		ActiveAnim();
	}

	public override void RefreshView()
	{
		base.RefreshView();
		VipManager instance = VipManager.Instance;
		if (instance == null)
		{
			return;
		}
		// A null affect list leaves VipBtnDatas null, so the build is tried again on the next
		// refresh.
		if (VipBtnDatas == null)
		{
			List<AutoGenerate.Data.VipAffectContent> list = instance.GetAllVipAffectContent();
			if (list != null)
			{
				VipBtnDatas = new List<ItemDataBase>();
				foreach (AutoGenerate.Data.VipAffectContent item in list)
				{
					ItemVipButtonData itemVipButtonData = new ItemVipButtonData();
					itemVipButtonData.Func = OnVipButtonClick;
					itemVipButtonData.Title = LeLocalization.Dynamic.Get("VIP_TITLE" + item.Level);
					itemVipButtonData.Desc = LeLocalization.Dynamic.Get("DESC_VIP_LEVEL" + item.Level);
					itemVipButtonData.vipLevel = item.Level;
					VipBtnDatas.Add(itemVipButtonData);
				}
				VipButtons.RefreshItemsByData(VipBtnDatas, false);
			}
		}
		VipLevel.text = instance.vipLevel.ToString();
		long remainSeconds = instance.GetRemainSeconds();
		if (remainSeconds > 0)
		{
			GrownSpeed.text = string.Format(Localization.instance.Get("VIP_SPD_POSTFIX"), instance.GetBonusPointsForLoginPerDay());
			VipLefttime.text = Localization.instance.Get("VIP_LEFTTIME") + TimerManager.SecondFormatToString(remainSeconds, 1, false);
		}
		else
		{
			// With no VIP time left, the daily penalty is shown wrapped in NGUI colour tags,
			// [FF0000] for red and [-] to end it, and the time left reads zero days.
			GrownSpeed.text = string.Format(Localization.instance.Get("VIP_POINT_SPD_DECREASE_TITLE"), "[FF0000]" + instance.GetPenaltyPointsForExpirePerDay() + "[-]");
			VipLefttime.text = Localization.instance.Get("VIP_LEFTTIME") + "0" + Localization.instance.Get("INFO_LOGINTIME_DAYS");
		}
		if (instance.vipLevel < instance.MaxLevel)
		{
			// Below the top level, the slider shows points over the next threshold, such as 150 of
			// 300 giving 0.5. A non-positive threshold gives 0 instead of dividing by it.
			VipGrownProcess.sliderValue = ((instance.GetNextVipPoints() > 0) ? ((float)instance.vipPoints / (float)instance.GetNextVipPoints()) : 0f);
			VipPoint.text = $"{instance.vipPoints}/{instance.GetNextVipPoints()}";
		}
		else
		{
			VipGrownProcess.sliderValue = 1f;
			VipPoint.text = $"{instance.vipPoints}";
		}
		// Reselects the current level, or level 1 when the player has none, so the description
		// matches the player after each refresh.
		OnVipButtonClick((instance.vipLevel > 0) ? instance.vipLevel : 1);
	}

	protected override void CloseView(int idx)
	{
		base.CloseView(idx);
		// The flag is cleared before reopening, so the treasure store comes back only on the first
		// close after OpenView(true).
		if (_closeOpenStore)
		{
			_closeOpenStore = false;
			ViewStoreBuilding viewStoreBuilding = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
			if (viewStoreBuilding != null)
			{
				viewStoreBuilding.SetStoreType(ViewStore.StoreType.Treasure);
				viewStoreBuilding.ActiveAnim();
			}
		}
	}
}
