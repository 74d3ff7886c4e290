/*
 * Keeps the battle's live units in one list and steps them each frame, once StartWork has been
 * called and until EndWork or EndBattle. Update first advances the dropped-item manager and then
 * calls Run, which updates buffs, then every unit, then every unit's late step. In attack mode,
 * Run also lets worker shacks repair. UpdateTime can replay up to sixty seconds of battle in
 * batches across coroutine frames, reusing Run. It also tracks the current selection, hides
 * soldiers that overlap, and tears units down when the battle is cleared or ended.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitManager {
    public enum SelType {
        Troop,
        Hero,
        HeroSkill,
        ClanTroop,
        Num,
    }

    /// <summary>
    /// The hero's two skill slots.
    /// </summary>
    public static class DropSkillType {
        public const int first = 0;
        public const int second = 1;
    }

    public SelType selType {
        get { return _selType; }
    }
    public int selSubType  {
        get { return _selSubType; }
    }

    /// <summary>
    /// Gates Update. UpdateTime clears it while it fast-forwards, so the per-frame Update does not
    /// run Run a second time, and sets it again when done.
    /// </summary>
    bool _bStartWork = false;
    private SelType _selType;
    private int _selSubType;

    private readonly List<UnitObj> _unitObjList = new List<UnitObj>();
    public readonly UnitBuffManager unitBuffManager = new UnitBuffManager();

    public UnitManager() {
    }

    public void SetSelType(SelType newSelType, int newSelSubType) {
        _selType = newSelType;
        _selSubType = newSelSubType;
        // Each selection change notifies the GUI message center, even when the new values equal
        // the old ones.
        MsgCenter.GUICenter.SendMsg(new MsgUnit(MsgUnitDefine.onSelTypeChanged));
    }

    public bool IsSelectOn(SelType sel, int sub) {
        return sel == _selType && sub == _selSubType;
    }
    public int GetSelectSubType() {
        return _selSubType;
    }

    public void StartWork() {
        _bStartWork = true;
    }

    public bool IsStart() {
        return _bStartWork;
    }

    public void EndWork() {
        _bStartWork = false;
    }

    public void AddUnit(UnitObj obj) {
        _unitObjList.Add(obj);
    }

    /// <summary>
    /// Besides leaving the list, the unit's controller gets any queued next behaviour dropped, so
    /// the controller manager stops driving a unit no longer updated here.
    /// </summary>
    public void RemoveUnit(UnitObj obj) {
        _unitObjList.Remove(obj);
        if (obj.unit != null)
        {
            Level.Instance.controllerManager.RemoveDoNextBehavior(obj.unit.controller);
        }
    }

    public void KillUnit(int id) {
        Unit unit = GetUnit(id);
        if (unit != null) {
            unit.Kill();
        }
    }

    public void DestroyBuilding(int id) {
        BuildingBase building = Level.Instance.DefendRole.GetBuilding(id);
        if (building != null) {
            building.DestroyBuilding();
        }
    }

    /// <summary>
    /// Linear search that returns the first unit whose id matches, or null when none does.
    /// </summary>
    public Unit GetUnit(int id) {
        foreach (UnitObj unitObj in _unitObjList) {
            if (unitObj.unit.id == id) {
                return unitObj.unit;
            }
        }
        return  null;
    }

    /// <param name="dt">second 秒</param>
    public void Update(float dt) {
        // Before StartWork, and after EndWork or EndBattle, nothing here advances.
        if (!_bStartWork) {
            return;
        }
        
        if(Level.Instance != null)
        {
            BattleLogManager.Instance.battleDropedManager.Run(dt);
        }

        Run(dt);
    }

    void Run(float dt) {
        unitBuffManager.Update(dt);

        // All units finish UpdateObj before any LateUpdateObj runs, so each late step sees every
        // unit already moved for this step.
        for (int i = 0; i < _unitObjList.Count; i++) {
            UnitObj obj = _unitObjList[i];

            if (obj != null) {
                obj.UpdateObj(dt);
            }
        }

        for (int i = 0; i < _unitObjList.Count; ++i) {
            UnitObj obj = _unitObjList[i];
            if (obj != null) {
                obj.LateUpdateObj(dt);
            }
        }

        //刷新维修
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack) {
            // Shacks that are destroyed are skipped, and the rest regain HP in proportion to dt.
            List<BuildingWorkerShack> workerShackList = Level.Instance.DefendRole.workerShackList;
            for (int i = 0; i < workerShackList.Count; i++) {
                if (workerShackList[i].IsDestroyed()) {
                    continue;
                }         
                workerShackList[i].RepairHpInBattle(dt);
            }
        }
    }

    /// <summary>
    /// 设置为手动刷新
    /// </summary>
    /// <param name="value"></param>
    void SetManulUpdate(bool value) {
        for (int i = 0; i < _unitObjList.Count; i++) {
            UnitObj obj = _unitObjList[i];

            if (obj != null ) {
                obj.unit.SetManulUpdate(value);
            }
        }
    }

    /// <summary>
    /// 刷新战斗
    /// </summary>
    /// <param name="time"></param>
    /// <param name="sceneAttack"> 如果 这里面 为 null 则 是在做战斗记录</param>
    /// <returns></returns>
    public System.Collections.IEnumerator UpdateTime(float time, SceneAttack sceneAttack) {
        // A null scene means a battle record is being made, and the coroutine ends at once without
        // simulating.
        if (sceneAttack == null) {
            yield break;
        }
        // If the battle has neither started nor ended, the simulation is skipped. When more than
        // sixty seconds were requested, the level is still closed and the player sent home, with
        // the PVP battle cancelled first.
        if (!sceneAttack.AttackView.IsBattleStart() && !sceneAttack.AttackView.IsBattleEnd()) {
            //skip
            if (time > 60) {
                EventManage.Instance.SaveBuildingCginfo();
                PlayerNetStateManager.ResetNetStateManager();
                MessageBoxManager.Instance.ClearEvent();
                if (LevelStageConfig.Pvp) {
                   BattleLogManager.Instance.CancelBattle();
                }
                Level.OnBackHome(true);
            }
            yield break;
        }
        _bStartWork = false;
        float totalTime = time;
        // The simulated span is capped at sixty seconds. With time 90 and a fixed step of 0.02,
        // totalFrame is 3000 and perRunCount is 100, so 100 steps run per yield over 30 yields.
        if (totalTime > 60) {
            totalTime = 60;
        }
        float dt = Time.fixedDeltaTime;
        int totalFrame = (int)(totalTime / dt);
        // Max keeps at least one step per batch when totalFrame is under 30.
        int perRunCount = Mathf.Max(1, totalFrame/30);
        int i = perRunCount;
        LoadManager.Instance.PlayLoadingAnim();         
        SetManulUpdate(true);
        
        while (totalTime > 0f) {
            // A batch always runs all perRunCount steps, so the simulated time can pass totalTime
            // by up to one batch less a step.
            while (i-- > 0) {            
                Level.Instance.UpdateLevelTime(dt);
                Run(dt);
                totalTime -= dt;
            }
            i = perRunCount;
            // Yielding between batches lets the loading animation keep playing during the
            // fast-forward.
            yield return new WaitForSeconds(0.001f); 
        }
        SetManulUpdate(false);
        _bStartWork = true;
        LoadManager.Instance.StopLoadingAnim();         
        // A request longer than the cap ends the game and returns home right after the capped
        // simulation.
        if (time > 60) {
            EventManage.Instance.SaveBuildingCginfo();
            PlayerNetStateManager.ResetNetStateManager();
            MessageBoxManager.Instance.ClearEvent();
            sceneAttack.AttackView.GameEnd();
            Level.OnBackHome(true);
        }
    }

    /// <summary>
    /// Bullets are only hidden here and stay in the list.
    /// </summary>
    public void ClearBullet() {
        for (int i = 0; i < _unitObjList.Count; i++) {
            UnitObj obj = _unitObjList[i];
            if (obj != null && obj.unit is Bullet) {
                obj.unit.SetVisiable(false);
            }
        }
    }

    public void Clear() {
        for (int i = 0; i < _unitObjList.Count; i++) {
            UnitObj obj = _unitObjList[i];

            if (obj != null) {
                // Towers are cleaned and bullets hidden in place. Every other unit is dismantled.
                if (obj.unit is BuildingTowerUnit) {
                    BuildingTowerUnit unit = (obj.unit as BuildingTowerUnit);
                    unit.Clean();
                } else if (obj.unit is Bullet) {
                    obj.unit.SetVisiable(false);
                } else {
                    obj.unit.Dismantle();
                    // Steps the index back so the same slot is read again on the next pass.
                    --i;
                }
            }
        }
        // The list is emptied whatever each branch did to its entries.
        _unitObjList.Clear();

        BattleLogManager.Instance.battleDropedManager.Clean();
    }

    /// <summary>
    /// 動畫到達指定幀時觸發事件刪除
    /// </summary>
    public void ClearUnitAinmationEventDel() {
        for (int i = 0; i < _unitObjList.Count; i++) {
            UnitObj obj = _unitObjList[i];
            if (obj != null && obj.unit != null && obj.unit.animatedSprite != null) {
                obj.unit.animatedSprite.animationEventDelegate = null;
            }
        }
    }

    /// <summary>
    /// Compares one soldier with every entry from start on. Any visible, active soldier whose
    /// squared distance is under 0.25, meaning closer than 0.5 units, has its sprite object and
    /// shadow hidden.
    /// </summary>
    public void PosOver(int start, Unit unit) {
        Vector3 startPos = unit.Position;
        for(int i =start;i<_unitObjList.Count;i++){
            Unit u = _unitObjList[i].unit;
            if (u.animatedSprite == null) {
                continue;
            }
            if(!u.isVisiable){
                continue;
            }
            if (u.GetUnitType != Unit.UnitType.Soldier) {
                continue;
            }
            if(!u.animatedSprite.transform.gameObject.active){
                continue;
            }
            Vector3 unitPos = u.Position; 
            float distance = (startPos-unitPos).sqrMagnitude;
            if(distance<0.25f && u.animatedSprite.transform.gameObject.active){
                u.animatedSprite.transform.gameObject.active = false;
                if (u.Shadow != null) {
                    u.Shadow.active = false;
                }
            }
        }
    }

    /// <summary>
    /// Each visible, still-active soldier checks only the entries after it. When two overlap, the
    /// earlier one stays shown and the later one is hidden, and a hidden soldier is skipped as a
    /// reference later.
    /// </summary>
    public void CheckPosOver() {
        for (int i = 0; i < _unitObjList.Count; i++) {
            Unit unit = _unitObjList[i].unit;

			if(unit.animatedSprite == null){
				continue;
			}
			if(!unit.isVisiable){
				continue;
			}
            if (unit.GetUnitType != Unit.UnitType.Soldier) {
                continue;
            }
            if(!unit.animatedSprite.transform.gameObject.active){
                continue;
            }
            PosOver(i+1, unit);
        }

    }

    public void EndBattle() {
        // Stops per-frame updates before the per-unit teardown, so no Update runs on half-ended
        // units.
        EndWork();
        for (int i = 0; i < _unitObjList.Count; i++) {
            UnitObj obj = _unitObjList[i];

            if (obj != null) {
                obj.EndBattle();
                obj.unit.ApplyBuff();
                obj.unit.controller.Clean();
            }
        }
        // After every unit's controller is cleaned, the controller manager drops its pending
        // requests.
        Level.Instance.controllerManager.ClearProcessRequest();
    }
}
