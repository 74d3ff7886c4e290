/// <summary>
/// Plays the death clip through the controller's BehaviorPlayAnimationOnce as a sub-behavior,
/// starts a 5-second fade, and plays a death effect for heroes and pets. The unit is hidden once
/// the clip stops or 5 seconds pass, which IsAnimEnd then reports.
/// </summary>
class BehaviorDeath : BehaviorBase
{
	private float runTime;
	private bool animEnd;

	public BehaviorDeath(UnitObj unit) : base(unit)
	{
	}

	public override void ExecuteBegin()
	{
		var behavior = _unit.unit.controller.GetBehavior(typeof(BehaviorPlayAnimationOnce)) as BehaviorPlayAnimationOnce;
		_subBehavior = behavior;
		behavior.setClip(Unit.UnitAnimationState.death, Unit.UnitOrientation._135);

        if (_unit.unit.GetUnitType == Unit.UnitType.Hero)
        {
            _unit.unit.PlayFx("DeathHero");
        }
        else if(_unit.unit.GetUnitType == Unit.UnitType.Pet)
        {
            _unit.unit.PlayFx("MonsterDeath");
        }

        _unit.unit.SetFade(5f);
        _unit.unit.ShowHideSelectedPlat(false);
		runTime = 0f;
		_subBehavior.ExecuteBegin();
	}

	public override void Run(float dt)
	{
		runTime += dt;
		base.Run(dt);
		_subBehavior.Run(dt);
		// Once reached, the unit is hidden again on every later Run.
		if (runTime >= 5f || _subBehavior == null || !_subBehavior.IsRun())
		{
			_unit.unit.SetVisiable(false);
			animEnd = true;
		}
	}

	public bool IsAnimEnd()
	{
		return animEnd;
	}
}
