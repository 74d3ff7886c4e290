using System;
using System.Collections.Generic;
using SolroVel;
using UnityEngine;

/// <summary>
/// What each scene of the game holds, made as Unity would load it from the scene file: the root
/// objects and the components the game's code expects there. Views and widgets come from blank
/// prefabs, which grow the fields their components ask for.
/// </summary>
public static class Scenes
{
    public static void RegisterAll()
    {
        PlayerLoop.RegisterScene("ui_platform", BuildPlatform);
        PlayerLoop.RegisterScene("ui_loading", BuildLoading);
        PlayerLoop.RegisterScene("ui_001", () => BuildLevel<SceneBuilding>(typeof(ViewInterface), HomeViews));
        PlayerLoop.RegisterScene("ui_002", () => BuildLevel<SceneAttack>(typeof(AttackViewInterface), typeof(ViewBattleEndReport), typeof(ViewDropList)));
        PlayerLoop.RegisterScene("ui_challenge", () => BuildLevel<SceneAttack>(typeof(AttackViewInterfaceChallenge), typeof(ViewBattleEndReportChallenge)));
        PlayerLoop.RegisterScene("ui_003", () => BuildLevel<SceneReplay>(typeof(ReplayViewInterface)));
        PlayerLoop.RegisterScene("ui_005", () => BuildLevel<SceneViewPlayer>(typeof(ViewOtherPlayerInterface)));
        PlayerLoop.RegisterScene("ui_006_Event", () => BuildLevel<SceneEventCard>(typeof(ViewInterface)));
        // The editor's building store is the game's store panel, whose rows name the game's store view
        // (PanelBuildingStore.RegiestTipEvent): the scene holds that view too.
        PlayerLoop.RegisterScene("ui_editor", () => BuildLevel<SceneEdit>(typeof(EditorViewInterface), typeof(EditorViewOpenWindow),
            typeof(EditorViewSaveWindow), typeof(EditorViewStore), typeof(EditorViewStoreBuilding), typeof(ViewStoreBuilding)));
        // The two dialog prefabs whose scripts are not named after them.
        ((GameObject)Resources.Load("ui/Login/DebugLoginView")).AddComponent<ViewCreateID>();
        ((GameObject)Resources.Load("ui/MessageBox/MessageBoxServerMaintain")).AddComponent<MessageBoxServerMaintainNotice>();
        RegisterPrefabs();
    }

    /// <summary>
    /// Each list's row script, as its row prefab carries it: the one its fill code casts its rows to.
    /// </summary>
    static readonly Dictionary<Type, Type> ListRows = new Dictionary<Type, Type>
    {
        { typeof(PanelStore), typeof(ItemStoreMainBtn) },
        { typeof(PanelBuildingStore), typeof(ItemBuildingButton) },
        { typeof(PanelBuildingFuncToolBar), typeof(ItemFuncToolBtn) },
        { typeof(PanelTreasureStore), typeof(ItemTreasureButton) },
        { typeof(PanelPayToolsStore), typeof(ItemPayTool) },
        { typeof(PanelShieldStore), typeof(ItemShieldStoreButton) },
        { typeof(PanelRuneStore), typeof(ItemRuneStoreItem) },
        { typeof(PanelExpStore), typeof(ItemAddExpButton) },
        { typeof(PanelHeroButtons), typeof(ItemHeroButton) },
        { typeof(PanelHeroRuneSlotList), typeof(ItemRuneButton) },
        { typeof(PanelHeroSkillSlotList), typeof(ItemHeroSkillSlot) },
        { typeof(PanelHeroLevelUpSkillSlotList), typeof(ItemHeroLevelUpSkillSlot) },
        { typeof(PanelHeroSkillInfoList), typeof(PanelHeroSkillPropertyList) },
        { typeof(PanelHeroSkillPropertyList), typeof(ItemHeroSkillProperty) },
        { typeof(PanelTroopPropertyList), typeof(ItemHeroSkillProperty) },
        { typeof(PanelInventoryPropertyList), typeof(ItemHeroSkillProperty) },
        { typeof(PanelItemUseSkillPropertyList), typeof(ItemUseItemSkill) },
        { typeof(PanelItemUseHeroPropertyList), typeof(ItemUseItemHeroProperty) },
        { typeof(PanelAttributeList), typeof(ItemProgressBar) },
        { typeof(PanelAttributeChangeList), typeof(ItemProgressBar) },
        { typeof(PanelTroopAttributeList), typeof(ItemProgressBar) },
        { typeof(PanelTroopAttributeChangeList), typeof(ItemProgressBar) },
        { typeof(PanelTroopProduceList), typeof(ItemTroopProduceButton) },
        { typeof(PanelTroopReserachList), typeof(ItemTroopResearchButton) },
        { typeof(PanelTroopTrainingSlotList), typeof(ItemTroopTrainingQueueSlot) },
        { typeof(PanelTroopTrainedSlotList), typeof(ItemTroopTrainedSlot) },
        { typeof(PanelTroopDropedSlotList), typeof(ItemTroopTrainedSlot) },
        { typeof(PanelTroopDonatedSlotList), typeof(ItemTroopTrainedSlot) },
        { typeof(PanelSelDropTypeList), typeof(ItemDropTroopBtn) },
        { typeof(PanelInventory), typeof(ItemInventoryBtn) },
        { typeof(PanelInventoryClassBar), typeof(InventoryClassItemBtn) },
        { typeof(PanelItemBagGrid), typeof(ItemBagGrid) },
        { typeof(PanelItemBagCell), typeof(ItemBagCell) },
        { typeof(PanelItemDropList), typeof(ItemDropItem) },
        { typeof(PanelQuestItem), typeof(ItemQuestItem) },
        { typeof(PanelQuestRewards), typeof(ItemQuestReward) },
        { typeof(PanelAchievementList), typeof(ItemQuestItem) },
        { typeof(PanelPlayerTitleSelection), typeof(ItemPlayerTitle) },
        { typeof(PanelVipButton), typeof(ItemVipButton) },
        { typeof(PanelRankPlayer), typeof(ItemRankPlayer) },
        { typeof(PanelRankClan), typeof(ItemRankClan) },
        { typeof(PanelRankActivity), typeof(ItemRankActivity) },
        { typeof(PanelRankChallengeDetail), typeof(ItemChallengeSection) },
        { typeof(PanelRankPlayerPopupMenu), typeof(ItemButton) },
        { typeof(PanelClanList), typeof(ItemClanInfo) },
        { typeof(PanelClanSearch), typeof(ItemClanInfo) },
        { typeof(PanelClanInviteList), typeof(ItemPlayerInfo) },
        { typeof(PanelPlayerSearchList), typeof(ItemPlayerInfo) },
        { typeof(PanelInviteList), typeof(ItemMsgInvitation) },
        { typeof(PanelMsgBattleLogInfo), typeof(ItemMsgBattleLogInfo) },
        { typeof(PanelMsgChallengeLogInfo), typeof(ItemMsgChallengeLogInfo) },
        { typeof(PanelEnemyRaidList), typeof(ItemEnemyRaidInfo) },
        { typeof(EditorPanelFileList), typeof(ItemButton) },
    };

    /// <summary>
    /// What the real prefabs hold that a blank one can't guess: each list's row template (a prefab of its
    /// own, not a live child of the scene), the tables' UITable, frames of their own for widgets whose
    /// parent the code hides, and the entries of the arrays the code indexes.
    /// </summary>
    static void RegisterPrefabs()
    {
        foreach (KeyValuePair<Type, Type> list in ListRows)
        {
            Type row = list.Value;
            PlayerLoop.RegisterPrefab(list.Key, panel => ((PanelGrid)panel).btnPrefabs = Row(row));
        }
        PlayerLoop.RegisterPrefab(typeof(PanelToolBar), bar => ((PanelToolBar)bar).btnPrefabs = Row(typeof(ItemButton)));
        PlayerLoop.RegisterPrefab(typeof(PanelClanChat), chat => ((PanelClanChat)chat).chatPrefab = Row(typeof(ItemClanChat)));
        PlayerLoop.RegisterPrefab(typeof(PanelClanMsgTable), events => ((PanelClanMsgTable)events).eventPrefab = Row(typeof(ItemClanEvent)));
        PlayerLoop.RegisterPrefab(typeof(ItemTable), table => table.transform.Find("Table").gameObject.GetComponent<UITable>());
        // Parts a view makes from prefabs of their own.
        PlayerLoop.RegisterPrefab(typeof(ViewTrainingTroops), view => ((ViewTrainingTroops)view).SubViewPrefeb = Row(typeof(SubViewTrainingTroops)));
        PlayerLoop.RegisterPrefab(typeof(ViewItemBag), view => ((ViewItemBag)view).ItemInfoPrefab = Row(typeof(ItemInfoPad)));
        PlayerLoop.RegisterPrefab(typeof(ViewInterface), view => ((ViewInterface)view).PrefabViewActivity = Row(typeof(ViewSpecialActivity)));
        // The quest view's lists are copies of one quest panel; a quest row's time left stands in a frame of
        // its own, hidden for quests without an end; the tabs have their marks.
        PlayerLoop.RegisterPrefab(typeof(ViewQuest), view =>
        {
            ViewQuest quest = (ViewQuest)view;
            quest.CommonQuestPrefabs = Row(typeof(PanelQuestItem));
            quest.TabIndicators = new[] { quest.transform.Find("Indicator0"), quest.transform.Find("Indicator1"), quest.transform.Find("Indicator2") };
        });
        PlayerLoop.RegisterPrefab(typeof(ItemQuestItem), row => ((ItemQuestItem)row).Timeleft = Framed<UILabel>(row, "Timeleft", "TimeFrame"));
        // The attack HUDs show the damage in a frame that stays hidden until the first drop; the attack
        // HUD's and the replay's stars, the end report's stars and their effects are three each.
        PlayerLoop.RegisterPrefab(typeof(AttackViewInterfaceBase), hud => DamageFrame((AttackViewInterfaceBase)hud));
        PlayerLoop.RegisterPrefab(typeof(AttackViewInterface), hud =>
        {
            DamageFrame((AttackViewInterfaceBase)hud);
            ((AttackViewInterface)hud).damageStars = Entries<UISprite>(hud, "damageStar", 3);
        });
        PlayerLoop.RegisterPrefab(typeof(ReplayViewInterface), replay => ((ReplayViewInterface)replay).damageStars = Entries<UISprite>(replay, "damageStar", 3));
        PlayerLoop.RegisterPrefab(typeof(ViewBattleEndReport), view =>
        {
            ViewBattleEndReport report = (ViewBattleEndReport)view;
            report.iconDamageExtents = Entries<UISprite>(report, "iconDamageExtent", 3);
            report.StarEffects = Entries<ParticleSystem>(report, "StarEffect", 3);
        });
        PlayerLoop.RegisterPrefab(typeof(ItemHeroEquipSlot), slot => ((ItemHeroEquipSlot)slot).equipName = Framed<UILabel>(slot, "equipName", "equipFrame"));
        PlayerLoop.RegisterPrefab(typeof(ViewOtherPlayerInterface), hud => ((ViewOtherPlayerInterface)hud).HeroIcon = Framed<UISprite>(hud, "HeroIcon", "heroFrame"));
        // The gamble's strip: an unknown piece, ten fillers and the result.
        PlayerLoop.RegisterPrefab(typeof(ViewGamble), view =>
        {
            ViewGamble gamble = (ViewGamble)view;
            gamble.itemGrid = gamble.transform.Find("itemGrid").gameObject.GetComponent<UIGrid>();
            Entries<UISprite>(gamble.itemGrid, "item", 12);
        });
        // The level editor's file windows: the path and the file name are typed in fields; the path's
        // Enter submits to the window, which lists that folder.
        PlayerLoop.RegisterPrefab(typeof(EditorViewSaveWindow), FileFields);
        PlayerLoop.RegisterPrefab(typeof(EditorViewOpenWindow), FileFields);
        PlayerLoop.RegisterPrefab(typeof(ItemTroopResearchButton), row =>
        {
            ItemTroopResearchButton button = (ItemTroopResearchButton)row;
            button.cost = Framed<UILabel>(button, "cost", "costFrame");
            button.costIcon = Framed<UISprite>(button, "costIcon", "costFrame");
        });
    }

    static void FileFields(MonoBehaviour window)
    {
        UIInput path = Field(window, "filePath");
        path.eventReceiver = window.gameObject;
        Field(window, "fileName");
    }

    /// <summary>
    /// The label named name under owner is the text of a field typed in.
    /// </summary>
    static UIInput Field(Component owner, string name)
    {
        GameObject go = owner.transform.Find(name).gameObject;
        UIInput input = go.GetComponent<UIInput>();
        input.label = go.GetComponent<UILabel>();
        return input;
    }

    static void DamageFrame(AttackViewInterfaceBase hud)
    {
        hud.overallDamage = Framed<UILabel>(hud, "overallDamage", "damageFrame");
        hud.damageProgress = Framed<UISlider>(hud, "damageProgress", "damageFrame");
    }

    /// <summary>
    /// count widgets named name0, name1, ... under owner, for an array the code indexes.
    /// </summary>
    static T[] Entries<T>(Component owner, string name, int count) where T : Component
    {
        T[] entries = new T[count];
        for (int i = 0; i < count; i++)
        {
            entries[i] = owner.transform.Find(name + i).gameObject.GetComponent<T>();
        }
        return entries;
    }

    /// <summary>
    /// A prefab of its own (Resources, not the scene), named after its script and carrying it.
    /// </summary>
    static GameObject Row(Type script)
    {
        GameObject row = (GameObject)Resources.Load("Prefabs/" + script.Name, typeof(GameObject));
        row.GetComponent(script);
        return row;
    }

    /// <summary>
    /// The widget named name in a frame of its own under owner, which the code may hide.
    /// </summary>
    static T Framed<T>(Component owner, string name, string frame) where T : Component
    {
        return owner.transform.Find(frame + "/" + name).gameObject.GetComponent<T>();
    }

    /// <summary>
    /// The village's views beside its HUD.
    /// </summary>
    static readonly Type[] HomeViews =
    {
        typeof(ViewStageMenu), typeof(ViewStore), typeof(ViewStoreBuilding), typeof(ViewBuildingInfo),
        typeof(ViewBuildingUpgrade), typeof(ViewResearchTroops), typeof(ViewTrainingTroops), typeof(ViewTroopInfo),
        typeof(ViewTroopUpgradeInfo), typeof(ViewHeroManage), typeof(ViewHeroInfo), typeof(ViewHeroHire),
        typeof(ViewHeroItemUse), typeof(ViewHeroSkillInfo), typeof(ViewGamble), typeof(ViewInventoryMain),
        typeof(ViewItemBag), typeof(ViewRuneEquip), typeof(ViewRuneUpgrade), typeof(ViewRuneUpgradeResult),
        typeof(ViewRuneInfo), typeof(ViewQuest), typeof(ViewQuestDetail), typeof(ViewRank), typeof(ViewBattleLog),
        typeof(ViewMsgCenter), typeof(ViewPlayerInfo), typeof(ViewTitleSelection), typeof(ViewClanCreate),
        typeof(ViewClanDetails), typeof(ViewClanEditor), typeof(ViewClanRebuild), typeof(ViewNotice),
        typeof(ViewAutoPopNotice), typeof(ViewEnemyRaid), typeof(ViewDropList), typeof(ViewRewards),
        typeof(ViewSpecialActivity), typeof(ViewVipDetail), typeof(ViewHelp), typeof(ViewCredit),
        typeof(ViewOptionMyPlaytform), typeof(ViewOptionThirdPlatform), typeof(ViewLaohuIOSSettings), typeof(ViewAccountManageBraleria),
    };

    static void BuildPlatform()
    {
        MakeMainCamera();
        Camera uiCamera = MakeUIRoot();
        GameObject login = Prefab("PlatformPPLogin", uiCamera.transform);
        login.AddComponent<PlatformPPLogin>().camera = uiCamera;
    }

    static void BuildLoading()
    {
        MakeMainCamera();
        GameObject root = Prefab("LoadingRoot", null);
        ViewLoading loading = root.AddComponent<ViewLoading>();
        loading.uiRoot = root.AddComponent<UIRoot>();
        // The hint stands in its own bar, which the view shows and hides; the root stays up.
        loading.hint.transform.parent = root.transform.Find("hintBar");
        new GameObject("LevelLoading").AddComponent<LevelLoading>();
    }

    /// <summary>
    /// A game scene: Level with its scene, map, HUD and views.
    /// </summary>
    static void BuildLevel<TScene>(Type hud, params Type[] views) where TScene : SceneBase
    {
        MakeMainCamera();
        Camera uiCamera = MakeUIRoot();
        new GameObject("UIManager").AddComponent<UIManager>().uiCamera = uiCamera;

        GameObject map = new GameObject("SceneMap");
        SceneMap sceneMap = map.AddComponent<SceneMap>();
        sceneMap.screenDrag = map.AddComponent<ScreenDrag>();
        sceneMap.ScenePlane = new GameObject("ScenePlane");
        sceneMap.ScenePlane.AddComponent<MeshRenderer>();
        sceneMap.ScenePlane.transform.parent = map.transform;
        // The ground comes first: the navmesh starts as ground, then buildings, walls and blocks.
        foreach (string flag in new[] { "ground", "building", "wall", "block" })
        {
            FieldFlagInfo info = new FieldFlagInfo();
            info.name = flag;
            sceneMap.flagDefines.Add(info);
        }

        GameObject levelObject = new GameObject("Level");
        Level level = levelObject.AddComponent<Level>();
        level.gameScene = levelObject.AddComponent<TScene>();
        level.gameScene.sceneMap = sceneMap;
        level.gameUIRoot = Prefab("GameUIRoot", null).AddComponent<LeUIRoot>();
        level.menuBuild = Prefab("MenuBuild", uiCamera.transform).AddComponent<MenuBuild>();
        level.interfaceView = MakeView(hud, uiCamera);
        foreach (Type view in views)
        {
            MakeView(view, uiCamera);
        }
    }

    static ViewBase MakeView(Type type, Camera uiCamera)
    {
        return (ViewBase)Prefab(type.Name, uiCamera.transform).AddComponent(type);
    }

    static void MakeMainCamera()
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        Camera camera = go.AddComponent<Camera>();
        // Over the village (its buildings stand about x 14..40, z 13..26), all of it in view, the centre on
        // free ground beside it: a building bought in the store is placed at the nearest free spot in view.
        camera.orthographicSize = 16;
        go.transform.position = new Vector3(32, 100, 20);
        go.transform.rotation = Quaternion.Euler(90, 0, 0);
    }

    /// <summary>
    /// NGUI's root with its camera, under which every view and dialog stands.
    /// </summary>
    static Camera MakeUIRoot()
    {
        GameObject root = new GameObject("UIRoot");
        root.AddComponent<UIRoot>();
        GameObject cameraObject = new GameObject("Camera");
        cameraObject.transform.parent = root.transform;
        Camera camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<UICamera>();
        return camera;
    }

    /// <summary>
    /// A copy of the blank prefab named name, as the scene would hold it.
    /// </summary>
    static GameObject Prefab(string name, Transform parent)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scenes/" + name, typeof(GameObject)));
        go.name = name;
        if (parent != null)
        {
            go.transform.parent = parent;
        }
        return go;
    }
}
