/// <summary>
/// The actor a Tile belongs to; the tile map skips the tiles of destroyed owners.
/// </summary>
public interface ITileOwner
{
    bool IsDestroyed();
}
