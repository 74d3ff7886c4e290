/*
 * Records a battle as a queue of timed operations and plays it back. ReplayOp holds one
 * timestamped action. During a live battle, AddOp appends ops to Replay's FIFO queue, and
 * GetReplayOpDatas hands that queue to ReplaySaveLoad to serialize. For playback,
 * LoadReplayOpDatas rebuilds the queue and troops from saved bytes, and Play arms the clock at
 * beginTime. Run is then fed frame deltas and executes, in queue order, every op whose time has
 * been reached. Once the queue is empty and the clock reaches endTime, playback stops and the
 * battle is ended.
 */
using UnityEngine;
using System.Collections.Generic;
namespace MelnoRel.Replays
{
	/// <summary>
	/// Replay operation.
	/// </summary>
    public class ReplayOp
    {
        public OpType op;			// 操作类型
        public Vector3 pos = Vector3.zero;	// 世界坐标
        /// <summary>
        /// Compared in Run against a clock that starts at beginTime, so it sits on the same
        /// timeline as beginTime and endTime.
        /// </summary>
        public float time;			// 操作的时间
        /// <summary>
        /// Its meaning depends on op: a troop, hero or skill selector for drops, or an id passed to
        /// the unit or building lookups.
        /// </summary>
        public int subType;			// 参数类型
        /// <summary>
        /// Read only by AttackTarget, as hit flags, and by RecoverUnitHp.
        /// </summary>
        public int param;			// 参数

        public ReplayOp() { }

        public ReplayOp(OpType op, Vector3 pos, float time, int subType, int param = 0)
        {
            this.op = op;
            this.pos = pos;
            this.time = time;
            this.subType = subType;
            this.param = param;
        }
    }

	/// <summary>
	/// Replay.
	/// </summary>
    public class Replay
    {
        public ConfigManager.TimeScene timeScene { get { return _replaySaveLoad.timeScene; } }
        public float beginTime;
        public float endTime;
        /// <summary>
        /// Set by Play and cleared inside NextOp when the queue is drained and the clock has
        /// reached endTime.
        /// </summary>
        private bool _bPlay;
        /// <summary>
        /// Holds the next op while its time has not arrived, so it survives across frames without
        /// being dequeued again.
        /// </summary>
        private ReplayOp _curOp;
        /// <summary>
        /// Filled by AddOp while recording and drained by NextOp while playing; GetReplayOpDatas
        /// passes this live queue to the saver.
        /// </summary>
        private Queue<ReplayOp> _opQueue = new Queue<ReplayOp>();
        private float _timer;
        private readonly ReplaySaveLoad _replaySaveLoad;
        private Troops _troops;
        /// <summary>
        /// One instance is reused by every AttackTarget op; each use either overwrites its flags or
        /// resets it.
        /// </summary>
        private ControllerManager.HitParam _hitParam = new ControllerManager.HitParam();

        public Replay(Role attackRole, Role defendRole)
        {
            _replaySaveLoad = new ReplaySaveLoad(attackRole, defendRole);
        }

        public float LeftTime { get { return endTime - _timer; } }

		/// <summary>
		/// Gets the replay op datas.
		/// </summary>
		/// <returns>The replay op datas.</returns>
		/// <param name="battleReport">Battle report.</param>
		/// <param name="heroInfo">Hero info.</param>
		/// <param name="equipmentInfo">Equipment info.</param>
        public byte[] GetReplayOpDatas(BattleReport battleReport, HeroInfo heroInfo, EquipmentInfo equipmentInfo)
        {
            _replaySaveLoad.SaveRoleInfo(_opQueue, beginTime, endTime, battleReport, heroInfo, equipmentInfo);
            return _replaySaveLoad.GetOpDatas();
        }

        public byte[] GetReplayOpDatas(ChallengeReport battleReport, HeroInfo heroInfo, EquipmentInfo equipmentInfo)
        {
            _replaySaveLoad.SaveRoleInfo(_opQueue, beginTime, endTime, battleReport, heroInfo, equipmentInfo);
            return _replaySaveLoad.GetOpDatas();
        }

		/// <summary>
		/// Loads the replay datas.
		/// </summary>
		/// <param name="sceneReplay">Scene replay.</param>
		/// <param name="datas">Datas.</param>
        public void LoadReplayOpDatas(SceneReplay sceneReplay, byte[] datas)
        {
            _replaySaveLoad.Load(sceneReplay, datas);

            // On a version mismatch or a null op list, the previous queue is kept, and Play will
            // refuse to start because IsVersionWrong is checked there too.
            if (_replaySaveLoad.IsVersionWrong == false && _replaySaveLoad.opQueue != null)
            {
                // Copies into a new queue so that dequeuing during playback leaves
                // ReplaySaveLoad's list intact, which lets Reset replay it again.
                _opQueue = new Queue<ReplayOp>();
				foreach (var op in _replaySaveLoad.opQueue)
				{
					_opQueue.Enqueue(op);
				}
            }

            // Troops and times are taken even when the version check failed.
            _troops = _replaySaveLoad.troops;
            _troops.PreLoad();
            beginTime = _replaySaveLoad.beginTime;
            endTime = _replaySaveLoad.endTime;
            _timer = beginTime;
        }

        public void Reset()
        {
            // Restores the saved state, re-copies the op list, restarts the unit manager and
            // begins playback from beginTime.
            _replaySaveLoad.ResetReplay();

            _opQueue = new Queue<ReplayOp>();
            foreach (var replayOp in _replaySaveLoad.opQueue)
            {
                _opQueue.Enqueue(replayOp);
            }

            _troops = _replaySaveLoad.troops;
            beginTime = _replaySaveLoad.beginTime;
            endTime = _replaySaveLoad.endTime;
            // Run does nothing unless unitManager.IsStart() is true.
            Level.Instance.unitManager.StartWork();
            Play();
        }

        public void AddOp(ReplayOp op)
        {
            _opQueue.Enqueue(op);
        }

        public void Play()
        {
            if (_opQueue == null || _replaySaveLoad.IsVersionWrong)
                return;

            _bPlay = true;
            // Drops any op pending from an earlier run so playback restarts from the head of the
            // queue.
            _curOp = null;
            _timer = beginTime;

			Level.Instance.DefendRole.HideTrapWhenNeeded();
        }

        public void SetSpeed(float speed)
        {
            // Sets Unity's global time scale, so it affects every scaled timer in the game, not
            // only this replay.
            Time.timeScale = speed;
        }

        public bool IsPlay()
        {
            return _bPlay;
        }

        /// <summary>
        /// Not a pure getter: it dequeues, and when the queue is empty and the clock has reached
        /// endTime it stops playback, stops the fight music and ends the battle. An empty queue
        /// before endTime just returns null, so the check repeats on every later Run.
        /// </summary>
        private ReplayOp NextOp
        {
            get
            {
                if (_opQueue.Count > 0)
                {
                    return _opQueue.Dequeue();
                }

                if (_timer >= endTime)
                {
                    _bPlay = false;
                    AudioManager.Instance.StopClip("bg_fight");
                    Level.Instance.unitManager.EndBattle();
                }

                return null;
            }
        }

        public void Run(float dt)
        {
            // Ignored until Play has armed playback and the unit manager has started.
            if (!_bPlay || !Level.Instance.unitManager.IsStart())
                return;
            
            _timer += dt;

            if (_curOp == null)
            {
                _curOp = NextOp;
            }

            // Several ops can fire in one frame. With the clock at 10.0 and ops at 9.8, 9.9 and
            // 10.2, the first two run and 10.2 stays in _curOp for a later frame.
            while (_curOp != null && _timer >= _curOp.time)
            {
                DoOp(_curOp);
                _curOp = NextOp;
            }
        }

        private void DoOp(ReplayOp op)
        {
            switch (op.op)
            {
                case OpType.Empty:
                    break;
				case OpType.DropSoldier:
				{
					// Each drop first sets the selection type and slot, as the live input would,
					// before calling the troop method.
					Level.Instance.unitManager.SetSelType(UnitManager.SelType.Troop, op.subType);
					var soldier = _troops.DropASoldier(op.subType, op.pos);
					if (soldier != null)
					{
						soldier.AttackTarget();
					}
                    break;
				}
				case OpType.DropClanTroop:
				{
					Level.Instance.unitManager.SetSelType(UnitManager.SelType.Troop, op.subType);
					_troops.DropClanInReplay(op.subType, op.pos);
					break;
				}
                case OpType.DropHero:
                    {
                        Level.Instance.unitManager.SetSelType(UnitManager.SelType.Hero, op.subType);
                        // The dropped hero is stored because SelSkill, MoveHero and SelBuilding
                        // all go through dropedHero, so those ops need an earlier DropHero in the
                        // queue.
                        _troops.dropedHero = _troops.DropHero(op.subType, op.pos);
                        if (_troops.dropedHero != null)
                        {
                            _troops.dropedHero.controller.Command((int)Command.Stand);
                        }

                        break;
                    }
                case OpType.DropSkill:
				{
					Level.Instance.unitManager.SetSelType(UnitManager.SelType.HeroSkill, op.subType);
					_troops.DropSkill(op.subType, op.pos);
                    break;
				}
                case OpType.SelSkill:
                    {
                        Level.Instance.unitManager.SetSelType(UnitManager.SelType.HeroSkill, op.subType);
                        var skillInfo = _troops.GetSkillInfo(op.subType);
                        // The out text from OnSelectSkill is not needed during playback.
                        string __notUse;
                        _troops.dropedHero.OnSelectSkill(skillInfo, out __notUse);
                        break;
                    }
				case OpType.MoveHero:
				{
					Level.Instance.unitManager.SetSelType(UnitManager.SelType.Hero, op.subType);
					_troops.dropedHero.controllerHero.CurrentCommandParm.destPoint = op.pos;
					_troops.dropedHero.controller.Command((int)Command.MoveTo);
					break;
				}
				case OpType.SelBuilding:
				{
					Level.Instance.unitManager.SetSelType(UnitManager.SelType.Hero, op.subType);
					// subType is used as the id of a building on the defending role, which becomes
					// the hero's fetch target.
					_troops.dropedHero.controllerHero.CurrentCommandParm.destBuilding = Level.Instance.DefendRole.GetBuilding(op.subType);
					_troops.dropedHero.controller.Command((int) Command.FetchBuilding);
					break;
				}
				case OpType.KillUnit:
				{
					Level.Instance.unitManager.KillUnit(op.subType);
					break;
				}
				case OpType.DestroyBuilding:
				{
					Level.Instance.unitManager.DestroyBuilding(op.subType);
                    break;
				}
                case OpType.MoveTo:
                {
                    Level.Instance.controllerManager.ReplayOp_MoveTo(op.pos, (int)op.subType);
                    break;
                }
                case OpType.AttackTarget:
                {
                    // A positive param is cast to hit flags; zero or negative restores the default
                    // hit parameters.
                    if (op.param > 0)
                    {
                        _hitParam.paramFlag = (ControllerManager.HitParam.ParamFlag) op.param;
                    }
                    else
                    {
                        _hitParam.Reset();
                    }

                    Level.Instance.controllerManager.ReplayOp_AttackBuilding(op.subType, op.pos, _hitParam);
                    break;
                }
                case OpType.TrapExplode:
                {
                    Level.Instance.controllerManager.ReplayOp_TrapExplode(op.subType);
                    break;
                }
                case OpType.TrapWait:
                {
                    Level.Instance.controllerManager.ReplayOp_TrapWait(op.subType);
                    break;
                }
                case OpType.RecoverUnitHp:
                {
                    Level.Instance.controllerManager.ReplayOp_RecoverUnitHp(op.subType, op.param);
                    break;
                }
            }
        }

    }
}
