using System;
using System.Reflection;
using Message;
using UnityEngine;
using Xunit;

// Runes, equipment, the item bag and the gamble, from the village the server stand-in seeds: a
// hero, a sword in the equipment store, two potions (item 1), three hero runes (item 2) and a
// building rune (item 4) in the bag.
public class ItemTests
{
    const int Potion = 1;
    const int RuneItem = 2;

    public ItemTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    // Calls the handler a button of the view is wired to.
    static void Click(object view, string handler, int idx = 0)
    {
        view.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(view, new object[] { idx });
    }

    static PlayerVillage Record(GameServer server)
    {
        return server.Game.FindPlayer(MapDataCollection.PlayerId);
    }

    // The hero comes out of the shrine a few frames after the village shows.
    static HeroBase ActiveHero()
    {
        TestGame.RunFramesUntil(() => Level.Instance.PlayerRole.CurActiveHero != null);
        return Level.Instance.PlayerRole.CurActiveHero;
    }

    static RecordHeroInfoMacro HeroRecord(GameServer server, HeroBase hero)
    {
        return Array.Find(Record(server).RoleRecord.HeroInfoList, h => h.HeroName == (int)hero.HeroName);
    }

    static int ServerCount(GameServer server, int itemId)
    {
        ItemMacro item = Record(server).Items.Find(x => x.ItemId == itemId);
        return item == null ? 0 : item.Count;
    }

    [Fact]
    public void BagItemsAreSoldUsedAndTheBagExpandedOnBothSides()
    {
        GameServer server = TestGame.Boot();
        try
        {
            Role role = Level.Instance.PlayerRole;
            ItemBagManager bag = role.ItemBagManager;
            Assert.Equal(3, bag.GetItemCountById(RuneItem));
            int gold = role.ResourceManager.Gold;
            int mana = role.ResourceManager.Mana;

            bag.SellItem(RuneItem, 1);
            TestGame.RunFramesUntil(() => bag.GetItemCountById(RuneItem) == 2 && !MsgTools.Instance.IsWait());
            Assert.Equal(2, ServerCount(server, RuneItem));
            Assert.Equal(gold + ItemBagManager.ItemPrice, role.ResourceManager.Gold);
            Assert.Equal(mana + ItemBagManager.ItemPrice, role.ResourceManager.Mana);
            Assert.Equal(role.ResourceManager.Gold, TestGame.ServerResource(server, true));
            Assert.Equal(role.ResourceManager.Mana, TestGame.ServerResource(server, false));

            bag.UseItem(Potion);
            TestGame.RunFramesUntil(() => bag.GetItemCountById(Potion) == 1);
            Assert.Equal(1, ServerCount(server, Potion));

            // The bag view's expand, confirmed: the crystals are paid and the bag grows to the
            // next row of the expand table.
            ViewItemBag view = (ViewItemBag)UIManager.Instance.GetViewByType(typeof(ViewItemBag));
            int crystal = role.Crystal;
            TestGame.RunFramesUntil(() => !MsgTools.Instance.IsWait());
            Click(view, "OnExpandConfirmed");
            TestGame.RunFramesUntil(() => bag.CurrentSlot == 25);
            Assert.Equal(25, Record(server).ItemBagSlotCount);
            Assert.Equal(crystal - 100, role.Crystal);
            Assert.Equal(role.Crystal, Record(server).RoleRecord.Crystal);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A potion used from the hero's item view on the hero a stage battle left hurt heals half the
    /// life of his level (its table row's part), here and in the server's record of him.
    /// </summary>
    [Fact]
    public void APotionHealsTheHeroABattleHurtOnBothSides()
    {
        GameServer server = TestGame.Boot();
        try
        {
            HeroBase hero = ActiveHero();
            int life = hero.Life;
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnAttack"));
            TestGame.RunFramesUntil(() => GameObject.Find("UIRoot/Camera/ViewStageMenu/StageButton") != null);
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewStageMenu/StageButton"));
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_002" && Level.Instance != null && Level.Instance.IsInited());
            SceneAttack scene = (SceneAttack)Level.Instance.gameScene;
            scene.SetSelType(UnitManager.SelType.Hero, (int)hero.HeroName);
            scene.sceneMap.screenDrag.touchEndCallBack(new Vector3(10, 0, 20));
            TestGame.RunFramesUntil(() => Level.Instance.PlayerRole.Troops.dropedHero != null && Level.Instance.PlayerRole.Troops.dropedHero.HP < life / 2);
            scene.AttackView.OnSurrenderConfirm(0);
            TestGame.RunFramesUntil(() => Record(server).RoleRecord.HeroInfoList[0].Life < life / 2);
            // The end report's stars play out before its continue leads home.
            for (int i = 0; i < 200; i++)
            {
                PlayerLoop.RunFrame();
            }
            Assert.True(UICamera.Click(GameObject.Find("UIRoot/Camera/ViewBattleEndReport/btnContinue")));
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_001" && Level.Instance.IsInited());
            hero = ActiveHero();
            int hurt = HeroRecord(server, hero).Life;

            ViewHeroItemUse view = (ViewHeroItemUse)UIManager.Instance.GetViewByType(typeof(ViewHeroItemUse));
            view.OpenView(hero, Potion);
            Click(view, "OnBtnUseClicked");
            TestGame.RunFramesUntil(() => Level.Instance.PlayerRole.ItemBagManager.GetItemCountById(Potion) == 1 && !MsgTools.Instance.IsWait());
            Assert.Equal(hurt + life / 2, HeroRecord(server, hero).Life);
            Assert.True(hero.HP >= hurt + life / 2);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void ARuneFromTheBagIsEquippedToAnOpenHeroSlotAndOnlyThere()
    {
        GameServer server = TestGame.Boot();
        try
        {
            HeroBase hero = ActiveHero();
            ItemBagManager bag = Level.Instance.PlayerRole.ItemBagManager;
            ViewRuneEquip view = (ViewRuneEquip)UIManager.Instance.GetViewByType(typeof(ViewRuneEquip));
            view.OpenByHeroRune(hero, 0);

            // Slot 0 asks for level 1 and no soul, so it is open: the bag's rune is selected.
            Assert.True(view.RootSelectRune.activeSelf);
            Click(view, "OnOperateButtonClicked", (int)RuneMsg.RuneOperateType.EuiptHeroRune);
            TestGame.RunFramesUntil(() => hero.runeManager.GetSlotAtIdx(0).HasRuneInSlot());
            Assert.Equal(101, hero.runeManager.GetSlotAtIdx(0).RuneId);
            HeroSlotInfoMarco slot = HeroRecord(server, hero).HeroSlotList[0];
            Assert.Equal(101, slot.RuneIdEquiped);
            Assert.Equal(2, bag.GetItemCountById(RuneItem));
            Assert.Equal(2, ServerCount(server, RuneItem));

            // Slot 1 asks for level 2: a level 1 hero is told so and is offered no unlock.
            Click(view, "OnPageButton", 1);
            Assert.True(hero.runeManager.IsSlotLock(1));
            Assert.False(view.ButtonOperate.gameObject.activeSelf);

            // Level 2 from the store's EXP row, and an arena built from the store to hold souls.
            Role role = Level.Instance.PlayerRole;
            ViewStoreBuilding store = (ViewStoreBuilding)UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding));
            store.selHero = hero;
            store.SetStoreType(ViewStore.StoreType.EXP);
            store.ActiveAnim(true);
            Click(store.expStore, "OnBought", role.GetHeroSummonManager().getHeroList().IndexOf(hero));
            Assert.Equal(2, hero.HeroLevel);
            BuildingBase arena = ((SceneBuilding)Level.Instance.gameScene).BuildABuilding((int)AutoGenerate.Type.BuildingType.Arena);
            UICamera.Click(Level.Instance.menuBuild.btnOk.gameObject);
            TestGame.RunFramesUntil(() => Record(server).FindBuilding(arena.id) != null);
            TestGame.Pass(arena.GetBuildingDefines().BuildingTime + 1);
            TestGame.RunFramesUntil(() => role.ResourceManager.SoulCapacity == 100);

            // The treasure row's full souls, confirmed in its cost box: the server keeps them as
            // souls, not as mana.
            int mana = TestGame.ServerResource(server, false);
            store.SetStoreType(ViewStore.StoreType.Treasure);
            store.ActiveAnim(true);
            ItemTreasureButton souls = null;
            TestGame.RunFramesUntil(() => (souls = (ItemTreasureButton)store.treasureStore.GetItemButtons.Find(b => ((ItemTreasureButton)b).bg.spriteName.StartsWith("Soul_full"))) != null);
            UICamera.Click(souls.btnSelect.gameObject);
            PlayerLoop.RunFrame();
            UICamera.Click(((MessageBoxCost)MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.Cost)).btnOk.gameObject);
            TestGame.RunFramesUntil(() => role.ResourceManager.Soul == 100 && !MsgTools.Instance.IsWait());
            TestGame.RunFramesUntil(() => NetMessageCenter.Instance.IsAllMsgReceived());
            Assert.Equal(100, Record(server).BattleSoul);
            Assert.Equal(mana, TestGame.ServerResource(server, false));

            // Slot 1 now offers its unlock; confirmed, it takes the slot's 100 souls here and there.
            view.OpenByHeroRune(hero, 1);
            Click(view, "OnOperateButtonClicked", (int)RuneMsg.RuneOperateType.UnlockHeroRuneSlot);
            PlayerLoop.RunFrame();
            UICamera.Click(((MessageBoxOkCancelPrice)MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.OkCancelPrice)).btnOk.gameObject);
            TestGame.RunFramesUntil(() => !hero.runeManager.IsSlotLock(1));
            TestGame.RunFramesUntil(() => NetMessageCenter.Instance.IsAllMsgReceived());
            Assert.Equal(0, role.ResourceManager.Soul);
            Assert.Equal(0, Record(server).BattleSoul);

            // A building's open slot offers the bag's building rune, not the hero rune, and takes it.
            BuildingBase shrine = Level.Instance.PlayerRole.GetBuildingByType((int)AutoGenerate.Type.BuildingType.Shrine);
            view.OpenByBuilding(shrine);
            Assert.True(view.ButtonOperate.gameObject.activeSelf);
            Assert.True(view.RootSelectRune.activeSelf);
            Assert.Equal(new[] { 201 }, bag.GetCanUsedRuneItems(shrine).ConvertAll(rune => rune.id));
            Click(view, "OnOperateButtonClicked", (int)RuneMsg.RuneOperateType.EuiptBuildingRune);
            TestGame.RunFramesUntil(() => shrine.GetRuneEquipId() == 201);
            TestGame.RunFramesUntil(() => Record(server).FindBuilding(shrine.id).RuneIdEquiped == 201);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void ARuneOfTheBagIsUpgradedToTheRuneOfTheNextLevel()
    {
        GameServer server = TestGame.Boot();
        try
        {
            // Using the bag's rune opens the upgrade with the whole stack, the next level's rune below.
            ViewRuneUpgrade view = (ViewRuneUpgrade)UIManager.Instance.GetViewByType(typeof(ViewRuneUpgrade));
            view.OpenView(RuneItem);
            Assert.Equal(101, view.runeId);
            Assert.Equal(3, view.currCount);
            Assert.Equal("2", view.upgradedRune.LabelLevel.text);

            // The upgrade, once its mana and soul are paid: the server's result shows the level 2 rune.
            view.GetType().GetMethod("UpgradeConfirm", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, null);
            ViewRuneUpgradeResult result = (ViewRuneUpgradeResult)UIManager.Instance.GetViewByType(typeof(ViewRuneUpgradeResult));
            TestGame.RunFramesUntil(() => result.Title.text == "INFO_CRAFT_SUCCESS");
            Assert.Equal("2", result.runeBtn.LabelLevel.text);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void ABoughtRuneIsPaidInCrystalsAndPutInTheBagFromTheDropList()
    {
        GameServer server = TestGame.Boot();
        try
        {
            Role role = Level.Instance.PlayerRole;
            ItemBagManager bag = role.ItemBagManager;
            // The store's rune page.
            ViewStoreBuilding view = (ViewStoreBuilding)UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding));
            view.SetStoreType(ViewStore.StoreType.Rune);
            view.ActiveAnim(true);
            PanelRuneStore store = view.RuneStore;
            int crystal = role.Crystal;

            // The store's one row: one level 1 rune for 50 crystals, confirmed in its price box.
            Click(store, "OnBuyRuneItem", 1);
            Click(store, "OnBuyRune", 1);
            TestGame.RunFramesUntil(() => bag.UntreatedItems.Count == 1);
            Assert.Equal(RuneItem, bag.UntreatedItems[0].ItemId);
            Assert.Equal(crystal - 50, role.Crystal);
            Assert.Equal(role.Crystal, Record(server).RoleRecord.Crystal);

            // The drop list opened with the rune; storing all puts it in the bag.
            ViewDropList drops = (ViewDropList)UIManager.Instance.GetViewByType(typeof(ViewDropList));
            TestGame.RunFramesUntil(() => !MsgTools.Instance.IsWait());
            Click(drops, "OnStorageAllItems");
            TestGame.RunFramesUntil(() => bag.GetItemCountById(RuneItem) == 4 && bag.UntreatedItems.Count == 0);
            Assert.Equal(4, ServerCount(server, RuneItem));
            Assert.Empty(Record(server).UntreatedItems);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void TheStoresSwordIsWornByThePriestTheStoreExpandedAndTheSwordSold()
    {
        GameServer server = TestGame.Boot();
        try
        {
            Role role = Level.Instance.PlayerRole;
            InventoryManager inventory = role.InvetoryManager;
            // The sword is not the swordman's alone: the priest, hired with the village's gold, wears it.
            role.GetHeroSummonManager().SummonHero(AutoGenerate.Type.HeroName.Priest);
            TestGame.RunFramesUntil(() => role.CurActiveHero != null && role.CurActiveHero.HeroName == AutoGenerate.Type.HeroName.Priest);
            HeroBase hero = role.CurActiveHero;
            // The hero manage page's inventory.
            ViewInventoryMain view = (ViewInventoryMain)UIManager.Instance.GetViewByType(typeof(ViewInventoryMain));
            view.OpenView(hero.Info);
            PanelInventory panel = view.inventoryMain;
            panel.RefreshItemsByData(null, InventoryFilterType.All);
            Assert.Equal(1, inventory.EquipmentCount);

            float dps = hero.BuffedDps;
            Click(panel, "OnEquipClicked", 1);
            Assert.Equal(1, hero.EquipmentPackage.EquipmentIndex);
            // The sword's DPS (its table row's, in the server's record) is the hero's.
            Assert.Equal(dps + 10f, hero.BuffedDps);
            TestGame.RunFramesUntil(() => HeroRecord(server, hero) != null && HeroRecord(server, hero).EquipmentIndex == 1);

            // The store's one paid slot, confirmed in its price box.
            int crystal = role.Crystal;
            Click(view, "Expand");
            Assert.Equal(21, inventory.CurrentSlot);
            Assert.Equal(crystal - 10, role.Crystal);
            TestGame.RunFramesUntil(() => Record(server).RoleRecord.MaxEquipmentCount == 21 && Record(server).RoleRecord.Crystal == role.Crystal);

            // Selling the worn sword takes it off the hero too.
            Click(panel, "OnSellEquipConfirm", 1);
            Assert.Equal(0, inventory.EquipmentCount);
            Assert.Equal(-1, hero.EquipmentPackage.EquipmentIndex);
            TestGame.RunFramesUntil(() => Record(server).RoleRecord.EquipmentInfoList.Length == 0 && HeroRecord(server, hero).EquipmentIndex == -1);
            // Its price reaches the server's storages as the HUD's.
            Assert.Equal(role.ResourceManager.Gold, TestGame.ServerResource(server, true));
            Assert.Equal(role.ResourceManager.Mana, TestGame.ServerResource(server, false));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void AWornSwordIsTakenOffAfterAnIndexWithNoItemWasAsked()
    {
        GameServer server = TestGame.Boot();
        try
        {
            HeroBase hero = ActiveHero();
            float dps = hero.BuffedDps;
            hero.EquipmentPackage.ChangeEquip((int)hero.HeroName, 1, true);
            Assert.Equal(dps + 10f, hero.BuffedDps);

            // An index the store has no item at keeps the sword on, and -1 then takes it off.
            hero.EquipmentPackage.ChangeEquip((int)hero.HeroName, 5, true);
            Assert.Equal(dps + 10f, hero.BuffedDps);
            hero.EquipmentPackage.ChangeEquip((int)hero.HeroName, -1, true);
            Assert.Equal(-1, hero.EquipmentPackage.EquipmentIndex);
            Assert.Equal(dps, hero.BuffedDps);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void AGambleTakenPutsTheRolledPieceInTheStoreHereAndOnTheServer()
    {
        GameServer server = TestGame.Boot();
        // The sword weighs nothing: the roll is the Lucky Charm.
        AutoGenerate.Data.EquipProperty sword = CharacterDefineData.Instance.Manager.EquipPropertyData.GetPropertyByKeyName(AutoGenerate.Type.EquipName.IronSword);
        sword.Weight = 0;
        try
        {
            // The seeded storages hold the gamble's price; the gold in them, here and on the server.
            Role role = Level.Instance.PlayerRole;
            role.ResourceManager.AddGold(ViewGamble.GambleCost);
            RecordBuildingInfoMacro storage = Record(server).Buildings.Find(b => b.BuildingType == (byte)AutoGenerate.Type.BuildingType.GoldStorage);
            Record(server).ResourceProducing.Find(r => r.Uid == storage.Uid).Gold += ViewGamble.GambleCost;
            int gold = role.ResourceManager.Gold;
            Assert.Equal(gold, TestGame.ServerResource(server, true));
            int count = role.InvetoryManager.EquipmentCount;

            // The Lucky House's tool bar opens the view; its gamble button rolls.
            ViewGamble view = (ViewGamble)UIManager.Instance.GetViewByType(typeof(ViewGamble));
            view.OpenView(null, ViewGamble.OpenType.Open4Gamble);
            PlayerLoop.RunFrame();
            Click(view, "OnGambleClick");
            Assert.Equal(gold - ViewGamble.GambleCost, role.ResourceManager.Gold);
            TestGame.RunFramesUntil(() => view.btnBag.gameObject.activeSelf);
            EquipmentInfo rolled = ViewGamble._equipmentInfo;

            Click(view, "OnPutEquipInStoreClick");
            TestGame.RunFramesUntil(() => role.InvetoryManager.EquipmentCount == count + 1 && ViewGamble._equipmentInfo == null);
            Assert.Contains(Record(server).RoleRecord.EquipmentInfoList, e => e.EquipId == rolled.EquipId && e.EquipName == rolled.EquipName);
            Assert.Empty(Record(server).UntreatedEquips);
            // The server took the gamble's gold too, so a restart doesn't give it back.
            Assert.Equal(gold - ViewGamble.GambleCost, TestGame.ServerResource(server, true));
            // The charm carries its table row's luck, as the server made it, and the HUD's luck is its.
            EquipmentInfo stored = role.InvetoryManager.GetEquipmentInfoList().Find(e => e.EquipId == rolled.EquipId);
            int luck = CharacterDefineData.Instance.Manager.EquipPropertyData.GetPropertyByKeyName(AutoGenerate.Type.EquipName.LuckyCharm).AddLuck[0];
            Assert.True(luck > 0);
            Assert.Equal(luck, stored.AddLuck);
            ViewInterface hud = (ViewInterface)UIManager.Instance.GetViewByType(typeof(ViewInterface));
            TestGame.RunFramesUntil(() => hud.playerLuck.text == luck.ToString());
        }
        finally
        {
            sword.Weight = 1;
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void TheGambleButtonStillRollsAfterTheStoreGrowsUnderTheDrawScreen()
    {
        GameServer server = TestGame.Boot();
        try
        {
            Role role = Level.Instance.PlayerRole;
            role.ResourceManager.AddGold(ViewGamble.GambleCost);
            ViewGamble view = (ViewGamble)UIManager.Instance.GetViewByType(typeof(ViewGamble));
            view.OpenView(null, ViewGamble.OpenType.Open4Gamble);
            PlayerLoop.RunFrame();

            // The store bought a slot bigger while the draw screen shows no roll.
            ViewInventoryMain inventory = (ViewInventoryMain)UIManager.Instance.GetViewByType(typeof(ViewInventoryMain));
            inventory.OpenView(null, true);
            Click(inventory, "Expand");
            PlayerLoop.RunFrame();

            Assert.True(UICamera.Click(view.btnBag.gameObject));
            PlayerLoop.RunFrame();
            Assert.NotNull(ViewGamble._equipmentInfo);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void PuttingTheSecondOfTwoPendingPiecesInTheBagLeavesTheFirstPending()
    {
        GameServer server = TestGame.Boot();
        try
        {
            // Two pieces from battles wait on the server; the second is put in the bag.
            long player = MapDataCollection.PlayerId;
            var create = new System.Collections.Generic.List<AbstractNetMessage> {
                new CgCreateEquipByName(player, (int)AutoGenerate.Type.EquipName.IronSword, (byte)InventoryManager.CreateEquipmentByNameReason.PVE),
                new CgCreateEquipByName(player, (int)AutoGenerate.Type.EquipName.IronSword, (byte)InventoryManager.CreateEquipmentByNameReason.PVE) };
            server.Game.Process(MapDataCollection.SessionId, create);
            int first = Record(server).UntreatedEquips[0].Equip.EquipId;
            int second = Record(server).UntreatedEquips[1].Equip.EquipId;
            server.Game.Process(MapDataCollection.SessionId, new System.Collections.Generic.List<AbstractNetMessage> {
                new CgDealWithNewEquipment(player, new[] { second }, (byte)InventoryManager.PendingEquipmentOperation.PutToBag) });

            Assert.Equal(first, Assert.Single(Record(server).UntreatedEquips).Equip.EquipId);
            Assert.Contains(Record(server).RoleRecord.EquipmentInfoList, e => e.EquipId == second);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void TheGambleAsksMoreGoldThanThePlayerHasAndRollsNothing()
    {
        GameServer server = TestGame.Boot();
        try
        {
            ResourceManager resources = Level.Instance.PlayerRole.ResourceManager;
            Assert.True(resources.Gold < ViewGamble.GambleCost);
            int gold = resources.Gold;
            ViewGamble._equipmentInfo = null;
            ViewGamble view = (ViewGamble)UIManager.Instance.GetViewByType(typeof(ViewGamble));

            Click(view, "OnGambleClick");
            Assert.Null(ViewGamble._equipmentInfo);
            Assert.Equal(gold, resources.Gold);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    // The roll draws only what a hero of the level may use and was not excluded.
    [Fact]
    public void TheGambleRollKeepsToTheHerosLevelAndLeavesOutExcludedNames()
    {
        System.Collections.IEnumerator load = CharacterDefineData.Instance.LoadData();
        while (load.MoveNext())
        {
        }
        EquipmentDropRule2nd rule = EquipmentDropRule2nd.Instance;
        Assert.Null(rule.getNextDrop(0, 0f, null));
        for (int i = 0; i < 20; i++)
        {
            EquipmentInfo drop = rule.getNextDrop(1, 50f, new System.Collections.Generic.List<int> { (int)AutoGenerate.Type.EquipName.IronSword });
            Assert.Equal((int)AutoGenerate.Type.EquipName.LuckyCharm, drop.EquipName);
        }
        Assert.Null(rule.getNextDrop(1, 0f, new System.Collections.Generic.List<int> { 1, 2 }));
    }
}
