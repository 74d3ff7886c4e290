/*
 * Floating menu for a building or decoration being placed; Update keeps it at the selected actor's
 * top position. The OK button asks the resource manager to charge the cost and passes DelOnBuild
 * to perform the build. The close button dismantles or cancels the actor. Tip-arrow methods show
 * guide arrows over the actor or the screen, showing the buttons only while the actor is not yet
 * created.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class MenuBuild : ItemBase
{
	public ItemButton btnClose; 
    public ItemButton btnOk; 
    
	public GameObject TipArrow;
	public GameObject TipArrowAttack;

    public bool bEditMode = false; 

    private bool IsShowTipArrow = false;
    private ActorBase _selActor;

    public void SetBuilding(ActorBase building, bool showOk = true)
    {
        Active(); 

        NGUITools.SetActive(btnOk.gameObject, showOk);
        NGUITools.SetActive(btnClose.gameObject, true); 

        _selActor = building;

        // Outside an event, selecting a building hides any tip arrow left visible.
        if (!EventManage.Instance.GetEventRun && TipArrow && TipArrow.activeSelf)
        {
            NGUITools.SetActive(TipArrow.gameObject, false);
        }
    }
    public void SetTipBuildingArrow(ActorBase building, ArrowType arrowType)
    {
        base.gameObject.SetActive(true);
        // OK and close are shown only while the building is not yet created.
        btnClose.gameObject.SetActive(!building.IsCreated());
        btnOk.gameObject.SetActive(!building.IsCreated());
        _selActor = building;
       
        switch (arrowType)
        {            
            case ArrowType.Arrow1:
                TipArrow.gameObject.SetActiveRecursively(true);
                TipArrow.transform.localPosition = new Vector3(0, 0, 0);
                foreach (Transform child in TipArrow.transform)
                {                   
                    // The arrow root returns to the origin and every direct child moves to z -100.
                    child.localPosition = new Vector3(0, 0, -100);
                }       
                           
                // Also moves the first scene arrow to (0, 80, 0) when that list and entry exist.
                if(GameEventViewManage.Instance != null && 
                   GameEventViewManage.Instance.ArrowSceneTypes != null && 
                   GameEventViewManage.Instance.ArrowSceneTypes[0] != null)
                {
                	GameEventViewManage.Instance.ArrowSceneTypes[0].transform.localPosition = new Vector3(0, 80, 0);
                }
                IsShowTipArrow = true;
                break;
            case ArrowType.ScreenArrow1:
                NGUITools.SetActive(TipArrowAttack.gameObject, true);
                IsShowTipArrow = true;
                break;
        }
    }
    public void ShowArrow(ActorBase building)
    {
        // Same as the Arrow1 path of SetTipBuildingArrow, without moving the scene arrow. A null
        // building does nothing.
        if (building == null) return;
        base.gameObject.SetActive(true);
        btnClose.gameObject.SetActive(!building.IsCreated());
        btnOk.gameObject.SetActive(!building.IsCreated());
        _selActor = building;

        TipArrow.gameObject.SetActiveRecursively(true);
        TipArrow.transform.localPosition = new Vector3(0, 0, 0);
        foreach (Transform child in TipArrow.transform)
        {
            child.localPosition = new Vector3(0, 0, -100);
        }
    }
    public void HideArrow()
    {
        // Clearing the actor first stops Update from moving the menu.
        _selActor = null;
        DeActive();
    }
    public void SetTipButtonArrow(bool active, ArrowType arrowType)
    {
        // Only game mode 0 changes the menu's own active state; in other modes only the arrow
        // objects are toggled.
        if ((int)Level.Instance.gameScene.GameMode == 0)
        {
            base.gameObject.SetActive(active);
        }

        switch (arrowType)
        {
            case ArrowType.Arrow1:
                if (TipArrow != null)
                {
                    TipArrow.transform.localPosition = new Vector3(0, 0, 0);
                    NGUITools.SetActive(TipArrow.gameObject, active);
                }
                break;
            case ArrowType.ScreenArrow1:
                if (TipArrowAttack != null)
                {                   
                    NGUITools.SetActive(TipArrowAttack.gameObject, active);                  
                }
                break;
        }

        
    }

    void Update()
    {
        // Follows the actor only while it has an animated sprite.
        if (_selActor != null && _selActor.animatedSprite != null)
        {
            Vector3 position = _selActor.TopPosition;
            transform.position = position;
        }
    }


    protected override void Init()
    {
        base.Init();
        // Both buttons share index 0, since each has its own delegate.
        btnClose.SetBtnCallback(0, OnClose);
        btnOk.SetBtnCallback(0, OnBuild);
    }

    #region button actions 

    void OnBuild(int idx)
    {
        if (_selActor != null)
        {
            if (_selActor._buildingTile.tileType == TileType.Building)
            {
                BuildingBase building = _selActor as BuildingBase;

                BuildingDefines define = CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((BuildingType)building.BuildingType);

                // An invalid spot shows a red hint and clears the start-building flag without
                // charging anything.
                if (!building.CanPutDown())
                {
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_INVALID_CONSTRUCTION_LOCATION"), LeTextAnimatorManager.Red);
                    EventState.Instance.SetisStartBuilding = false;
                    return;
                }
                else if (building.buildItemId > 0)
                {
                    DelOnBuild();
                    return;
                }

                // The worker shack and traps do not need an idle worker; every other building needs one or
                // the worker-lack popup opens.
                if (WorkerManage.Instance.IsHaveLeisureWorker || building.BuildingType == (int)BuildingType.WorkerShack || building is BuildingTrap)
                {
                    // Cost selection: the define's cost and type by default; the next worker-shack
                    // cost, same type, for a worker shack; BuildByCrystalCost in crystals for a
                    // crystal-bought building.
                    int cost = define.BuildingCost;

                    CostType costType = define.CostType;
                    if (building.BuildingType == (int)BuildingType.WorkerShack)
                    {
                        //工人小屋升级 计算下组工人的钱
                        cost = WorkerManage.Instance.GetNextWorkerShackCost();
                    }
                    else if (building.bBoughtByCrystal)
                    {
                        cost = building.BuildByCrystalCost();
                        costType = CostType.Crystal;
                    }

                    // DelOnBuild is handed to the resource manager as the callback that performs
                    // the build.
                    Level.Instance.PlayerRole.ResourceManager.Cost(costType, cost, true, DelOnBuild);
                }
                else
                {
                    WorkerManage.Instance.WorkerLackPopWindow(DelOnWorkerLackPopWindow);
                }

                // Set right after asking for payment or opening the worker popup, not once the
                // build completes.
                EventState.Instance.SetisStartBuilding = true;
            }
            else if (_selActor._buildingTile.tileType == TileType.Adorning) 
            {
                AdorningBase adorning = _selActor as AdorningBase;
                AdorningDefines define = CharacterDefineData.Instance.Manager.AdorningDefinesData.GetPropertyByKeyName((AdorningType)adorning.AdorningType);
                if (!adorning.CanPutDown())
                {
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_INVALID_CONSTRUCTION_LOCATION"), LeTextAnimatorManager.Red);
                    EventState.Instance.SetisStartBuilding = false;
                    return;
                }

                // Decorations skip the idle-worker check and leave the start-building flag
                // unchanged.
                int cost = define.Cost;
                Level.Instance.PlayerRole.ResourceManager.Cost(define.CostType, cost, true, DelOnBuild);
            }
        }
    }

    void DelOnBuild()
    {
        // Builds first, so the pause and logging below apply to the building just built.
        DelWorkerDo();

        if (_selActor._buildingTile.tileType == TileType.Building)
        {
            BuildingBase building = _selActor as BuildingBase;

            if(EventState.Instance.GetEventBuildingPauseBuild)
            {
                // During an event that pauses building, the new building's local upgrade is
                // paused.
                building.SetLocalUpgradePause(true);           
            }

            //工人小屋升级，成功后记录
            if (building.BuildingType == (int)BuildingType.WorkerShack)
            {
                System.Collections.Generic.Dictionary<string,string> storeWorkerDict = new System.Collections.Generic.Dictionary<string, string>();
                // Logs the worker total as read at this point.
                storeWorkerDict.Add("NumBefore",WorkerManage.Instance.GetWorkerTotal.ToString());
                NativeBridges.LogEventWithParam(UserLogEventDefine.STORE_WORKER, storeWorkerDict);
            }
        }
        
    }

    void DelOnWorkerLackPopWindow()
    {
        if (_selActor._buildingTile.tileType == TileType.Building)
        {
            BuildingBase building = _selActor as BuildingBase;
            BuildingDefines define = CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((BuildingType)building.BuildingType);
            // Charges the define's base cost and type, without the worker-shack or crystal
            // adjustments that OnBuild makes.
            Level.Instance.PlayerRole.ResourceManager.Cost(define.CostType, define.BuildingCost, true, DelOnBuild);           
        }
    }

    void DelWorkerDo()
    {
        if (_selActor._buildingTile.tileType == TileType.Building)
        {
            BuildingBase building = _selActor as BuildingBase;

            if (building != null)
            {
                // The menu is hidden before Build is called; a failed cast skips both.
                DeActive();

                building.Build();
            }
        }
        else if (_selActor._buildingTile.tileType == TileType.Adorning)
        {
            AdorningBase adorning = _selActor as AdorningBase;
            if (adorning != null)
            {
                DeActive();
                adorning.Build();
            }
        }
    }

    void OnClose(int idx)
    {
        // Expects a selected actor. Buildings are dismantled, and decorations are cancelled
        // through the adorning manager.
        if (_selActor._buildingTile.tileType == TileType.Building)
            _selActor.Dismantle();
        else if (_selActor._buildingTile.tileType == TileType.Adorning)
        {
            //从菜单取消装饰时，因为装饰是先生成模型，故这里要移除
            AdorningBase adorning = _selActor as AdorningBase;
            Level.Instance.PlayerRole.AdorningManager.CancelAdorning(adorning);
        }
        _selActor = null;
        DeActive();
    }

    #endregion
}
