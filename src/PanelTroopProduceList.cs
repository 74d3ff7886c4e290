/*
 * Shows the barracks training buttons, one per troop type except workers, and handles taps on
 * them. RefreshItemsByData caches the barracks and builds training entries with training and info
 * callbacks. It keeps these entries in _datas, whose indices line up with _buttons. A training tap
 * queues a soldier when the troop is unlocked, and shows the requirement text otherwise. The info
 * tap opens the troop info view for the cached barracks.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelTroopProduceList")]
class PanelTroopProduceList : PanelGrid
{
    private BuildingBarracks _barracks;
    /// <summary>
    /// Loaded from the role only while empty, so later refreshes reuse the list from the first
    /// role.
    /// </summary>
    private readonly List<AllTroopSettingsProperty> _troopSettings = new List<AllTroopSettingsProperty>();
    /// <summary>
    /// Rebuilt on every refresh and shared with the tap handlers. RefreshItemsByData must run
    /// before any callback fires, since the callbacks also use _barracks.
    /// </summary>
    private readonly List<ItemDataBase> _datas = new List<ItemDataBase>();

    #region Methods for PanelTroopProduceList

    public void RefreshItemsByData(Role role, BuildingBarracks barracks)
    {
        _barracks = barracks;
        if (_troopSettings.Count == 0)
        {
            role.GetSoldierInfos(_troopSettings);
        }

        _datas.Clear();
        foreach (AllTroopSettingsProperty p in _troopSettings)
        {
            if (p.TroopName == TroopName.Worker)
            {
                //没有农民的训练界面
                continue;
            }
            ItemTroopTrainingData tData = new ItemTroopTrainingData();
            tData.troopType = (int)p.TroopName;
            tData.delTraining = OnTraining;
            tData.delInfo = OnInfo;
            TroopData troopData = role.ResearchCenterManager.GetTroopData(tData.troopType);
            if (troopData != null)
            {
                // Level and cost are read only when troop data exists.
                tData.lv = troopData.Level;
                tData.cost = troopData.TrainingCost;
            }
            //data A
            tData.bUnLock = p.BarracksLevelRequired <= barracks.BuildingLevel;

            // The required level replaces the &n& marker in the localized requirement text.
            tData.requireInfo = UtilityEx.TranTextBySymbol(Localization.instance.Get("TROOP_REQUIREMENT"), "&n&",
                    p.BarracksLevelRequired.ToString());

            //data B
            tData.icon = p.TroopName + "Icon";
            tData.costIcon = "Energy";

            _datas.Add(tData);
        }
        RefreshItemsByData(_datas, false);
    }


    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemTroopProduceButton btn = _buttons[i] as ItemTroopProduceButton;
            if (btn == null)
            {
                continue;
            }
            btn.FillData(data[i] as ItemTroopTrainingData);
            // Tip registration runs on every fill, for each slot that holds a produce button.
            RegiestTipEvent(btn,((ItemTroopTrainingData)data[i]).troopType);
        }
    }

    /// <summary>
    /// The loop index addresses both _datas and _buttons, relying on the two staying aligned. Only
    /// the first match is updated.
    /// </summary>
    private void SetBtnTrainingHoldSupport(int type, bool supportHold)
    {
        if (_datas == null) return;

        for (int i = 0; i < _datas.Count; i++)
        {
            ItemTroopTrainingData tData = _datas[i] as ItemTroopTrainingData;
            if (tData != null && tData.troopType == type)
            {
                ItemTroopProduceButton btn = _buttons[i] as ItemTroopProduceButton;
                if (btn != null)
                {
                    btn.SetBtnTrainingHoldSupport(supportHold);
                }
                break;
            }
        }
    }

    private void OnTraining(int type)
    {
        AudioManager.Instance.PlayClip("sfx_Trainning_click", AudioManager.AudioType.sfx, false, false);
        // When this event state flag is set, the tap plays its sound but trains nothing.
        if (EventState.Instance.GetNotMakeFootMan) return;
        
            foreach (ItemTroopTrainingData tData in _datas)
            {
                if (tData.troopType == type)
                {
                    if (tData.bUnLock)
                    {
                        // AddSoldier's result is passed on as the button's hold support setting
                        // for this type.
                        bool isInProcess = _barracks.AddSoldier(type);
                        SetBtnTrainingHoldSupport(type, isInProcess);
                    }
                    else
                    {
                        LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", tData.requireInfo,
                                                                LeTextAnimatorManager.Red);
                    }
                    break;
                }
            }
        

    }

    private void OnInfo(int type)
    {
        ViewTroopInfo view = UIManager.Instance.GetViewByType(typeof(ViewTroopInfo)) as ViewTroopInfo;
        view.OpenView(_barracks, type);
    }


    protected  void RegiestTipEvent(ItemTroopProduceButton btn, int type)
    {
        // Only the footman button gets a tip handler and a menu item pointing at the whole button
        // list; other types fall through the switch.
        TroopName name = (TroopName)type;
        EventButton button = null;
        switch (name)
        {
            case TroopName.Footman:
                button = GetBtnComponent(btn);
                button.RegiestTipEvent(TipButtonType.BtnFighter);
                if (btn.EventMenuItem == null)
                {
                    btn.EventMenuItem = new EventMenuItem();
                }
                btn.EventMenuItem.ItemList = this._buttons;
                break;
        }
        
    }

    protected EventButton GetBtnComponent(ItemTroopProduceButton btn)
    {
        EventButton button = btn.GetComponent<EventButton>();
        if (button == null)
        {
            button = btn.gameObject.AddComponent<EventButton>();
        }
        return button;
    }

    #endregion
}
