/*
 * At startup, repoints the scene's UIAtlas references at atlases loaded from Resources by setting
 * each one's replacement. Low quality loads the low-resolution set. In the editor, other qualities
 * load the high-resolution set, while a device build at other qualities keeps the atlases as
 * referenced. One loaded view atlas serves the view, building and unit references.
 */
using UnityEngine;

internal class AtlasSetupTool : MonoBehaviour
{
	private const string BasePathHighRes = "Atlases";

	private const string BasePathLowRes = "LowResAtlas";

	private const string VIEW_NAME = "ViewAtlas";

	private const string ITEM_NAME = "InventoryIcons";

	private const string EVENT_NAME = "EventView";

	private const string STAGE_NAME = "StageMapAtlas";

	private const string RUNE_NAME = "RuneViewAtlas";

	private bool disableInEditor;

	public UIAtlas AtlasViewRef;

	public UIAtlas AtlasItemRef;

	public UIAtlas AtlasBuildingRef;

	public UIAtlas AtlasUnitRef;

	public UIAtlas AtlasEventRef;

	public UIAtlas AtlasStageRef;

	public UIAtlas AtlasRuneRef;

	private static bool isLowRes = true;

	/// <summary>
	/// Builds the Resources path: for fileName "StageMapAtlas", low res gives
	/// "LowResAtlas/StageMapAtlasLowRes" and high res gives "Atlases/StageMapAtlas".
	/// </summary>
	private string GetPathByRes(bool isLowRes, string fileName)
	{
		string text = "Atlases/" + fileName;
		if (isLowRes)
		{
			text = "LowResAtlas/" + fileName + "LowRes";
		}
		Debug.Log("res:" + text);
		return text;
	}

	private void Awake()
	{
		if (disableInEditor && Application.isEditor)
		{
			return;
		}
		bool flag = ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.Low;
		if (!Application.isEditor && !flag)
		{
			return;
		}
		UIAtlas uIAtlas = Resources.Load(GetPathByRes(flag, "ViewAtlas"), typeof(UIAtlas)) as UIAtlas;
		// A failed load yields null and leaves that reference on its current atlas, so a missing
		// resource only skips its own group.
		if (uIAtlas != null)
		{
			AtlasViewRef.replacement = uIAtlas;
			AtlasBuildingRef.replacement = uIAtlas;
			AtlasUnitRef.replacement = uIAtlas;
		}
		UIAtlas uIAtlas2 = Resources.Load(GetPathByRes(flag, "RuneViewAtlas"), typeof(UIAtlas)) as UIAtlas;
		if (uIAtlas2 != null)
		{
			AtlasRuneRef.replacement = uIAtlas2;
		}
		UIAtlas uIAtlas3 = Resources.Load(GetPathByRes(flag, "EventView"), typeof(UIAtlas)) as UIAtlas;
		if (uIAtlas3 != null)
		{
			AtlasEventRef.replacement = uIAtlas3;
		}
		UIAtlas uIAtlas4 = Resources.Load(GetPathByRes(flag, "StageMapAtlas"), typeof(UIAtlas)) as UIAtlas;
		if (uIAtlas4 != null)
		{
			AtlasStageRef.replacement = uIAtlas4;
		}
		UIAtlas uIAtlas5 = Resources.Load(GetPathByRes(flag, "InventoryIcons"), typeof(UIAtlas)) as UIAtlas;
		if (uIAtlas5 != null)
		{
			AtlasItemRef.replacement = uIAtlas5;
		}
	}
}
