/*
 * Models the worker shack building, whose stats and sprite layout come from the worker shack
 * property and size tables keyed by level. Outside attack mode it shows a sleeping particle effect
 * above the building. That effect starts when resources load and stops once the building's
 * animation state is Ruin. Each level upgrade spawns a hidden worker bound to this shack and
 * registers it with WorkerManage. In battle, RepairHpInBattle is ticked with a time step and,
 * while a Repair buff is active, periodically heals nearby intact buildings by a percentage of
 * their base hit points.
 */
using UnityEngine;
using System.Collections.Generic;
using AutoGenerate.Type;
public class BuildingWorkerShack : BuildingBase
{
    private Worker _worker;
    ParticleSystem sleep;
    float _repairHpTimer = 0f;
    /// <summary>
    /// Holds the buildings within repair range. It is filled on the first repair tick and reused
    /// afterwards, so the set and range are fixed from that first tick.
    /// </summary>
    List<BuildingBase> _canRepairedBuildingList = null;
    public BuildingWorkerShack(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
        
    }

    public override void LoadResource()
    {
        base.LoadResource();

        playSleeping(true);


    }
    public override int UpgradeRequireMainLevel { get { return CharacterDefineData.Instance.Manager.WorkerShackPropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv; } }
    public override int LevelMax { get { return CharacterDefineData.Instance.Manager.WorkerShackPropertyData.WorkerShackPropertyList.Count; } }

    protected override int GetHpMax { get { return CharacterDefineData.Instance.Manager.WorkerShackPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; } }
    /// <summary>
    /// The gold upgrade cost is read from the UpgradingCostCrystal column of the next level's row.
    /// </summary>
    public override int UpgradingCostGold { get { return CharacterDefineData.Instance.Manager.WorkerShackPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostCrystal; } }
    public override int UpgradingCostMana { get { return 0; } }
    public override int EXP { get { return CharacterDefineData.Instance.Manager.WorkerShackPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; } }
    public override int UpgradingTime { get { return CharacterDefineData.Instance.Manager.WorkerShackPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; } }
    public AutoGenerate.Data.WorkerShackProperty GetPropertyData(int level) { return CharacterDefineData.Instance.Manager.WorkerShackPropertyData.GetPropertyByKeyName(level); }
    /// <summary>
    /// Layout values (scale, shadow and position offsets) come from a separate size table, always
    /// read at BuildingLevelNoneZero.
    /// </summary>
    public AutoGenerate.Data.WorkerShackSizeProperty GetSizePropertyData(int level) { return CharacterDefineData.Instance.Manager.WorkerShackSizePropertyData.GetPropertyByKeyName(level); }

    public override float ScaleX{ get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleX; } }
    public override float ScaleY { get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleY; } }
    public override float ShadowScaleX { get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX; } }
    public override float ShadowScaleY { get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY; } }
    public override float ShadowPosX { get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX; } }
    public override float ShadowPosY { get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY; } }
    public override float ShadowPosZ { get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ; } }
    public override float PosX { get { return GetSizePropertyData(BuildingLevelNoneZero).PosX; } }
    public override float PosY { get { return GetSizePropertyData(BuildingLevelNoneZero).PosY; } }

    public override void PlayClip()
    {
      
        // Runs after the base clip handling; when the building is in its Ruin state the sleeping
        // effect is hidden.
        base.PlayClip();
        if (_animationState == BuidingAnimationState.Ruin)
        {
            playSleeping(false);
        }
       
    }
    public void playSleeping(bool isOn)
    {
        if (isOn)
        {
            // In attack mode no effect is created or shown.
            if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
            {
                return;
            }
            // The prefab is loaded and instantiated once, then parented under the building root so
            // it follows the building. If the resource is missing, sleep stays null and nothing is
            // shown.
            if (sleep == null)
            {
                GameObject sleepingObj = Resources.Load("Building/Fx/sleeping") as GameObject;
                if (sleepingObj != null)
                {
                    sleepingObj = Object.Instantiate(sleepingObj) as GameObject;
                    sleepingObj.transform.parent = _buildingTile.Root.transform;
                   
                    sleep = sleepingObj.GetComponent<ParticleSystem>();
                }
            }
            if (sleep != null)
            {
                sleep.gameObject.SetActive(true);
                sleep.Play();
                // Placed at the building root plus the top offset, then moved 2 units along the
                // main camera's forward vector.
                sleep.transform.position = _buildingTile.Root.transform.position + GetTopOffset() + Camera.mainCamera.transform.forward*2f;
            }
        }
        else
        {
            // Turning the effect off only stops and hides the existing instance, which a later
            // call to show it reuses.
            if (sleep != null)
            {
                sleep.Stop();
                sleep.gameObject.SetActive(false);
            }
            
        }
    }
    
    public override float PosZ { get { return GetSizePropertyData(BuildingLevelNoneZero).PosZ; } }
    protected override void UpgradeLevel(int nextLevel)
    {
        base.UpgradeLevel(nextLevel);
        // The factory result is cast with as Worker, so it must be a Worker for the following
        // calls on it to succeed.
        Worker worker = SoldierFactory.CreateTroop(_role, RootPostion, (int)CharacterType.SOLDIER_WORKER, 0) as Worker;
        worker.SetWorkerShack(this);
        worker.SetVisiable(false, false);
        WorkerManage.Instance.AddWorker(worker);
    }
    public override Vector3 DoorPosition
    {
        get 
        {
            // The door sits half the building size along positive x from the sprite's position.
            return animatedSprite.transform.position + new Vector3(_buildingSize / 2.0f, 0, 0);
        }
    }
    /// <summary>
    /// 工人小屋单独处理恢复建筑血量逻辑
    /// </summary>
    public void RepairHpInBattle(float dt)
    {
        // CheckBuff and CheckOver bracket the whole tick for the Repair buff, and healing only
        // runs while IsChecked reports that buff.
        unitBuffManager.CheckBuff(UnitBuff.BuffType.Repair);
        if (unitBuffManager.IsChecked(UnitBuff.BuffType.Repair))
        {
            UnitBuffRepairChecker buffChecked = unitBuffManager.GetBuffChecker(UnitBuff.BuffType.Repair) as UnitBuffRepairChecker;
            if (buffChecked != null)
            {
                _repairHpTimer += dt;
                // Example: with intervalTime 2 and dt 0.5, the fourth call brings the timer to 2
                // and heals.
                if (_repairHpTimer >= buffChecked.intervalTime)
                {
                    if (_canRepairedBuildingList == null) _role.GetBuildingsCenterInArea(Position, buffChecked.recoverRange, out _canRepairedBuildingList);
                    for (int i = 0; i < _canRepairedBuildingList.Count; i++)
                    {
                        BuildingBase building = _canRepairedBuildingList[i];
                        // The shack itself, walls and traps are skipped, as are destroyed
                        // buildings below.
                        if ((building == (BuildingBase)this) || (building is BuildingWall) || (building is BuildingTrap)) continue;
                        if (building.IsDestroyed() == false)
                        {
                            building.RecoverHpByBasePercntage(buffChecked.recoverHpPercentage);
                        }
                    }
                    // The timer is reset to 0 rather than reduced by the interval, so overshoot is
                    // dropped: with intervalTime 2, a timer of 2.3 restarts the next interval from
                    // 0.
                    _repairHpTimer = 0;
                }
            }
        }
        unitBuffManager.CheckOver(UnitBuff.BuffType.Repair);

    }
}
