/// <summary>
/// The record of a resource producing building (gold mine, mana source).
/// </summary>
public class RecordBuildingResource : BuildingRecord
{
}
