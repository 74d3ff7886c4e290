using UnityEngine;

/// <summary>
/// The target of a controller command: a point to go to or a building to attack.
/// </summary>
public class CommandParam
{
    public Vector3 destPoint;
    public BuildingBase destBuilding;

    /// <summary>
    /// Copies this into dest (a new one when dest is null) and returns it.
    /// </summary>
    public CommandParam copyTo(CommandParam dest)
    {
        if (dest == null)
        {
            dest = new CommandParam();
        }
        dest.destPoint = destPoint;
        dest.destBuilding = destBuilding;
        return dest;
    }
}
