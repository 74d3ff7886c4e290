using System.IO;
using AutoGenerate.Type;
using Message;
using UnityEngine;
using Utility;
using Xunit;

public class BuildingRecordTests
{
    // Each test starts from no objects, as a new start of the player does.
    public BuildingRecordTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    // A map record as BuildingMap.ReadFromStream reads it: the factory picks the class from the type
    // byte, and the record gives back the building and resource records the scenes build from.
    [Fact]
    public void RecordWrittenAndReadBackGivesTheSameBuildingRecord()
    {
        BuildingRecord written = BuildingRecordFactory.CreateBuildingRecord((int)BuildingType.GoldMine);
        written.ReadRecord(new RecordBuildingInfoMacro(7, (byte)BuildingType.GoldMine, 2, 12f, -8f, 400, 0, 0, -1),
            new RecordResourceProducingMacro(7, 0, 150f, 30f));

        BuildingRecord read;
        using (MemoryStream stream = new MemoryStream())
        {
            RecordHelper.WriteByte(stream, written.buildingType);
            written.Serialize(stream);
            stream.Position = 0;
            read = BuildingRecordFactory.CreateBuildingRecord(RecordHelper.ReadByte(stream));
            read.DeSerialize(stream);
            Assert.Equal(stream.Length, stream.Position);
        }

        Assert.IsType<RecordBuildingResource>(read);
        RecordBuildingInfoMacro info;
        RecordResourceProducingMacro resource;
        read.FillRecord(out info, out resource);
        Assert.Equal((byte)BuildingType.GoldMine, info.BuildingType);
        Assert.Equal(2, info.Level);
        Assert.Equal(new Vector3(12f, 0f, -8f), new Vector3(info.Position_x, 0f, info.Position_z));
        Assert.Equal(150f, resource.Gold);
        Assert.Equal(30f, resource.Energy);
    }

    [Fact]
    public void FactoryGivesCampsAndOtherBuildingsTheirRecords()
    {
        Assert.IsType<RecordBuildingCamp>(BuildingRecordFactory.CreateBuildingRecord((int)BuildingType.Camp));
        Assert.IsType<BuildingRecord>(BuildingRecordFactory.CreateBuildingRecord((int)BuildingType.Wall));
    }
}
