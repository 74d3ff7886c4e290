/*
 * Tracks a player's gold, mana and soul by summing over registered storage and source buildings,
 * and holds crystals on the player role. Buildings register through the Add/Set methods, and the
 * capacity, amount and loot properties are recomputed from those lists on every read. Incoming
 * resources fill the main building first and then the storages, and spending drains them in the
 * same order. When a cost can't be met in Attack mode, a cost box offers the shortfall for
 * crystals; its confirm callback goes through CrystalCost, which reports the spend to the server
 * according to the shared costCrystalsContex. The PVP region captures lootable totals and credits
 * loot to the player role's manager.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using Message;
using UnityEngine;

/// <summary>
/// Holds no resource amounts of its own: every amount and capacity is read live from the registered
/// buildings, so a building that is never registered contributes nothing.
/// </summary>
public class ResourceManager
{
    /// <summary>
    /// Each list is filled only through its Add method, which skips duplicates, so a building is
    /// counted at most once in every sum.
    /// </summary>
    private readonly List<BuildingGoldStorage> _goldStorageList = new List<BuildingGoldStorage>();
    private readonly List<BuildingManaStorage> _manaStorageList = new List<BuildingManaStorage>();
    private readonly List<BuildingArena>       _soulStorageList = new List<BuildingArena>();
    private readonly List<BuildingGoldMine>    _goldSourceList  = new List<BuildingGoldMine>();
    private readonly List<BuildingManaSource>  _manaSourceList  = new List<BuildingManaSource>();
    /// <summary>
    /// The single main building counts toward gold and mana capacity and amounts but never toward
    /// soul, and it is filled and drained before the storage lists.
    /// </summary>
    private          BuildingMain              _mainStorage;
    
    /// <summary>
    /// Describes what the next crystal spend is for. Callers set these fields before calling
    /// CrystalCost, and OnCostCrystal reads them to choose which server message to send.
    /// </summary>
    public class CostCrystalsContex
    {
        public RecordMessageEncoder.CostCrystalsEventType   costEventType;
        public RecordMessageEncoder.CostCrystalsType        normalCostType;
        public RecordBuildingInfoMacro                      costCrystalsbuildingInfo;
        public int                                          techId;
        public int                                          leftTime;
        public int                                          heroType;
        public int                                          addExp;
        public int                                          cost;
    }
    /// <summary>
    /// Static, so every ResourceManager shares this one context; OnCostCrystal resets the event
    /// type and normal cost type to normal/none after each spend so a stale purpose doesn't carry
    /// over.
    /// </summary>
    public static readonly  CostCrystalsContex             costCrystalsContex = new CostCrystalsContex();

    /// <summary>
    /// Drops all building registrations and any pending bought callback; the loot counters and the
    /// wait-cost fields used by SoulAndManaCost are left as they are.
    /// </summary>
    public void Clean()
    {
        _goldStorageList.Clear();
        _manaStorageList.Clear();
        _mainStorage = null;
        _goldSourceList.Clear();
        _manaSourceList.Clear();
        _soulStorageList.Clear();
        _delOnBought = null;
    }

    /// <summary>
    /// The Contains check keeps registration idempotent, so calling this twice for the same storage
    /// doesn't double its capacity.
    /// </summary>
    public void AddGoldStorage(BuildingGoldStorage storage)
    {
        if (!_goldStorageList.Contains(storage))
        {
            _goldStorageList.Add(storage);
        }
    }

    public void AddManaStorage(BuildingManaStorage storage)
    {
        if (!_manaStorageList.Contains(storage))
        {
            _manaStorageList.Add(storage);
        }
    }

    public void AddSoulStorage(BuildingArena storage)
    {
        if (!_soulStorageList.Contains(storage))
        {
            _soulStorageList.Add(storage);
        }
    }

    public void SetMainStorage(BuildingMain storage)
    {
        _mainStorage = storage;
    }

    public void AddGoldSource(BuildingGoldMine source)
    {
        if (!_goldSourceList.Contains(source))
        {
            _goldSourceList.Add(source);
        }
    }

    public void AddManaSource(BuildingManaSource source)
    {
        if (!_manaSourceList.Contains(source))
        {
            _manaSourceList.Add(source);
        }
    }

    /// <summary>
    /// Maps a cost type to an icon name and returns an empty string for any type not listed, rather
    /// than throwing.
    /// </summary>
    public static string GetCostTypeIcon(CostType costType)
    {
        switch (costType)
        {
            case CostType.Gold: return "Gold";
            case CostType.Mana: return "Energy";
            case CostType.Crystal: return "Crystal";
            case CostType.Soul: return "BattleSoul";
            default: return string.Empty;
        }
    }

    #region Capacity
    /// <summary>
    /// Starts from the main building's capacity when one is set and adds each gold storage; with
    /// nothing registered the result is 0.
    /// </summary>
    public int GoldCapacity
    {
        get
        {
            int capacity = 0;

            if (_mainStorage != null)
            {
                capacity = _mainStorage.GoldCapacity;
            }

            foreach (BuildingGoldStorage storage in _goldStorageList)
            {
                capacity += storage.GoldCapacity;
            }

            return capacity;
        }
    }

    public int ManaCapacity
    {
        get
        {
            int capacity = 0;

            if (_mainStorage != null)
            {
                capacity = _mainStorage.ManaCapacity;
            }

            foreach (BuildingManaStorage storage in _manaStorageList)
            {
                capacity += storage.ManaCapacity;
            }

            return capacity;
        }
    }

    /// <summary>
    /// Only arena buildings hold soul, so this is 0 until at least one arena is registered.
    /// </summary>
    public int SoulCapacity
    {
        get
        {
            int capacity = 0;

            foreach (BuildingArena storage in _soulStorageList)
            {
                capacity += storage.SoulCapacity;
            }

            return capacity;
        }
    }

    /// <summary>
    /// Compares the floored Gold total with the integer capacity, so a fractional remainder below
    /// one unit still counts as full.
    /// </summary>
    public bool IsGoldFull()
    {
        return GoldCapacity == Gold;
    }

    /// <summary>
    /// Guards the division: with zero capacity it returns 0 instead of dividing by zero. Example:
    /// 250 gold in 1000 capacity gives 0.25.
    /// </summary>
    public float GetGoldStoragePercent()
    {
        int capacity = GoldCapacity;
        return capacity == 0 ? 0 : Gold * 1f / capacity;
    }

    /// <summary>
    /// Same value as CanAddGold, returned as a float.
    /// </summary>
    public float FreeGoldStorage()
    {
        return GoldCapacity - Gold;
    }

    public bool IsManaFull()
    {
        return ManaCapacity == Mana;
    }

    public float GetManaStoragePercent()
    {
        int capacity = ManaCapacity;
        return capacity == 0 ? 0 : Mana * 1f / capacity;
    }

    public float FreeManaStorage()
    {
        return ManaCapacity - Mana;
    }

    public bool IsSoulFull()
    {
        return SoulCapacity == Soul;
    }

    public float GetSoulStoragePercent()
    {
        int capacity = SoulCapacity;
        return capacity == 0 ? 0 : Soul * 1f / capacity;
    }

    public float FreeSoulStorage()
    {
        return SoulCapacity - Soul;
    }
    #endregion

    #region Speed
    /// <summary>
    /// Sums per-second output over all gold mines. When there are none, or their total is not
    /// positive, it falls back to the property row keyed 1, turning its hourly rate into a
    /// per-second rate: 3600 per hour gives 1 per second.
    /// </summary>
    public float GoldSpeed
    {
        get
        {
            float speed = 0f;
            foreach (BuildingGoldMine goldMine in _goldSourceList)
            {
                speed += goldMine.ResourcePerSec;
            }

            if (speed <= 0f) speed = CharacterDefineData.Instance.Manager.GoldMinePropertyData.GetPropertyByKeyName(1).ResourcePerHour / 3600f;
            return speed;
        }
    }

    public float ManaSpeed
    {
        get
        {
            float speed = 0f;
            foreach (BuildingManaSource manaSource in _manaSourceList)
            {
                speed += manaSource.ResourcePerSec;
            }

            if (speed <= 0f) speed = CharacterDefineData.Instance.Manager.ManaSourcePropertyData.GetPropertyByKeyName(1).ResourcePerHour / 3600f;
            return speed;
        }
    }
    #endregion

    #region Buy
    /// <summary>
    /// Crystals are read straight from the player role, not from buildings; any cost type outside
    /// the four handled here throws.
    /// </summary>
    public bool CanBuy(CostType costType, int cost)
    {
        switch (costType)
        {
            case CostType.Gold: return cost <= Gold;
            case CostType.Mana: return cost <= Mana;
            case CostType.Crystal: return cost <= Level.Instance.PlayerRole.Crystal;
            case CostType.Soul: return cost <= Soul;
            default: throw new ArgumentOutOfRangeException("costType");
        }
    }
    #endregion

    #region Resource
    /// <summary>
    /// Sums the fractional amounts held by each building and floors only the total. Example: main
    /// 10.6 plus a storage at 20.7 gives 31.3, reported as 31.
    /// </summary>
    public int Gold
    {
        get
        {
            float gold = 0;

            if (_mainStorage != null)
            {
                gold = _mainStorage.Gold;
            }

            foreach (BuildingGoldStorage storage in _goldStorageList)
            {
                gold += storage.Gold;
            }

            return Mathf.FloorToInt(gold);
        }
    }

    public int Mana
    {
        get
        {
            float mana = 0;

            if (_mainStorage != null)
            {
                mana = _mainStorage.Mana;
            }

            foreach (BuildingManaStorage storage in _manaStorageList)
            {
                mana += storage.Mana;
            }

            return Mathf.FloorToInt(mana);
        }
    }

    public int Soul
    {
        get
        {
            float soul = 0;
            foreach (BuildingArena storage in _soulStorageList)
            {
                soul += storage.Soul;
            }
            return Mathf.FloorToInt(soul);
        }
    }

    /// <summary>
    /// Room left for gold as a whole number; it can be negative if the stored amount ever exceeds
    /// capacity.
    /// </summary>
    public int CanAddGold()
    {
        return GoldCapacity - Gold;
    }

    public int CanAddMana()
    {
        return ManaCapacity - Mana;
    }

    public int CanAddSoul()
    {
        return SoulCapacity - Soul;
    }

    /// <summary>
    /// Returns the amount that did not fit. Storages are sorted by
    /// BuildingGoldStorageFreeComparison first, and that sorted order also becomes the order
    /// GoldCost later drains them in. Example: adding 500 with 200 free in the main building and
    /// storages sorted with 100 then 500 free puts 200, 100 and 200 in them and returns 0.
    /// </summary>
    public float AddGold(float gold)
    {
        float add = gold;

        if (_goldStorageList.Count > 0)
        {
            _goldStorageList.Sort(new BuildingGoldStorageFreeComparison());
        }

        if (_mainStorage != null)
        {
            // Free space in the main building caps how much it takes; the rest moves on to the
            // storages.
            float canAdd = _mainStorage.GoldCapacity - _mainStorage.Gold;
            float real = add;
            if (real > canAdd)
            {
                real = canAdd;
            }
            _mainStorage.AddGold(real);
            add -= real;
        }

        foreach (BuildingGoldStorage storage in _goldStorageList)
        {
            // Stops once everything has been placed, so later storages are left untouched.
            if (add <= 0)
            {
                break;
            }

            float real = add;
            float canAdd = storage.GoldCapacity - storage.Gold;
            if (real > canAdd)
            {
                real = canAdd;
            }
            storage.AddGold(real);
            add -= real;
        }

        // 屏幕弹窗提示
        if (add > 1 && Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_STORAGE_FULL_GOLD"), LeTextAnimatorManager.Red, false);
        }

        // The UI is told to refresh even when nothing was added.
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
        return add;
    }

    /// <summary>
    /// Works like AddGold, but skips the main building and the storage loop when the amount is not
    /// positive, and logs any leftover above one before the Attack-mode warning.
    /// </summary>
    public float AddMana(float mana)
    {
        float add = mana;

        if (_manaStorageList.Count > 0)
        {
            _manaStorageList.Sort(new BuildingManaStorageFreeComparison());
        }

        if (add > 0f && _mainStorage != null)
        {
            float canAdd = _mainStorage.ManaCapacity - _mainStorage.Mana;
            float real = add;
            if (real > canAdd)
            {
                real = canAdd;
            }
            _mainStorage.AddMana(real);
            add -= real;
        }

        if (add > 0f)
        {
            foreach (BuildingManaStorage storage in _manaStorageList)
            {
                if (add <= 0)
                {
                    break;
                }

                float real = add;
                float canAdd = storage.ManaCapacity - storage.Mana;
                if (real > canAdd)
                {
                    real = canAdd;
                }
                storage.AddMana(real);
                add -= real;
            }
        }

        // 屏幕弹窗提示
        if (add > 1)
        {
            DebugLog.LogWarning(add);
            if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_STORAGE_FULL_ENERGY"), LeTextAnimatorManager.Red, false);
            }
        }

        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
        return add;
    }

    /// <summary>
    /// Fills arenas in registration order with no sorting and no full-storage popup; the unplaced
    /// remainder is returned.
    /// </summary>
    public float AddSoul(float soul)
    {
        float add = soul;

        if (add > 0f)
        {
            foreach (BuildingArena storage in _soulStorageList)
            {
                if (add <= 0)
                {
                    break;
                }

                float real = add;
                float canAdd = storage.SoulCapacity - storage.Soul;
                if (real > canAdd)
                {
                    real = canAdd;
                }
                storage.AddSoul(real);
                add -= real;
            }
        }

        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
        return add;
    }

    /// <summary>
    /// greater than 0 is add, lesser than 0 is cost.
    /// </summary>
    /// <param name="crystal"></param>
    public void AddCrystal(int crystal)
    {
        SetCrystal(Level.Instance.PlayerRole.Crystal + crystal);
    }

    public void SetCrystal(int crystal)
    {
        Level.Instance.PlayerRole.Crystal = crystal;
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
    }
    #endregion

    #region Cost
    public delegate void DelOnBought();

    /// <summary>
    /// Dispatches to the per-type cost method. isBuyCost only affects which message gold and mana
    /// show when the cost exceeds capacity; soul and crystal ignore it.
    /// </summary>
    public bool Cost(CostType costType, int cost, bool isBuyCost = true, DelOnBought del = null)
    {
        switch (costType)
        {
            case CostType.Gold: return GoldCost(cost, isBuyCost, del);
            case CostType.Mana: return ManaCost(cost, isBuyCost, del);
            case CostType.Soul: return SoulCost(cost, del);
            case CostType.Crystal: return CrystalCost(cost, del);
            default: throw new ArgumentOutOfRangeException("costType");
        }
    }

    /// <summary>
    /// Returns true only when the gold was taken. When there isn't enough, it always returns false:
    /// it warns if the cost exceeds capacity, warns outside Attack mode, and in Attack mode stores
    /// del and opens a crystal purchase box for the shortfall. Example: cost 700 with 500 held and
    /// 1000 capacity opens a box for 200 gold.
    /// </summary>
    public bool GoldCost(int gold, bool isBuyCost, DelOnBought del)
    {
        // With FreeBuild on, the cost becomes 0, so the check passes and del still runs.
        if (ConfigManager.Instance.FreeBuild)
        {
            gold = 0;
        }

        if (Gold < gold)
        {
            // Records the shortfall for the purchase box and for DelGoldBought, which adds exactly
            // this amount once crystals are paid.
            _resourceBoughtResourceNum = gold - Gold;

            if (gold > GoldCapacity)
            {
                string message = isBuyCost ? Localization.instance.Get("MESSAGE_CANTBUY_GOLD") : Localization.instance.Get("MESSAGE_STORAGE_FULL_GOLD");
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", message, LeTextAnimatorManager.Red, false);
            }
            else
            {
                if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
                {
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("YOU_NEED_MORE_GOLD"), LeTextAnimatorManager.Red, false);
                    return false;
                }
                else
                {
                    _delOnBought = del;
                    _resourceBoughtCost = NeedCostCrystal2Gold(_resourceBoughtResourceNum);
                    // The last argument comes back as idx in OnEnterResourceBought and is cast to
                    // CostType there, so it must be the numeric value of the type being bought.
                    MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("YOU_NEED_MORE_GOLD"), Localization.instance.Get("BUY_THE_MISSING_GOLD").TranTextBySymbol("&n&", _resourceBoughtResourceNum.ToString()), _resourceBoughtCost.ToString(), "Crystal", OnEnterResourceBought, 1);
                }
            }

            return false;
        }

        // The callback runs before any gold is deducted, so it sees the balance from before the
        // spend.
        if (del != null)
        {
            del();
        }

        float costGold = gold;

        // The main building is drained first, then each storage gives up to what it holds until
        // the cost is covered.
        if (_mainStorage != null)
        {
            float real = costGold;
            if (_mainStorage.Gold < real)
            {
                real = _mainStorage.Gold;
            }
            _mainStorage.CostGold(real);
            costGold -= real;
        }

        foreach (BuildingGoldStorage storage in _goldStorageList)
        {
            float real = costGold;
            if (storage.Gold < real)
            {
                real = storage.Gold;
            }
            storage.CostGold(real);
            costGold -= real;
        }

        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
        return true;
    }

    /// <summary>
    /// Same flow as GoldCost for mana, using the mana messages and the mana crystal price.
    /// </summary>
    public bool ManaCost(int mana, bool isBuyCost, DelOnBought del)
    {
        if (ConfigManager.Instance.FreeBuild)
        {
            mana = 0;
        }

        if (Mana < mana)
        {
            _resourceBoughtResourceNum = mana - Mana;

            if (mana > ManaCapacity)
            {
                string message = isBuyCost ? Localization.instance.Get("MESSAGE_CANTBUY_ENERGY") : Localization.instance.Get("MESSAGE_STORAGE_FULL_ENERGY");
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", message, LeTextAnimatorManager.Red, false);
            }
            else
            {
                if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
                {
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("YOU_NEED_MORE_ENERGY"), LeTextAnimatorManager.Red, false);
                    return false;
                }
                else
                {
                    _delOnBought = del;
                    _resourceBoughtCost = NeedCostCrystal2Energy(_resourceBoughtResourceNum);
                    // The trailing value is cast back to CostType in OnEnterResourceBought to
                    // choose DelManaBought.
                    MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("YOU_NEED_MORE_ENERGY"), Localization.instance.Get("BUY_THE_MISSING_ENERGY").TranTextBySymbol("&n&", _resourceBoughtResourceNum.ToString()), _resourceBoughtCost.ToString(), "Crystal", OnEnterResourceBought, 2);
                }
            }

            return false;
        }

        if (del != null)
        {
            del();
        }

        float costMana = mana;

        if (_mainStorage != null)
        {
            float real = costMana;
            if (_mainStorage.Mana < real)
            {
                real = _mainStorage.Mana;
            }
            _mainStorage.CostMana(real);
            costMana -= real;
        }

        foreach (BuildingManaStorage storage in _manaStorageList)
        {
            float real = costMana;
            if (storage.Mana < real)
            {
                real = storage.Mana;
            }
            storage.CostMana(real);
            costMana -= real;
        }

        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
        return true;
    }

    /// <summary>
    /// Same flow as GoldCost for soul, drawn only from arenas. Its over-capacity message does not
    /// depend on a buy flag.
    /// </summary>
    public bool SoulCost(int soul, DelOnBought del)
    {
        if (ConfigManager.Instance.FreeBuild)
        {
            soul = 0;
        }

        if (Soul < soul)
        {
            _resourceBoughtResourceNum = soul - Soul;

            if (soul > SoulCapacity)
            {
                string message = Localization.instance.Get("MESSAGE_CANTBUY_SOUL");
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", message, LeTextAnimatorManager.Red, false);
            }
            else
            {
                if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
                {
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("YOU_NEED_MORE_SOUL"), LeTextAnimatorManager.Red, false);
                    return false;
                }
                else
                {
                    _delOnBought = del;
                    _resourceBoughtCost = NeedCostCrystal2Soul(_resourceBoughtResourceNum);
                    // The trailing value is cast back to CostType in OnEnterResourceBought to
                    // choose DelSoulBought.
                    MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("YOU_NEED_MORE_SOUL"), Localization.instance.Get("BUY_THE_MISSING_SOUL").TranTextBySymbol("&n&", _resourceBoughtResourceNum.ToString()), _resourceBoughtCost.ToString(), "Crystal", OnEnterResourceBought, 4);
                }
            }
            return false;
        }

        if (del != null)
        {
            del();
        }

        float costSoul = soul;

        foreach (BuildingArena storage in _soulStorageList)
        {
            float real = costSoul;
            if (storage.Soul < real)
            {
                real = storage.Soul;
            }
            storage.CostSoul(real);
            costSoul -= real;
        }

        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
        return true;
    }

    /// <summary>
    /// Handles a cost in both soul and mana. When both are short, it raises per-resource warnings
    /// or one combined crystal offer for both shortfalls. Otherwise it pays one resource and passes
    /// DelWaitCostResource as that call's callback, so the other resource is charged from inside it
    /// with the caller's del.
    /// </summary>
    public bool SoulAndManaCost(int soul, int mana, DelOnBought del)
    {
        // This branch is taken only when both resources are short; if just one is short, control
        // falls through to the chained path below.
        if (Soul < soul && Mana < mana)
        {
            _resourceBoughtResourceNum = soul - Soul;
            _resourceBoughtResourceNum2 = mana - Mana;
            if (soul > SoulCapacity || mana > ManaCapacity)
            {
                if (soul > SoulCapacity)
                {
                    string message = Localization.instance.Get("MESSAGE_CANTBUY_SOUL");
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", message, LeTextAnimatorManager.Red, false);
                }

                if (mana > ManaCapacity)
                {
                    string message = Localization.instance.Get("MESSAGE_STORAGE_FULL_ENERGY");
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", message, LeTextAnimatorManager.Red, false);
                }
            }
            else
            {
                if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
                {
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("YOU_NEED_MORE_SOUL"), LeTextAnimatorManager.Red, false);
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("YOU_NEED_MORE_ENERGY"), LeTextAnimatorManager.Red, false);
                    return false;
                }
                else
                {
                    _delOnBought = del;
                    _resourceBoughtCost = NeedCostCrystal2Soul(_resourceBoughtResourceNum);
                    _resourceBoughtCost2 = NeedCostCrystal2Energy(_resourceBoughtResourceNum2);
                    // The offer charges the sum of both crystal prices, and
                    // OnEnterResourceBoughtSoulAndMana later charges that same sum.
                    MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("YOU_NEED_MORE_SOUL_AND_MANA"), string.Format(Localization.instance.Get("BUY_THE_MISSING_SOUL_AND_MANA"), _resourceBoughtResourceNum2.ToString(), _resourceBoughtResourceNum.ToString()), (_resourceBoughtCost + _resourceBoughtCost2).ToString(), "Crystal", OnEnterResourceBoughtSoulAndMana, 0);
                }
            }

            return false;
        }

        // Saved for DelWaitCostResource, which hands it to the second cost and then clears it.
        _delWaitOnBought = del;
        // If soul is short, SoulCost handles the shortfall and mana waits. Otherwise ManaCost
        // runs; if mana suffices, the wait callback charges soul before the mana is deducted.
        if (Soul < soul)
        {
            _waitCostType = CostType.Mana;
            _waitCostResource = mana;
            return SoulCost(soul, DelWaitCostResource);
        }
        else
        {
            _waitCostType = CostType.Soul;
            _waitCostResource = soul;
            return ManaCost(mana, false, DelWaitCostResource);
        }
    }

    /// <summary>
    /// Hold the second half of a chained cost between SoulAndManaCost and DelWaitCostResource.
    /// </summary>
    private int _waitCostResource;
    private CostType _waitCostType;
    private DelOnBought _delWaitOnBought;

    /// <summary>
    /// Runs as the first cost's callback and charges the deferred resource with the caller's
    /// callback, so the caller's del runs only once the second cost also succeeds.
    /// </summary>
    private void DelWaitCostResource()
    {
        switch (_waitCostType)
        {
            case CostType.Gold:
                GoldCost(_waitCostResource, false, _delWaitOnBought);
                break;

            case CostType.Mana:
                ManaCost(_waitCostResource, false, _delWaitOnBought);
                break;

            case CostType.Crystal:
                CrystalCost(_waitCostResource, _delWaitOnBought);
                break;

            case CostType.Soul:
                SoulCost(_waitCostResource, _delWaitOnBought);
                break;
        }

        _delWaitOnBought = null;
    }

    /// <summary>
    /// The callback to resume after a crystal purchase completes; it is cleared after every bought
    /// handler and when crystals themselves are short.
    /// </summary>
    private DelOnBought _delOnBought;

    /// <summary>
    /// Reports whether del is the pending callback behind a cost box that is currently open, so a
    /// caller can tell its purchase prompt is still waiting.
    /// </summary>
    public bool IsWaitBought(DelOnBought del)
    {
        return _delOnBought != null && _delOnBought == del && MessageBoxManager.Instance.IsMessageBoxActive(MessageBoxManager.MessageBoxType.Cost);
    }

    /// <summary>
    /// Crystals have no capacity and no purchase path. When short, the shop box opens, the context
    /// is reset to normal/none and any pending callback is dropped. Otherwise del runs,
    /// OnCostCrystal reports the spend using the current context, and only then is the balance
    /// lowered.
    /// </summary>
    public bool CrystalCost(int crystal, DelOnBought del = null)
    {
        if (Level.Instance.PlayerRole.Crystal < crystal)
        {
            costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
            costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
            _delOnBought = null;
            // The trailing value is cast to CostType in OnEnterResourceBought, where the crystal
            // case opens the store view.
            MessageBoxManager.Instance.OpenMessageBoxEnterShop(Localization.instance.Get("NOT_ENOUGH_CRYSTAL"), Localization.instance.Get("GET_MORE_CRYSTAL").TranTextBySymbol("&n&", (crystal - Level.Instance.PlayerRole.Crystal).ToString()), Localization.instance.Get("ENTER_SHOP"), OnEnterResourceBought, 3);
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("NOT_ENOUGH_CRYSTAL"), LeTextAnimatorManager.Red, false);
            return false;
        }

        if (del != null)
        {
            del();
        }

        OnCostCrystal(crystal);

        Level.Instance.PlayerRole.Crystal -= crystal;

        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
        return true;
    }

    /// <summary>
    /// The purchase figures live in byte arrays written and read through BufferBite by the
    /// properties below; an array that was never set reads as 0.
    /// </summary>
    private byte[] _resourceBoughtCostBytes;
    private byte[] _resourceBoughtResourceNumBytes;

    /// <summary>
    /// Shortfall of the single resource being bought; it is set in the cost methods and read by the
    /// bought handlers.
    /// </summary>
    private int _resourceBoughtResourceNum
    {
        get { return _resourceBoughtResourceNumBytes == null ? 0 : BufferBite.DebiteInt(_resourceBoughtResourceNumBytes); }
        set { _resourceBoughtResourceNumBytes = BufferBite.Bite((long)value); }
    }

    /// <summary>
    /// Crystal price of the shortfall above; OnEnterResourceBought charges exactly this.
    /// </summary>
    private int _resourceBoughtCost
    {
        get { return _resourceBoughtCostBytes == null ? 0 : BufferBite.DebiteInt(_resourceBoughtCostBytes); }
        set { _resourceBoughtCostBytes = BufferBite.Bite((long)value); }
    }

    private byte[] _resourceBoughtCost2Bytes;
    private byte[] _resourceBoughtResourceNum2Bytes;

    /// <summary>
    /// Mana shortfall for the combined soul-and-mana purchase; _resourceBoughtResourceNum holds the
    /// soul half.
    /// </summary>
    private int _resourceBoughtResourceNum2
    {
        get { return _resourceBoughtResourceNum2Bytes == null ? 0 : BufferBite.DebiteInt(_resourceBoughtResourceNum2Bytes); }
        set { _resourceBoughtResourceNum2Bytes = BufferBite.Bite((long)value); }
    }

    /// <summary>
    /// Crystal price of the mana half of a combined purchase.
    /// </summary>
    private int _resourceBoughtCost2
    {
        get { return _resourceBoughtCost2Bytes == null ? 0 : BufferBite.DebiteInt(_resourceBoughtCost2Bytes); }
        set { _resourceBoughtCost2Bytes = BufferBite.Bite((long)value); }
    }

    /// <summary>
    /// Runs inside CrystalCost as its callback once the crystal price is affordable. It saves the
    /// level, queues the purchase message, credits the shortfall, then resumes the stored callback
    /// if there is one.
    /// </summary>
    void DelGoldBought()
    {
        Level.Instance.LevelSave2Server();
        CgBuyResource msg = new CgBuyResource(MapDataCollection.PlayerId, 1, _resourceBoughtResourceNum, _resourceBoughtCost);
        NetMessageCenter.Instance.AddMessage(msg);
        Level.Instance.PlayerRole.ResourceManager.AddGold(_resourceBoughtResourceNum);
        if (_delOnBought != null)
        {
            GoldCost(Gold, false, null);
            _delOnBought();
        }
        _delOnBought = null;
    }

    /// <summary>
    /// Same sequence as DelGoldBought for mana.
    /// </summary>
    void DelManaBought()
    {
        Level.Instance.LevelSave2Server();
        CgBuyResource msg = new CgBuyResource(MapDataCollection.PlayerId, 2, _resourceBoughtResourceNum, _resourceBoughtCost);
        NetMessageCenter.Instance.AddMessage(msg);
        Level.Instance.PlayerRole.ResourceManager.AddMana(_resourceBoughtResourceNum);
        if (_delOnBought != null)
        {
            ManaCost(Mana, false, null);
            _delOnBought();
        }
        _delOnBought = null;
    }

    /// <summary>
    /// Same sequence as DelGoldBought for soul.
    /// </summary>
    void DelSoulBought()
    {
        Level.Instance.LevelSave2Server();
        CgBuyResource msg = new CgBuyResource(MapDataCollection.PlayerId, 4, _resourceBoughtResourceNum, _resourceBoughtCost);
        NetMessageCenter.Instance.AddMessage(msg);
        Level.Instance.PlayerRole.ResourceManager.AddSoul(_resourceBoughtResourceNum);
        if (_delOnBought != null)
        {
            SoulCost(Soul, null);
            _delOnBought();
        }
        _delOnBought = null;
    }

    /// <summary>
    /// Queues and credits each half of the combined purchase only when that shortfall is positive,
    /// so a resource that wasn't short is not bought.
    /// </summary>
    void DelSoulAndManaBought()
    {
        Level.Instance.LevelSave2Server();
        if (_resourceBoughtResourceNum > 0)
        {
            CgBuyResource msg = new CgBuyResource(MapDataCollection.PlayerId, 4, _resourceBoughtResourceNum, _resourceBoughtCost);
            NetMessageCenter.Instance.AddMessage(msg);
            Level.Instance.PlayerRole.ResourceManager.AddSoul(_resourceBoughtResourceNum);
        }
        if (_resourceBoughtResourceNum2 > 0)
        {
            CgBuyResource msg = new CgBuyResource(MapDataCollection.PlayerId, 2, _resourceBoughtResourceNum2, _resourceBoughtCost2);
            NetMessageCenter.Instance.AddMessage(msg);
            Level.Instance.PlayerRole.ResourceManager.AddMana(_resourceBoughtResourceNum2);
        }
        if (_delOnBought != null)
        {
            SoulCost(Soul, null);
            ManaCost(Mana, false, null);
            _delOnBought();
        }
        _delOnBought = null;
    }

    /// <summary>
    /// idx is the trailing value passed when the box was opened, cast back to a cost type. The
    /// resource cases reset the context so OnCostCrystal treats the spend as a plain purchase,
    /// charge the stored price with the matching bought handler, then flush queued messages. The
    /// crystal case opens the store view instead.
    /// </summary>
    public void OnEnterResourceBought(int idx)
    {
        CostType cType = (CostType)idx;
        switch (cType)
        {
            case CostType.Gold:
                costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
                costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
                Level.Instance.PlayerRole.ResourceManager.CrystalCost(_resourceBoughtCost, DelGoldBought);
                NetMessageCenter.Instance.Flush();
                break;
            case CostType.Mana:
                costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
                costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
                Level.Instance.PlayerRole.ResourceManager.CrystalCost(_resourceBoughtCost, DelManaBought);
                NetMessageCenter.Instance.Flush();
                break;
            case CostType.Soul:
                costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
                costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
                Level.Instance.PlayerRole.ResourceManager.CrystalCost(_resourceBoughtCost, DelSoulBought);
                NetMessageCenter.Instance.Flush();
                break;
            case CostType.Crystal:
                // If no store view is found, nothing happens.
                ViewStoreBuilding viewStoreBuilding = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                if (viewStoreBuilding != null)
                {
                    viewStoreBuilding.SetStoreType(ViewStore.StoreType.Treasure);
                    viewStoreBuilding.ActiveAnim(true);
                }
                break;
        }
    }

    /// <summary>
    /// Confirm handler for the combined box: charges both crystal prices together, with
    /// DelSoulAndManaBought as the callback.
    /// </summary>
    public void OnEnterResourceBoughtSoulAndMana(int idx)
    {
        costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
        costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;

        Level.Instance.PlayerRole.ResourceManager.CrystalCost(_resourceBoughtCost + _resourceBoughtCost2, DelSoulAndManaBought);
        NetMessageCenter.Instance.Flush();
    }

    /// <summary>
    /// Crystals spent while an event runs; OnCostCrystal adds to it, and AddSyncEventCostCrystalMsg
    /// sends it and resets it.
    /// </summary>
    private int _lastEventCostCrystal;

    /// <summary>
    /// Sends the accumulated event spend as one message and zeroes it. Example: spends of 10 and 25
    /// during an event produce a single message for 35; with nothing spent, no message is queued.
    /// </summary>
    public void AddSyncEventCostCrystalMsg()
    {
        if (_lastEventCostCrystal > 0)
        {
            NetMessageCenter.Instance.AddMessage(MapChangesetCollection.Instance().encoder.CreateAndFillCostCrystals(_lastEventCostCrystal, Message.RecordMessageEncoder.CostCrystalsType.none));
        }
        _lastEventCostCrystal = 0;
    }

    private void AddEventCostCrystal(int cost)
    {
        _lastEventCostCrystal += cost;
    }

    /// <summary>
    /// Called by CrystalCost before the balance is lowered. While an event runs, the cost is only
    /// accumulated. Otherwise the level is saved and the message for
    /// costCrystalsContex.costEventType is sent. In every case the context ends at normal/none.
    /// </summary>
    private void OnCostCrystal(int cost)
    {
        costCrystalsContex.cost = cost;
        if (EventManage.Instance.GetEventRun)
        {
            AddEventCostCrystal(cost);
            costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
            costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
        }
        else
        {
            Level.Instance.LevelSave2Server();
            switch (costCrystalsContex.costEventType)
            {
                case Message.RecordMessageEncoder.CostCrystalsEventType.normal:
                    // A normal spend with no specific cost type just flushes queued messages; any
                    // other cost type is reported with its amount at once.
                    if (costCrystalsContex.normalCostType == Message.RecordMessageEncoder.CostCrystalsType.BuyEquipmentStorageCount)
                    {
                        InventoryManager.SendAddEquipmentSlotToServer();
                    }
                    else if (costCrystalsContex.normalCostType != RecordMessageEncoder.CostCrystalsType.none)
                    {
                        NetMessageCenter.Instance.SendMessageImmediately(MapChangesetCollection.Instance().encoder.CreateAndFillCostCrystals(cost, costCrystalsContex.normalCostType));
                    }
                    else
                    {
                        NetMessageCenter.Instance.Flush();
                    }
                    break;
                // Uses the building info and cost stored in the context, so callers must set
                // costCrystalsbuildingInfo before spending.
                case Message.RecordMessageEncoder.CostCrystalsEventType.speedupBuilding:
                    if (!EventManage.Instance.GetEventRun)
                    {
                        NetMessageCenter.Instance.SendMessageImmediately(MapChangesetCollection.Instance().encoder.CreateAndFillFinishBuildOrUpgradeBuildingMessage(
                                                costCrystalsContex.costCrystalsbuildingInfo.Uid, costCrystalsContex.cost, Message.RecordMessageEncoder.FinishBuildType.costCrystals));
                    }
                    break;
                // Reads leftTime and techId from the context, along with the current time in
                // seconds since the start of today.
                case Message.RecordMessageEncoder.CostCrystalsEventType.startupTech:
                    Message.AbstractNetMessage msg = MapChangesetCollection.Instance().encoder.CreateAndFillStartResearchMessage(costCrystalsContex.leftTime,
                                                           TimerManager.GetSecondFromTodayDateTime(), costCrystalsContex.techId);
                    NetMessageCenter.Instance.SendMessageImmediately(msg);
                    break;
                case Message.RecordMessageEncoder.CostCrystalsEventType.speedupTech:
                    NetMessageCenter.Instance.SendMessageImmediately(MapChangesetCollection.Instance().encoder.CreateAndFillFinishResearchMessage(costCrystalsContex.cost, Message.RecordMessageEncoder.FinishResearchType.costCrystals, costCrystalsContex.techId));
                    break;
                case Message.RecordMessageEncoder.CostCrystalsEventType.speedupTrain:
                    NetMessageCenter.Instance.Flush();
                    break;
                // The hero id field is filled from the context's heroType, with the experience
                // from addExp.
                case Message.RecordMessageEncoder.CostCrystalsEventType.AddHeroExp:
                    Message.CgHeroAddExpCost msgAddHeroExpCost = new Message.CgHeroAddExpCost();
                    msgAddHeroExpCost.PlayerId = MapDataCollection.PlayerId;
                    msgAddHeroExpCost.HeroUid = costCrystalsContex.heroType;
                    msgAddHeroExpCost.AddExp = costCrystalsContex.addExp;
                    NetMessageCenter.Instance.SendMessageImmediately(msgAddHeroExpCost);
                    break;
            }
        }
        // The reset at the end keeps the next CrystalCost from reusing this purpose unless its
        // caller sets one again.
        costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
        costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.none;
    }
    #endregion

    #region 钻石<->资源转换
    /// <summary>
    /// 升级、建造加速
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static int NeedCostCrystal2Speed(float time)
    {
        // Non-positive times still cost the minimum of 1.
        if (time <= 0f)
        {
            return 1;
        }

        // Rounds seconds up to whole minutes: 120 gives 2, and 125 gives 2 plus 1 for the
        // remainder, 3.
        int needMins = (int)(time / 60);
        if (time % 60 > 0)
        {
            needMins++;
        }
        DebugLog.LogWarning("NeedCostCrystal2Speed " + needMins);
        return GameFuncTools.GetCrystalByTime(needMins);
    }

    /// <summary>
    /// 购买金币
    /// </summary>
    /// <param name="gold"></param>
    /// <returns></returns>
    public static int NeedCostCrystal2Gold(float gold)
    {
        // Rounds a fractional shortfall up before pricing, so 200.3 gold is priced as 201.
        return GameFuncTools.GetCrystalByResource(Mathf.CeilToInt(gold));
    }

    /// <summary>
    /// 购买魔法
    /// </summary>
    /// <param name="energy"></param>
    /// <returns></returns>
    public static int NeedCostCrystal2Energy(float energy)
    {
        return GameFuncTools.GetCrystalByResource(Mathf.CeilToInt(energy));
    }

    /// <summary>
    /// 购买魂魄
    /// </summary>
    /// <param name="soul"></param>
    /// <returns></returns>
    public static int NeedCostCrystal2Soul(float soul)
    {
        return GameFuncTools.GetCrystalBySoul(Mathf.CeilToInt(soul));
    }
    #endregion

    #region PVP
    /// <summary>
    /// The ceilings are set once in InitLoot; the looted counters grow with each AddLoot call and
    /// are reset only by InitLoot.
    /// </summary>
    private int _avaiableLootGoldCeiling;
    private int _avaiableLootManaCeiling;
    private float _lootedGold;
    private float _lootedMana;

    /// <summary>
    /// Resets the looted counters, initialises the buildings' lootable amounts and captures their
    /// totals as ceilings. In PVP only this manager's registered buildings are initialised;
    /// otherwise every building of the defending role is.
    /// </summary>
    public void InitLoot(int baseDiffLv)
    {
        // Looted counters are zeroed before the ceilings are captured, so a fresh attack starts
        // from nothing taken.
        _lootedGold = 0f;
        _lootedMana = 0f;
        if (LevelStageConfig.Pvp)
        {
            if (_mainStorage != null)
            {
                _mainStorage.InitLoot(baseDiffLv);
            }

            foreach (BuildingGoldStorage storage in _goldStorageList)
            {
                storage.InitLoot(baseDiffLv);
            }

            foreach (BuildingGoldMine source in _goldSourceList)
            {
                source.InitLoot(baseDiffLv);
            }

            foreach (BuildingManaStorage storage in _manaStorageList)
            {
                storage.InitLoot(baseDiffLv);
            }

            foreach (BuildingManaSource source in _manaSourceList)
            {
                source.InitLoot(baseDiffLv);
            }
        }
        else
        {
            foreach (BuildingBase building in Level.Instance.DefendRole.BuildingList)
            {
                building.InitLoot(baseDiffLv);
            }
        }
        // Captured after the buildings are initialised; AvailableLootGold reads 0 outside Attack
        // mode, so the gold ceiling is 0 if InitLoot runs then.
        _avaiableLootGoldCeiling = AvailableLootGold;
        _avaiableLootManaCeiling = AvailableLootMana;
    }

    public int AvaiableLootGoldCeiling
    {
        get { return _avaiableLootGoldCeiling; }
    }

    public int AvaiableLootManaCeiling
    {
        get { return _avaiableLootManaCeiling; }
    }

    /// <summary>
    /// Returns 0 outside Attack mode. In PVP it sums this manager's registered main building, gold
    /// storages and mines; otherwise it sums every building of the defending role. The float total
    /// is truncated to an int.
    /// </summary>
    public int AvailableLootGold
    {
        get
        {
            float gold = 0;
            if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
            {
                if (LevelStageConfig.Pvp)
                {
                    if (_mainStorage != null)
                    {
                        gold = _mainStorage.avaiableLootGold;
                    }

                    foreach (BuildingGoldStorage storage in _goldStorageList)
                    {
                        gold += storage.avaiableLootGold;
                    }

                    foreach (BuildingGoldMine source in _goldSourceList)
                    {
                        gold += source.avaiableLootGold;
                    }
                }
                else
                {
                    foreach (BuildingBase building in Level.Instance.DefendRole.BuildingList)
                    {
                        gold += building.avaiableLootGold;
                    }
                }
            }
            return (int)gold;
        }
    }

    /// <summary>
    /// Unlike AvailableLootGold, this does not check the game mode. It uses the same PVP split over
    /// mana buildings and truncates the total.
    /// </summary>
    public int AvailableLootMana
    {
        get
        {
            float mana = 0;
            if (LevelStageConfig.Pvp)
            {
                if (_mainStorage != null)
                {
                    mana = _mainStorage.avaiableLootMana;
                }

                foreach (BuildingManaStorage storage in _manaStorageList)
                {
                    mana += storage.avaiableLootMana;
                }

                foreach (BuildingManaSource source in _manaSourceList)
                {
                    mana += source.avaiableLootMana;
                }
            }
            else
            {
                foreach (BuildingBase building in Level.Instance.DefendRole.BuildingList)
                {
                    mana += building.avaiableLootMana;
                }
            }
            return (int)mana;
        }
    }

    public float LootedGold { get { return _lootedGold; } }

    public float LootedMana { get { return _lootedMana; } }

    /// <summary>
    /// Counts the full loot as taken, then credits it through the player role's manager; AddGold's
    /// leftover is not used, so loot that doesn't fit still adds to _lootedGold.
    /// </summary>
    public void AddLootGold(float loot)
    {
        _lootedGold += loot;
        Level.Instance.PlayerRole.ResourceManager.AddGold(loot);
    }

    /// <summary>
    /// Same as AddLootGold for mana; any overflow returned by AddMana is ignored.
    /// </summary>
    public void AddLootMana(float loot)
    {
        _lootedMana += loot;
        Level.Instance.PlayerRole.ResourceManager.AddMana(loot);
    }
    #endregion
}
