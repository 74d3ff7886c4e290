/*
 * Shows one store page, picking one of six sub-panels from the current StoreType. SetStoreType or
 * SetBuildSort set the type before the view is activated, and RefreshView deactivates every panel
 * and then activates and fills only the matching one. Treasure goes through CheckBeforeOpenIAP: on
 * an iPhone build of the Apple or LaohuIOS platform with the real store, it waits for a network
 * check and then for the store to be ready before opening; other setups open it directly. The
 * energy, gold and crystal labels are rewritten every frame.
 */
using AutoGenerate.Type;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("UI/Views/ViewStoreBuilding")]
class ViewStoreBuilding : ViewBase
{
    public UILabel title;

    public PanelTreasureStore treasureStore;
    public PanelBuildingStore buildingStore;
    public PanelExpStore expStore;
    public PanelShieldStore shiledStore;
    public PanelPayToolsStore payToolsStore;
    public PanelRuneStore RuneStore;

    public UILabel energyNum;
    public UILabel goldNum;
    public UILabel crystalNum;

    private ViewStore.StoreType _storeType;
    /// <summary>
    /// Building type used by the building panel; -1 (set by SetStoreType) means none was chosen.
    /// </summary>
    private int _buildingType;
    public HeroBase selHero;// need to select to adorn
    public UILabel emptyTips;
    /// <summary>
    /// Item index for the treasure panel to jump to. OpenIAPView uses it once and resets it to -1.
    /// </summary>
    protected int _jumpto;

    public override bool IsShowBackground()
    {
         return !ItemAdjusterBase.Is3and2Resolution();
    }

     public override float ZPos
    {
        get
        {
            return -80;
        }
    }

    protected override void Init()
    {
        base.Init();
        buildingStore.delOnBuild = OnBuild;
    }

    public override void RefreshView()
    {
        base.RefreshView();
        treasureStore.DeActive();
        buildingStore.DeActive();
        expStore.DeActive();
        shiledStore.DeActive();
        payToolsStore.DeActive();
        RuneStore.DeActive();

        // Uses the same "STORE_" + enum-name keys as the main store menu.
        title.text =Localization.instance.Get("STORE_" + _storeType);
        emptyTips.gameObject.SetActive(false);
        switch (_storeType)
        {
            case ViewStore.StoreType.Treasure:
                CheckBeforeOpenIAP();
                break;
            case ViewStore.StoreType.Resources:
                buildingStore.Active();
                buildingStore.RefreshItemsByData((int)BuildingSort.Resource, _buildingType);
                break;
            case ViewStore.StoreType.Military:
                buildingStore.Active();
                buildingStore.RefreshItemsByData((int)BuildingSort.Military, _buildingType);
                break;
            case ViewStore.StoreType.Defence:
                buildingStore.Active();
                buildingStore.RefreshItemsByData((int)BuildingSort.Defense, _buildingType);
                break;
            case ViewStore.StoreType.EXP:
                // The EXP page appears only when an active hero is set; otherwise no panel is
                // active. A hero chosen earlier is kept, and with none the active hero is used.
                if (Level.Instance.PlayerRole.currentActiveHeroName > 0)
                {
                    expStore.Active();
                    if (selHero == null)
                    {
                        selHero = Level.Instance.PlayerRole.GetHeroSummonManager().GetHeroByType((HeroName)Level.Instance.PlayerRole.currentActiveHeroName);
                    }
                    expStore.RefreshItems(Level.Instance.PlayerRole);
                }
                break;
            case ViewStore.StoreType.Adorning:
                buildingStore.Active();
                buildingStore.RefreshItemsByAdorning(-1);
                break;
            case ViewStore.StoreType.PayTools:
                payToolsStore.Active();
                payToolsStore.RefreshItemsByData(false);
                break;
            case ViewStore.StoreType.Rune:
                RuneStore.Active();
                RuneStore.RefreshItemByData(false);
                break;
            default:
                // All eight StoreType values have a case, so only a value cast from outside the
                // enum reaches this.
                throw new System.ArgumentOutOfRangeException();
        }
    }

    private void CheckBeforeOpenIAP()
    {
        if ((PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.Apple || PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.LaohuIOS)
            && Application.platform == RuntimePlatform.IPhonePlayer
            && !ConfigManager.UseFakeStore)
        {
            // The callback's string argument is not used.
            NativeBridges.StartBlockCheckNetworkStatus(AfterBlockCheckNetworkStatus);
        }
        else
        {
            OpenIAPView();
        }
        
    }

    private void AfterBlockCheckNetworkStatus(string param)
    {
        if (!Store.Instance.IsStoreReady())
        {
            LoadManager.Instance.PlayLoadingAnim();
            StartCoroutine(WaitAndCheckStoreReady());
        }
        else
        {
            OpenIAPView();
        }
    }

    private IEnumerator WaitAndCheckStoreReady()
    {
        // Polls once per second, in scaled game time, until the store is ready or the real-time
        // timer runs out, with the loading animation running the whole time.
        TimerManager.Timer timer = new TimerManager.Timer(30);
        while(timer.RealTimeLeft>0 && !Store.Instance.IsStoreReady())
        {
            yield return new WaitForSeconds(1f);
        }
        // The loading animation stops in both outcomes. If the store never became ready, the
        // dialog's callback closes the store.
        LoadManager.Instance.StopLoadingAnim();
        if (Store.Instance.IsStoreReady())
        {
            OpenIAPView();
        }
        else
        {
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_CANT_GET_PRICE_FROM_APPSTORE_TITLE"), Localization.instance.Get("HINT_CANT_GET_PRICE_FROM_APPSTORE_CONTENT"), Localization.instance.Get("OKAY"), string.Empty, OnConfirmIAPWrong, 1, MessageBoxManager.MessageBoxType.OkCancel);
        }
    }

    private void OnConfirmIAPWrong(int idx)
    {
        CloseView(0);
    }

    private void OpenIAPView()
    {
        treasureStore.Active();
        treasureStore.RefreshItems(false);
        // The empty hint is shown when the treasure panel has no items.
        emptyTips.gameObject.SetActive(treasureStore.DataCount <= 0);
        treasureStore.jumpToItemNow = _jumpto;
        _jumpto = -1;
    }

    public void SetStoreType(ViewStore.StoreType type)
    {
        _storeType = type;
        // Choosing a type directly clears any building type set earlier by SetBuildSort.
        _buildingType = -1;
    }

    //button callback comes in
    public void SetBuildSort(BuildingSort sort, int buildingType)
    {
        // Maps a building sort to its store page. Any other sort returns without changing the
        // state or opening the view. The view is activated only when it is not already active.
        switch (sort)
        {
            case  BuildingSort.Resource :
                 _storeType = ViewStore.StoreType.Resources;
                break;
            case BuildingSort.Military:
                _storeType = ViewStore.StoreType.Military;
                break;
            case  BuildingSort.Defense :
                 _storeType = ViewStore.StoreType.Defence;
                break;
            default:
                return;
        }
        _buildingType = buildingType;

        if (!gameObject.activeSelf)
        {
            ActiveAnim(true, false, false);
        }        
    }

    private void OnBuild()
    {
        // exit this panel
        CloseView(0);
    }

    protected override void OnUpdate()
    {
        energyNum.text = Level.Instance.PlayerRole.ResourceManager.Mana + "";
        goldNum.text = Level.Instance.PlayerRole.ResourceManager.Gold + "";
        crystalNum.text = Level.Instance.PlayerRole.Crystal + "";
    }

    public override void OnActiveAnimatinStart()
    {
        base.OnActiveAnimatinStart();
        // The UI panel is turned off during the show animation and back on when it ends, only for
        // the Treasure, EXP and three building pages. The PayTools, Rune and Adorning pages are
        // left unchanged.
        switch (_storeType)
        {
            case ViewStore.StoreType.Treasure:
                treasureStore.EnableUiPanel(false);
                break;
            case ViewStore.StoreType.EXP:
                expStore.EnableUiPanel(false);
                break;
            case ViewStore.StoreType.Resources:
            case ViewStore.StoreType.Military:
            case ViewStore.StoreType.Defence:
                buildingStore.EnableUiPanel(false);
                break;
        }
    }

    public override void OnActiveAnimationFinish()
    {
        base.OnActiveAnimationFinish();
        switch (_storeType)
        {
            case ViewStore.StoreType.Treasure:
                treasureStore.EnableUiPanel(true);
                break;
            case ViewStore.StoreType.EXP:
                expStore.EnableUiPanel(true);
                break;
            case ViewStore.StoreType.Resources:
            case ViewStore.StoreType.Military:
            case ViewStore.StoreType.Defence:
                buildingStore.EnableUiPanel(true);
                break;
        }
    }

    public void SetJumpTo(int jumpto)
    {
        _jumpto = jumpto;
    }
}
