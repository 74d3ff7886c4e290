/*
 * Drives a bullet through a throw behavior and then an explosion that applies its firing tower's
 * effects to its targets. Command(FireTarget) must start the throw before the first Update;
 * otherwise Update finds no behavior in the Throw state and goes straight to Explosion. Once the
 * throw stops running, the explosion ends the bullet and, for tower bullets, deals damage and
 * applies silence, knockback and freeze according to tower type and the tower's checked buffs.
 * Update then keeps calling DoNextBehavior, which hides the bullet once it is no longer alive.
 */
using UnityEngine;

// controller flow
//	1. Throw or taget explosion

public class ControllerBullet : ControllerBase
{
	public enum CommandType
	{
		FireTarget = 1,
	}

	private enum StateType
	{
		Throw      = 1,
		Explosion  = 2,
	}

	/// <summary>
	/// The unit cast to Bullet; this stays null if the unit is not a Bullet.
	/// </summary>
	private Bullet _bullet = null;
	private Vector3 _targetPos;
	private StateType _state = StateType.Throw;

	public ControllerBullet(UnitObj unitObj, Vector3 targetPos) : base(unitObj)
	{
		_bullet = unitObj.unit as Bullet;
		AddBehavior(new BehaviorThrow(oe));

		_targetPos = targetPos;
	}

	public override void Command(int type)
	{
		var aType = (CommandType)type;
		switch (aType)
		{
		case CommandType.FireTarget:
			// Throw is entered only if the constructor's BehaviorThrow is registered.
			var behavior = (GetBehavior(typeof(BehaviorThrow))) as BehaviorThrow;
			if (behavior != null)
			{
				GotoState(StateType.Throw);
			}
			break;
		default:
			throw new System.ArgumentOutOfRangeException("type");
		}
	}

	public override void Update(float dt)
	{
		if (_runBehavior != null)
		{
			_runBehavior.Run(dt);
			// Each frame the behavior runs, and it advances state once it reports it has stopped.
			if (_runBehavior.IsRun() == false)
			{
				DoNextBehavior();
			}
		}
		else
		{
			DoNextBehavior();
		}
	}

	public override void DoNextBehavior()
	{
		if (_state == StateType.Throw)
		{
			GotoState(StateType.Explosion);
		}
		else if (_state == StateType.Explosion && _bullet.IsAlive == false)
		{
			_bullet.SetVisiable(false, false);
		}
	}

	private void GotoState(StateType st)
	{
		switch (st)
		{
		case StateType.Throw:
		var Behavior = GetBehavior(typeof(BehaviorThrow)) as BehaviorThrow;
		_runBehavior = Behavior;
		break;
		case StateType.Explosion:
		// The explosion has no behavior, so Update calls DoNextBehavior every frame after this.
		_runBehavior = null;
		_bullet.CallBulletEnd();
		TowerBullet();
		break;
		default:
		throw new System.ArgumentOutOfRangeException("st");
		}

		if (_runBehavior != null)
		{
			_runBehavior.ExecuteBegin();
		}
		_state = st;
	}
	
	public Vector3 TargetPos
	{
		get { return _targetPos; }
		set { _targetPos = value; }
	}

	private void TowerBullet()
	{
		if (_bullet.FirerUnit!= null && 
			_bullet.FirerUnit.GetUnitType == Unit.UnitType.Tower ) 
		{
			var tower = _bullet.FirerUnit as BuildingTowerUnit;
			if (tower == null)
			{
				return;
			}

			if (tower.GetTowerType == AutoGenerate.Type.BuildingType.Tower6)
			{
				Level.Instance.CameraShake.Shake();
			}
			
			// Effects apply only when there are targets, and the tower's Frozen and CriticalHit
			// checks are closed once all targets are processed.
			if (_bullet.UnitTargets != null && _bullet.UnitTargets.Count > 0 ) 
			{
				bool isFrozen;
				float frozenTime;

				// Freeze and silence durations come from the tower's currently checked buffs and
				// stay 0 when those buffs are not checked.
				isFrozen = 	tower.unitBuffManager.IsChecked(UnitBuff.BuffType.Frozen);
				frozenTime = 0;
				
				if (isFrozen)
				{
					frozenTime = tower.unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.Frozen);
					if (tower.GetCurBehaviorAttack() != null)
					{
						Unit curAttackerUnit = tower.GetCurBehaviorAttack().GetUnitTarget();
						curAttackerUnit.PlayPreLoadFx(FxPool.PreLoadFxName.Rune_freeze, _bullet.LandingPos);
					}
				}
				
				bool isSilence;
				float silenceTime;
				isSilence = tower.unitBuffManager.IsChecked(UnitBuff.BuffType.Silence);
				silenceTime = 0;
				if (isSilence)
				{
					silenceTime = tower.unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.Silence);
				}
				
				bool isCriticalHit;
				isCriticalHit	= 	tower.unitBuffManager.IsChecked(UnitBuff.BuffType.CriticalHit);
				if (isCriticalHit)
				{
					AudioManager.Instance.PlayClip("sfx_towercriticalhit",AudioManager.AudioType.sfx,false,true);
					if(_bullet.UnitTargets[0] != null )
					{
						tower.PlayPreLoadFx(FxPool.PreLoadFxName.TowerCriticalHit, _bullet.UnitTargets[0].Position);
					}
				}
				
				foreach (Unit unit in _bullet.UnitTargets) 
				{
						
					// Inactive, dead or damage-immune targets get no damage or status.
					if (unit.GetIsActive() == false || unit.IsDead())
						continue;
						
					//被標記為不能傷害即continue
					if(!unit.CanDamage())
					{
						continue;
					}
					
						unit.TakeDamage(_bullet.GetBulletDamagePerAttack(unit));

						if (isSilence)
						{
							unit.controller.Silence(silenceTime);
						}
						switch (tower.GetTowerType)
						{
						case AutoGenerate.Type.BuildingType.Tower2://石頭塔
							if (unit.controller.SetBeatBackUnit(this._bullet.LandingPos, this._bullet.FirerUnit.Position ,unit.BeatBackRemove,-0.1f))
							{
								unit.controller.SetPauseAITime(unit.BeatBackPauseTime);
							}
							if(isFrozen)
							{
								// A knockback that succeeds has just set a pause, so the freeze
								// extends it instead of resetting it: a 1 s knockback pause plus a
								// 2 s freeze ends 3 s from now.
								unit.controller.Frozen(frozenTime , (unit.controller.IsPause == false));
							}
							break;
						case AutoGenerate.Type.BuildingType.Tower6://加農砲
							if (unit.controller.SetBeatBackUnit(this._bullet.LandingPos, this._bullet.FirerUnit.Position , 1f , 1.0f))
							{
								unit.controller.SetPauseAITime(1f);
							}
							if(isFrozen)
							{
								unit.controller.Frozen(frozenTime , (unit.controller.IsPause == false));
							}
							break;
						case AutoGenerate.Type.BuildingType.Tower7://反制塔
							// 實際表現為當反制塔攻擊敵人後,類似force hold的效果
							unit.controller.Frozen(tower.GetTower7PauseTime + frozenTime , true);
							break;
						default:
							if(isFrozen)
							{
								unit.controller.Frozen(frozenTime, true);
							}
							break;
						}
				}

				tower.unitBuffManager.CheckOver(UnitBuff.BuffType.CriticalHit);
				tower.unitBuffManager.CheckOver(UnitBuff.BuffType.Frozen);
			}
		}
	}

	
}
