/*
 * Sends rune requests to the server and applies the answers to the role's state. Each Send method
 * builds a request with MapDataCollection.PlayerId and sends it immediately. The answer reaches
 * OnNetworkMessage only while RegisterListener is in effect. A successful hero answer changes two
 * things: the saved HeroInfo record, through SetHeroSlot, and the live hero's runeManager, when
 * that hero exists. A building answer goes through SetBuildingRune. The 1213 push changes a
 * building's rune without sending any RuneMsg.
 */
using Message;

/// <summary>
/// Sends the rune requests of one role (1201 to 1216) and applies the server's answers to its heroes
/// and buildings; every answer is then reported as a RuneMsg on the GUI hub, with the server's
/// result code (1 success, 2 failed) in ParamInt.
/// </summary>
public class RuneMessageManager
{
    /// <summary>
    /// Each answer's Result byte is compared with this; any other value leaves hero and building
    /// state unchanged but is still passed on to RuneMsg.
    /// </summary>
    private const byte ResultSuccess = 1;

    /// <summary>
    /// Supplies the HeroInfoList, the hero summon manager and the buildings that every answer
    /// updates.
    /// </summary>
    private readonly Role _role;

    public RuneMessageManager(Role role)
    {
        _role = role;
    }

    #region MessageCenter
    public void RegisterListener()
    {
        // Pair this with UnRegisterListener; the same method group is passed to both so that the
        // removal matches.
        MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    public void UnRegisterListener()
    {
        MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
    }
    #endregion

    #region 发送
    /// <summary>
    /// 符文升级 (1201)
    /// </summary>
    public void SendUpgradeRune(int baseRuneId, int count, int costMana, int costSoul)
    {
        // The answer comes back as type 1202 and is only reported, because no local state changes
        // on an upgrade.
        NetMessageCenter.Instance.SendMessageImmediately(new CgUpgradeRune(MapDataCollection.PlayerId, baseRuneId, count, costMana, costSoul));
    }

    /// <summary>
    /// 解锁英雄符文槽 (1203)
    /// </summary>
    public void SendUnlockHeroRuneSlot(int heroName, int slotId, int costSoul)
    {
        // slotId is narrowed to a byte, so slot ids are expected to stay within 0 to 255.
        NetMessageCenter.Instance.SendMessageImmediately(new CgUnlockHeroRuneSlot(MapDataCollection.PlayerId, heroName, (byte)slotId, costSoul));
    }

    /// <summary>
    /// 英雄装备符文 (1205)
    /// </summary>
    public void SendEquipRuneToHero(int heroName, int slotId, int runeId)
    {
        // The request takes runeId before heroName, unlike this method's own argument order; the
        // answer is 1206.
        NetMessageCenter.Instance.SendMessageImmediately(new CgEquipRuneToHero(MapDataCollection.PlayerId, runeId, heroName, (byte)slotId));
    }

    /// <summary>
    /// 英雄卸下符文 (1207)
    /// </summary>
    public void SendRemoveRuneToHero(int heroName, int slotId, int runeId, int costMana, int costSoul)
    {
        // Its answer, 1208, empties the slot both in the saved record and on the live hero.
        NetMessageCenter.Instance.SendMessageImmediately(new CgDisboardRuneToHero(MapDataCollection.PlayerId, heroName, (byte)slotId, costMana, costSoul));
    }

    /// <summary>
    /// 建筑装备符文 (1209)
    /// </summary>
    public void SendEquipRuneToBuilding(int buildingId, int runeId)
    {
        NetMessageCenter.Instance.SendMessageImmediately(new CgEquipRuneToBuilding(MapDataCollection.PlayerId, buildingId, runeId));
    }

    /// <summary>
    /// 建筑卸下符文 (1211)
    /// </summary>
    public void SendRemoveRuneToBuilding(int buildingId, int runeId, int costMana, int costSoul)
    {
        // The request takes runeId before buildingId; the answer is 1212.
        NetMessageCenter.Instance.SendMessageImmediately(new CgDisboardRuneToBuilding(MapDataCollection.PlayerId, runeId, buildingId, costMana, costSoul));
    }
    #endregion

    #region 接收
    /// <summary>
    /// Receives every network message: bodies that are not AbstractNetMessage, and types with no
    /// case below, are ignored.
    /// </summary>
    private void OnNetworkMessage(MsgBase msg)
    {
        AbstractNetMessage data = msg.msgBody as AbstractNetMessage;
        if (data == null)
        {
            return;
        }

        // Each case casts by Type alone, so the body class must match its type number or the cast
        // throws.
        switch (data.Type)
        {
            case 1202:
                {
                    GcUpgradeRuneResult result = (GcUpgradeRuneResult)data;
                    RuneMsg.SendOperateResultMessage(RuneMsg.RuneOperateType.UpgradeRune, result.Result);
                }
                break;
            case 1204:
                {
                    GcUnlockHeroRuneSlotResult result = (GcUnlockHeroRuneSlotResult)data;
                    if (result.Result == ResultSuccess)
                    {
                        // A rune id of -1 records the slot as unlocked and empty; the record
                        // changes even when no live hero exists.
                        SetHeroSlot(result.HeroName, result.SlotId, true, -1);
                        HeroBase hero = GetHero(result.HeroName);
                        if (hero != null)
                        {
                            hero.runeManager.SetUnlockSlot(result.SlotId);
                        }
                    }
                    RuneMsg.SendOperateResultMessage(RuneMsg.RuneOperateType.UnlockHeroRuneSlot, result.Result);
                }
                break;
            case 1206:
                {
                    GcEuiptRuneToHeroResult result = (GcEuiptRuneToHeroResult)data;
                    if (result.Result == ResultSuccess)
                    {
                        // The record keeps the slot unlocked and stores the equipped rune id, so
                        // the next FillData shows it.
                        SetHeroSlot(result.HeroName, result.SlotId, true, result.RuneId);
                        HeroBase hero = GetHero(result.HeroName);
                        if (hero != null)
                        {
                            hero.runeManager.AssembleRune(result.SlotId, result.RuneId);
                        }
                    }
                    RuneMsg.SendOperateResultMessage(RuneMsg.RuneOperateType.EuiptHeroRune, result.Result);
                }
                break;
            case 1208:
                {
                    GcDisboardRuneToHeroResult result = (GcDisboardRuneToHeroResult)data;
                    if (result.Result == ResultSuccess)
                    {
                        SetHeroSlot(result.HeroName, result.SlotId, true, -1);
                        HeroBase hero = GetHero(result.HeroName);
                        // GetSlotAtIdx is checked for null before DeAssemble, which removes the
                        // rune's effect and resets the slot's rune id to 0.
                        if (hero != null && hero.runeManager.GetSlotAtIdx(result.SlotId) != null)
                        {
                            hero.runeManager.GetSlotAtIdx(result.SlotId).DeAssemble();
                        }
                    }
                    RuneMsg.SendOperateResultMessage(RuneMsg.RuneOperateType.RemoveHeroRune, result.Result);
                }
                break;
            case 1210:
                {
                    GcEquipRuneToBuildingResult result = (GcEquipRuneToBuildingResult)data;
                    if (result.Result == ResultSuccess)
                    {
                        SetBuildingRune(result.BuildingId, result.RuneId);
                    }
                    RuneMsg.SendOperateResultMessage(RuneMsg.RuneOperateType.EuiptBuildingRune, result.Result);
                }
                break;
            case 1212:
                {
                    GcDisboardRuneToBuildingResult result = (GcDisboardRuneToBuildingResult)data;
                    if (result.Result == ResultSuccess)
                    {
                        // -1 makes SetBuildingRune call DeAssembleAll.
                        SetBuildingRune(result.BuildingId, -1);
                    }
                    RuneMsg.SendOperateResultMessage(RuneMsg.RuneOperateType.RemoveBuildingRune, result.Result);
                }
                break;
            case 1213:
                {
                    // 服务器下发建筑符文信息
                    GcBuildingRuneInfo info = (GcBuildingRuneInfo)data;
                    // A server push with no Result: it is applied as it stands, and a negative
                    // RuneIdEquiped empties the building.
                    SetBuildingRune(info.BuildingId, info.RuneIdEquiped);
                }
                break;
        }
    }

    private HeroBase GetHero(int heroName)
    {
        // The wire value is cast straight to the HeroName enum.
        return _role.GetHeroSummonManager().GetHeroByType((AutoGenerate.Type.HeroName)heroName);
    }

    /// <summary>
    /// Keeps the role's hero record in step, so the slot survives the next FillData of the hero.
    /// </summary>
    private void SetHeroSlot(int heroName, byte slotId, bool unlocked, int runeId)
    {
        // With no saved record for the hero nothing is stored, and the caller still updates the
        // live hero.
        HeroInfo info = _role.HeroInfoList.Find(item => item.HeroName == heroName);
        if (info == null)
        {
            return;
        }
        // A missing slot entry is appended. For example, unlocking slot 2 when the list holds only
        // slot 1 adds (2, true, -1); an existing entry is overwritten in place.
        HeroSlotInfoMarco slot = info.heroSlotInfoList.Find(item => item.SlotId == slotId);
        if (slot == null)
        {
            info.heroSlotInfoList.Add(new HeroSlotInfoMarco(slotId, unlocked, runeId));
            return;
        }
        slot.Unlocked = unlocked;
        slot.RuneIdEquiped = runeId;
    }

    /// <summary>
    /// A building has one rune slot; a negative id empties it.
    /// </summary>
    private void SetBuildingRune(int buildingId, int runeId)
    {
        BuildingBase building = _role.GetBuilding(buildingId);
        if (building == null)
        {
            return;
        }
        // Rune id 0 still counts as a rune here: SetBuildingRune(b, 5) assembles rune 5 into slot
        // 0, while -1 clears every slot.
        if (runeId >= 0)
        {
            building.runeManager.AssembleRune(0, runeId);
        }
        else
        {
            building.runeManager.DeAssembleAll();
        }
    }
    #endregion
}
