/// <summary>
/// The record of an army camp.
/// </summary>
public class RecordBuildingCamp : BuildingRecord
{
}
