using AutoGenerate.Type;

namespace Utility
{
    /// <summary>
    /// Picks the record class a building type writes, as the buildings' CreateBuildingRecord do.
    /// </summary>
    public static class BuildingRecordFactory
    {
        public static BuildingRecord CreateBuildingRecord(int buildingType)
        {
            switch ((BuildingType)buildingType)
            {
                case BuildingType.GoldMine:
                case BuildingType.ManaSource:
                    return new RecordBuildingResource();
                case BuildingType.Camp:
                    return new RecordBuildingCamp();
                default:
                    return new BuildingRecord();
            }
        }
    }
}
