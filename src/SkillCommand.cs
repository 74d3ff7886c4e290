/*
 * Runs a command skill that sends the hero and the dropped attacking soldiers against one chosen
 * defending building, and gives all troops an HP buff while it lasts. The constructor removes any
 * other command skill from the hero's update manager and stores the target. DoExec fires a visual
 * bullet at the target and adds the buff. ForceAttack with no argument checks the target and the
 * living troops, starts a sweep and orders the hero first; each Update then moves the sweep on by
 * a few soldiers. DoExecuteEnd removes the buff, and End clears the command flag on the hero and
 * on every dropped soldier.
 */
using AutoGenerate.Data;
using SolroVel;
using UnityEngine;
using System.Collections.Generic;
using AutoGenerate.Type;

/// <summary>
/// 指挥技能
/// </summary>
class SkillCommand : SkillBase
{
    /// <summary>
    /// Largest number of soldiers handled in one Update call of the sweep. Only soldiers that are
    /// alive and not already attacking the target count toward it, so skipped entries do not use up
    /// the frame's share.
    /// </summary>
    const int _kProcessSoldierCountPerFrame = 5;
	
	Bullet _command_bullet;
	
	/// <summary>
	/// Target building set through SetDestBuild. If it becomes null, destroyed or level 0, the
	/// sweep stops and ForceAttack ends the skill.
	/// </summary>
	BuildingBase _destBuild;
	/// <summary>
	/// Index in dropedSoldiers where the next sweep step resumes. It is reset only in DoExec, so a
	/// new sweep may start partway through the list and wrap to 0.
	/// </summary>
	private int _willProcessSoldierIdx = 0;
	/// <summary>
	/// Number of list entries visited since ForceAttack started the sweep, dead and skipped ones
	/// included. The sweep stops when this reaches the list count, which marks one full pass even
	/// when the pass started partway through the list and wrapped.
	/// </summary>
	private int _hasProcessSoldierCount = 0;

	/// <summary>
	/// True while a sweep is running. ForceAttack sets it; it is cleared when the sweep finishes or
	/// in DoExecuteEnd. While it is set, CheckUnAttackSoldier does nothing.
	/// </summary>
	private bool _bCheckingForceAttack = false;

	/// <summary>
	/// Decides whether ForceHeroAttack may give the hero orders.
	/// </summary>
	private bool _nowControlHero = true;
	
	public SkillCommand( HeroBase source,BuildingBase destBuilding):base(source)
	{
		unitBuffAffectSource.buffTarget = UnitBuffAffectSource.BuffTarget.AllTroops;

		// Keeps only one command skill active for the hero, because any earlier instance is
		// dropped from the update manager.
		foreach (var item in sourceHero.skillUpdateManager.SkillList)
		{
			if (item is SkillCommand && item != this)
			{
				sourceHero.skillUpdateManager.removeInupdateManager(item);
			} 
		}

		sourceHero.markCanBeSelectedBuildings((int)UnitManager.SelType.HeroSkill);

		SetDestBuild (destBuilding);
	}
	

	public bool NowControlHero
	{
		get { return _nowControlHero; }
		set 
		{
			_nowControlHero = value;
            // Turning control off releases the hero at once. Turning it on does not set
            // IsInCommand; ForceHeroAttack sets it when it actually issues an order.
            if (!_nowControlHero)
            {
                sourceHero.IsInCommand = false;
			} 		
		}
	}

	#region 属性
    
    public override HeroSkill SkillType
    {
        get
        {
            return HeroSkill.Command;
        }
    }
    
	#endregion
    
	public override void DoExec()
    {
        base.DoExec();

		// Each execution hands control back to the hero and rewinds the sweep cursor to the start
		// of the list.
		NowControlHero = true;
		
		_willProcessSoldierIdx = 0;
		_hasProcessSoldierCount = 0;
		
		sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Command_start, 2);

        AudioManager.Instance.PlayClip("vfx_swordman_cast_command", AudioManager.AudioType.vfx, false, true);
		
		// Reuses the bullet of kind 9 that the role already holds, or creates one. In both cases
		// the start and end points are set again, from the hero to the target, both raised by
		// GetTopOffset2. When the bullet arrives, it calls CommandEnd. _destBuild must be non-null
		// here.
		_command_bullet = sourceHero.Role.GetExistBullet(9);
		if (_command_bullet == null)
		{
			_command_bullet = sourceHero.Role.CreateBullet(sourceHero.Position + sourceHero.GetTopOffset2(), _destBuild.RootPostion + sourceHero.GetTopOffset2(), 9);
		}
		_command_bullet.SetStartEndPos(sourceHero.Position + sourceHero.GetTopOffset2(), _destBuild.RootPostion + sourceHero.GetTopOffset2());
        _command_bullet.FireTarget(CommandEnd);

        // The buff is keyed by unitBuffAffectSource, so DoExecuteEnd can remove exactly this
        // skill's contribution.
        Level.Instance.unitManager.unitBuffManager.AddBuff(unitBuffAffectSource, UnitBuff.BuffType.AddHp, 0, AddTroopHP);
	}
    
    public override void DoExecuteEnd(bool bRemove = true)
    {
        base.DoExecuteEnd(bRemove);
        
        Level.Instance.unitManager.unitBuffManager.RemoveBuff(unitBuffAffectSource, UnitBuff.BuffType.None);
        
        if (sourceHero is HeroSwordman)
        {
            (sourceHero as HeroSwordman).StopDestBuildingPs();
        }

		Unit.ClearAttackTargetCatches(true);

		_bCheckingForceAttack = false;

		End ();
    }
	
	/// <summary>
	/// Releases every dropped soldier from command, dead or alive, and then the hero.
	/// </summary>
	public void End()
	{
		List<Soldier> dropedSoldierList = Level.Instance.AttackRole.Troops.dropedSoldiers;
		foreach (Soldier sd in dropedSoldierList)
		{
			sd.IsInCommand = false;
		}
		
		sourceHero.IsInCommand = false;
	}
	
	/// <summary>
	/// Arrival callback of the command bullet. The end effect plays only if the target is still
	/// standing.
	/// </summary>
	private void CommandEnd(BuildingBase target, Vector3 pos)
	{
		if(_destBuild != null && !_destBuild.IsDestroyedOrLevel0()){
			_destBuild.PlayFx(BuildingBase.BuildingFxState.Command_end, 0);
		}
	}
	
	/// <summary>
	/// Changes only the new target's hint. A previously stored building is left as it was.
	/// </summary>
	public void SetDestBuild(BuildingBase building)
	{
		_destBuild = building;
		
		if(_destBuild != null)
			_destBuild.ShowAttackTargetHint(false);
	}

    #region 基础数据
    public int CastDistance
    {
        get
        {
            return CharacterDefineData.Instance.Manager.SwordmanSkillCommandPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).CastDistance;
        }
    }

    public float AddTroopHP
    {
        get
        {
            return CharacterDefineData.Instance.Manager.SwordmanSkillCommandPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).AddTroopHP;
        }
    }

	#endregion

    /// <summary>
    /// The skill ends itself when its hero dies. Otherwise each frame advances the sweep started by
    /// ForceAttack.
    /// </summary>
    public override void Update(float dt)
    {
        base.Update(dt);

        if (sourceHero != null && sourceHero.IsDead())
        {
            DoExecuteEnd();
            return;
        }

        //持续给没被调动的兵 动作指令
		UpdateCheckingForceAttack();
    }

	/// <summary>
	/// Used between sweeps. It orders the first living soldier for which IsAttackingTarget(null) is
	/// false and then stops, so at most one soldier is handled per call.
	/// </summary>
	public void CheckUnAttackSoldier()
	{
		if (!IsRun())
			return;

		if (_bCheckingForceAttack)
			return;

        List<Soldier> dropedSoldierList = Level.Instance.AttackRole.Troops.dropedSoldiers;
        foreach (Soldier sd in dropedSoldierList)
        {
            if (!sd.IsDead() && !sd.IsAttackingTarget(null))
            {
				ForceAttack (sd);
                break;
            }
        }
	}
	
	/// <summary>
	/// Advances the sweep. Example with 12 soldiers, all alive and idle, cursor at 0: the first
	/// call orders 0–4 and leaves the cursor at 5 and the visit count at 5; the next call orders
	/// 5–9 (cursor 10, visited 10); the third orders 10–11 and stops at the list end (cursor 12,
	/// visited 12); the fourth sees visited ≥ count and ends the sweep.
	/// </summary>
	private void UpdateCheckingForceAttack()
	{
		if (!_bCheckingForceAttack)
			return;
		
		List<Soldier> dropedSoldierList = Level.Instance.AttackRole.Troops.dropedSoldiers;
		
		// The sweep ends if the target is gone, the list is empty, or a full pass has been made.
		if (_destBuild == null || _destBuild.IsDestroyedOrLevel0() || dropedSoldierList.Count == 0 || _hasProcessSoldierCount >= dropedSoldierList.Count)
		{
            _bCheckingForceAttack = false;
            return;
		}
		
		if (_willProcessSoldierIdx >= dropedSoldierList.Count)
		{
			_willProcessSoldierIdx = 0;
		}
		
		int preProcessSoldierIdx = _willProcessSoldierIdx;
		int processSoldierCount = 0;
		for (int j = _willProcessSoldierIdx; j < dropedSoldierList.Count; ++j)
		{
			_hasProcessSoldierCount++;
			// The cursor moves past skipped soldiers too, so they are not visited again in this
			// pass.
			_willProcessSoldierIdx = j + 1;
			
			Soldier sd = dropedSoldierList[j];
			
			if (sd.IsDead())
				continue;

			//如果正在攻击目标 则不让他重新攻击目标
			if(sd.soldierController.IsAttackingTarget(_destBuild))
				continue;

			processSoldierCount++;
			
			BuildingBase mustAttackBuilding ;
			// The out parameter gives the building the soldier is actually sent to, which may
			// differ from _destBuild.
			sd.CanAttack(_destBuild,sd.Range,out mustAttackBuilding);
			
			// An order is issued only if the soldier is not already attacking that building, so an
			// attack in progress is not restarted.
			if(!sd.soldierController.IsAttackingTarget(mustAttackBuilding))
			{
				sd.soldierController.SetAttackBuildingTarget(mustAttackBuilding);
				sd.IsInCommand = true;
				sd.controller.Command((int)UnitActionState.Attack);
			}
			
			// Stops after five handled soldiers or at the last entry. The next call then resumes
			// at j + 1, or wraps to 0 if that is past the end.
			if(processSoldierCount >= _kProcessSoldierCountPerFrame || j == dropedSoldierList.Count - 1)
			{
				_willProcessSoldierIdx = j + 1;
				break;
			}
		}
	}

	/// <summary>
	/// Skipped when the skill is not running, the hero is dead, or all soldiers are dead. If the
	/// hero is playing an uninterruptible animation, the attack is queued on that behavior to run
	/// afterwards. Otherwise the hero is ordered only if it is attacking neither the target nor the
	/// building CanAttack returns.
	/// </summary>
	public void ForceHeroAttack()
	{
		if (!IsRun() || sourceHero.IsDead() || Level.Instance.AttackRole.Troops.AllSoldierDead())
			return;

		if (NowControlHero)
		{
			var behaviorPA = sourceHero.controllerHero.GetBehavior (typeof(BehaviorPlayAnimationOnce)) as BehaviorPlayAnimationOnce;
			if (behaviorPA.IsRun()) 
			{
				//如果特种兵正在播放不可打断的动画 则添加一个指令 当动画播完后 自动开启此指令
				BuildingBase mustAttackBuilding ;
				sourceHero.CanAttack(_destBuild,sourceHero.AttackRange,out mustAttackBuilding);

				behaviorPA.SetNextCommand(
					sourceHero.controllerHero,
					(int)HeroUnitActionState.Attack, 
						mustAttackBuilding);
			
			} 
			else if(!sourceHero.controllerHero.IsAttackingTarget(_destBuild))
			{
				BuildingBase mustAttackBuilding ;
				sourceHero.CanAttack(_destBuild,sourceHero.AttackRange,out mustAttackBuilding);

				//如果正在攻击目标 则不让他重新攻击目标
				if(sourceHero.controllerHero.IsAttackingTarget(mustAttackBuilding)) 
				{
					return;
				}

                sourceHero.IsInCommand = true;
                sourceHero.controllerHero.CurrentCommandParm.destBuilding = mustAttackBuilding;
				sourceHero.controllerHero.Command((int)HeroUnitActionState.Attack);
			}
		}
	}

	/// <summary>
	/// Does nothing during a replay. With no argument, it checks the target and the living
	/// soldiers, ends the skill if none are left, and otherwise starts a sweep and orders the hero.
	/// With a soldier, it does the same single step the sweep performs for one entry.
	/// </summary>
	public void ForceAttack(Soldier forceSoldier = null)
	{
		if (Level.Instance.IsReplay())
			return;
		
		if (forceSoldier == null)
		{
			List<Soldier> dropedSoldierList = Level.Instance.AttackRole.Troops.dropedSoldiers;
			
			if (_destBuild == null || _destBuild.IsDestroyedOrLevel0() || dropedSoldierList.Count == 0)
			{
				DoExecuteEnd();
				return;
			}
			
			int aliveCount = 0;
			foreach (Soldier st in dropedSoldierList)
			{
				if (st.IsDead())
					continue;
				
				aliveCount++;
			}
			if (aliveCount == 0)
			{
				DoExecuteEnd();
				// After the skill ends with no living soldiers, buildings are marked selectable
				// again if hero-skill selection is still on for the command skill and the hero
				// still has energy wave uses left.
				if (sourceHero.skillUpdateManager.IsSelectOn(UnitManager.SelType.HeroSkill, (int)HeroSkill.Command)
					&& sourceHero.GetSkillAvailableCount((int)HeroSkill.EnergyWave) > 0)
				{
					sourceHero.markCanBeSelectedBuildings((int)UnitManager.SelType.HeroSkill);
				}
				return;
			}
			
			_bCheckingForceAttack = true;
			
			// Only the visit count is reset, not the cursor, so the new pass continues from where
			// the last one stopped.
			_hasProcessSoldierCount = 0;

			//优先特种兵命令
			ForceHeroAttack();
		}
		else
		{
			if (forceSoldier.IsDead())
				return;

			if(forceSoldier.soldierController.IsAttackingTarget(_destBuild))
				return;
			
			BuildingBase mustAttackBuilding ;
			forceSoldier.CanAttack(_destBuild,forceSoldier.Range,out mustAttackBuilding);
			
			if(!forceSoldier.soldierController.IsAttackingTarget(mustAttackBuilding))
			{
				forceSoldier.soldierController.SetAttackBuildingTarget(mustAttackBuilding);
                forceSoldier.IsInCommand = true;
				forceSoldier.controller.Command((int)UnitActionState.Attack);
			}
		}
	}

}
