namespace Utility
{
    /// <summary>
    /// Chunk types of a BuildingMap file: Flush2File writes 1 for buildings and 2 for obstacles.
    /// </summary>
    public enum BuildingMapTrunkType
    {
        Building = 1,
        Sundry = 2,
    }
}
