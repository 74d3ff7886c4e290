/// <summary>
/// Controller Trap.
/// 总体流程：空闲=>等待=>触发爆炸攻击=>销毁
/// </summary>  
using System;
using System.Collections.Generic;

using UnityEngine;

internal class ControllerTrap : ControllerBase
{
	#region CommandTrapType
		/// <summary>
		/// The values serve both as command numbers for Command and as the trap's state: Ide is
		/// watching, Wait is the delay before the blast, and Explode is the final blast.
		/// </summary>
		public enum CommandTrapType
		{
			Ide = 1,
			Wait = 2,        
			Explode = 3,		
		}
		#endregion
		#region StateType
		/// <summary>
		/// new CommandTrapType() is 0, which matches no member, until the constructor's Command
		/// call sets Ide.
		/// </summary>
		private CommandTrapType _state = new CommandTrapType();       
		#endregion
	
	private BuildingTrapUnit _trap;	
	private float _tempTime;
	private float _waitTime=0;
		
	public ControllerTrap (UnitObj unitObj) : base (unitObj)
	{		
		this.oe = unitObj;
		this._trap = unitObj.unit as BuildingTrapUnit;
		
		base.AddBehavior(new BehaviorWatch(oe));
		
		Command((int)CommandTrapType.Ide); //初始为空闲状态
	}
	public override void Command (int type)
	{
		switch ((CommandTrapType)type) {
		case CommandTrapType.Ide:
			GotoState (CommandTrapType.Ide);
			// In attack mode the trap stays hidden while watching, and entering Wait shows it.
			if(Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
				_trap.animatedSprite.gameObject.SetActiveRecursively(false);
			else
			{
				_trap.animatedSprite.gameObject.SetActiveRecursively(true);
				_trap._trapBuilding.SetBump(20f, 0.08f);
			}
			break;
		case CommandTrapType.Wait:			
			GotoState (CommandTrapType.Wait); 
			break;		
		case CommandTrapType.Explode:
			GotoState(CommandTrapType.Explode);
			break;
		default:
			break;
		}
	}
	public override void Update (float dt)
	{
		base.Update(dt);
		
		// Watching ends when the watch behavior stops running, which moves the trap on to Wait.
		if (this._runBehavior != null) {
			this._runBehavior.Run (dt);
			
			if (!this._runBehavior.IsRun ()) {
				this.DoNextBehavior ();
			}

		}
		else {
			// Wait has no behavior, so its delay is polled here against level time.
			switch(this._state)
			{
				case CommandTrapType.Wait: 
					if(this.TimeCounting())
					{
						this.DoNextBehavior ();
					}
					break;
			}
		}		
			
	}
	
	private void GotoState (CommandTrapType st)
	{
		switch (st) {
		
		case CommandTrapType.Ide:
			BehaviorWatch behavior = this.GetBehavior (typeof(BehaviorWatch)) as BehaviorWatch;
			this._runBehavior = behavior;
			// The watch gets the trap's range and building, plus GetAllTarget as the source of
			// candidate units.
			behavior.SetTargetListRange(_trap.Range, _trap.GetBuildingTrap, new BehaviorWatch.UpdataAllTaget(this.GetAllTarget)); 
			break;
		case CommandTrapType.Wait:
			this._runBehavior = null; 
			this._tempTime = Level.Instance.levelTime;
			_trap.animatedSprite.gameObject.SetActiveRecursively(true);
			break;
		case CommandTrapType.Explode:			
			// Damage and effects run first, since both read the trap and its building, and Destroy
			// is called on that building last.
			TrapExplode(_trap.SeekSurroundEnemyTrap());
			PlayExplodeAimation();
			_trap.GetBuildingTrap.Destroy();
			break;
		}
		
		if (this._runBehavior != null)
			this._runBehavior.ExecuteBegin (); 
		this._state = st;
	}
	public override void DoNextBehavior ()
	{
		switch (this._state) {
		case CommandTrapType.Ide:
			// In replay no transition happens here and the trap keeps its state. Outside replay,
			// each step is recorded with position, level time and unit id whenever a recorder
			// exists.
			if (Level.Instance.IsReplay ())
				break;
			if(!Level.Instance.IsReplay() && Level.Instance.gameScene.replay != null)
				Level.Instance.gameScene.replay.AddOp(new MelnoRel.Replays.ReplayOp(MelnoRel.Replays.OpType.TrapWait, _unit.Position, Level.Instance.levelTime, _unit.id, 0));
			GotoState (CommandTrapType.Wait);				
			break;
		case CommandTrapType.Wait:
			if (Level.Instance.IsReplay ())
				break;
			if(!Level.Instance.IsReplay() && Level.Instance.gameScene.replay != null)
				Level.Instance.gameScene.replay.AddOp(new MelnoRel.Replays.ReplayOp(MelnoRel.Replays.OpType.TrapExplode, _unit.Position, Level.Instance.levelTime, _unit.id, 0));
			GotoState(CommandTrapType.Explode);
			break;
		}
	}	
	
	private bool TimeCounting ()
	{
		// For example, entering Wait at level time 10.0 with a 1.5 delay fires on the first update
		// at 11.5 or later.
		if ((Level.Instance.levelTime - this._tempTime) >= this._trap.GetDelayTime) {
			return true;
		}
		return false;
	}
	
	bool IsSuitTarget(Unit unit)
	{
		// Both accepts any unit, Ground accepts only non-flyers, and Air accepts only flyers.
		bool onTargetType = _trap.TargetType == AutoGenerate.Type.TargetType.Both
				|| (_trap.TargetType == AutoGenerate.Type.TargetType.Ground && !unit.CanFly())
				|| (_trap.TargetType == AutoGenerate.Type.TargetType.Air && unit.CanFly());
		return onTargetType;
	}
	
	private List<Unit> GetAllTarget ()
	{
		List<Unit> p =new List<Unit>();
		if(Level.Instance.AttackRole == null 
		   || Level.Instance.AttackRole.Troops == null)
			return p;
		HeroBase hero = Level.Instance.AttackRole.Troops.dropedHero; //返回场景内英雄
		List<Soldier> solider = Level.Instance.AttackRole.Troops.dropedSoldiers; 
		p.Clear();
		
		// A soldier qualifies only if it is alive, active and of a matching kind.
		for(int i = 0; i < solider.Count; i++)
		{
			bool onTargetType = IsSuitTarget(solider[i]);
			if(onTargetType 
				&& !solider[i].IsDead() 
				&& solider[i].GetIsActive())
					p.Add(solider[i]);
		}
		
		if(hero != null 
			&& !hero.IsDead() 
			&& hero.GetIsActive()
		)
		{
			bool onTargetType = IsSuitTarget(hero);
			if(onTargetType)
				p.Add(hero);
			// The pet is considered only when the hero itself is alive and active, and the pet's
			// own active state is not checked.
			if(hero.pet != null
				&& !hero.pet.IsDead())
			{
				onTargetType = IsSuitTarget(hero.pet);
				if(onTargetType)
					p.Add(hero.pet);
			}
		}
		
		return p;
	}
	
	private void TrapExplode (List<Unit> explodeTarget)
	{		
		for(int i = 0; i < explodeTarget.Count; ++i)
		{
			// Units that cannot be damaged are skipped for damage and for freezing or knockback
			// alike.
			if(!explodeTarget[i].CanDamage())
				continue;
			explodeTarget[i].TakeDamage (_trap.damagePerAttack);
			// Frost traps freeze the unit for the trap's pause time and never knock it back. Other
			// traps push soldiers, heroes and pets away from the trap position, but only when
			// their BeatBackRemove is positive.
			if(_trap.GetTrapType == AutoGenerate.Type.BuildingType.FrostTrap)  // 冻结地雷
			{
				if(explodeTarget[i].controller.Frozen(_trap.GetAIPauseTime, true))
				{
				}
			}
			else if (explodeTarget[i].GetUnitType == Unit.UnitType.Soldier
				|| explodeTarget[i].GetUnitType == Unit.UnitType.Hero 
				|| explodeTarget[i].GetUnitType == Unit.UnitType.Pet )
			{
				Unit unit = explodeTarget[i];
				if(unit.BeatBackRemove > 0f)
					unit.controller.SetBeatBackUnit(_trap.Position, _trap.Position, unit.BeatBackRemove, (float)(-0.1));
			}
		}
	}
	private string BuildingFxPath {
		get {
			return "Building/Fx/";
		}
	}
	private string ExplodePath {
		get {
			return "Destroyed";
		}
	}
	
	private void PlayExplodeAimation ()
	{	
		CameraShakeManager.Instance.playShake (CameraShakeManager.ShakeLevel.strong, 1, 2); 
		FxPair fx;
		// The effect is chosen by trap type, and every other type falls back to the plain trap
		// effect.
		if (_trap.GetTrapType == AutoGenerate.Type.BuildingType.HeavyTrap) { //重型地雷
			
			FxPool.Instance.RequestAPreloadFx (FxPool.PreLoadFxName.destroyed_heavytrap, out fx);
		}
		else if(_trap.GetTrapType == AutoGenerate.Type.BuildingType.FrostTrap)
		{
			FxPool.Instance.RequestAPreloadFx (FxPool.PreLoadFxName.destroyed_frosttrap, out fx);	
		}
		else
		{
			FxPool.Instance.RequestAPreloadFx (FxPool.PreLoadFxName.destroyed_trap, out fx);	
		}
		// The pool may return no effect, in which case only the shake and the sound play.
		if (fx.effect != null) {
			fx.effect.transform.position = _trap.GetBuildingTrap.Tile.Root.transform.position; //特效在伤害中心产生
		}			
		AudioManager.Instance.PlayClip ("sfx_trap_explode", AudioManager.AudioType.sfx);		
	}	
}
