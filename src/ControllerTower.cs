/*
 * Drives a tower's targeting. Command 1 looks for an enemy with the tower's single or area search
 * and hands over to Command 2, which loads the range-attack behavior with the target and tower
 * stats and enters the attack state. Update runs that behavior each frame and drops it when it
 * finishes or the target dies, leaves range or goes missing. DoNextBehavior then issues Command 1
 * again, so an idle tower searches every frame until it finds a target. Tower5 towers also keep
 * their bullet object aimed from the trigger point at the target and hide it when the attack
 * stops.
 */
using System;

using UnityEngine;

using AutoGenerate.Type;

internal class ControllerTower : ControllerBase
{
	private BuildingTowerUnit _tower;
	private Vector3 _targetPos;
	private Unit _unitTarget;
	private UnitObj _unitObj;
	private DamageType _DamageType;
	private ControllerTower.StateType _state;
	public ControllerTower (UnitObj unitObj, DamageType damageType) : base (unitObj)
	{
		this._unitObj = unitObj;
		this._DamageType = damageType;
		this._tower = this._unitObj.unit as BuildingTowerUnit;
		this.AddBehavior (new BehaviorRangeAttack (this._unitObj));
		(this.GetBehavior (typeof(BehaviorRangeAttack)) as BehaviorRangeAttack).SetRangeAttakUnitType (2);
	}
	
	/// <summary>
	/// Skips the search and attacks the given unit directly.
	/// </summary>
	public void ForceAttack (Unit unitTarget)
	{
		this._unitTarget = unitTarget;
		this.Command (2);
	}
	
	public override void Command (int type)
	{
		switch (type) {
		case 1:
			// During replay, every tower except Tower5 skips the search and just enters the search
			// state.
			if (Level.Instance.IsReplay() && _tower.GetTowerType != BuildingType.Tower5)
			{
				this.GotoState(ControllerTower.StateType.seekEnemy);
			}
			else
			{
				if (this._DamageType == DamageType.Single)
					this._unitTarget = this._tower.SingleSeekEnemy ();
				else if (this._DamageType == DamageType.Aoe)
					this._unitTarget = this._tower.AoeSeekEnemy ();
				// A found target goes straight to Command 2 within the same call.
				if (this._unitTarget != null) 
					this.Command (2);
				else 
					this.GotoState (ControllerTower.StateType.seekEnemy);
			}
			break;
		case 2:
			BehaviorRangeAttack rangeAttactBehaviour = this.GetBehavior (typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
			if (rangeAttactBehaviour != null) {
				rangeAttactBehaviour.canMove = false;
				rangeAttactBehaviour.SetUnitTarget (this._unitTarget, this._tower.Range, this._tower.attackPerSecond, this._tower.damagePerAttack, this._DamageType);
				// Area towers also get the starting group around the target plus the search method
				// that refreshes that group; Tower7 uses its own surround search.
				if (this._DamageType == DamageType.Aoe) {
					if (this._tower.GetTowerType == BuildingType.Tower7) {
						rangeAttactBehaviour.SetAorAttackUnitTarget(this._tower.SeekSurroundEnemyTower7(this._unitTarget));
						rangeAttactBehaviour.SetUpdataAorTarget(this._tower.SeekSurroundEnemyTower7);
					}
					else
					{
						rangeAttactBehaviour.SetAorAttackUnitTarget(this._tower.SeekSurroundEnemy(this._unitTarget));
						rangeAttactBehaviour.SetUpdataAorTarget(this._tower.SeekSurroundEnemy);
					}
				}
				this.GotoState (ControllerTower.StateType.AttackTarget);
			}
			break;
		default:
			break;
		}
	}
	public override void PauseAI ()
	{
		// Hides the Tower5 bullet only while an attack is running.
		if (_tower.GetTowerType == BuildingType.Tower5 && this._state == StateType.AttackTarget && this._runBehavior != null && this._tower.bullet != null) {
			_tower.bullet.SetVisiable (false);
		}
	}
	public override void Update (float dt)
	{
		base.Update (dt);
		
		// An upgrading, paused or destroyed tower freezes, with its current behavior left as it
		// is.
		if (_tower.TowerIsUpgrading ()) {
			return;
		}
		
		if (this._isPause || _tower.IsDeadTower ()) {
			return;
		}
		if (this._runBehavior != null) {
			this._runBehavior.Run (dt);			
			// A finished attack is dropped without ExecuteEnd, while the two checks below end the
			// behavior explicitly when the target is lost or out of range.
			if (this._state == StateType.AttackTarget && !this._runBehavior.IsRun ()) {
				this._runBehavior = null;
			} else if(this._unitTarget !=null && !this._unitTarget.IsDead() && this._unitTarget.GetIsActive() && !this._tower.TowerWithinRange (this._unitTarget.Position)) {
				this._runBehavior.ExecuteEnd();
				this._runBehavior = null;                     
			} else if( this._unitTarget == null || this._unitTarget.IsDead() || !this._tower.TowerWithinRange (this._unitTarget.Position)) {
				if(this._runBehavior != null) this._runBehavior.ExecuteEnd();
				this._runBehavior = null;                
			}
			
			// Reaching this point with a behavior still set means the checks above found the
			// target present, alive and in range, so _unitTarget is non-null here.
			if (this._runBehavior != null && _tower.GetTowerType == BuildingType.Tower5 
			    && this._state == StateType.AttackTarget && this._tower.bullet != null) {
			    _tower.bullet.SetStartEndPos(_tower.GetTrigerrPos(),_unitTarget.Position);
				_tower.bullet.PlayWithRotation(Unit.UnitAnimationState.Attack,new Vector3(0,0,0));
			}
			
		} else {			
			// Each frame without a behavior reruns the search through DoNextBehavior.
			this.DoNextBehavior ();
		}
	}
	
	private void GotoState (StateType st)
	{
		switch (st) {
		case StateType.seekEnemy:
			// _state still holds the previous state here because it is assigned at the end, which
			// lets this check tell whether an attack was running.
			if (_tower.GetTowerType == BuildingType.Tower5 
			    && this._state == StateType.AttackTarget && this._runBehavior != null && this._tower.bullet != null) {
				    _tower.bullet.SetVisiable (false);
			}
			
			this._runBehavior = null;
			break;
		
		case StateType.AttackTarget:
			BehaviorRangeAttack behaviorAttack = this.GetBehavior (typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
			this._runBehavior = behaviorAttack;
			break;
		}
		
		if (this._runBehavior != null)
			this._runBehavior.ExecuteBegin();
		this._state = st;
	}
	
	public override void DoNextBehavior ()
	{
		switch (this._state) {
		case StateType.AttackTarget:
			this.Command (1);
			break;	
		case StateType.seekEnemy:
			this.Command (1);
			break;
		}
	}
		
	/// <summary>
	/// These values match the case numbers in Command.
	/// </summary>
	public enum CommandType
	{	
		seekEnemy = 1,
		AttackTarget = 2
	}
	
	private enum StateType
	{
		AttackTarget,
		seekEnemy
	}
}
