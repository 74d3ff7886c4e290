/// <summary>
/// Shows the details of one troop type as the player's role has it. OpenView stores the building
/// and troop type and starts the open animation. RefreshView then reads them: it names the icon
/// sprite after the troop enum name, builds the title from the localized name and researched level,
/// and fills the attribute and property lists.
/// </summary>
[UnityEngine.AddComponentMenu("UI/Views/ViewTroopInfo")]
internal class ViewTroopInfo : ViewBase
{
	public UILabel title;

	public PanelTroopAttributeList attributeList;

	public UISprite troopIcon;

	public PanelTroopPropertyList propertyList;

	private BuildingBase _selBuilding;

	private int _troopType;

	public override float ZPos
	{
		get
		{
			return -80f;
		}
	}

	protected override void Init()
	{
		base.Init();
	}

	public void OpenView(BuildingBase building, int troopType)
	{
		_selBuilding = building;
		_troopType = troopType;
		ActiveAnim();
	}

	public override void RefreshView()
	{
		base.RefreshView();
		Role playerRole = Level.Instance.PlayerRole;
		TroopData troopData = playerRole.ResearchCenterManager.GetTroopData(_troopType);
		attributeList.RefreshItemsByData(playerRole, _troopType);
		string text = ((AutoGenerate.Type.TroopName)_troopType).ToString();
		troopIcon.spriteName = text;
		troopIcon.MakePixelPerfect();
		title.text = Localization.instance.Get("TROOP_DETAIL_TROOPNAME_" + text) + "(" + Localization.instance.Get("HERO_LEVEL") + troopData.Level + ")";
		propertyList.RefreshItemsByData(playerRole.GetSoldierInfo(_troopType));
	}
}
