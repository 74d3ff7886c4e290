/*
 * Checks the table data two ways. The first test loads the shipped table file through
 * CharacterDefineData and reads two known values back. The second builds records in a fresh
 * DataManager, saves them to a memory stream, loads them into a second DataManager and compares
 * the fields. The records cover string arrays, non-ASCII text, a float, int and float arrays (one
 * of them empty), and a nested record array.
 */
using System.Collections;
using System.IO;
using AutoGenerate.Data;
using AutoGenerate.DataParserHelper;
using AutoGenerate.Type;
using Xunit;

public class TableDataTests
{
    [Fact]
    public void ShippedTableFileLoadsThroughCharacterDefineData()
    {
        // The load is an enumerator of steps. Draining it with MoveNext runs every step here,
        // without a player loop, so its state can be asserted straight after.
        IEnumerator load = CharacterDefineData.Instance.LoadData();
        while (load.MoveNext())
        {
        }

        Assert.True(CharacterDefineData.Instance.IsLoadComplete());
        Assert.True(CharacterDefineData.Instance.IsLoadSucess());
        DataManager tables = CharacterDefineData.Instance.Manager;
        // A gold mine's upgrade to level 2, as BuildingGoldMine asks for it.
        Assert.Equal(500, tables.GoldMinePropertyData.GetPropertyByKeyName(2).UpgradingCostMana);
        Assert.Equal(CostType.Crystal, tables.BuildingDefinesData.GetPropertyByKeyName(BuildingType.WorkerShack).CostType);
    }

    [Fact]
    public void RecordWithArraysNestedRecordsAndNonAsciiTextSurvivesSaveAndLoad()
    {
        DataManager saved = new DataManager();
        saved.MainBuildingPropertyData.MainBuildingPropertyList.Add(new MainBuildingProperty
        {
            Level = 3, Hitpoints = 1500, BuildingDependence = new[] { "金矿", "Wall" }, ArenaLimit = 2,
        });
        saved.EquipPropertyData.EquipPropertyList.Add(new EquipProperty
        {
            EquipName = EquipName.IronSword, IconName = "剣の絵", EquipType = EquipType.FlameType, HeroDps = 12.5f,
            AddLuck = new[] { 1, 2, 3 },
            SkillPlusList = new[]
            {
                new EquipSkillPlus
                {
                    ID = 7, EquipAffectHeroSkill = HeroSkill.Frost, Damage = new[] { 0.5f, 1.5f }, Number = 2,
                    PetHp = new float[0], PetDamage = new[] { 3f },
                },
            },
        });

        DataManager loaded = new DataManager();
        using (MemoryStream stream = new MemoryStream())
        {
            saved.SaveToStream(stream);
            // Rewinds so the load reads from the first byte written.
            stream.Position = 0;
            loaded.LoadFromStream(stream);
            // The load must end exactly where the save ended. Reading too few or too many bytes
            // means the two sides disagree on the layout.
            Assert.Equal(stream.Length, stream.Position);
        }

        MainBuildingProperty main = loaded.MainBuildingPropertyData.GetPropertyByKeyName(3);
        Assert.Equal(new[] { "金矿", "Wall" }, main.BuildingDependence);
        Assert.Equal(1500, main.Hitpoints);
        Assert.Equal(2, main.ArenaLimit);
        EquipProperty equip = loaded.EquipPropertyData.GetPropertyByKeyName(EquipName.IronSword);
        Assert.Equal("剣の絵", equip.IconName);
        Assert.Equal(EquipType.FlameType, equip.EquipType);
        Assert.Equal(12.5f, equip.HeroDps);
        Assert.Equal(new[] { 1, 2, 3 }, equip.AddLuck);
        EquipSkillPlus plus = Assert.Single(equip.SkillPlusList);
        Assert.Equal(HeroSkill.Frost, plus.EquipAffectHeroSkill);
        Assert.Equal(new[] { 0.5f, 1.5f }, plus.Damage);
        // Assert.Empty fails on null, so this also shows that a zero-length array comes back as an
        // array.
        Assert.Empty(plus.PetHp);
        Assert.Equal(new[] { 3f }, plus.PetDamage);
    }
}
