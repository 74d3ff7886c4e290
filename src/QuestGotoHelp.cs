/*
 * Sends the player from a quest to the screen or building where it can be done, and points a tip
 * arrow at the control to use. The building helper either moves the camera to an owned building of
 * the type or opens the building store at the matching category. The other helpers each open one
 * view through UIManager. Arrow display is tracked by the shared _tipStart flag: both Show methods
 * set it, and HideArrow acts only while it is set, then clears it. Button arrows are not placed
 * while EventManage reports an event running.
 */
using LeLocalization;
using UnityEngine;

class QuestGotoHelp
{
    /// <summary>
    /// Set by both Show methods and cleared only by HideArrow, so HideArrow returns at once when
    /// nothing was shown since the last hide.
    /// </summary>
    private static bool _tipStart = false;

    /// <summary>
    /// For a level above 1 it looks for an owned building of the type to upgrade. For level 1 or
    /// below it opens the store tab holding that type, except AllianceCenter, which goes to an
    /// owned one instead. A type with no case in the switch does nothing.
    /// </summary>
    public static void GotoBuildingBuilding(AutoGenerate.Type.BuildingType buildingType, int buildingLv)
    {
        if (buildingLv > 1)
        {
            // go to LV - 1
            // 先找筑造时的等级，如果找不到，则找任意一座筑造时的等级
            var buildingBuildingList = Level.Instance.PlayerRole.BuildingList;
            // The building to upgrade is one level below the asked level. Example: buildingLv 5
            // gives createLevel 4; owned buildings of the type at levels 2, 3 and 6 include no 4,
            // so the loop keeps the highest level under 4, which is 3.
            var createLevel = buildingLv - 1;
            BuildingBase targetBuilding = null;
            var typeIndex = (int) buildingType;
            // Starts at 0, so only a building above level 0 can be kept as a fallback; a building
            // exactly at createLevel ends the search at once.
            var targetLevel = 0;
            foreach (var t in buildingBuildingList)
            {
                if (t.BuildingType != typeIndex)
                {
                    continue;
                }

                if (t.BuildingLevel == createLevel)
                {
                    targetBuilding = t;
                    break;
                }
                if (t.BuildingLevel < createLevel && targetLevel < t.BuildingLevel)
                {
                    targetLevel = t.BuildingLevel;
                    targetBuilding = t;
                }
            }
           
            // When no owned building of the type is at or below createLevel, nothing happens and
            // no arrow is shown.
            if (targetBuilding != null)
            {
                GotoUpdateBuilding(targetBuilding);
            }
        }
        else
        {
            // go to store view
            var bGotoStore = false;
            // bGotoStore stays false unless a category was set on a non-null view, which keeps the
            // later arrow call from reaching a null view.
            var viewStore = UIManager.Instance.GetViewByType(typeof (ViewStoreBuilding)) as ViewStoreBuilding;
            if (viewStore != null)
            {
                switch (buildingType)
                {
                    case AutoGenerate.Type.BuildingType.ResearchCenter:
                    case AutoGenerate.Type.BuildingType.Barracks:
                    case AutoGenerate.Type.BuildingType.Camp:
                    case AutoGenerate.Type.BuildingType.Shrine:
                    case AutoGenerate.Type.BuildingType.Arena:
                        // SetBuildSort gets the category and the type as an int;
                        // GetCurrentFocusBuildingBtn is later asked for the button with the same
                        // int.
                        viewStore.SetBuildSort(AutoGenerate.Type.BuildingSort.Military, (int) buildingType);
                        bGotoStore = true;
                        break;
                    case AutoGenerate.Type.BuildingType.GoldMine:
                    case AutoGenerate.Type.BuildingType.ManaSource:
                    case AutoGenerate.Type.BuildingType.GoldStorage:
                    case AutoGenerate.Type.BuildingType.ManaStorage:
                    case AutoGenerate.Type.BuildingType.WorkerShack:
                    case AutoGenerate.Type.BuildingType.LuckyHouse:
                        viewStore.SetBuildSort(AutoGenerate.Type.BuildingSort.Resource, (int) buildingType);
                        bGotoStore = true;
                        break;
                    case AutoGenerate.Type.BuildingType.Wall:
                    case AutoGenerate.Type.BuildingType.Tower1:
                    case AutoGenerate.Type.BuildingType.Tower2:
                    case AutoGenerate.Type.BuildingType.Tower3:
                    case AutoGenerate.Type.BuildingType.Tower4:
                    case AutoGenerate.Type.BuildingType.Tower5:
                    case AutoGenerate.Type.BuildingType.Tower6:
                    case AutoGenerate.Type.BuildingType.Tower7:
                    case AutoGenerate.Type.BuildingType.Trap:
                    case AutoGenerate.Type.BuildingType.HeavyTrap:
                    case AutoGenerate.Type.BuildingType.FogTrap:
                    case AutoGenerate.Type.BuildingType.FrostTrap:
                        viewStore.SetBuildSort(AutoGenerate.Type.BuildingSort.Defense, (int) buildingType);
                        bGotoStore = true;
                        break;
                    // The alliance center is not sent to the store. The first owned building of
                    // that type gets the camera and building arrow, and bGotoStore stays false, so
                    // no store arrow follows.
                    case AutoGenerate.Type.BuildingType.AllianceCenter:
                        var buildingBuildingList = Level.Instance.PlayerRole.BuildingList;
                        BuildingBase building = null;
                        foreach (var t in buildingBuildingList)
                        {
                            if (t.BuildingType != (int) buildingType)
                            {
                                continue;
                            }
                            building = t;
                            break;
                        }
                        if (building != null)
                        {
                            GotoUpdateBuilding(building);
                        }
                        break;
                }
            }
            if (bGotoStore)
            {
                ShowTipButtonArrow(viewStore.buildingStore.GetCurrentFocusBuildingBtn((int) buildingType),
                    AutoGenerate.Type.AnchorPoint.Top);
            }
        }
    }

    public static void GotoStoreView(ViewStore.StoreType sort)
    {
        var viewStore = UIManager.Instance.GetViewByType(typeof (ViewStoreBuilding)) as ViewStoreBuilding;
        if (viewStore != null)
        {
            viewStore.SetStoreType(sort);
            viewStore.ActiveAnim(true, false, false);
        }
    }

    public static void GotoAttackView(bool bLoot = true)
    {
        // Without an army the player gets a red screen text from the localized
        // MESSAGE_TRAIN_UNIT_FIRST string, and the stage menu is not opened.
        if (!Level.Instance.PlayerRole.HasArmy())
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_TRAIN_UNIT_FIRST"), LeTextAnimatorManager.Red, false, 0);
        }
        else
        {
            var viewStageMenu = (UIManager.Instance.GetViewByType(typeof(ViewStageMenu)) as ViewStageMenu);
            if (viewStageMenu != null)
            {
                viewStageMenu.ActiveAnim(true, false, false);
                // bLoot picks the arrow target: FindButton when true (the default),
                // ChallengeButton when false.
                ShowTipButtonArrow(bLoot ? viewStageMenu.FindButton : viewStageMenu.ChallengeButton,
                    AutoGenerate.Type.AnchorPoint.Top);
            }
        }
    }

    public static void GotoInventoryView()
    {
        var invenEquip = UIManager.Instance.GetViewByType(typeof (ViewInventoryMain)) as ViewInventoryMain;
        invenEquip.OpenView(null, true);
    }

    public static void GotoItemBagView()
    {
        var itemBag = UIManager.Instance.GetViewByType(typeof (ViewItemBag)) as ViewItemBag;
        itemBag.OpenView(ViewItemBag.ItemFilterType.All, true);
    }

    public static void GotoRuneBagView()
    {
        var itemBag = UIManager.Instance.GetViewByType(typeof (ViewItemBag)) as ViewItemBag;
        itemBag.OpenView(ViewItemBag.ItemFilterType.Rune, true);
    }

    public static void GotoSettingView()
    {
        ViewInterface.GotoSetting();
    }

    public static void GotoMessageView(int idx = -1)
    {
        var viewMessage = UIManager.Instance.GetViewByType(typeof (ViewMsgCenter)) as ViewMsgCenter;
        if (viewMessage != null)
        {
            viewMessage.OpenView(idx);
        }
    }

    public static void GotoHeroListView(int heroType = -1)
    {
        var viewHeroHire = UIManager.Instance.GetViewByType(typeof (ViewHeroHire)) as ViewHeroHire;
        if (viewHeroHire != null)
        {
            // The Shrine is passed when one exists, otherwise null; the as cast also yields null
            // if the found building is not a BuildingShrine.
            var building = Level.Instance.PlayerRole.GetBuildingByType((int) AutoGenerate.Type.BuildingType.Shrine);
            if (building == null)
            {
                viewHeroHire.OpenView(null, heroType);
            }
            else
            {
                viewHeroHire.OpenView(building as BuildingShrine, heroType);
            }

            // The default heroType of -1, and 0, open the list without an arrow.
            if (heroType > 0)
            {
                ShowTipButtonArrow(viewHeroHire.GetFocusHeroButton(heroType), AutoGenerate.Type.AnchorPoint.Top);
            }
        }
    }

    public static void GotoUpdateBuilding(BuildingBase building)
    {
        // While an event runs the method does nothing at all: no camera move and no arrow.
        if (EventManage.Instance.GetEventRun)
            return;

        Level.Instance.gameScene.sceneMap.screenDrag.SetCameraLookTarget(building.Position, 0.5f);

        // ReleaseCurrentBuilding and ClearNoBuildBuilding run before the arrow is shown only in
        // the building scene; other scene types skip both.
        if (Level.Instance.gameScene is SceneBuilding)
        {
            var sceneBuilding = Level.Instance.gameScene as SceneBuilding;
            sceneBuilding.ReleaseCurrentBuilding();
            Level.Instance.PlayerRole.ClearNoBuildBuilding();
        }

        ShowTipArrowOnBuilding(building);
    }


    /// <summary>
    /// The arrow is placed from the first Collider found in the button's children, which must be a
    /// BoxCollider; otherwise the method returns before setting _tipStart.
    /// </summary>
    public static void ShowTipButtonArrow(ItemBase itemButton, AutoGenerate.Type.AnchorPoint ArrowPoint)
    {
        var collider = itemButton.GetComponentInChildren<Collider>();
        if (collider == null)
        {
            return;
        }
        var boxCollider = collider as BoxCollider;
        if (boxCollider == null)
        {
            return;
        }
        var size = boxCollider.size;

        // While an event runs the arrows are left alone, yet _tipStart is still set, so a later
        // HideArrow still runs.
        if (!EventManage.Instance.GetEventRun)
        {
            for (var i = 0; i < GameEventViewManage.Instance.ArrowViewTypes.Length; i++)
            {
                NGUITools.SetActive(GameEventViewManage.Instance.ArrowViewTypes[i].gameObject, true);
                var arrowPos = Vector3.zero;
                switch (ArrowPoint)
                {
                    case AutoGenerate.Type.AnchorPoint.Top:
                        // The arrow sits on the edge named by the anchor, half the box size from
                        // its center. It is rotated about z to match: Top 0, Bottom 180, Left 90,
                        // Right 270 degrees. Example: a box of size (200, 80) with Top gives an
                        // offset of (0, 40, -100); every anchor uses z -100.
                        arrowPos = new Vector3(0, size.y/2, -100);
                        GameEventViewManage.Instance.ArrowViewTypes[i].transform.localRotation = Quaternion.Euler(0, 0,
                            0);
                        break;
                    case AutoGenerate.Type.AnchorPoint.Bottom:
                        arrowPos = new Vector3(0, -size.y/2, -100);
                        GameEventViewManage.Instance.ArrowViewTypes[i].transform.localRotation = Quaternion.Euler(0, 0,
                            180);
                        break;
                    case AutoGenerate.Type.AnchorPoint.Left:
                        arrowPos = new Vector3(-size.x/2, 0, -100);
                        GameEventViewManage.Instance.ArrowViewTypes[i].transform.localRotation = Quaternion.Euler(0, 0,
                            90);
                        break;
                    case AutoGenerate.Type.AnchorPoint.Right:
                        arrowPos = new Vector3(size.x/2, 0, -100);
                        GameEventViewManage.Instance.ArrowViewTypes[i].transform.localRotation = Quaternion.Euler(0, 0,
                            270);
                        break;
                }
                GameEventViewManage.Instance.ArrowViewTypes[i].SetActive(true);
                // The order matters. The arrow is parented to the collider first, then moved to
                // the button's world position, and only then shifted by arrowPos in the collider's
                // local space, so the offset follows that transform's scale.
                GameEventViewManage.Instance.ArrowViewTypes[i].transform.parent = collider.transform;
                GameEventViewManage.Instance.ArrowViewTypes[i].gameObject.transform.position = itemButton.transform.position;
                GameEventViewManage.Instance.ArrowViewTypes[i].gameObject.transform.localPosition += arrowPos;
            }
        }
        _tipStart = true;
    }

    public static void ShowTipArrowOnBuilding(BuildingBase building)
    {
        Level.Instance.menuBuild.ShowArrow(building);

        _tipStart = true;
    }

    public static void HideArrow()
    {
        if (!_tipStart)
        {
            return;
        }

        // Button arrows are unparented and deactivated only when no event runs; the building menu
        // arrow is hidden in either case and the flag is cleared.
        if (!EventManage.Instance.GetEventRun)
        {
            for (var i = 0; i < GameEventViewManage.Instance.ArrowViewTypes.Length; i++)
            {
                GameEventViewManage.Instance.ArrowViewTypes[i].gameObject.transform.parent = null;
                NGUITools.SetActive(GameEventViewManage.Instance.ArrowViewTypes[i].gameObject, false);
            }
        }

        Level.Instance.menuBuild.HideArrow();
        _tipStart = false;
    }
}
