using UnityEngine;

/// <summary>
/// The scene object that carries a unit: its position is the unit's, and UnitManager drives the
/// unit and its controller through it each frame.
/// </summary>
public class UnitObj : MonoBehaviour
{
    public Unit unit;
    public ControllerBase controller;

    private bool _enableAI = true;

    public Vector3 Position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    /// <summary>
    /// A hidden unit keeps its sprite and buffs running but its controller makes no decisions.
    /// </summary>
    public void EnableAI(bool enable)
    {
        _enableAI = enable;
    }

    public void UpdateObj(float dt)
    {
        if (unit == null)
        {
            return;
        }

        if (_enableAI && controller != null)
        {
            controller.Update(dt);
        }

        // The controller may have dismantled the unit this frame.
        if (unit.animatedSprite != null)
        {
            unit.Update(dt);
        }
    }

    public void LateUpdateObj(float dt)
    {
        if (unit == null || unit.animatedSprite == null)
        {
            return;
        }
        unit.LateUpdate(dt);
        if (unit.isVisiable && unit.UnitTopHintManager != null)
        {
            unit.UpdateTopHintPosition();
        }
    }

    public void EndBattle()
    {
        if (controller != null)
        {
            controller.EndBattle();
        }
    }
}
