/*
 * Shows the main store menu, with one button per StoreType value. Choosing a button passes the
 * type to ViewStoreBuilding, opens that view and closes this menu.
 */
using AutoGenerate.Type;
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("UI/Views/ViewStore")]
internal class ViewStore : ViewBase
{
    public enum StoreType
    {
        Treasure = 0,
        Resources = 1,
        EXP = 2,
        Military = 3,
        Rune = 4,
        Defence = 5,
        PayTools = 6,
        Adorning = 7
    }

    public PanelStore store;

    private readonly List<StoreType> _storeTypelist = new List<StoreType>();

    public override bool IsShowBackground()
    {
        return !ItemAdjusterBase.Is3and2Resolution();
    }

    protected override void Init()
    {
        base.Init();
        store.delSelStoreType = OnBuilding;
    }

    /// <summary>
    /// Fills the cache once with every StoreType value. Enum.GetValues returns them sorted by
    /// value, Treasure (0) through Adorning (7).
    /// </summary>
    public List<StoreType> GetStoreTypeList()
    {
        if (_storeTypelist.Count == 0)
        {
            foreach (StoreType v in System.Enum.GetValues(typeof(StoreType)))
                _storeTypelist.Add(v);
        }
        return _storeTypelist;
    }

    public override void RefreshView()
    {
        base.RefreshView();
        List<StoreType> storeTypeList = GetStoreTypeList();
        List<ItemDataBase> dataSource = new List<ItemDataBase>();
        foreach (StoreType type in storeTypeList)
        {
            ItemStoreMainBtnData itemData = new ItemStoreMainBtnData();
            // The icon and text come from the enum name; for Rune the icon is "RuneIcon" and the
            // text key is "STORE_Rune".
            itemData.icon = type + "Icon";
            itemData.name = Localization.instance.Get("STORE_" + type);
            // Stored as an int so that OnBuilding can cast the callback index back to a StoreType.
            itemData.storeType = (int)type;
            itemData.delSel = OnBuilding;
            dataSource.Add(itemData);
        }
        store.RefreshItemsByData(dataSource, false);

        SceneBuilding sceneBuilding = Level.Instance.gameScene as SceneBuilding;
        if (sceneBuilding != null)
        {
            // Opening the menu also puts down any building currently held in a building scene.
            sceneBuilding.PutDownCurrentBuilding();
        }
    }

    private void OnBuilding(int idx)
    {
        ViewStoreBuilding view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
        if (view != null)
        {
            // Clears any hero chosen earlier, so the EXP page falls back to the active hero.
            view.selHero = null;
            view.SetStoreType((StoreType)idx);
            view.ActiveAnim(true, false, false);
        }
        DeActiveAnim();
    }
}
