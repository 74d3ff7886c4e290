/// <summary>
/// What a Tile stands for: the floor of a building, obstacle or decoration, or the block area
/// inside it.
/// </summary>
public enum TileType
{
    Building,
    Sundry,
    Adorning,
    Block,
}
