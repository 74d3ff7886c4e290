/*
 * Defines a hero whose stats and cooldowns are read per level from the ninja property tables, with
 * two skills: a warp to a picked point or building and a refraction that absorbs hits. Picking a
 * warp target runs fixSkillDestPos, which moves the point onto an attackable spot beside any
 * building under it and stores warpDestPos and warpDestBuild. onMoveToUseSkill then highlights
 * that building or shows a range marker, and ExecuteSkill uses the stored target when the warp
 * fires. The highlight and marker are cleared by clearLastWarpDestBuildEffect,
 * onCancelMoveToUseSkill and OnNewCommand, while TakeDamage spends refraction charges held in a
 * buff before damage reaches the base class.
 */
using UnityEngine;
using System.Linq;


class HeroNinjia : HeroBase
{
  /// <summary>
  /// Shows the remaining refraction count as "x" plus the number; it stays null until Init runs, so
  /// StartRefraction and SetRefractionNumber must not be called before Init.
  /// </summary>
  protected ItemLabel _refrectionHint = null;

  /// <summary>
  /// Written by fixSkillDestPos when the picked point lies inside a standing building, and reset to
  /// null there and after each warp executes.
  /// </summary>
  private BuildingBase warpDestBuild;
  private Vector3 warpDestPos;
  /// <summary>
  /// True while the getRangeWarp marker is shown for a warp to open ground, so OnNewCommand knows
  /// it has a marker to hide.
  /// </summary>
  private bool IsrangeWarpAcitve = false;

  /// <summary>
  /// Kept apart from warpDestBuild because that field is reset on every new pick and after the
  /// warp, while this one must survive until the Chosen shader effect is ended.
  /// </summary>
  private BuildingBase  lastWarDestBuild = null; //for clear hightting

  public HeroNinjia(Role role, Vector3 pos)
    : base(role, pos)
  {
    DebugLog.Log("on create ninjia");
  }

  public override void Init(int type)
  {

    base.Init(type);
    // The hint prefab is copied, attached to the game UI and hidden until a refraction starts,
    // then registered with _topHintManager as a SkillFX hint and the hints are re-sorted.
    GameObject refleaction = Resources.Load("ui/Refrection") as GameObject;
    refleaction = UnityEngine.Object.Instantiate(refleaction) as GameObject;
    refleaction.name = "ninjia_refrectionHint";
    _refrectionHint = refleaction.GetComponent<ItemLabel>();
    Level.Instance.AttachGameUI(_refrectionHint.transform);
    _refrectionHint.gameObject.SetActive(false);
    _topHintManager.Add(refleaction, TopHintType.SkillFX, 3f);
    _topHintManager.Sort();
  }

  public override int GetHeroTitle(int level)
  {
    return (int)CharacterDefineData.Instance.Manager.HeroNinjaPropertyData.GetPropertyByKeyName(level).HeroTitle;
  }

  public override int GetLife(int level)
  {
    return CharacterDefineData.Instance.Manager.HeroNinjaPropertyData.GetPropertyByKeyName(level).Life;
  }
  public override float GetDamagePerAttack(int level)
  {
    return CharacterDefineData.Instance.Manager.HeroNinjaPropertyData.GetPropertyByKeyName(level).DamagePerAttack;
  }
  public override float GetAttackPerSecond(int level)
  {
    return CharacterDefineData.Instance.Manager.HeroNinjaPropertyData.GetPropertyByKeyName(level).AttackPerSecond;
  }
  public override int GetExp(int level)
  {
    // Levels outside 1..MaxLevel give 0 instead of a table lookup; MaxLevel is the entry count, so
    // with 10 entries GetExp(11) returns 0.
    if (level <= 0 || level > MaxLevel)
    {
      return 0;
    }
    return CharacterDefineData.Instance.Manager.HeroNinjaPropertyData.GetPropertyByKeyName(level).Exp;
  }

  public override int Speed
  {
    get
    {
      return CharacterDefineData.Instance.Manager.HeroNinjaPropertyData.GetPropertyByKeyName(HeroLevel).Speed;
    }
  }

  public override int MaxLevel
  {
    get
    {
      return CharacterDefineData.Instance.Manager.HeroNinjaPropertyData.HeroNinjaPropertyList.Count;
    }
  }

  public override AutoGenerate.Type.HeroName HeroName
  {
    get
    {
      return AutoGenerate.Type.HeroName.Ninja;
    }
  }

  public override int TotalSkillTypeCount
  {
    get
    {
      return 2;
    }
  }

  public override float CuringSpeed
  {
      get 
    {
      return CharacterDefineData.Instance.Manager.HeroNinjaPropertyData.GetPropertyByKeyName(HeroLevel).CuringSpeed; 
    }
  }

  public override void StartRefraction(int number)
  {
    _refrectionHint.FillData("x" + number);
    base.StartRefraction(number);
  }

  public override void SetRefractionNumber(int number)
  {
    base.SetRefractionNumber(number);
    _refrectionHint.FillData("x" + number);
  }

  public override SkillBase ExecuteSkill(int typeIndex)
  {
    base.ExecuteSkill(typeIndex);
    // The previous warp target's highlight is dropped before either skill fires.
    clearLastWarpDestBuildEffect();

    switch(typeIndex)
    {
      case (int)SillTypeList.refaction:
        if (skillUpdateManager.IsSelectOn(UnitManager.SelType.HeroSkill, 7))
        {
        }

        SkillRefaction skillRefaction = new SkillRefaction(this);
        skillRefaction.DoExec(); ;
        return skillRefaction;


      case (int)SillTypeList.warp:
        this.animatedSprite.animationEventDelegate = null;
        this.controllerHero.Command((int)ControllerHero.CommandType.PlaySkillAnim);
        (this.controllerHero.GetBehavior(typeof(BehaviorPlayAnimationOnce)) as BehaviorPlayAnimationOnce).SetNextCommand(this.controllerHero, (-1));

        AudioManager.Instance.PlayClip("vfx_ninja_skill_1");

        // Uses the target from the latest fixSkillDestPos call; warpDestBuild is then cleared so a
        // later warp without a fresh pick does not target the old building, while warpDestPos
        // keeps its value.
        SkillWarp skillWarp = new SkillWarp(this, warpDestPos,warpDestBuild);
        skillWarp.DoExec();
        warpDestBuild = null;
        return skillWarp;

    }
    return null;
  }

  /// <summary>
  /// Index 0 reads the warp table and 1 the refraction table, matching SillTypeList; any other
  /// index has no cooldown.
  /// </summary>
  protected override long SkillBattleCollDownTotalTime(int index)
  {
    switch (index)
    {
      case 0:
        return CharacterDefineData.Instance.Manager.NinjaSkillWarpPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;

      case 1:
        return CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;

    }
    return 0;
  }


  protected  override Vector3 fixSkillDestPos( Vector3 pos, int typeIndex)
  {


    // Refraction has no destination of its own; it reuses the last stored warpDestPos and ignores
    // pos.
    if (typeIndex == (int)SillTypeList.refaction)
    {

      return warpDestPos;
    }

    // While a warp is already in WaitToWarp, the earlier skillDestPoint is returned so the
    // destination cannot change mid-warp.
    SkillWarp lastSkill = skillUpdateManager.GetSkill(AutoGenerate.Type.HeroSkill.Warp) as SkillWarp;


    if (lastSkill != null)
    {
      if (lastSkill.IsState(SkillWarp.StateType.WaitToWarp))
      {

        return skillDestPoint;
      }
    }

    Level.Instance.DefendRole.GetAllBuilding(buildingList);

    // Reset before the search so a point over no standing building yields pos itself and no
    // building target.
    warpDestBuild = null;

    warpDestPos = pos;

    // The first standing building whose block polygon contains pos wins; the spot beside it,
    // computed from pos, is stored in skillDestPoint, skillDestBuilding and warpDestPos alike.
    foreach (BuildingBase temp in buildingList)
    {
      if (temp.IsDestroyedOrLevel0()  )
      {
        continue;
      }
      if (temp.GetBlockPoly().IsInPoly(pos))
      {
        warpDestBuild = temp;

        skillDestPoint = CaculateBuildingTargetAttackPosition(warpDestBuild, pos);

        skillDestBuilding = warpDestBuild;

        warpDestPos = skillDestPoint;

        return skillDestPoint;
      }
    }

    return pos;
  }

  /// <summary>
  /// Same calculation, measured from the hero's current position.
  /// </summary>
  protected Vector3 CaculateBuildingTargetAttackPosition(BuildingBase _buildingTarget)
  {
    return CaculateBuildingTargetAttackPosition(_buildingTarget, this.Position);
  }


  /// <summary>
  /// Picks a spot on the side of the building facing myPos, then moves it onto a valid ground or
  /// building nav field within AttackRange.
  /// </summary>
  protected Vector3 CaculateBuildingTargetAttackPosition(BuildingBase target, Vector3 myPos)
  {
    Vector3 attackTarget;
    SolroVel.NavPoly targetPoly = target.GetBlockPoly();


    if (target is BuildingWall)
    {
      BuildingWall wall = target as BuildingWall;
      // A wall with more than three neighbours gets a point one BlockSize from its centre toward
      // myPos: wall at (0,0,0), myPos (10,0,0), BlockSize 2 gives (2,0,0).
      if (wall.NeighbourNum > 3)
      {
        attackTarget = wall.Position + (myPos - wall.Position).normalized * wall.BlockSize;
      }
      else
      {
        Vector3 start, end;
        Vector3 targetDir;
        // Otherwise the midpoint of the nearest wall edge without a neighbour is used, falling
        // back to the same centre offset when no such edge is found.
        bool ifFind = wall.GetNearestNoNeighbourEdge(myPos, out start, out end);
        if (ifFind)
        {
          targetDir = start - end;
          targetDir.Normalize();

          attackTarget = (start + end) * 0.5f;
        }
        else
        {
          attackTarget = wall.Position + (myPos - wall.Position).normalized * wall.BlockSize;
        }
      }
    }
    else
    {
      Vector3 start, end;
      Vector3 targetDir;
      // For other buildings the midpoint of the edge GetIntersectEdge returns for myPos is used,
      // or else the polygon point GetEdgePoint gives for myPos.
      bool ifFind = targetPoly.GetIntersectEdge(myPos, out start,
                                                out end);
      if (ifFind)
      {
        targetDir = start - end;
        targetDir.Normalize();

        attackTarget = (start + end) * 0.5f;
      }
      else
      {
        attackTarget = targetPoly.GetEdgePoint(myPos);

        Vector3 diff = myPos - attackTarget;
        diff.y = 0;
        diff.Normalize();
      }
    }

    // 检验并修复attackTarget点

    Vector3 diff1 = myPos - attackTarget;
    // A horizontal unit direction from the target back to the hero, used as the search direction;
    // if both share the same x and z, Unity's Normalize leaves a zero vector.
    diff1.y = 0;
    diff1.Normalize();

    // attack position
    float attackRange = AttackRange;


    SolroVel.NavMesh navMesh = Level.Instance.gameScene.GetNavMesh();
    // Bitwise OR of the two flags so the search accepts ground and building fields alike.
    int flag = Level.Instance.gameScene.GetFlagByName("ground") 
             | Level.Instance.gameScene.GetFlagByName("building");

    attackTarget.y = 0;
    // 获得攻击目标位置
    if (!navMesh.FindValidFieldInRange(attackTarget, attackRange, true, flag, diff1, out attackTarget))
    {

      // When no valid field is found, a random point is taken near the middle of where a polygon
      // found within 0.707 of the range meets the range circle, each axis offset capped at 1:
      // innerpoint.x 0 and outpoint.x 4 give a mean of 2 and deltax min(1, 2) = 1, so x falls in
      // 1..3.
      SolroVel.NavPoly myattackPoly = GetCanRangeAttackAndValidPoly(attackTarget, attackRange * 0.707f, -1);

      Vector3 innerpoint, outpoint;
      if (myattackPoly != null && myattackPoly.GetIntersectCircularField(attackTarget, attackRange, out innerpoint, out outpoint))
      {
        float deltax = Mathf.Min(1, (outpoint.x - innerpoint.x) * 0.5f);
        float deltaz = Mathf.Min(1, (innerpoint.z - outpoint.z) * 0.5f);

        Vector3 meanPoint = (innerpoint + outpoint) * 0.5f;

        attackTarget.x = MelnoRel.Replays.Random.Range(meanPoint.x - deltax, meanPoint.x + deltax);
        attackTarget.z = MelnoRel.Replays.Random.Range(meanPoint.z - deltaz, meanPoint.z + deltaz);
      }

    }

    

    // If both searches fail, the value FindValidFieldInRange wrote to its out parameter is
    // returned.
    return attackTarget;

  }



  /// <summary>
  /// While the refraction buff holds charges, each hit uses one and returns 0.001f without calling
  /// the base. With 3 charges, a hit leaves 2 and shows "x2"; the hit that reaches 0 removes the
  /// buff and stops the skill timer, and later hits fall through to base.TakeDamage.
  /// </summary>
  public override float TakeDamage(float damage)
  {
    
    
    SkillRefaction skillRefaction = skillUpdateManager.GetSkill(AutoGenerate.Type.HeroSkill.Refraction) as SkillRefaction;
    if (skillRefaction != null)
    {
      UnitBuff buff = unitBuffManager.GetBuff(skillRefaction.unitBuffAffectSource, UnitBuff.BuffType.Refraction);
      if (buff != null)
      {
        int skillAvailableCount = (int)buff.GetValue();
        if (skillAvailableCount > 0)
        {
          skillAvailableCount--;
          buff.RefreshValue(skillAvailableCount);
          SetRefractionNumber(skillAvailableCount);
          if (skillAvailableCount <= 0)
          {
            unitBuffManager.RemoveBuff(skillRefaction.unitBuffAffectSource, UnitBuff.BuffType.None);
            SceneAttack curScene = Level.Instance.gameScene as SceneAttack;
            if (curScene != null)
            {
              curScene.AttackView.StopRefreshSkillTimer((int)skillRefaction.SkillType);
            }
          }
          return 0.001f;
        }
      }
    }
    return base.TakeDamage(damage);
  }

  public override int SkillIndexToType(int index)
  {
    // Index 1 maps to Refraction; any other index maps to Warp.
    if (index == (int)SillTypeList.refaction)
    {
      return (int)AutoGenerate.Type.HeroSkill.Refraction;
    }
    else
    {
      return (int)AutoGenerate.Type.HeroSkill.Warp;
    }
  }


  protected override void onMoveToUseSkill(Vector3 pos, int typeIndex)
  {
    clearLastWarpDestBuildEffect();

    // A warp to open ground shows the range marker at pos, pulled 20 units back along the camera's
    // forward axis; a warp to a building highlights it instead and records it for clearing later.
    if (typeIndex == (int)SillTypeList.warp && warpDestBuild == null )
    {
      getRangeWarp().Show();
      getRangeWarp().SetXZRange(1.0f);
      getRangeWarp().gameObject.transform.position = pos - Camera.mainCamera.transform.forward * 20f;

      IsrangeWarpAcitve = true;
    }
    if (typeIndex == (int)SillTypeList.warp && warpDestBuild != null)
    {
      warpDestBuild.PlayShaderEffect(BuildingBase.ShaderEffect.Chosen);
      lastWarDestBuild = warpDestBuild;
    }

  }

  protected override void onCancelMoveToUseSkill(int typeIndex=-1)
  {
    // A typeIndex of -1 cancels regardless of skill and always hides the warp marker.
    if (typeIndex == (int)SillTypeList.warp || typeIndex == -1)
    {
      getRangeWarp().Hide();
      IsrangeWarpAcitve = false;
    }




  }

  private void clearLastWarpDestBuildEffect()
  {
    // The effect is ended only on a building that still stands.
    if (lastWarDestBuild != null && !lastWarDestBuild.IsDestroyedOrLevel0())
    {
      lastWarDestBuild.PlayShaderEffectEnd(BuildingBase.ShaderEffect.Chosen);
      lastWarDestBuild = null;
    }
  }

  public override void OnNewCommand(ControllerHero.CommandType type)
  {
    // Any command other than MoveToExecSkill drops the highlight and, in an attack scene, the warp
    // marker.
    if (type !=  ControllerHero.CommandType.MoveToExecSkill)
    {
      clearLastWarpDestBuildEffect();
    }

    if (IsrangeWarpAcitve  && type != ControllerHero.CommandType.MoveToExecSkill)
    {
      SceneAttack curScene = Level.Instance.gameScene as SceneAttack;
      if (curScene != null)
      {
        IsrangeWarpAcitve = false;
        getRangeWarp().Hide();
      }
    }
  }

  public override bool OnSelectSkill(SkillInfo info, out string hintText)
  {
    // The base hint is replaced for Warp; only Warp returns true.
    base.OnSelectSkill(info, out hintText);

    if (info.heroSkillType == (int)AutoGenerate.Type.HeroSkill.Warp)
    {
      hintText = Localization.instance.Get("BATTLE_TIPS_8");
      return true;
    }
    else
    {
      return false;
    }

  }

  /// <summary>
  /// Skill indices used by ExecuteSkill, fixSkillDestPos, SkillIndexToType and the cooldown lookup:
  /// warp is 0 and refraction is 1.
  /// </summary>
  enum SillTypeList
  {
    warp =0,
    refaction
  }


}
