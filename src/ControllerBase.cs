/*
 * Tracks timed control states for one unit (pause or freeze, silence, color tint and knockback)
 * and switches between the behaviors registered by subclasses. Timers store an absolute end time
 * against Time.time, and Update, through UpdateAnomalousStatus, turns it into remaining seconds
 * and clears the state when that reaches zero. Frozen and Silence first check blocking and resist
 * buffs, then start the timers. SetBeatBackUnit computes a knockback target clipped by the
 * navmesh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SolroVel;
using System.Collections.Generic;

public class ControllerBase
{
	//	misc
	
	protected BehaviorBase _runBehavior;
	protected UnitObj oe;
	
	protected bool _isPause = false;
	/// <summary>
	/// Absolute Time.time at which the pause ends, while _pauseTime holds the seconds still
	/// remaining.
	/// </summary>
	protected float _TempEndPauseTime;
	protected float _pauseTime;

	protected bool _isSilence = false;
	protected float _TempEndSilenceTime;
	protected float _silenceTime;
	
	public bool IsPause { get { return _isPause; } }
	public bool IsSilence { get { return _isSilence; } }
	
	protected bool _isColor = false;
	protected float _TempEndColorTime;
	protected float _colorTime;

	public bool IsColor {get {return _isColor;}set {_isColor = value;}}
	
	protected Unit _unit;
	
	public ControllerBase(UnitObj unitObj)
	{
		oe = unitObj;
		_unit = unitObj.unit;
	}
	
	private readonly List<BehaviorBase> _behaviorList = new List<BehaviorBase>();
	
	protected void AddBehavior(BehaviorBase behavior)
	{
		_behaviorList.Add(behavior);
	}
	
	public BehaviorBase GetBehavior(Type type)
	{
		// Only an exact runtime type matches, so a subclass instance is not returned for its base
		// type; null if nothing matches.
		BehaviorBase behaviorBase = _behaviorList.Find(tmp => tmp.GetType() == type);
		return behaviorBase;
	}
	
	public virtual void PauseAI()
	{
	}

	//	protected vf
	
	public virtual void Command(int type)
	{
		throw new NotImplementedException();
	}
	
	protected virtual void UpdateAnomalousStatus(float dt)
	{
		if(_isPause)
		{	
			// A zero wait during a running event re-arms the flag, so each new nonzero wait
			// extends the pause end once rather than every frame.
			if (EventManage.Instance.GetEventRun && EventState.Instance.GetTowerPauseTimeWait == 0 )
			{
				_addTowerWaitEventPaustTime = false;
			}
			
			if (EventManage.Instance.GetEventRun && EventState.Instance.GetTowerPauseTimeWait != 0 && !_addTowerWaitEventPaustTime)
			{
				_TempEndPauseTime += EventState.Instance.GetTowerPauseTimeWait;
				_addTowerWaitEventPaustTime = true;
			}
		
			_pauseTime = _TempEndPauseTime - Time.time;

			if(_pauseTime <= 0)
			{
				_pauseTime = 0;
				_isPause = false;
			}

			// Animation is paused or resumed only on a state change, so these calls are not
			// repeated each frame.
			if(_isPause)
			{
				if(!_unit.IsPause())
				{
					_unit.PauseAnimation();
				}
			}
			else
			{
				if(_unit.IsPause())
				{
					_unit.ResumeAnimation();
					_unit.ShowHideFreeze(false);
				}
			}
		}
		
		if(_isColor)
		{
			_colorTime = _TempEndColorTime - Time.time;
			if(_colorTime <= 0)
			{
				_colorTime = 0;
				_isColor = false;
				// When the tint expires, the unit is recolored with the scene's soldier color
				// rather than its color before the tint.
				_unit.SetColor(ConfigManager.Instance.NowSceneColorSoldier);
			}
		}
	}
	
	public virtual void Update(float dt)
	{
		UpdateAnomalousStatus(dt);
	}
	
	public virtual void EndBattle()
	{
		if(_runBehavior!=null && !(_runBehavior is BehaviorDeath) )
		{
			_runBehavior.ExecuteEnd();
		}
	}
	
	public virtual void Clean()
	{
		foreach (BehaviorBase behavior in _behaviorList)
		{
			behavior.Clean();
		}
	}

	public virtual void DoNextBehavior()
	{
	}

	public virtual void DoBehavior(BehaviorBase behavior)
	{
		// The old behavior gets ExecuteEnd before the new one gets ExecuteBegin.
		if (_runBehavior != null)
		{
			_runBehavior.ExecuteEnd();
		}

		_runBehavior = behavior;
		_runBehavior.ExecuteBegin();
	}
	
	/// <summary>
	/// 	凍結狀態
	/// </summary>
	/// <param name="time">凍結時間</param>
	public virtual bool Frozen(float time, bool bResetTime)
	{
		// A NoFrozen buff also cancels an ongoing pause and unfreezes the animation.
		if(_unit.unitBuffManager.HasBuff(UnitBuff.BuffType.NoFrozen))
		{
			if(_isPause && _unit.IsPause())
			{
				_unit.ResumeAnimation();
				_unit.ShowHideFreeze(false);
			}
			_isPause = false;
			return false;
		}

		if (time <= 0)
		{
			return false;
		}
		
		_unit.unitBuffManager.CheckBuff(UnitBuff.BuffType.ResistFrozen);
		float ResistValue = _unit.unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.ResistFrozen);
		// Resist scales the duration, e.g. 4 s with ResistValue 0.25 becomes 3 s; CheckBuff and
		// CheckOver bracket the read.
		if(ResistValue > 0)
		{
			time = time*(1-ResistValue);
		}
		_unit.unitBuffManager.CheckOver(UnitBuff.BuffType.ResistFrozen);
		
		SetPauseAITime(time,bResetTime);
		FrozenTarget(_unit, time);
		
		return true;
	}
	
	void FrozenTarget(Unit unitTarget,float frozenTime)
	{
		if(unitTarget == null || frozenTime <= 0)
		{
			return;
		}
		
		// Heroes get the freeze effect shown, while soldiers and pets are tinted blue for the same
		// duration instead.
		if(unitTarget.GetUnitType == Unit.UnitType.Hero)
		{
			unitTarget.ShowHideFreeze(true);
		}
		else if(unitTarget.GetUnitType == Unit.UnitType.Soldier || unitTarget.GetUnitType == Unit.UnitType.Pet)
		{
			unitTarget.controller.SetColorTime(Color.blue,frozenTime);
		}
	}
	

	/// <summary>
	/// 	沉默狀態
	/// </summary>
	/// <param name="time">沉默時間</param>
	public virtual bool Silence(float time)
	{
		if(_unit.unitBuffManager.HasBuff(UnitBuff.BuffType.NoSilence))
		{
			_isSilence = false;
			return false;
		}
		
		if (time <= 0)
		{
			return false;
		}
		
		_unit.unitBuffManager.CheckBuff(UnitBuff.BuffType.ResistSilence);
		float ResistValue = _unit.unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.ResistSilence);
		if(ResistValue > 0)
		{
			time = time*(1-ResistValue);
		}
		_unit.unitBuffManager.CheckOver(UnitBuff.BuffType.ResistSilence);
		
		SetSilenceTime(time);
		
		return true;
	}
	
	/// <summary>
	/// Set once the current tower wait has been added to _TempEndPauseTime.
	/// </summary>
	bool _addTowerWaitEventPaustTime = false;
	
	public bool SetPauseAITime(float time, bool bReset = true)
	{
		if (time <= 0)
		{
			return false;
		}
		
		_isPause		= true;
		if(bReset)
		{
			_pauseTime		= 0;
		}
		
		// Without reset, the remaining pause is extended: 1.5 s left plus time 2 ends 3.5 s from
		// now; with reset it ends time seconds from now.
		_TempEndPauseTime 	= Time.time + _pauseTime + time;
		_pauseTime 			= time;
		
		return true;
	}
	
	public virtual bool SetSilenceTime(float time)
	{
		if (time <= 0)
		{
			return false;
		}
		
		_isSilence					= true;
		_TempEndSilenceTime			= Time.time + time;
		_silenceTime 				= time;
		
		return true;
	}

	public void SetColorTime(Color c,float time)
	{
		// A non-positive time still applies the color but clears the flag, so no timed revert
		// happens.
		if(time > 0)
		{
		 	_isColor = true;
			_unit.SetColor(c);
		}
		else
		{
			_isColor = false;
			_unit.SetColor(c);
		}
			
		_TempEndColorTime = Time.time + time;
		_colorTime = time;
	}
	
	public float GetPauseTime
	{
		get
		{
			return _pauseTime;
		}
	}

	public float GetSilenceTime
	{
		get
		{
			return _silenceTime;
		}
	}
					
	//	被打退

	protected Vector3 _NowSelfPos;
	protected bool _isBeatBack = false;
	protected float _BeatBackRemove = 0;
	protected float _BeatBackVelocity = 0f;
	protected Vector3 _beatDir = Vector3.zero;
	protected Vector3 _beatTargetPos = Vector3.zero;
	
	public bool SetBeatBackUnit(Vector3 attackBulletPos , Vector3 attackerPos, float beatBackRemove, float beatBackVelocity)
	{
		if(_unit.unitBuffManager.HasBuff(UnitBuff.BuffType.NoHitBack))
		{
			_isBeatBack = false;
			return false;
		}
		
		// A knockback in progress is not restarted, but the caller still gets true.
		if (_isBeatBack)
		{
			return true;
		}
		
		if (beatBackRemove <= 0){
			return _isBeatBack;
		}
		
		_isBeatBack 		= true;
		_BeatBackRemove 	= beatBackRemove;
		_BeatBackVelocity 	= 4.5f;
		
		// The direction points from the attacker through this unit on the horizontal plane;
		// coincident positions cancel the knockback.
		_beatDir = oe.Position - attackerPos;
		_beatDir.y = 0;
		
		if(Mathf.Abs(_beatDir.x) < LeMath.floatEpsilon  && Mathf.Abs(_beatDir.z) < LeMath.floatEpsilon )
		{
			_isBeatBack 		= false;
			return _isBeatBack;
		}
		
		_beatDir.Normalize();

		_NowSelfPos 		= oe.Position;
		_beatTargetPos 		= _NowSelfPos + _beatDir * _BeatBackRemove;
		//	檢查撞牆
		NavPoly navCollisionPoly;
		Vector3 collisionPos;
		// If the push would cross a blocked navmesh area, the target is pulled back to the nearest
		// point of the hit polygon.
		bool intersectResult = Level.Instance.gameScene.GetNavMesh().IntersectByBlockField(_NowSelfPos, _beatTargetPos, Level.Instance.gameScene.BlockFlag, null, out navCollisionPoly, out collisionPos);
			
		if (intersectResult)
		{
		
			_beatTargetPos 		= navCollisionPoly.GetNearestPoint(_NowSelfPos);
			_beatDir 			= _beatTargetPos - _NowSelfPos;
			_beatDir.y 			= 0;
			// Both branches store the distance squared, e.g. a remove of 2 becomes 4.
			_BeatBackRemove 	= _beatDir.sqrMagnitude;
			_beatDir.Normalize();
		}
		else
		{
			_BeatBackRemove		= _BeatBackRemove * _BeatBackRemove ;
		}

		return _isBeatBack;
	}
	


	public virtual BehaviorAttack GetBehaviorAttack()
	{
		// Ranged units look up BehaviorRangeAttack; others look up BehaviorAttack.
		if (_unit.RangeAttack())
		{
			return GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
		}
		else
		{
			return GetBehavior(typeof(BehaviorAttack)) as BehaviorAttack;
		}
	}
}
