/*
 * Runs building behaviour on a bare village scene. The constructor drains the character table
 * loader, makes a camera if none exists, adds Level and SceneBase to an inactive object before
 * activating it, sets the level's protect range map through reflection and zeroes the static
 * server clock offset. Tests place buildings for _role with Build, move the clock with SetNow and
 * call Run, UpgradeCancel or TakeDamage to check upgrade timing, refunds, loot and records.
 * Dispose zeroes the offset again and destroys the objects made here, because the offset is static
 * and would carry into later tests.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using AutoGenerate.Type;
using Message;
using UnityEngine;
using Xunit;

// Buildings of a village scene without a map (no tile map, no nav mesh), on the shipped tables.
public class BuildingTests : IDisposable
{
    readonly GameObject _levelObject;
    readonly GameObject _camera;
    readonly Role _player;
    readonly Role _role;

    public BuildingTests()
    {
        UnityEngine.PlayerLoop.Reset();
        // LoadData is an enumerator; draining it with MoveNext runs the whole load at once,
        // without a coroutine.
        IEnumerator load = CharacterDefineData.Instance.LoadData();
        while (load.MoveNext())
        {
        }

        // The scene's camera, which hints and effects are placed against.
        if (Camera.mainCamera == null)
        {
            _camera = new GameObject("Main Camera");
            _camera.AddComponent<Camera>();
        }
        _levelObject = new GameObject("Level");
        // The object stays inactive while its components are added, so Level's gameScene is
        // already set when the object becomes active.
        _levelObject.SetActive(false);
        Level level = _levelObject.AddComponent<Level>();
        level.gameScene = _levelObject.AddComponent<SceneBase>();
        _levelObject.SetActive(true);
        // The level makes its protect range map when its scene loads.
        typeof(Level).GetField("_protectRangeTileMap", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(level, new TileMap());
        // The offset is static: zeroing it keeps an earlier test's SetNow from shifting this
        // test's clock.
        TimerManager.DiffSecondWithServer = 0;

        _player = new Role();
        _role = new Role();
        level.PlayerRole = _player;
        // The main building gives the role its gold and mana room.
        Build(BuildingType.Main, 1);
    }

    public void Dispose()
    {
        TimerManager.DiffSecondWithServer = 0;
        UnityEngine.Object.DestroyImmediate(_levelObject);
        if (_camera != null)
        {
            UnityEngine.Object.DestroyImmediate(_camera);
        }
    }

    BuildingBase Build(BuildingType type, int level)
    {
        BuildingBase building = BuildingFactory.CreateBuilding(_role, null, (int)type, Vector3.zero);
        // BuildImmediate finishes the building at the given level at once, with record id 1 and a
        // zero position for every building.
        building.BuildImmediate(new RecordBuildingInfoMacro(1, (byte)type, (short)level, 0, 0, 0, 0, 0, -1));
        _role.AddBuilding(building);
        return building;
    }

    // Moves the server clock the buildings read to the given second.
    static void SetNow(long second)
    {
        // The offset grows by the gap between the target and the current second: at 1000 a target
        // of 1060 adds 60, so the buildings read 1060.
        TimerManager.DiffSecondWithServer += second - TimerManager.GetSecondFromTodayDateTime();
    }

    [Fact]
    public void UpgradeFinishesAtItsEndTimeAndNotBefore()
    {
        BuildingBase shrine = Build(BuildingType.Shrine, 1);
        int time = shrine.UpgradingTime;

        shrine.UpgradeLevelUnsafe();
        Assert.True(shrine.IsUpgrading());
        Assert.Equal(shrine.UpgradeStartTime + time, shrine.UpgradeEndTime);

        // One second before the end, Run leaves the level at 1 with one second still left.
        SetNow(shrine.UpgradeEndTime - 1);
        shrine.Run();
        Assert.Equal(1, shrine.BuildingLevel);
        Assert.Equal(1, shrine.LeftUpgradeTime);

        SetNow(shrine.UpgradeEndTime);
        shrine.Run();
        Assert.Equal(2, shrine.BuildingLevel);
        Assert.False(shrine.IsUpgrading());
    }

    [Fact]
    public void CancellingAnUpgradeGivesItsCostBackAndKeepsTheLevel()
    {
        BuildingBase shrine = Build(BuildingType.Shrine, 1);
        Assert.Equal(CostType.Mana, shrine.CostType);
        float mana = _role.ResourceManager.Mana;

        shrine.UpgradeLevelUnsafe();
        shrine.UpgradeCancel();

        Assert.Equal(mana + shrine.UpgradingCostMana, _role.ResourceManager.Mana);
        Assert.False(shrine.IsUpgrading());
        Assert.Equal(1, shrine.BuildingLevel);
    }

    [Fact]
    public void CancellingAConstructionGivesTheBuildingCostBackAndRemovesIt()
    {
        // Without BuildImmediate, Build starts construction at level 0, so cancelling refunds the
        // defined building cost and removes the building from the role's list.
        BuildingBase shrine = BuildingFactory.CreateBuilding(_role, null, (int)BuildingType.Shrine, Vector3.zero);
        _role.AddBuilding(shrine);
        shrine.Build();
        Assert.Equal(0, shrine.BuildingLevel);
        float mana = _role.ResourceManager.Mana;

        shrine.UpgradeCancel();

        Assert.Equal(mana + shrine.GetBuildingDefines().BuildingCost, _role.ResourceManager.Mana);
        Assert.DoesNotContain(shrine, _role.BuildingList);
    }

    [Fact]
    public void DamageDestroysTheBuildingAndDropsTheLootInitLootGave()
    {
        BuildingBase shrine = Build(BuildingType.Shrine, 1);
        shrine.buildingRecord = new BuildingRecord { gold = 300, mana = 120 };
        // InitLoot sets the available loot from the record's gold, here 300.
        shrine.InitLoot(0);
        Assert.Equal(300, shrine.avaiableLootGold);

        // Each hit takes a quarter of the buffed maximum and drops a quarter of the loot: 300
        // becomes 225 after one hit. Four hits destroy the building, all 300 gold and 120 mana end
        // up looted, the record's gold is 0, and a further hit returns 0.
        float hit = shrine.BuffedHpMax / 4;
        Assert.Equal(hit, shrine.TakeDamage(hit, null));
        Assert.False(shrine.IsDestroyed());
        Assert.Equal(225, shrine.avaiableLootGold);

        for (int i = 0; i < 3; i++)
        {
            shrine.TakeDamage(hit, null);
        }

        Assert.True(shrine.IsDestroyed());
        Assert.Equal(0, shrine.Hp);
        Assert.Equal(0, shrine.TakeDamage(hit, null));
        Assert.Equal(300, _role.ResourceManager.LootedGold);
        Assert.Equal(120, _role.ResourceManager.LootedMana);
        Assert.Equal(0, shrine.buildingRecord.gold);
    }

    [Fact]
    public void RecordWrittenAndReadBackBuildsTheSameBuilding()
    {
        BuildingBase shrine = Build(BuildingType.Shrine, 2);
        BuildingRecord written = shrine.CreateBuildingRecord();
        // The record is filled from the building's info macro before it is written, so FillRecord
        // on the copy gives back the type and level.
        written.ReadRecord(shrine.GetBuildingInfoMacro());

        // No type byte goes into this stream; the reading record comes straight from
        // written.buildingType.
        BuildingRecord read = Utility.BuildingRecordFactory.CreateBuildingRecord(written.buildingType);
        using (MemoryStream stream = new MemoryStream())
        {
            written.Serialize(stream);
            stream.Position = 0;
            read.DeSerialize(stream);
        }
        RecordBuildingInfoMacro info;
        RecordResourceProducingMacro resource;
        read.FillRecord(out info, out resource);

        BuildingBase copy = BuildingFactory.CreateBuilding(_role, null, info.BuildingType, Vector3.zero);
        copy.BuildImmediate(info);
        Assert.Equal(shrine.BuildingType, copy.BuildingType);
        Assert.Equal(2, copy.BuildingLevel);
        Assert.Equal(shrine.HpMax, copy.HpMax);
    }
}
