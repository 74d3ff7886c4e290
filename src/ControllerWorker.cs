/*
 * Runs a builder's work cycle. SetBuildingBase assigns a building, marks the worker busy and sends
 * it to a random walkable spot beside the building. There it switches to the building behavior for
 * 3 to 7 seconds, then walks to another spot, repeating while the building is in progress. When
 * the work ends, WorkerLeiSure marks the worker free, sends it to the worker shack's door and lets
 * WorkerManage start any pending job. Arriving home hides the worker and sets it back to Wait.
 */
using System;

using UnityEngine;

internal class ControllerWorker : ControllerBase
{
	private readonly Worker _worker;	
	private BuildingWorkerShack _WorkerShack;
	private ActorBase _buildingTarget;
	private float _tempTime;
	/// <summary>
	/// Replaced by a random whole number each time Building starts.
	/// </summary>
	private float _buildTime = 5.0f;
	private Vector3 _targetPostion;
	
	/// <summary>
	/// Wait means home and hidden. DoNextBehavior sets it directly, because GotoState rejects it.
	/// </summary>
	private WorkerCommandType _state = WorkerCommandType.Wait;
	
	
	public enum WorkerCommandType
	{
		MoveToBuild=0,
	    Building=1,
		BackHome=2,
		FollowBuilding=3,
		Wait=4,
	}
	
	public ControllerWorker (UnitObj unitObj) : base (unitObj)
	{		
		this._worker = unitObj.unit as Worker;
		
		this.AddBehavior (new BehaviorBuilding (this.oe));
		this.AddBehavior (new BehaviorJump (this.oe));
		this.AddBehavior (new BehaviorMove (this.oe));
		
		
		(this.GetBehavior (typeof(BehaviorMove)) as BehaviorMove).setMoveSpeed ((this.oe.unit as Soldier).soldierSpeed);
		(this.GetBehavior (typeof (BehaviorMove)) as BehaviorMove).bCanJump = oe.unit.Role == Level.Instance.DefendRole;
		
	}
	
	public void SetWorkerShack(BuildingWorkerShack workerShack)
	{
		_WorkerShack = workerShack;
		return;
	}
	
	public void SetBuildingBase(ActorBase building)
	{
		_buildingTarget = building;
		oe.unit.SetVisiable(true);
		// Only a worker waiting at home is first moved to the shack door; one already walking
		// keeps its position and is redirected.
		if(_state == WorkerCommandType.Wait && _WorkerShack != null && oe != null)
		{
			oe.transform.position = _WorkerShack.DoorPosition;
			oe.unit.Position = _WorkerShack.DoorPosition;
		}
		_worker.SetWorkerStateBusy();
		this.Command((int)(WorkerCommandType.MoveToBuild));
	}
	
	public ActorBase GetBuildingTarget {
		get {
			return _buildingTarget;
		}
	}
	
	public override void Command (int type)
	{
		switch ((WorkerCommandType)type) {
		case WorkerCommandType.MoveToBuild:
			BehaviorMove behaviorMove = this.GetBehavior (typeof(BehaviorMove)) as BehaviorMove;
			
			if (behaviorMove != null) {						
				// Each trip aims at a random spot, so the worker ends up in different places
				// around the building.
				behaviorMove.SetTarget (_buildingTarget.GetWorkerCanWalkPositonRandom(), false);
				behaviorMove.bCanJump = true;
				this.GotoState (WorkerCommandType.MoveToBuild);
			}
			
			break;
		case WorkerCommandType.Building:
			BehaviorBuilding behaviorBuilding = this.GetBehavior (typeof(BehaviorBuilding)) as BehaviorBuilding;
			if (behaviorBuilding != null) {
				behaviorBuilding.SetBuildingTarget(_buildingTarget);
				this.GotoState(WorkerCommandType.Building);
			}
            break;
		case WorkerCommandType.BackHome:
			BehaviorMove behaviorMove2 = this.GetBehavior (typeof(BehaviorMove)) as BehaviorMove;
			
			if (behaviorMove2 != null) {
				// The door position is recorded so Update can notice when the shack has moved and
				// aim the worker again.
				_targetPostion = _WorkerShack.DoorPosition;
				behaviorMove2.SetTarget (_WorkerShack.GetDoorPositon(), false);
				behaviorMove2.bCanJump = true;
				this.GotoState (WorkerCommandType.BackHome);
			}
			break;
		case WorkerCommandType.FollowBuilding:
			BehaviorMove behaviorMove3 = this.GetBehavior(typeof(BehaviorMove)) as BehaviorMove;
			if(behaviorMove3 !=null){
				behaviorMove3.SetTarget(_buildingTarget.GetWorkerCanWalkPositonRandom(),false);
				behaviorMove3.bCanJump = true;
				// FollowBuilding reuses the MoveToBuild state, so arriving starts Building again
				// and the worker keeps moving around the site.
				this.GotoState (WorkerCommandType.MoveToBuild);
			}
			break;
		default:
			throw new ArgumentOutOfRangeException ("type");
		}
	}
	
	public override void Update (float dt)
	{
		base.Update (dt);
		if(this._isPause){
			return;	
		}
		// A behavior that has stopped, or a missing one, falls through to DoNextBehavior in the
		// same frame.
		if ((this._runBehavior != null) && (this._runBehavior.IsRun ())) {
			this._runBehavior.Run (dt);
			if (this._state == WorkerCommandType.Building) {
				this.BuildAutoMove ();
			} else if (WorkerCommandType.MoveToBuild == this._state) {
				// If the building stops needing work while the worker is still walking to it, the
				// worker is released at once.
				if(_buildingTarget.IsWorkerProcessing() == false){
					this.WorkerLeiSure();
					if(WorkerManage.Instance.HasWorkNotProcess == true){
						WorkerManage.Instance.StartBuilding();
					}
				}
			}
			else if(this._state == WorkerCommandType.BackHome){
				// Re-targets home once the shack has settled at a new door position.
				if (!this._WorkerShack.IsMoved () && this._targetPostion != _WorkerShack.DoorPosition) {
					this.Command ((int)(WorkerCommandType.BackHome));	
				}
			}
		} else {
			this.DoNextBehavior ();
		}
	}
	
	private void GotoState (WorkerCommandType st)
	{
		switch (st) {
		case WorkerCommandType.Building:
			BehaviorBuilding behavior = this.GetBehavior (typeof(BehaviorBuilding)) as BehaviorBuilding;
			this._runBehavior = behavior;
			this._tempTime = Time.time;
			// Integer Random.Range gives 3 to 7 seconds.
			this._buildTime = UnityEngine.Random.Range (3, 8);
			break;
		case WorkerCommandType.MoveToBuild:
			BehaviorMove behaviorMove = this.GetBehavior (typeof(BehaviorMove)) as BehaviorMove;
			this._runBehavior = behaviorMove;
			break;
		case WorkerCommandType.BackHome:
			BehaviorMove behaviorMove2 = this.GetBehavior (typeof(BehaviorMove)) as BehaviorMove;
			this._runBehavior = behaviorMove2;
			break;
		default:			
			throw new ArgumentOutOfRangeException ("st");
		}
		if (this._runBehavior != null)
			this._runBehavior.ExecuteBegin ();
		this._state = st;
	}
	
	public override void DoNextBehavior ()
	{
		if (this._state == WorkerCommandType.MoveToBuild) {
			this.Command ((int)(WorkerCommandType.Building));
		} else if (this._state == WorkerCommandType.Building) {
			//这里防止停止工作的瞬间记录当前为不工作状态。过会恢复为工作状态。
			this.WorkerLeiSure();
			if(WorkerManage.Instance.HasWorkNotProcess == true){
				WorkerManage.Instance.StartBuilding();
			}
		}
		else if(this._state == WorkerCommandType.BackHome){
			
			this.oe.unit.SetVisiable(false);
			// Set directly because GotoState throws for Wait.
			this._state = WorkerCommandType.Wait;
		}		
	}
	
	/// <summary>
	/// 模拟建筑时候的行为。
	/// </summary>
	private void BuildAutoMove ()
	{
		// Uses Time.time. For example, entering Building at 20.0 with a build time of 5 moves on
		// after 25.0.
		if (Time.time - _tempTime > _buildTime) {
			this.Command ((int)(WorkerCommandType.FollowBuilding));
		}
	}
	
	/// <summary>
	/// A worker walking home counts as free, so it can be given a new building on the way.
	/// </summary>
	public bool IsBusy {
		get {
			return _state != WorkerCommandType.Wait && 
				this._state != WorkerCommandType.BackHome;
		}
	}
	
	/// <summary>
	/// Needs a shack set through SetWorkerShack, because the BackHome command reads its door. The
	/// target is cleared last, after the manager has been told.
	/// </summary>
	private void WorkerLeiSure(){
		_worker.SetWorkerStateLeisure();
		this.Command ((int)(WorkerCommandType.BackHome));
		WorkerManage.Instance.WorkerLeisure();
		_buildingTarget = null;
	}
	public void BuildingDrag ()
	{
		this.Command ((int)(WorkerCommandType.MoveToBuild));
	}	
}
