/*
 * Builds one experience-purchase entry per hero of a role and shows them through the inherited
 * grid. RefreshItems turns the role's hero list into ItemAddExpData records, and the base grid
 * passes them to FillDataByItemData, which fills each ItemAddExpButton. A button's select callback
 * (OnSel) either shows a max-level hint or opens a crystal-cost confirmation. Confirming calls
 * OnBought, which spends crystals, grants the experience through DelBought and rebuilds that one
 * row. _datas and _heroList share indices, so RefreshItems must run before any selection.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

[AddComponentMenu("UI/Panels/PanelExpStore")]
internal class PanelExpStore : PanelGrid
{
    public delegate void DelOnBuild();
    public DelOnBuild delOnBuild;

    private readonly List<ItemDataBase> _datas = new List<ItemDataBase>();
    private readonly List<TreasureType> _treasureTypes = new List<TreasureType>();
    private Role _role;

    public List<TreasureType> GetTreasureTypeList()
    {
        // The list is filled with every TreasureType value on the first call only, and the same
        // instance is returned afterwards, so changes a caller makes to it persist.
        if (_treasureTypes.Count == 0)
            foreach (TreasureType type in Enum.GetValues(typeof(TreasureType)))
                _treasureTypes.Add(type);

        return _treasureTypes;
    }

    public void RefreshItems(Role role)
    {
        _role = role;

        _datas.Clear();
        // The loop index becomes data.idx, so a button's index maps straight back into both
        // _heroList and _datas.
        _heroList = role.GetHeroSummonManager().getHeroList();
        for (int i = 0; i < _heroList.Count; i++)
        {
            var item = _heroList[i];
            var data = new ItemAddExpData();
            data.idx = i;

            if (item.HeroLevel < item.MaxLevel)
            {
                // The amount offered is Exp minus CurrentExp and is priced by GetCrystalByExp; for
                // example Exp 500 and CurrentExp 320 give 180 exp at GetCrystalByExp(180)
                // crystals.
                data.exp = item.Exp - item.CurrentExp;
                data.cost = GameFuncTools.GetCrystalByExp(data.exp);
                data.title = string.Format(Localization.instance.Get("HERO_LEVELUP_TO"), item.HeroLevel + 1);
            }
            else
            {
                // A hero at MaxLevel keeps its row but offers zero exp at zero cost with the
                // max-level hint as its title.
                data.exp = 0;
                data.cost = 0;
                data.title = Localization.instance.Get("HINT_CLIENT_HERO_MAX_LEVEL");
            }
            data.heroIcon = item.HeroName.ToString();
            data.delSelect = OnSel;
            _datas.Add(data);
        }
        RefreshItemsByData(_datas);
    }

    #region Operate with Button Event.

    /// <summary>
    /// Rewrites one existing record in place, using the same rules as RefreshItems, after
    /// re-reading the hero list so the row shows the level reached after a purchase.
    /// </summary>
    private void RefreshData(ItemAddExpData data, int idx)
    {
        _heroList = _role.GetHeroSummonManager().getHeroList();
        var item = _heroList[idx];

        data.idx = idx;
        if (item.HeroLevel < item.MaxLevel)
        {
            data.exp = item.Exp - item.CurrentExp;
            data.cost = GameFuncTools.GetCrystalByExp(data.exp);
            data.title = string.Format(Localization.instance.Get("HERO_LEVELUP_TO"), item.HeroLevel + 1);
        }
        else
        {
            data.exp = 0;
            data.cost = 0;
            data.title = Localization.instance.Get("HINT_CLIENT_HERO_MAX_LEVEL");
        }
        data.heroIcon = item.HeroName.ToString();
        data.delSelect = OnSel;
    }

    /// <summary>
    /// 用ItemAddExpData来数据ItemAddExpButton
    /// </summary>
    /// <param name="datas"></param>
    protected override void FillDataByItemData(List<ItemDataBase> datas)
    {
        // EnsureCapacity in the base class runs before this, so _buttons holds at least
        // datas.Count entries; buttons of another type are skipped.
        for (int i = 0; i < datas.Count; i++)
        {
            var item = _buttons[i] as ItemAddExpButton;
            if (item == null)
                continue;

            var info = datas[i] as ItemAddExpData; //将Item转为button所需Data.
            item.FillData(info); // mainCity里一致都用的这个.
        }
    }

    private void OnSel(int idx)
    {
        var data = _datas[idx] as ItemAddExpData; // 默认都用这个. 如果不是的扩展出来.
        if (data == null)
            return;

        var item = _heroList[idx];
        if (item == null)
            return;


        // Stops here for a hero already at MaxLevel, before any cost box is shown.
        if (item.HeroLevel == item.MaxLevel)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_HERO_MAX_LEVEL"), LeTextAnimatorManager.Red, false, 0f);
            return;
        }

        string title = Localization.instance.Get("ADDS_HERO_EXP_TITLE");
        string content = UtilityEx.TranTextBySymbol(Localization.instance.Get("ARE_YOU_SURE_ADDS_HERO_EXP"), "&b&", Localization.instance.Get("HERO_NAME_" + item.HeroName.ToString()));
        // The cost is passed as text, and OnBought is given data.idx so the confirmation resolves
        // back to the same row.
        MessageBoxManager.Instance.OpenMessageBoxCost(title, content, data.cost + string.Empty,
                                                        "Crystal", OnBought, data.idx);
    }

    /// <summary>
    /// _data and _waitAddExpHero carry the pending purchase from OnBought into DelBought.
    /// </summary>
    private ItemAddExpData _data;
    private List<HeroBase> _heroList;
    private HeroBase _waitAddExpHero;

    private void DelBought()
    {
        if (_data == null || _waitAddExpHero == null)
            return;

        // Experience is granted before logging, so HeroLv records the level after the gain.
        _waitAddExpHero.GainExp(_data.exp);
        var logPara = new Dictionary<string, string>();
        logPara["Type"] = _waitAddExpHero.HeroName.ToString();
        logPara["HeroLv"] = _waitAddExpHero.HeroLevel.ToString();
        logPara["Cost"] = _data.cost.ToString();
        NativeBridges.LogEventWithParam(UserLogEventDefine.STORE_EXP, logPara);
    }

    private void OnBought(int idx)
    {
        _data = _datas[idx] as ItemAddExpData;
        if (_data == null)
            return;

        _waitAddExpHero = _heroList[idx];

        // The cost context is filled before CrystalCost is called, so it describes this purchase
        // when the spend happens.
        ResourceManager.costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.AddHeroExp;
        ResourceManager.costCrystalsContex.heroType = (int)_waitAddExpHero.HeroName;
        ResourceManager.costCrystalsContex.addExp = _data.exp;
        if (Level.Instance.PlayerRole.ResourceManager.CrystalCost(_data.cost))
        {
            // Experience is applied and the row refreshed only when CrystalCost reports success.
            DelBought();

            var curbtn = _buttons[idx] as ItemAddExpButton;

            // _data is the same object stored in _datas[idx], so rewriting it keeps the list and
            // the button in step.
            RefreshData(_data, idx);
            if (curbtn != null)
            {
                curbtn.FillData(_data);
            }
        }
    }

    #endregion
}
