/*
 * Shows a troop type's next research level with its time and cost, and starts the research from
 * the upgrade button. OpenView stores the troop type and research center that RefreshView and
 * OnUpgrade read. When a ResearchTroop building message arrives, the view disables the button
 * while research runs and returns.
 */
using UnityEngine;

[UnityEngine.AddComponentMenu("UI/Views/ViewTroopUpgradeInfo")]
internal class ViewTroopUpgradeInfo : ViewBase
{
	public UILabel title;

	public UISprite troopIcon;

	public UILabel upgradeTime;

	public UILabel upgradeCost;

	public ItemButton btnUpgrade;

	public PanelTroopAttributeChangeList attributeChangeList;

	public PanelTroopPropertyList propertyList;

	private BuildingResearchCenter _researchCenter;

	private int _troopType;

	public override float ZPos
	{
		get
		{
			return -100f;
		}
	}

	protected override void Init()
	{
		base.Init();
		btnUpgrade.SetBtnCallback(0, OnUpgrade);
	}

	protected override void RegisterLister()
	{
		MsgCenter.GUICenter.AddListener(OnBuildingMsg, MsgInternalDefine.Building);
	}

	private void OnBuildingMsg(MsgBase msg)
	{
		if (this == null)
		{
			return;
		}
		MsgBuilding msgBuilding = msg as MsgBuilding;
		if (msgBuilding != null)
		{
			MsgBuildingDefine msgType = msgBuilding.msgType;
			if (msgType != MsgBuildingDefine.ResearchTroop)
			{
				return;
			}
			btnUpgrade.SetButtonEnable(!_researchCenter.IsUpgradingTroop());
			ReturnView();
		}
	}

	protected override void UnRegisterLister()
	{
		MsgCenter.GUICenter.RemoveListener(OnBuildingMsg, MsgInternalDefine.Building);
	}

	/// <summary>
	/// Only one troop research may run at a time: while one does, a red screen message appears
	/// instead of starting another.
	/// </summary>
	private void OnUpgrade(int idx)
	{
		if (_researchCenter.IsUpgradingTroop())
		{
			LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("RESEARCH_IN_PROGRESS"), LeTextAnimatorManager.Red);
		}
		else
		{
			_researchCenter.UpgradeTroop(_troopType);
		}
	}

	public void OpenView(int troopType, BuildingResearchCenter researchCenter)
	{
		_researchCenter = researchCenter;
		_troopType = troopType;
		// The open animation is started only when the view is hidden, so a call while it is shown
		// just replaces the stored troop and research center.
		if (!base.gameObject.activeSelf)
		{
			ActiveAnim();
		}
	}

	public override void RefreshView()
	{
		base.RefreshView();
		attributeChangeList.RefreshItemsByData(_troopType, _researchCenter);
		string text = ((AutoGenerate.Type.TroopName)_troopType).ToString();
		troopIcon.spriteName = text;
		troopIcon.MakePixelPerfect();
		Role playerRole = Level.Instance.PlayerRole;
		TroopData troopData = _researchCenter.Role.ResearchCenterManager.GetTroopData(_troopType);
		TroopData troopData2 = new TroopData();
		// GetNextLevelData fills troopData2 and returns false when there is no next level, which
		// marks the troop as at its maximum and shows zero time and cost.
		bool flag = !_researchCenter.GetNextLevelData(_troopType, troopData2);
		string empty = string.Empty;
		if (flag)
		{
			empty = Localization.instance.Get("HERO_LEVEL") + troopData.Level + " Max";
			upgradeTime.text = "0s";
			upgradeCost.text = "0";
		}
		else
		{
			empty = Localization.instance.Get("HERO_LEVEL") + troopData2.Level;
			upgradeTime.text = TimerManager.SecondFormatToString(troopData2.ResearchTime, 2, false);
			upgradeCost.text = troopData2.ResearchCost + string.Empty;
		}
		title.text = Localization.instance.Get("TROOP_DETAIL_TROOPNAME_" + text) + "(" + empty + ")";
		// The cost turns red when current mana is below the next level's research cost, for
		// example 500 mana against a cost of 800.
		if (playerRole.ResourceManager.Mana < troopData2.ResearchCost)
		{
			upgradeCost.color = Color.red;
		}
		else
		{
			upgradeCost.color = Color.white;
		}
		btnUpgrade.SetButtonEnable(!_researchCenter.IsUpgradingTroop());
		propertyList.RefreshItemsByData(playerRole.GetSoldierInfo(_troopType));
		ItemPosAnchorAdjuster componentInChildren = btnUpgrade.GetComponentInChildren<ItemPosAnchorAdjuster>();
		if (componentInChildren != null)
		{
			componentInChildren.repositionNow = true;
		}
	}
}
