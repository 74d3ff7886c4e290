/*
 * Runs a hero unit in battle as a state machine. Command turns an incoming command number, with
 * its data read from _currentCommandParam, into a state. GotoState swaps in the matching behaviour
 * object that the constructor registered, ending the old one and beginning the new one. Each
 * frame, Update runs that behaviour; when it stops, DoNextBehavior (or the hero's CommandHero
 * while IsInCommand) picks what follows, usually a building to attack, a patrol move, or Idle.
 * Commands that arrive while the navigation mesh is being rebuilt are parked and replayed later by
 * Update. The building chosen by command is tracked in commandAttackToBuild and highlighted with
 * the Chosen shader effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Built from a UnitObj whose unit must be a HeroBase, since the constructor casts oe.unit to it.
/// It relies on ControllerBase for _runBehavior, _isPause, silence, beat-back fields and behaviour
/// lookup by type.
/// </summary>
public class ControllerHero : ControllerBase
{
    /// <summary>
    /// 控制指令类型
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        /// Command receives an int and casts it to this enum. Every member except none has a case
        /// in Command's switch, so none (or any unlisted number) ends in
        /// ArgumentOutOfRangeException. none otherwise only marks that no command is parked.
        /// </summary>
        none = -1,          //空指令。
        MoveTo = 20,       //移动到指定位置。
        Idle = 21,          //站立一会。
        PlaySkillAnim = 22,
        PlaySkillAnim2 = 23,
        ExecuteSkill_0 = 24,
        ExecuteSkill_1 = 25,
        MoveOrAttackTo = 26, //移动攻击指定位置。
        ForceAttackTo = 27,  //强制攻击指定位置，不切换目标。
        MoveToExecSkill = 28, //移动到指定位置然后执行技能。
        AttackTarget = 29,   //攻击指定建筑。

        AutoAttackTarget = 3, //进入自动攻击状态;

        
        /// <summary>
        /// Members after Teleport count on from 6, so Move2Camp is 7, Move2ShrineThenVisable 8,
        /// Death 9 and AttackTo 10. They must stay clear of 3 and of the explicit 20–29 block.
        /// </summary>
        Teleport = 6,        //瞬间移动。传送;
        Move2Camp,           //移动到地形大本营旁边的队列处;
        Move2ShrineThenVisable,//移动到地形神庙处然后隐藏自身;
        Death,               //当前英雄死亡
        AttackTo,            //攻击指定建筑
    }

    /// <summary>
    /// Held in _state and _nextState. Both start as Empty, the zero value. GotoState maps every
    /// member except Empty to one behaviour object and throws for Empty, so Empty is only used as
    /// "nothing queued" in _nextState and as the state before the first transition. VisableInShrine
    /// counts on to 9 and Death to 10.
    /// </summary>
    private enum StateType
    {
        Empty = 0,  //不移动。
        Idle = 1,   //站立一会。
        Move = 2,   //移动ing。
        PlaySkillAnimation = 3, //播放技能动作。
        PlaySkillAnimation2 = 4, //播放技能动作。
        Attack = 5, //近战攻击。
        Teleport = 6, //瞬间移动。传送。
        RangeAttack = 7, //远程攻击。
        MoveToUseSkill = 8,//移动到指定位置然后执行技能。
        VisableInShrine,//移动到地形神庙处然后隐藏自身;
        Death,               //当前英雄死亡
    }


    public ControllerHero(UnitObj unitObj)
        : base(unitObj)
    {
        // _hero must be set before the setMoveSpeed call below, which reads _hero.Speed.
        _hero = (HeroBase)oe.unit;
        AddBehavior(new BehaviorIdle(oe));
        AddBehavior(new BehaviorMove(oe));
        AddBehavior(new BehaviorJump(oe));
        AddBehavior(new BehaviorAttack(oe));
        AddBehavior(new BehaviorPlayAnimationOnce(oe));
        AddBehavior(new BehaviorTeleport(oe));
        AddBehavior(new BehaviorRangeAttack(oe));
        AddBehavior(new BehaviorDeath(oe));
        (GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack).SetRangeAttakUnitType(1);
        // In Attack game mode, only heroes not owned by the player role may jump while moving; in
        // every other mode jumping is always allowed.
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
        {
            (GetBehavior(typeof(BehaviorMove)) as BehaviorMove).bCanJump = (oe.unit.Role != Level.Instance.PlayerRole);
        }
        else
        {
            (GetBehavior(typeof(BehaviorMove)) as BehaviorMove).bCanJump = true;
        }

        (GetBehavior(typeof(BehaviorMove)) as BehaviorMove).setMoveSpeed(_hero.Speed);

        // OnBuildingMsg receives every Building message from the gameplay message centre, for this
        // controller's whole lifetime.
        MsgCenter.GamePlayCenter.AddListener(OnBuildingMsg, MsgInternalDefine.Building);
    }

    /// <summary>
    /// 英雄 是否在大本营中
    /// </summary>
    public void SetIsInHome(bool inHome)
    {
        isInHome = inHome;
    }


    /// <summary>
    /// Static, so one list is shared by every ControllerHero. getIdleTime and the MoveOrAttackTo
    /// case refill it from the defending role. The loops that end the Blizzard effect in Command
    /// and GotoState walk whatever it held after the last refill by any hero.
    /// </summary>
    static System.Collections.Generic.List<BuildingBase> buildingList = new System.Collections.Generic.List<BuildingBase>();
    /// <summary>
    /// Returns how long Idle lasts: 0.75 while an event runs, 5 in Building or View mode, 2.5 with
    /// no defending role or no buildings. Otherwise the time grows with the distance to the nearest
    /// defending building.
    /// </summary>
    private float getIdleTime()
    {
        if (EventManage.Instance.GetEventRun)
            return 0.75f;
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building ||
            Level.Instance.gameScene.GameMode == SceneBase.GameModeType.View)
        {
            return 5.0f;
        }
        if (Level.Instance.DefendRole == null)
            return 2.5f;

        Level.Instance.DefendRole.GetAllBuilding(buildingList);
        if (buildingList.Count == 0)
        {
            return 2.5f;
        }

        BuildingBase nearestBuilding = null;
        float distSqr = float.MaxValue;
        foreach (var build in buildingList)
        {
            // The nearest building is chosen by full 3D squared distance from screenPos, while the
            // distance used below drops the y component.
            float dd = Vector3.SqrMagnitude(_hero.screenPos - build.Position);
            if (distSqr > dd)
            {
                distSqr = dd;
                nearestBuilding = build;
            }
        }
        Vector3 dist = nearestBuilding.Position - _hero.screenPos;
        dist.y = 0;
        float newDist = dist.magnitude;
        // Ranged heroes measure to the edge of their reach, so the value can fall below zero. Any
        // value under 14, negative included, is treated as 1 below.
        if (_hero.RangeAttack())
            newDist -= _hero.AttackRange;


        // Example: a melee hero with range 1 at 30 units gives floor(sqrt 30) = 5, so 5 s. A
        // ranged hero with range 4 at 30 gives 26, floor(sqrt 26) = 5, times 0.5 = 2.5 s. At 10
        // units the distance becomes 1, giving 1 s melee or 2.5 s for HeroPriest.
        float newtime = 0.0f;
        if (newDist < 14)
            newDist = 1;
        if (_hero is HeroPriest)
        {
            newtime = Mathf.FloorToInt(Mathf.Sqrt(newDist)) * 2.5f;
        }
        else if (_hero.AttackRange > 2.0f)
        {
            newtime = Mathf.FloorToInt(Mathf.Sqrt(newDist)) * 0.5f;
        }
        else
        {
            newtime = Mathf.FloorToInt(Mathf.Sqrt(newDist));
        }
        DebugLog.Log("hero idle time is " + newtime + " , dis  " + dist.magnitude + " range " + _hero.AttackRange);

        return newtime;
    }

    /// <summary>
    /// Same field that getCurrentCommandParam returns. Callers fill destPoint or destBuilding here
    /// before calling Command, since every case reads its target from this object.
    /// </summary>
    public CommandParam CurrentCommandParm
    {
        get { return _currentCommandParam; }
        set { _currentCommandParam = value; }
    }
    

    public CommandParam getCurrentCommandParam()
    {
        return _currentCommandParam;
    }
    /// <summary>
    /// 开始新的子挂起状态。
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public BehaviorBase startSubBehavior(Type t)
    {
        // Besides the main behaviour, the looked-up behaviour is started and stored as
        // SubBehavior. Update runs it each frame after the main behaviour and calls ExecuteEnd
        // once it stops.
        BehaviorBase b = GetBehavior(t);
        b.ExecuteBegin();
        SubBehavior = b;
        return b;
    }
    
    /// <summary>
    /// 获取当前的子挂起状态。
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public BehaviorBase getSubBehavior(Type t)
    {
        // Only looks the behaviour up by type; unlike startSubBehavior, it neither begins it nor
        // changes SubBehavior.
        BehaviorBase b = GetBehavior(t);
        return b;
    }
    public void AddBehavior(BehaviorBase behavior)
    {
        base.AddBehavior(behavior);
    }
    /// <summary>
    /// True while the scene is updating wall-linked buildings, has no nav mesh, or its separation
    /// polygons are not complete. Command parks orders and DoNextBehavior drops the running
    /// behaviour while this holds.
    /// </summary>
    bool IsBuildingNvPoly()
    {
        if (Level.Instance.gameScene.bUpdateWallLinkedBuilding || Level.Instance.gameScene.GetNavMesh() == null || !(Level.Instance.gameScene.GetNavMesh().IsSeparationPolyComplete()))
        {
            return true;
        }
        return false;
    }

    public bool IsAttackingTarget(BuildingBase building)
    {
        return _hero.IsAttackingTarget(building);
    }
    public BuildingBase GetCurAttackingTarget()
    {
        // Gives a target only while the running behaviour is a BehaviorAttack; in any other case
        // the result is null.
        if (_runBehavior != null && _runBehavior is BehaviorAttack)
        {
            return (_runBehavior as BehaviorAttack).GetBuildingTarget();
        }
        return null;
    }
    public override void EndBattle()
    {
        base.EndBattle();
        // Skills still running on the hero are ended after the base controller has ended the
        // battle.
        _hero.skillUpdateManager.DoExecuteEndAllSkill();
    }
    public override void Command(int type)
    {
        // A dead hero ignores every command, Death included.
        if (_state == StateType.Death)
            return;
        CommandType tp = (CommandType)type;
        // While the nav mesh is busy, any command but Death is stored instead of run, unless the
        // hero IsInCommand. Only one is kept: a later command overwrites the earlier one. Update
        // replays it once IsBuildingNvPoly turns false.
        if (IsBuildingNvPoly() && tp != CommandType.Death && _hero.IsInCommand == false)
        {
            nextCommandForBuildingNvPoly = tp;
            nextCommandParamForBUildingNvPoly = _currentCommandParam.copyTo(nextCommandParamForBUildingNvPoly);
            return;
        }
        // The old commanded building loses its Chosen highlight before every command; the attack
        // cases below set it again for the new target.
        if (commandAttackToBuild != null && !commandAttackToBuild.IsDestroyedOrLevel0())
        {
            commandAttackToBuild.PlayShaderEffectEnd(BuildingBase.ShaderEffect.Chosen);
        }
        // Move-type commands hide the hero's range and aiming markers. If the hero was on its way
        // to use a skill, the skill's targeting is dropped: the blizzard range is hidden and the
        // Blizzard effect ends on the buildings in buildingList.
        if (tp == CommandType.MoveOrAttackTo ||
                tp == CommandType.AttackTo ||
                tp == CommandType.MoveTo)
        {
            _hero.getRangeMagic().Hide();
            _hero.DisableAimObj();
            if (_state == StateType.MoveToUseSkill)
            {
                int selectSkillType = _hero.skillUpdateManager.GetSelectSubType();
                if (selectSkillType >= 0)
                {
                    int selectSkillidx = -1;
                    for (int i = 0; i < 1; ++i)
                    {
                        if (_hero.SkillIndexToType(i) == selectSkillType)
                        {
                            selectSkillidx = i;
                            break;
                        }
                    }
                    if (selectSkillidx > 0)
                    {
                        SkillInfo info = SkillInfo.CreateSkillInfo((int)_hero.HeroName, selectSkillidx, _hero.HeroLevel);
                        if (info.inputType == SkillInfo.WantedInputType.destBuilding ||
                            info.inputType == SkillInfo.WantedInputType.DestDefenseBuilding)
                        {
                            Level.Instance.PlayerRole.Troops.dropedHero.markCanBeSelectedBuildings((int)info.inputType);
                        }
                    }
                }
                _hero.getRangeBlizzard().Hide();
                foreach (BuildingBase build in buildingList)
                {
                    if (build.IsDestroyedOrLevel0())
                        continue;
                    build.PlayShaderEffectEnd(BuildingBase.ShaderEffect.Blizzard);
                }
            }
        }

        // Called before the switch, so the hero is told of every command that passed the death and
        // nav checks, even when its case then does nothing.
        _hero.OnNewCommand(tp);


        switch (tp)
        {
            case CommandType.Idle:
                {
                    GotoState(StateType.Idle);
                    break;
                }
            case CommandType.MoveTo:
                BehaviorMove b = GetBehavior(typeof(BehaviorMove)) as BehaviorMove;
                if (b != null)
                {
                    // Sets _nextState to Empty after a successful move start, so when the move
                    // ends DoNextBehavior falls through to Idle instead of starting a queued
                    // attack.
                    b.SetTarget(_currentCommandParam.destPoint, false);
                    b.setMoveSpeed(((HeroBase)oe.unit).Speed);
                    GotoState(StateType.Move);
                }
                _nextState = StateType.Empty;
                break;
            case CommandType.MoveToExecSkill:
                {
                    // A HeroNinjia's knock-back is cancelled here; Update also skips beat-back for
                    // it while in MoveToUseSkill.
                    if (_hero is HeroNinjia)
                    {
                        _isBeatBack = false;
                    }
                    BehaviorMove b5 = GetBehavior(typeof(BehaviorMove)) as BehaviorMove;

                    if (b5 != null)
                    {
                        // Moving with the true flag enters MoveToUseSkill. Update ends the move
                        // early once IsInSkillRange(nextToExecuteSkillId) holds, so that field
                        // must already name the skill.
                        b5.SetTarget(_currentCommandParam.destPoint, true);
                        b5.setMoveSpeed(((HeroBase)oe.unit).Speed);
                        GotoState(StateType.MoveToUseSkill);
                    }
                    break;
                }
            case CommandType.AttackTarget:
                {
                    // Melee and ranged heroes use different behaviours, but both get the hero's
                    // range, buffered attack rate and damage, with keepAttack false as for any
                    // target given by command.
                    if (_hero.RangeAttack() == false)
                    {
                        BehaviorAttack battack = GetBehavior(typeof(BehaviorAttack)) as BehaviorAttack;
                        if (battack != null)
                        {
                            battack.SetBuildingTarget(_currentCommandParam.destBuilding, _hero.AttackRange, _hero.GetBufferedAttackPerSecond(), _hero.GetBufferedDamagePerAtack(),false);
                            GotoState(StateType.Attack);
                        }
                    }
                    else
                    {
                        BehaviorRangeAttack battack = GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
                        if (battack != null)
                        {
                            battack.SetBuildingTarget(_currentCommandParam.destBuilding, _hero.AttackRange, _hero.GetBufferedAttackPerSecond(), _hero.GetBufferedDamagePerAtack(),false);
                            GotoState(StateType.RangeAttack);
                        }
                    }
                    break;
                }
            case CommandType.ForceAttackTo:
                {
                    // destBuilding must be non-null here, since it is highlighted straight away.
                    // processAttackNextTarget sets it as a forced target, then the behaviour is
                    // told to start attacking at once.
                    commandAttackToBuild = _currentCommandParam.destBuilding;
                    commandAttackToBuild.PlayShaderEffect(BuildingBase.ShaderEffect.Chosen);
                    processAttackNextTarget(_currentCommandParam.destBuilding);
                    if (_hero.RangeAttack() == false)
                    {
                        BehaviorAttack battack = GetBehavior(typeof(BehaviorAttack)) as BehaviorAttack;
                        battack.ForceStartAttack();
                    }
                    else
                    {
                        BehaviorRangeAttack battack = GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
                        battack.ForceStartAttack();
                    }
                    break;
                }
            case CommandType.AttackTo:
                {
                    // If the hero already attacks this very building, it is only highlighted and
                    // remembered. The attack is not restarted.
                    if (_hero.IsAttacking() && _currentCommandParam.destBuilding != null && _hero.GetAttackBuildingTarget() == _currentCommandParam.destBuilding)
                    {
                        _currentCommandParam.destBuilding.PlayShaderEffect(BuildingBase.ShaderEffect.Chosen);
                        commandAttackToBuild = _currentCommandParam.destBuilding;
                        return;
                    }

                    processAttackNextTarget(_currentCommandParam.destBuilding);
                    if (commandAttackToBuild != null && !commandAttackToBuild.IsDestroyedOrLevel0())
                    {
                        commandAttackToBuild.PlayShaderEffect(BuildingBase.ShaderEffect.Chosen);
                        // After retargeting, the aiming marker is turned off when the hero's last
                        // target differs from the new one.
                        if (_hero.lastTargetBuilding != null && _hero.lastTargetBuilding != _currentCommandParam.destBuilding)
                        {
                            _hero.DisableAimObj();
                        }
                    }
                }
                break;
            case CommandType.MoveOrAttackTo:
                {
                    // Refills the shared buildingList from the defending role, which must exist
                    // here. Destroyed or level-0 buildings and traps are skipped, and the first
                    // building whose block polygon holds destPoint is the one used.
                    Level.Instance.DefendRole.GetAllBuilding(buildingList);
                    bool isBuildingExist = false;
                    foreach (BuildingBase build in buildingList)
                    {
                        if (build.IsDestroyedOrLevel0())
                            continue;
                        if (build is BuildingTrap)
                            continue;
                        if (build.GetBlockPoly().IsInPoly(_currentCommandParam.destPoint))
                        {
                            isBuildingExist = true;
                            // Clicking the building already under attack keeps the current attack
                            // and only re-highlights it.
                            if (_state == StateType.Attack || _state == StateType.RangeAttack)
                            {
                                if (_hero.RangeAttack() == false)
                                {
                                    BehaviorAttack battack = GetBehavior(typeof(BehaviorAttack)) as BehaviorAttack;
                                    if (battack.GetBuildingTarget() == build)
                                    {//目标相同不用更换
                                        if(build != null)
                                            build.PlayShaderEffect(BuildingBase.ShaderEffect.Chosen);
                                        return;
                                    }
                                }
                                else
                                {
                                    BehaviorRangeAttack battack = GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
                                    if (battack.GetBuildingTarget() == build)
                                    {//目标相同不用更换
                                        if (build != null)
                                            build.PlayShaderEffect(BuildingBase.ShaderEffect.Chosen);
                                        return;
                                    }
                                }

                            }
                            processAttackNextTarget(build);
                            build.PlayShaderEffect(BuildingBase.ShaderEffect.Chosen);
                            return;
                        }
                    }
                    if (!isBuildingExist)
                    {
                        // No building at the point turns the order into a plain move to the same
                        // destPoint. This nested Command passes the death and nav checks and calls
                        // OnNewCommand a second time.
                        Command((int)ControllerHero.CommandType.MoveTo);
                    }
                    break;
                }
            case CommandType.PlaySkillAnim:
            case CommandType.PlaySkillAnim2:
                GotoState(tp == CommandType.PlaySkillAnim ? StateType.PlaySkillAnimation : StateType.PlaySkillAnimation2);
                break;
            case CommandType.ExecuteSkill_0:
                // Skill commands run the skill at once, with no state change, and only when
                // CanExecuteSkill allows it.
                if (_hero.CanExecuteSkill(0))
                {
                    _hero.ExecuteSkill(0);
                    _hero.ExecuteSkillEnd();
                }
                break;
            case CommandType.ExecuteSkill_1:
                if (_hero.CanExecuteSkill(1))
                {
                    _hero.ExecuteSkill(1);
                    _hero.ExecuteSkillEnd();
                }
                break;
            case CommandType.Teleport:
                {
                    GotoState(StateType.Teleport);
                    // With no queued state, DoNextBehavior after the teleport goes to its Teleport
                    // branch and picks an attack target.
                    _nextState = StateType.Empty;
                    break;
                }
            case CommandType.AutoAttackTarget:
                {
                    // With no building given, processAttackNextTarget chooses the target itself
                    // and keeps attacking after each kill.
                    processAttackNextTarget();
                    break;
                }
            case CommandType.Move2Camp:
                {
                    Vector3 dest = SelPatrolPoint();
                    BehaviorMove b1 = GetBehavior(typeof(BehaviorMove)) as BehaviorMove;
                    if (b1 != null)
                    {
                        b1.setMoveSpeed(_hero.Speed);
                        b1.SetTarget(dest, false);
                        GotoState(StateType.Move);
                    }
                    break;
                }
            case CommandType.Move2ShrineThenVisable:
                {
                    GotoState(StateType.VisableInShrine);
                }
                break;
            case CommandType.Death:
                {
                    GotoState(StateType.Death);
                }
                break;
            default:
                // The raw number is logged before the throw, since an undefined value may have no
                // readable enum name.
                DebugLog.Log(type);
                throw new ArgumentOutOfRangeException(tp.ToString());
        }
    }

    /// <summary>
    /// Picks a random building of type 9 from the hero's role and a random walkable spot at it. If
    /// there is none, it uses the door of the role's type-10 building. Random.Range with ints
    /// excludes the upper bound, so the index stays in 0..Count-1.
    /// </summary>
    private Vector3 SelPatrolPoint()
    {
        List<BuildingBase> camps = new System.Collections.Generic.List<BuildingBase>();
        _hero.Role.GetAllBuildingByType(9, camps, true);
        BuildingBase camp = null;
        Vector3 campDest = Vector3.zero;
        if (camps.Count > 0)
        {
            camp = camps[UnityEngine.Random.Range(0, camps.Count)];
            campDest = camp.GetCanWalkPositonRandom();
        }
        if (camp == null)
        {
            camp = _hero.Role.GetBuildingByType(10);
            campDest = camp.DoorPosition;
        }
        return campDest;
    }

    public override bool Silence(float time)
    {
        // Silence while walking to a skill target drops the skill. The hero idles, and the flag
        // makes GotoState cancel the skill and end the Blizzard effects when it next leaves Idle.
        bool ret = base.Silence(time);
        if (IsSilence && _state == StateType.MoveToUseSkill)
        {
            _willRemoveSkillSelectEffectInNextAttack = true;
            (GetBehavior(typeof(BehaviorIdle)) as BehaviorIdle).SetTimer(getIdleTime());
            GotoState(StateType.Idle);
        }
        return ret;
    }

    public override bool SetSilenceTime(float time)
    {
        bool ret = base.SetSilenceTime(time);
        // The GUI is told on every change of silence time; UpdateAnomalousStatus sends the same
        // message when silence expires.
        MsgCenter.GUICenter.SendMsg(new MsgUnit(MsgUnitDefine.onSilence));
        return ret;
    }
    protected override void UpdateAnomalousStatus(float dt)
    {
        if (_isSilence)
        {
            // Remaining silence comes from the stored end time, e.g. end 12.0 and now 10.5 give
            // 1.5. Once it reaches zero, _isSilence is cleared, so the GUI message is sent only
            // once.
            _silenceTime = _TempEndSilenceTime - Time.time;
            if (_silenceTime <= 0.0f)
            {
                _silenceTime = 0.0f;
                _isSilence = false;
                MsgCenter.GUICenter.SendMsg(new MsgUnit(MsgUnitDefine.onSilence));
            }
        }
        base.UpdateAnomalousStatus(dt);
    }


    /// <summary>
    /// If an attack's target now lies farther than AttackRange × 1.2 plus half its BlockSize in 2D,
    /// the attack is ended, re-targeted on the same building with the true flag, and begun again.
    /// Example: range 2 and block size 3 give a limit of 3.9.
    /// </summary>
    private void OnEndofStopAi()
    {
        if (_runBehavior != null)
        {
            if (_state == StateType.Attack || _state == StateType.RangeAttack)
            {
                if (_runBehavior is BehaviorAttack || _runBehavior is BehaviorRangeAttack)
                {
                    var battack = (_runBehavior as BehaviorAttack).GetBuildingTarget();
                    if (battack != null && SolroVel.LeMath.NearEnoughWith2D(battack.Position, _hero.Position, _hero.AttackRange * 1.2f + battack.BlockSize * 0.5f) == false)
                    {
                        _runBehavior.ExecuteEnd();
                        (_runBehavior as BehaviorAttack).SetBuildingTarget(battack, true);
                        _runBehavior.ExecuteBegin();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the first entry into Idle turns the hero to face the world origin.
    /// </summary>
    bool FirstTimeIdle = true;
    public override void Update(float dt)
    {
        base.Update(dt);

        // Knock-back takes over the whole frame, with no behaviour update, except for a HeroNinjia
        // moving to use a skill, whose knock-back is dropped.
        if (_isBeatBack)
        {
            bool _isSkipBeatBack = false;
            if ((_hero is HeroNinjia) && _state == StateType.MoveToUseSkill)
            {
                _isSkipBeatBack = true;
                _isBeatBack = false;
            }

            if (_isSkipBeatBack == false)
            {
                BeatBacking(dt);
            }
            return;
        }
        // This replays the parked order once IsBuildingNvPoly() is false, so Command runs it
        // instead of parking it again.
        if (nextCommandForBuildingNvPoly != CommandType.none && !IsBuildingNvPoly())
        {
            // Parameters are restored into _currentCommandParam before Command runs, because every
            // case reads its target from there.
            nextCommandParamForBUildingNvPoly.copyTo(_currentCommandParam);
            Command((int)nextCommandForBuildingNvPoly);
            Level.Instance.controllerManager.RemoveDoNextBehavior(this);
            nextCommandForBuildingNvPoly = CommandType.none;
        }
        
        
        // Pause is checked after the replay, so a parked command is still replayed while paused,
        // though no behaviour runs.
        if (_isPause)
            return;

        if (_runBehavior != null)
        {
            _runBehavior.Run(dt);
            if (_runBehavior.IsRun() == false)
            {
                // When the behaviour stops, a hero IsInCommand gets its next order from
                // CommandHero. Otherwise the controller chooses one itself.
                if (_hero.IsInCommand)
                {
                    _hero.CommandHero();
                }
                else
                {
                    DoNextBehavior();
                }
            }
            else if (_state == StateType.MoveToUseSkill)
            {
                // A move toward a skill target ends as soon as the skill is in range.
                // DoNextBehavior then checks the range again with 2.88 of slack and casts.
                if (_hero.IsInSkillRange(nextToExecuteSkillId))
                {
                    _runBehavior.ExecuteEnd();
                    DoNextBehavior();
                }
            }
        }
        else
        {
            if (_hero.IsInCommand)
            {
                _hero.CommandHero();
            }
            else
            {
                DoNextBehavior();
            }
        }
        // SubBehavior runs only while IsRun is true, and gets ExecuteEnd in the frame it stops.
        if (SubBehavior != null && SubBehavior.IsRun())
        {
            SubBehavior.Run(dt);
            if (SubBehavior.IsRun() == false)
            {
                SubBehavior.ExecuteEnd();
            }
        }
    }
    
    public void ShowHeroAIInfo()
    {

    }

    /// <summary>
    /// Chooses the state after the running behaviour ends. Death stops here. A busy nav mesh clears
    /// _runBehavior, so Update calls this again every frame until the mesh is ready. In replays
    /// every state but MoveToUseSkill falls back to Idle.
    /// </summary>
    public override void DoNextBehavior()
    {
        if (_state == StateType.Death)
            return;

        if (_state != StateType.MoveToUseSkill)
        {
            if (IsBuildingNvPoly())
            {
                _runBehavior = null;
                return;
            }
            if (Level.Instance.IsReplay())
            {
                GotoState(StateType.Idle);
                return;
            }
        }
        if (_state != StateType.MoveToUseSkill)
        {
            // A queued state is used only when a Move ends or from Empty. A queued Attack triggers
            // target selection and any other queued state is dropped. From any other state the
            // queue is cleared and the normal branches below run.
            if (_nextState != StateType.Empty)
            {
                if (_state == StateType.Move || _state == StateType.Empty)
                {
                    var nextState = _nextState;
                    _nextState = StateType.Empty;
                    if (nextState == StateType.Attack)
                    {
                        processAttackNextTarget();
                    }
                    return;
                }
                _nextState = StateType.Empty;
            }
        }
        else
        {
            _nextState = StateType.Empty;
        }

        if (_state == StateType.Death)
        {
        }
        else if (_state == StateType.Move)
        {
            GotoState(StateType.Idle);
        }
        else if (_state == StateType.MoveToUseSkill)
        {
            // Within the skill range plus 2.88 the skill is cast if allowed. Otherwise the skill
            // is dropped and the hero idles, with the flag set so GotoState clears the skill
            // effects on leaving Idle.
            if (_hero.IsCurrentPosInSkillRange(nextToExecuteSkillId, 2.88f))
            {
                if (_hero.CanExecuteSkill(nextToExecuteSkillId))
                {
                    _hero.ExecuteSkill(nextToExecuteSkillId);
                    _hero.ExecuteSkillEnd();
                }
            }
            else
            {
                _willRemoveSkillSelectEffectInNextAttack = true;
                (GetBehavior(typeof(BehaviorIdle)) as BehaviorIdle).SetTimer( getIdleTime());
                GotoState(StateType.Idle);
            }
        }
        else if (_state == StateType.Idle)
        {
            if (Level.Instance.IsReplay())
            {
                (GetBehavior(typeof(BehaviorIdle)) as BehaviorIdle).SetTimer(getIdleTime());
                GotoState(StateType.Idle);
                return;
            }
            
            {
                BuildingBase dest = null;
                // When a target exists, processAttackNextTarget makes its own selection and enters
                // the attack state. GoToAttackState then re-enters it, which begins the same
                // behaviour again. With no target, the hero walks to a patrol point.
                bool res = _hero.SelBuildingTarget(_hero.AttackRange, (int)_hero.FavoriteBuildingType, _hero.RangeAttack(), out dest);
                if (res)
                {
                    processAttackNextTarget();
                    GoToAttackState();
                }
                else
                {
                    Vector3 dest2dRandom = SelPatrolPoint();
                    BehaviorMove b = GetBehavior(typeof(BehaviorMove)) as BehaviorMove;
                    if (b != null){
                        b.SetTarget(dest2dRandom, false);
                        GotoState(StateType.Move);
                    }
                }
            }
        }
        else if (_state == StateType.Attack || _state == StateType.RangeAttack)
        {
            // When an attack ends, the next target is chosen, or Idle if none remains.
            processAttackNextTarget();
        }
        else if (_state == StateType.Teleport)
        {
            // A teleport given a building attacks it as a forced target; without one, the hero
            // picks its own target.
            if (_currentCommandParam.destBuilding != null)
            {
                processAttackNextTarget(_currentCommandParam.destBuilding);
            }
            else
            {
                processAttackNextTarget();
                GoToAttackState();
            }

        }
        else if (_state == StateType.VisableInShrine)
        {
            // On arriving at the shrine the hero and its damage and HP plates are hidden once; the
            // state then stays VisableInShrine.
            if (_hero.isVisiable == true)
            {
                _hero.SetVisiable(false, false);
                _hero.ShowHideDpsPlat(false);
                _hero.ShowHideHpPlat(false);
            }
        }
        else
        {
            (GetBehavior(typeof(BehaviorIdle)) as BehaviorIdle).SetTimer(getIdleTime());
            GotoState(StateType.Idle);
        }
    }

    private void GoToAttackState()
    {
        GotoState(_hero.RangeAttack() ? StateType.RangeAttack : StateType.Attack);
    }

    /// <summary>
    /// Switches the running behaviour. It ends the previous one only when it differs, but always
    /// calls ExecuteBegin on the new one, so re-entering a state restarts its behaviour. Leaving
    /// Idle while the skill-cancel flag is set first cancels the pending skill and clears the
    /// Blizzard effects.
    /// </summary>
    private void GotoState(StateType st)
    {
        BehaviorBase prevBehavior = _runBehavior;

        if (_state == StateType.Idle && st != _state)
        {
            if (_willRemoveSkillSelectEffectInNextAttack)
            {
                _hero.CancelUseSkill(nextToExecuteSkillId);
                foreach (BuildingBase build in buildingList)
                {
                    if (build.IsDestroyedOrLevel0())
                        continue;
                    build.PlayShaderEffectEnd(BuildingBase.ShaderEffect.Blizzard);
                }
                _willRemoveSkillSelectEffectInNextAttack = false;
            }
        }
        switch (st)
        {
            case StateType.Idle:
                {
                    if (FirstTimeIdle)
                    {
                        _hero.SetFaceDir(Vector3.zero - _hero.Position);
                        FirstTimeIdle = false;
                    }
                    BehaviorIdle bi = GetBehavior(typeof(BehaviorIdle)) as BehaviorIdle;
                    if (bi != null)
                    {
                        bi.SetTimer(getIdleTime());
                    }
                    _runBehavior = bi;

                }
                break;
            case StateType.Move:
            case StateType.MoveToUseSkill:
                {
                    BehaviorMove bm = GetBehavior(typeof(BehaviorMove)) as BehaviorMove;
                    _runBehavior = bm;
                }
                break;
            case StateType.PlaySkillAnimation:
            case StateType.PlaySkillAnimation2:
                {
                    // Whether the hero was attacking, and which building, is recorded before the
                    // clip and handed to SetSkillAnimCompleteNextDo with the animation behaviour.
                    // The hero's current attack target is used when no building was commanded.
                    bool isAttack = _hero.IsAttacking();
                    if (commandAttackToBuild == null)
                    {
                        commandAttackToBuild = _hero.GetAttackBuildingTarget();
                    }
                    BehaviorPlayAnimationOnce bc = GetBehavior(typeof(BehaviorPlayAnimationOnce)) as BehaviorPlayAnimationOnce;
                    bc.setClip(st == StateType.PlaySkillAnimation ? Unit.UnitAnimationState.skill1Cast : Unit.UnitAnimationState.skill2Cast, _hero.GetTargetOrientation(_hero.FaceDir));
                    _runBehavior = bc;
                    _hero.SetSkillAnimCompleteNextDo(isAttack, commandAttackToBuild, bc);
                }
                break;
            case StateType.Attack:
                {
                    BehaviorAttack ba = GetBehavior(typeof(BehaviorAttack)) as BehaviorAttack;
                    _runBehavior = ba;
                }
                break;
            case StateType.Teleport:
                {
                    BehaviorTeleport bt = GetBehavior(typeof(BehaviorTeleport)) as BehaviorTeleport;
                    _runBehavior = bt;
                }
                break;
            case StateType.RangeAttack:
                {
                    BehaviorRangeAttack ba = GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
                    _runBehavior = ba;
                }
                break;
            case StateType.VisableInShrine:
                {
                    // Looks for the role's type-10 buildings and uses the first if it is a
                    // BuildingShrine. Without one the hero is hidden at once, and _runBehavior
                    // stays as it was and is begun again below. A move already running is
                    // restarted so its new target takes effect.
                    List<BuildingBase> shrine = new System.Collections.Generic.List<BuildingBase>();
                    _hero.Role.GetAllBuildingByType(10, shrine, false);
                    BuildingShrine shrineBuild = shrine.Count > 0 ? shrine[0] as BuildingShrine : null;
                    if (shrineBuild == null)
                    {
                        _hero.SetVisiable(false, false);
                    }
                    else
                    {
                        BehaviorMove bi = GetBehavior(typeof(BehaviorMove)) as BehaviorMove;
                        bi.setMoveSpeed(_hero.Speed);
                        bi.SetTarget(shrineBuild.DoorPosition, false);
                        if (bi.IsRun())
                        {
                            bi.ExecuteEnd();
                            bi.ExecuteBegin();
                        }
                        _runBehavior = bi;
                    }
                    break;
                }
            case StateType.Death:
                {
                    // Dying removes the blizzard range and its building effects.
                    if (_hero.hasRangeBlizzard())
                    {
                        _hero.getRangeBlizzard().Hide();
                        foreach (BuildingBase build in buildingList)
                        {
                            if (build.IsDestroyedOrLevel0())
                                continue;
                            build.PlayShaderEffectEnd(BuildingBase.ShaderEffect.Blizzard);
                        }
                    }
                    BehaviorDeath bi = GetBehavior(typeof(BehaviorDeath)) as BehaviorDeath;
                    _runBehavior = bi;
                    break;
                }
            default:
                throw new ArgumentOutOfRangeException("st " + st);
        }
        _state = st;
        if (_runBehavior != null)
        {
            if (_runBehavior != prevBehavior && prevBehavior != null)
                prevBehavior.ExecuteEnd();
            _runBehavior.ExecuteBegin();
        }

        // Outside replays the hero is told of its current attack target after every state change.
        if (Level.Instance.IsReplay() == false)
        {
            if (_hero.IsAttacking())
            {
                _hero.OnChangeTargetBuilding(_hero.GetAttackBuildingTarget());
            }
        }
        
    }

    /// <summary>
    /// Counts the command as done when nothing runs, the hero idles, or the behaviour has stopped.
    /// </summary>
    private bool checkCommandFinish()
    {
        if (_runBehavior == null ||
            _state == StateType.Idle ||
            _runBehavior.IsRun() == false)
            return true;
        return false;
    }

    /// <summary>
    /// 传入参数表示强制攻击目标，不切换目标。
    /// </summary>
    /// <param name="destBuild"></param>
    private void processAttackNextTarget(BuildingBase destBuild = null)
    {
        // keepAttack is true only for self-chosen targets, so a forced building is attacked
        // without switching away. _nextState is set to Attack first, so a Move ending later leads
        // back to target selection.
        bool keepAttack = destBuild == null;
        _nextState = StateType.Attack;

        BuildingBase targetBuild = null;
        if (destBuild == null)
        {
            bool res = _hero.SelBuildingTarget(_hero.AttackRange, (int)_hero.FavoriteBuildingType, _hero.RangeAttack(), out targetBuild);
            // A failed search goes to Idle, and so does a null target when the hero's linkedPoly
            // is missing or destroyed. A null target with an intact linkedPoly still proceeds to
            // attack.
            if (!res || (targetBuild == null && (_hero.linkedPoly == null || _hero.linkedPoly.IsDestroyed())))
            {
                GotoState(StateType.Idle);
                return;
            }
        }
        else
        {
            // A forced target clears the unit's own target first.
            _unit.ClearTarget();
            targetBuild = destBuild;
        }

        // The highlight moves with the target: the old building loses Chosen here, while the
        // callers play Chosen on the new one.
        if (commandAttackToBuild != null && !commandAttackToBuild.IsDestroyedOrLevel0())
        {
            commandAttackToBuild.PlayShaderEffectEnd(BuildingBase.ShaderEffect.Chosen);
        }
        commandAttackToBuild = targetBuild;

        if (_hero.RangeAttack())
        {
            BehaviorRangeAttack ba = GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
            if (ba != null)
            {
                ba.SetBuildingTarget(targetBuild, _hero.AttackRange, _hero.GetBufferedAttackPerSecond(), _hero.GetBufferedDamagePerAtack(),keepAttack);
                GotoState(StateType.RangeAttack);
            }
            else GotoState(StateType.Idle);
        }
        else
        {
            BehaviorAttack ba = GetBehavior(typeof(BehaviorAttack)) as BehaviorAttack;
            if (ba != null)
            {
                ba.SetBuildingTarget(targetBuild, _hero.AttackRange, _hero.GetBufferedAttackPerSecond(), _hero.GetBufferedDamagePerAtack(),keepAttack);
                GotoState(StateType.Attack);
            }
            else GotoState(StateType.Idle);
        }
    }

    /// <summary>
    /// The building that should carry the Chosen highlight, set by commands and by each target
    /// selection.
    /// </summary>
    BuildingBase commandAttackToBuild;

    void BeatBacking(float dt)
    {
        // Moves by _beatDir × _BeatBackVelocity × dt per frame, e.g. direction (1,0,0), velocity 6
        // and dt 0.05 move 0.3 along x. Knock-back stops once the squared distance from
        // _NowSelfPos reaches _BeatBackRemove, yet that last step is still applied.
        Vector3 curBeatOffset = _beatDir * _BeatBackVelocity * dt;
        Vector3 newPosition = oe.Position + curBeatOffset;
        if ( (_NowSelfPos - newPosition).sqrMagnitude >= _BeatBackRemove)
        {
            _isBeatBack = false;
        }
        else if (_hero.IsAttacking())
        {
            // While knocked back, an attacking hero's attack timer keeps advancing by dt.
            BehaviorAttack ba = _hero.GetCurBehaviorAttack();
            if (ba != null)
            {
                ba._deltaTime += dt;
            }
        }
        oe.Position = newPosition;
    }

    /// <summary>
    /// Set when a skill use is dropped; GotoState acts on it when the hero next leaves Idle, then
    /// clears it.
    /// </summary>
    bool _willRemoveSkillSelectEffectInNextAttack = false;
    protected virtual void OnBuildingMsg(MsgBase note)
    {
        if (this == null)
        {
            return;
        }
        MsgBuilding msg = note as MsgBuilding;
        if (msg != null)
        {
            switch (msg.msgType)
            {
                case MsgBuildingDefine.Destroyed:
                    {
                        // If the skill's target building is destroyed on the way, the move is
                        // ended and _state is set to Idle directly. No new behaviour is begun, and
                        // _runBehavior still refers to the ended move.
                        if (_state == StateType.MoveToUseSkill && msg.msgBody == _hero.getSkillDestBuilding())
                        {
                            _runBehavior.ExecuteEnd();
                            _state = StateType.Idle;
                        }
                    }
                    break;
            }
        }
        // Every message, handled or not, is passed on to the hero.
        _hero.OnBuildingMsg(note);
    }
    /// <summary>
    /// The parked command and its parameters, filled by Command while the nav mesh is busy and
    /// replayed by Update.
    /// </summary>
    CommandType nextCommandForBuildingNvPoly = CommandType.none;
    CommandParam nextCommandParamForBUildingNvPoly = new CommandParam();

    StateType _state;
    StateType _nextState;

    /// <summary>
    /// Parameters of the command being run, read by Command's cases and by DoNextBehavior's
    /// Teleport branch.
    /// </summary>
    CommandParam _currentCommandParam = new CommandParam();

    CommandChain _commandChain = new CommandChain(21, null);

    private HeroBase _hero;
    /// <summary>
    /// Set from outside before a MoveToExecSkill command. The range checks, the skill cast and
    /// CancelUseSkill all read it.
    /// </summary>
    public int nextToExecuteSkillId;
    private bool isInHome = false;
    /// <summary>
    /// Started by startSubBehavior and run by Update alongside the main behaviour.
    /// </summary>
    protected BehaviorBase SubBehavior;
}
