/*
 * Plays an idle or ready pose and, when given a positive timer, ends itself after that many
 * seconds of Run. Without SetTimer, or with a zero timer, it runs until it is ended from outside.
 */
using UnityEngine;

class BehaviorIdle : BehaviorBase
{
    private float _idleTimer;
    private float _idleTimerRaw;
    private bool _bCheckTimer;

    public BehaviorIdle(UnitObj unit)
        : base(unit)
    {
    }

    public override void ExecuteBegin()
    {
        base.ExecuteBegin();

        if(Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
        {
            _unit.unit.PlayClip(Unit.UnitAnimationState.Ready, _unit.unit.GetOrientation(), 2);
        }
        else
        {
            _unit.unit.PlayClip(Unit.UnitAnimationState.Idle, Unit.UnitOrientation._135, 2);
        }
    }

    public void SetTimer(float times)
    {
        _idleTimer = times;
        _idleTimerRaw = times;
        _bCheckTimer = _idleTimer > 0;
    }

    public override void Run(float dt)
    {
        base.Run(dt);

        if (!_bCheckTimer)
        {
            return;
        }

        if (_idleTimer > 0)
        {
            _idleTimerRaw -= dt;
            // The raw countdown is rounded to hundredths, so 0.004 seconds left already reads as 0
            // and ends the idle.
            _idleTimer = Mathf.Round(_idleTimerRaw * 100) / 100;
        }

        if (_idleTimer <= 0)
        {
            ExecuteEnd();
        }
    }
}
