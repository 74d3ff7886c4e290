using UnityEngine;

/// <summary>
/// Plays one clip to its end (a death, a skill cast) and then, for a hero, gives the command it
/// was told to follow with.
/// </summary>
public class BehaviorPlayAnimationOnce : BehaviorBase
{
    private Unit.UnitAnimationState _state;
    private Unit.UnitOrientation _orientation;

    private ControllerHero _nextController;
    private int _nextCommand = -1;
    private BuildingBase _nextDestBuilding;
    private Vector3 _nextDestPoint;

    public BehaviorPlayAnimationOnce(UnitObj unit)
        : base(unit)
    {
    }

    public void setClip(Unit.UnitAnimationState state, Unit.UnitOrientation orientation)
    {
        _state = state;
        _orientation = orientation;
    }

    /// <summary>
    /// The command given when the clip ends; a negative one gives none.
    /// </summary>
    public void SetNextCommand(ControllerHero controller, int command, BuildingBase destBuilding = null, Vector3 destPoint = default(Vector3))
    {
        _nextController = controller;
        _nextCommand = command;
        _nextDestBuilding = destBuilding;
        _nextDestPoint = destPoint;
    }

    public void SetNextCommand(ControllerHero controller, ControllerHero.CommandType command, BuildingBase destBuilding = null, Vector3 destPoint = default(Vector3))
    {
        SetNextCommand(controller, (int)command, destBuilding, destPoint);
    }

    public override void ExecuteBegin()
    {
        base.ExecuteBegin();
        // The unit skips a clip it is already in, so the same cast twice in a row starts from
        // Ready to play (and fire its event) again.
        if (_unit.unit.GetAnimationState() == _state)
        {
            _unit.unit.PlayClip(Unit.UnitAnimationState.Ready, _orientation, 2);
        }
        _unit.unit.PlayClip(_state, _orientation, 2);
    }

    public override void Run(float dt)
    {
        base.Run(dt);
        if (_run && !_unit.unit.IsPlaying())
        {
            ExecuteEnd();
        }
    }

    public override void ExecuteEnd()
    {
        bool wasRunning = _run;
        _run = false;
        // A replayed death keeps its last frame; the Ready pose of the base would undo it.
        if (!wasRunning || _nextController == null || _nextCommand < 0)
        {
            _nextController = null;
            return;
        }

        ControllerHero controller = _nextController;
        int command = _nextCommand;
        _nextController = null;
        _nextCommand = -1;
        if (_nextDestBuilding != null)
        {
            controller.CurrentCommandParm.destBuilding = _nextDestBuilding;
        }
        if (_nextDestPoint != Vector3.zero)
        {
            controller.CurrentCommandParm.destPoint = _nextDestPoint;
        }
        controller.Command(command);
    }
}
