using UnityEngine;

/// <summary>
/// The player's last tap on the battlefield, kept for a tutorial operation step that waits for a
/// click at a place.
/// </summary>
public static class OperationAction
{
    public static bool isClick;
    public static Vector3 ClickPos;
}
