/*
 * Moves a villager between buildings and home. Command Patrol starts a round of trips to actor
 * doors picked through VillagerManager, and Command Move2Home sends the villager to the main
 * building's door at three times patrol speed. Each move is followed by an idle pause of 3 to 10
 * seconds, after which DoNextBehavior picks the next patrol point or, when not patrolling, hides
 * the villager. SelPatrolPointInActors counts trips; when the count runs out it sends the villager
 * home to wait hidden, and the next selection brings it back out at the door.
 */
using System;

using UnityEngine;


internal class ControllerVillager : ControllerBase
{
	#region commandlist
	public enum CommandType
	{		
		Patrol = 1, 
		Move2Home,
	}
	#endregion
	#region statelist
	private enum StateType
	{
		Empty = 0,
		Idle,
		Move,
		
	}
	#endregion
	private readonly Villager _villager;
	private bool _bPatrol = false;	
	private int _patrolCount;
	private bool _bStayHome = false;
	/// <summary>
	/// The state stays Empty until the first command, and while it is Empty, the DoNextBehavior
	/// call in Update does nothing.
	/// </summary>
	private StateType _state = StateType.Empty;
	
	public ControllerVillager (UnitObj unitObj) : base (unitObj)
	{
		this._villager = unitObj.unit as Villager;
		
		this.AddBehavior (new BehaviorIdle (this.oe));
		this.AddBehavior (new BehaviorJump (this.oe));
		this.AddBehavior (new BehaviorMove (this.oe));
		
		(this.GetBehavior (typeof(BehaviorMove)) as BehaviorMove).setMoveSpeed (6);
		(this.GetBehavior (typeof (BehaviorMove)) as BehaviorMove).bCanJump = oe.unit.Role == Level.Instance.DefendRole;
		
	}
	
	public override void Command (int type)
	{
		switch ((CommandType)type) {
		case CommandType.Patrol:
			this._bPatrol = true;
			// Integer Random.Range excludes the upper bound, so a round is 3 to 5 trips before
			// going home.
			this._patrolCount = UnityEngine.Random.Range (3, 6);
			BehaviorMove behaviorMove = this.GetBehavior (typeof(BehaviorMove)) as BehaviorMove;
		
			if (behaviorMove != null) {
				Vector3 target = SelPatrolPointInActors();
				behaviorMove.setMoveSpeed (6);
				behaviorMove.SetTarget (target, false);
				this.GotoState (StateType.Move);
			}
			break;
		case CommandType.Move2Home:
			// Clearing _bPatrol means the idle pause after arriving hides the villager instead of
			// starting another trip.
			this._bPatrol = false;
			this._bStayHome = true;
			BehaviorMove behaviorMove2 = this.GetBehavior (typeof(BehaviorMove)) as BehaviorMove;
			if (behaviorMove2 != null) {
				var target = SelHomePoint();
				behaviorMove2.setMoveSpeed (18);
				behaviorMove2.SetTarget (target, false);
				this.GotoState (StateType.Move);
			}
			break;		
		}
	}
	public override void Update (float dt)
	{
		base.Update (dt);
		if (this._runBehavior != null) {
			_runBehavior.Run (dt);			
			if (!this._runBehavior.IsRun ()) {
				this.DoNextBehavior ();
			}
		} else {
			this.DoNextBehavior();
		}
	}
	
	public override void DoNextBehavior ()
	{
		if (this._state == StateType.Move) {
			this.GotoState (StateType.Idle);
			// Arriving home hides the villager without stopping its AI, so the idle timer still
			// runs and a later selection can bring it back.
			if(this._bStayHome)
				_villager.SetVisiableNotDisableAI(false);		
		} else if (this._state == StateType.Idle) {
			if(this._bPatrol) //逃走重新下个随机点
			{
				BehaviorMove behaviorMove = this.GetBehavior (typeof(BehaviorMove)) as BehaviorMove;
				if (behaviorMove != null) {
					var target = SelPatrolPointInActors();
					behaviorMove.SetTarget (target, false);
					this.GotoState (StateType.Move);
				}
			}
			else
			{
				if(_villager.isVisiable)
					_villager.SetVisiable(false);
			}
		}
	}
	
	protected Vector3 SelPatrolPointInActors ()
	{
		// A villager that went home reappears at the main door before its next trip.
		if(_bStayHome)
		{
			_villager.Position = SelHomePoint();
			_villager.SetVisiableNotDisableAI(true);
			_bStayHome = false;
		}
		// Trace with a count of 3: three calls go to actor doors as the count drops to 0, and the
		// fourth returns the home door and flags the stay.
		if(_patrolCount < 1)
		{
			_patrolCount = UnityEngine.Random.Range(3, 6);
			_bStayHome = true;  //下次回家待命
			return SelHomePoint();
		}
		_patrolCount--;
		ActorBase villager = VillagerManager.Instance.SelTarget ();
		// If no actor is available, the villager goes home and keeps the target it already holds.
		if (villager == null)
			return SelHomePoint();
		// The previously held target is returned to the manager before the new one is kept.
		VillagerManager.Instance.BackTarget(this._villager.SelTarget);
		this._villager.SetSelTarget(villager);
		return villager.GetDoorPositon();	
	}
	
	protected Vector3 SelHomePoint()
	{
		BuildingMain main = Level.Instance.DefendRole.BuildingMain;
		return main.DoorPosition;   
	}
	
	private void GotoState (StateType st)
	{
		switch (st) {
		case StateType.Idle:
			BehaviorIdle behaviorIdle = this.GetBehavior (typeof(BehaviorIdle)) as BehaviorIdle;
			if (behaviorIdle != null)
				behaviorIdle.SetTimer (UnityEngine.Random.Range (3.0F, 10.0f));
			this._runBehavior = behaviorIdle;
			break;
		case StateType.Move:
			BehaviorMove behaviorMove = this.GetBehavior (typeof(BehaviorMove)) as BehaviorMove;
			this._runBehavior = behaviorMove;
			break;
		}
		if (this._runBehavior != null)
			this._runBehavior.ExecuteBegin ();
		this._state = st;
	}
}
