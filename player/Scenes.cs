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
        PlayerLoop.RegisterScene("ui_002", () => BuildLevel<SceneAttack>(typeof(AttackViewInterface), typeof(ViewBattleEndReport)));
        PlayerLoop.RegisterScene("ui_challenge", () => BuildLevel<SceneAttack>(typeof(AttackViewInterfaceChallenge), typeof(ViewBattleEndReportChallenge)));
        PlayerLoop.RegisterScene("ui_003", () => BuildLevel<SceneReplay>(typeof(ReplayViewInterface)));
        PlayerLoop.RegisterScene("ui_005", () => BuildLevel<SceneViewPlayer>(typeof(ViewOtherPlayerInterface)));
        PlayerLoop.RegisterScene("ui_006_Event", () => BuildLevel<SceneEventCard>(typeof(ViewInterface)));
        PlayerLoop.RegisterScene("ui_editor", () => BuildLevel<SceneEdit>(typeof(EditorViewInterface), typeof(EditorViewOpenWindow),
            typeof(EditorViewSaveWindow), typeof(EditorViewStore), typeof(EditorViewStoreBuilding)));
        // The two dialog prefabs whose scripts are not named after them.
        ((GameObject)Resources.Load("ui/Login/DebugLoginView")).AddComponent<ViewCreateID>();
        ((GameObject)Resources.Load("ui/MessageBox/MessageBoxServerMaintain")).AddComponent<MessageBoxServerMaintainNotice>();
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
        typeof(ViewOptionMyPlaytform), typeof(ViewAccountManageBraleria),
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
        // The attack HUD's troop and skill rows are made of drop buttons.
        AttackViewInterfaceBase attack = level.interfaceView as AttackViewInterfaceBase;
        if (attack != null)
        {
            attack.dropTroopList.btnPrefabs.GetComponent<ItemDropTroopBtn>();
            attack.dropHeroSkillList.btnPrefabs.GetComponent<ItemDropTroopBtn>();
        }
        foreach (Type view in views)
        {
            if (view == typeof(ViewQuest))
            {
                // A quest row's time left stands in a frame of its own, hidden for quests without an end.
                GameObject prefab = (GameObject)Resources.Load("Scenes/ViewQuest", typeof(GameObject));
                ItemQuestItem row = prefab.transform.Find("CommonQuestPrefabs").GetComponent<PanelQuestItem>().btnPrefabs.GetComponent<ItemQuestItem>();
                row.Timeleft.transform.parent = row.transform.Find("TimeFrame");
            }
            ViewQuest quest = MakeView(view, uiCamera) as ViewQuest;
            if (quest != null)
            {
                quest.TabIndicators = new[] { quest.transform.Find("Indicator0"), quest.transform.Find("Indicator1"), quest.transform.Find("Indicator2") };
            }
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
        go.transform.position = new Vector3(96, 100, 96);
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
