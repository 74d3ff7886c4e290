/*
 * Models the arena building. Its level stats, upgrade costs and display geometry come from the
 * arena and arena-size config tables. Soul stock and challenge counts are kept in RecordManager's
 * current map record rather than on the building. On each update of the player's own arena in
 * building mode, CheckRecoverChallenge grants one challenge per elapsed recovery period, and the
 * countdown properties are derived from the same check time. Buying challenges sends a request
 * whose response overwrites the local count, check time and crystals, while one lazily created
 * status sprite is shown or hidden depending on selection.
 */
using UnityEngine;
using AutoGenerate.Data;
using Message;

public class BuildingArena : BuildingBase
{
    /// <summary>
    /// Set only in UpgradeLevel, from the Capacity of the level just reached, so it stays 0 until
    /// the first UpgradeLevel call.
    /// </summary>
    int _soulCapacity;
    /// <summary>
    /// Created once by ShowChallengeFlag or ShowFull and reused afterwards; whichever of the two
    /// runs first decides the label it carries.
    /// </summary>
    protected ItemSprite _fullStatus;
    
    public BuildingArena(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize) : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {}
    /// <summary>
    /// Upgrade-related values read the row for BuildingLevel + 1, which is the level the building
    /// would reach, while current stats read BuildingLevelNoneZero.
    /// </summary>
    public override int UpgradeRequireMainLevel {
        get {
            return CharacterDefineData.Instance.Manager.ArenaPropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv;
        }
    }
    /// <summary>
    /// The maximum level equals the number of rows in the arena property table, so adding a row
    /// raises the cap.
    /// </summary>
    public override int LevelMax {
        get {
            return CharacterDefineData.Instance.Manager.ArenaPropertyData.ArenaPropertyList.Count;
        }
    }

    protected override int GetHpMax {
        get {
            return CharacterDefineData.Instance.Manager.ArenaPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints;
        }
    }
    /// <summary>
    /// Arena upgrades never cost gold; only mana and time come from the table.
    /// </summary>
    public override int UpgradingCostGold {//闲置金币花费
        get {
            return 0;
        }
    }
    public override int UpgradingCostMana {//魔法值
        get {
            return CharacterDefineData.Instance.Manager.ArenaPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostMana;
        }
    }
    public override int UpgradingTime {//所需时间
        get {
            return CharacterDefineData.Instance.Manager.ArenaPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime;
        }
    }

    public ArenaProperty GetPropertyData(int level) {
        return CharacterDefineData.Instance.Manager.ArenaPropertyData.GetPropertyByKeyName(level);
    }

    public override int EXP {
        get {
            return CharacterDefineData.Instance.Manager.ArenaPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp;
        }
    }

    public ArenaSizeProperty GetSizePropertyData(int level) {
        return CharacterDefineData.Instance.Manager.ArenaSizePropertyData.GetPropertyByKeyName(level);
    }
    /// <summary>
    /// This and the following geometry properties all read the size table row for the current
    /// level, so the model and shadow change with each level.
    /// </summary>
    public override float ScaleX {
        get {
            return GetSizePropertyData(BuildingLevelNoneZero).ScaleX;
        }
    }
    public override float ScaleY {
        get {
            return GetSizePropertyData(BuildingLevelNoneZero).ScaleY;
        }
    }
    public override float ShadowScaleX {
        get {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX;
        }
    }
    public override float ShadowScaleY {
        get {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY;
        }
    }
    
    public override float ShadowPosX {
        get {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX;
        }
    }

    public override float ShadowPosY {
        get {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY;
        }
    }

    public override float ShadowPosZ {
        get {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ;
        }
    }

    public override float PosX {
        get {
            return GetSizePropertyData(BuildingLevelNoneZero).PosX;
        }
    }

    public override float PosY {
        get {
            return GetSizePropertyData(BuildingLevelNoneZero).PosY;
        }
    }

    public override float PosZ {
        get {
            return GetSizePropertyData(BuildingLevelNoneZero).PosZ;
        }
    }
    
    /// <summary>
    /// 灵魂储藏容量
    /// </summary>
    public int SoulCapacity {
        get {
            return _soulCapacity;
        }
    }
    
    /// <summary>
    /// 当前储存的灵魂
    /// </summary>
    public float Soul {
        get {
            return RecordManager.Instance().CurrentMapData.soul;
        }
    }
    
    /// <summary>
    /// 增加灵魂
    /// </summary>
    public void AddSoul(float soul)
    {
        // The amount is truncated toward zero before it is added, so AddSoul(2.7f) adds 2.
        RecordManager.Instance().CurrentMapData.soul += (int)soul;
        PlayClip(BuidingAnimationState.Idle);
    }
    
    /// <summary>
    /// 消耗灵魂
    /// </summary>
    public void CostSoul(float soul)
    {
        RecordManager.Instance().CurrentMapData.soul -= (int)soul;
        // Clamps the stock so over-spending leaves 0 instead of a negative value; for example, 5
        // minus 8 becomes 0.
        RecordManager.Instance().CurrentMapData.soul = System.Math.Max(0, RecordManager.Instance().CurrentMapData.soul);
        PlayClip(BuidingAnimationState.Idle);
    }
    
    /// <summary>
    /// 每日挑战最大次数
    /// </summary>
    public int MaxChallengCount {
        get {
            return CharacterDefineData.Instance.Manager.ChallengeBaseConfigPropertyData.GetPropertyByKeyName(1).MaxCount;
        }
    }
    
    /// <summary>
    /// 是否正在恢复挑战次数
    /// </summary>
    public bool IsChallengCountRecovering {
        get {
            // True whenever the stored count is below the cap from config row 1, meaning a
            // recovery timer is running.
            return RecordManager.Instance().CurrentMapData.challengeCount < MaxChallengCount;
        }
    }
    
    /// <summary>
    /// 距下一次挑战恢复的剩余时间
    /// 以毫秒计算
    /// </summary>
    public long LeftRecoverChallengeTime {
        get {
            if(RecordManager.Instance().CurrentMapData.challengeCount >= MaxChallengCount) {
                return 0;
            }
            
            // Converts the configured minutes to milliseconds; with RecoverMinute 30 this is
            // 1,800,000. The result is the period minus the time elapsed since challengeCheckTime,
            // floored at 0, so 10 elapsed minutes leaves 1,200,000.
            long recoverTime = CharacterDefineData.Instance.Manager.ChallengeBaseConfigPropertyData.GetPropertyByKeyName(1).RecoverMinute * 60 * 1000;
            return System.Math.Max(0, recoverTime - (TimerManager.GetMillisecondFromNow() - RecordManager.Instance().CurrentMapData.challengeCheckTime));
        }
    }
    
    /// <summary>
    /// 距填满剩余挑战次数的剩余时间
    /// </summary>
    public long TotalLeftRecoverChallengeTime {
        get {
            if(RecordManager.Instance().CurrentMapData.challengeCount >= MaxChallengCount) {
                return 0;
            }
            
            long recoverTime = CharacterDefineData.Instance.Manager.ChallengeBaseConfigPropertyData.GetPropertyByKeyName(1).RecoverMinute * 60 * 1000;
            // Every missing challenge except the one already counting down needs a full period.
            // With a cap of 5, a count of 2 and 1,200,000 left, the total is 2 × 1,800,000 +
            // 1,200,000 = 4,800,000.
            return System.Math.Max(0, MaxChallengCount - RecordManager.Instance().CurrentMapData.challengeCount - 1) * recoverTime + LeftRecoverChallengeTime;
        }
    }
    
    /// <summary>
    /// 检查是否应该恢复挑战次数
    /// </summary>
    void CheckRecoverChallenge() {
        long now = TimerManager.GetMillisecondFromNow();
        
        // While the count is full, the check time keeps moving to now, so the first recovery
        // period starts counting only when a challenge is spent.
        if(RecordManager.Instance().CurrentMapData.challengeCount >= MaxChallengCount) {
            RecordManager.Instance().CurrentMapData.challengeCheckTime = now;
            return;
        }
        
        long timeDelta = now - RecordManager.Instance().CurrentMapData.challengeCheckTime;
        long recoverTime = CharacterDefineData.Instance.Manager.ChallengeBaseConfigPropertyData.GetPropertyByKeyName(1).RecoverMinute * 60 * 1000;
        
        // The check time advances by whole periods rather than jumping to now, so leftover time
        // carries over. With a 1,800,000 period, 4,000,000 elapsed and a count of 1 of 3, two
        // challenges are added and the check time moves 3,600,000 forward; the loop then stops
        // because the cap is reached.
        while(timeDelta >= recoverTime && RecordManager.Instance().CurrentMapData.challengeCount < MaxChallengCount) {
            RecordManager.Instance().CurrentMapData.challengeCheckTime += recoverTime;
            RecordManager.Instance().CurrentMapData.challengeCount++;
            timeDelta -= recoverTime;
        }
    }
    
    /// <summary>
    /// 获取购买挑战次数的消耗
    /// </summary>
    public int ChallengeCountCost(int num) {
        // Cost is linear in the number bought, using the crystal price from config row 1.
        return CharacterDefineData.Instance.Manager.ChallengeBaseConfigPropertyData.GetPropertyByKeyName(1).CrystalCost * num;
    }
    
    /// <summary>
    /// 购买挑战次数
    /// </summary>
    public void BuyChallengeCount(int num) {
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole)
        {
            // The request is clamped to the number of missing challenges; asking for 5 with 2
            // missing buys 2, and a full count sends nothing.
            int buyCount = System.Math.Min(MaxChallengCount - RecordManager.Instance().CurrentMapData.challengeCount, num);
            if(buyCount <= 0) {
                return;
            }
            
            // Nothing is sent while another request is still awaiting its response.
            if(MsgTools.Instance.IsWait()) {
                return;
            }
            
            CgBuyChallengeCount msg = new CgBuyChallengeCount(MapDataCollection.PlayerId, buyCount);
            MsgTools.Instance.SendMsgAndWaitResponse(msg, null, 237, DelOnBuyChallengeCountResult);
        }
    }
    
    /// <summary>
    /// The server result replaces the local count, check time and crystals rather than applying the
    /// purchase locally, so the client matches the server's values.
    /// </summary>
    int DelOnBuyChallengeCountResult(IInGameMessage msg) {
        if(this == null) {
            return 0;
        }
        
        GcBuyChallengeCountResult imsg = msg as GcBuyChallengeCountResult;
        if(imsg == null) {
            return 0;
        }
        
        if(Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole) {
            RecordManager.Instance().CurrentMapData.challengeCount = imsg.ChallengeCount;
            RecordManager.Instance().CurrentMapData.challengeCheckTime = imsg.CheckTime;
            _role.ResourceManager.SetCrystal(imsg.Crystal);
        }
        
        if(_fullStatus != null) {
            // Recolors the shared flag red when the player role reports zero challenges and white
            // otherwise, matching what ShowChallengeFlag sets at creation.
            _fullStatus.SetBackgroundColor(Level.Instance.PlayerRole.ChallengeCount == 0 ? Color.red : Color.white);
        }
        
        return imsg.Result ? 1 : 0;
    }
    
    public override void ReadFuncRecord(AbstractMacro record) {
        base.ReadFuncRecord(record);
        
        PlayClip(BuidingAnimationState.Idle);
    }
    
    protected override void UpgradeLevel(int nextLevel) {
        // Read before the base call so the value reflects the state before the upgrade is applied;
        // when it was Building, the challenge count is refilled to the cap below.
        bool playChallenge = _state == BuildingState.Building;
        
        base.UpgradeLevel(nextLevel);
        
        // Hands this building to the role's resource manager as soul storage before the new
        // capacity is read from the level just reached.
        _role.ResourceManager.AddSoulStorage(this);
        ArenaProperty data = GetPropertyData(BuildingLevel);
        _soulCapacity = data.Capacity;
        if(playChallenge) {
            RecordManager.Instance().CurrentMapData.challengeCount = MaxChallengCount;
        }
    }
    
    protected override void SubUpdate() {
        base.SubUpdate();
        
        // Challenge recovery runs only for the player's own arena in building mode, so other
        // roles' arenas never change the record.
        if(Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole) {
            CheckRecoverChallenge();
        }
        
        // The status hint is hidden while the building is selected and otherwise shown again on
        // every update.
        if(_isSelected) {
            HideStatus();
        }
        else {
            ShowChallengeFlag();
        }
    }
    
    void ShowChallengeFlag() {
        if(_topHintManager == null) {
            return;
        }
        
        // On first use, takes the status prefab from the object pool, attaches it to the game UI,
        // labels it and registers it with the top hint manager. It then sorts, shows and
        // repositions the hints and resets the sprite's scale.
        if(_fullStatus == null) {
            GameObject hbUI = ObjectPoolManager.Instance.CreateObject("ui/FullStatus");
            Level.Instance.AttachGameUI(hbUI.transform);
            _fullStatus = hbUI.GetComponentInChildren<ItemSprite>();
            _fullStatus.FillData("Challenge");
            _fullStatus.SetBackgroundColor(Level.Instance.PlayerRole.ChallengeCount == 0 ? Color.red : Color.white);
            
            _topHintManager.Add(hbUI, TopHintType.BuildingStatus, 4);
            _topHintManager.Sort();
            
            _topHintManager.Show (TopHintType.BuildingStatus);
            _topHintManager.RePosition ();
            
            _fullStatus.transform.localScale = Vector3.one;
        }else if(_fullStatus && !_fullStatus.gameObject.activeSelf) {
            _topHintManager.Show (TopHintType.BuildingStatus);
            _topHintManager.RePosition();
        }
    }
    
    void ShowFull() {	
        if(_topHintManager == null) {
            return;
        }
        
        if(_fullStatus == null) {
            GameObject hbUI = ObjectPoolManager.Instance.CreateObject("ui/FullStatus");
            Level.Instance.AttachGameUI(hbUI.transform);
            _fullStatus = hbUI.GetComponentInChildren<ItemSprite>();
            // Uses the same lazy creation as ShowChallengeFlag but with the FullMark label and
            // without setting a background color.
            _fullStatus.FillData("FullMark");
            
            _topHintManager.Add(hbUI, TopHintType.BuildingStatus, 4);
            _topHintManager.Sort();
            
            _topHintManager.Show (TopHintType.BuildingStatus);
            _topHintManager.RePosition ();
            
            _fullStatus.transform.localScale = Vector3.one;
        }else if(_fullStatus && !_fullStatus.gameObject.activeSelf) {
            _topHintManager.Show (TopHintType.BuildingStatus);
            _topHintManager.RePosition();
        }
    }
    
    void HideStatus() {
        // Hides the hint only when the sprite exists and is active, so calling this before the
        // sprite is created does nothing.
        if(_fullStatus && _fullStatus.gameObject.activeSelf) {
            _topHintManager.Hide (TopHintType.BuildingStatus);
        }
    }
}
