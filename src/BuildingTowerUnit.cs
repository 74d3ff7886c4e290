/*
 * Runs a defensive tower as a Soldier subclass. InitSoldierProperty loads the per-level stats for
 * one of seven tower types, CreateController builds a ControllerTower around them, and
 * ApplyDpsBuff adds building buffs on top of the unbuffed base values. Each frame, Update plays a
 * recoil scale pulse and, for rotating towers, steps Orientation by 15 degrees toward
 * AimOrientation, mirroring clips above 180. Target searches prefer a pet or hero over soldiers
 * when its TargetValue is higher and it is in range, and the surround searches gather extra units
 * for area attacks. When AssignBuilding finds a tk2d attachment sprite, flipping, clip playback
 * and the muzzle position go through that attachment instead of the base sprite.
 */
using UnityEngine;
using AutoGenerate.Data;
using System.Collections.Generic;
using AutoGenerate;
using AutoGenerate.Type;

class BuildingTowerUnit : Soldier
{
    /// <summary>
    /// Seconds that must pass between two 15-degree rotation steps in Update, so a 180-degree turn
    /// takes 12 steps of just over 0.07 s each, roughly 0.85 s or more depending on frame timing.
    /// </summary>
    private const float fixDelta = 0.07f;
    private readonly int _towerType;
    ControllerTower _controllerTower;

    /// <summary>
    /// Current facing in degrees, kept within 0..360 by Update and moved in 15-degree steps; values
    /// up to 180 play the clip of that number, higher values play a mirrored clip.
    /// </summary>
    public int Orientation = 135;//朝向
    /// <summary>
    /// Facing that Update turns toward, set through SetSwirling. Turning stops only when
    /// Orientation equals it exactly, so it must lie on the same 15-degree grid, as values from
    /// GetTowerTargetOrientation do.
    /// </summary>
    private int AimOrientation = 135;
    private readonly BuildingBase _towerBuilding;
    /// <summary>
    /// Set to true by InitSoldierProperty only for Tower2 and Tower4; other towers keep their clip
    /// whatever AimOrientation is.
    /// </summary>
    public bool needRotate = false;
    /// <summary>
    /// Time accumulated since the last rotation step; reset to 0 after each step.
    /// </summary>
    float delta = 0.0f;
    /// <summary>
    /// Attacks per second from the level table before buffs. DamagePerAttack and AttackPerSecond
    /// read this value, so every buff pass starts again from unbuffed numbers and buffs don't
    /// compound.
    /// </summary>
    private EncryptedData<float> _attackPerSecondBase = 0f;

    /// <summary>
    /// The tower type id is passed to the base as the unit's type. The owning building is kept for
    /// the attachment sprite, buffs, level and destroyed state.
    /// </summary>
    public BuildingTowerUnit(Role role, Vector3 pos, int row, int col, int towerType, int level, BuildingBase towerBuilding)
        : base(role, pos, row, col, towerType, level, Unit.UnitType.Tower)
    {
        _towerType = towerType;
        _level = level;
        _towerBuilding = towerBuilding;
    }

    /// <summary>
    /// Holds the soldier search results (biggest target value, closest soldier, largest clump). The
    /// seek methods refresh it before reading from it, and Clean resets it.
    /// </summary>
    private readonly TowerAttackHelper _attackHelper = new TowerAttackHelper();
    /// <summary>
    /// Links the tower's visuals to its building and places it on the map. If the base sprite has
    /// children, they are taken to hold the attachment sprite that then takes over flipping, clips
    /// and muzzle position.
    /// </summary>
    public void AssignBuilding(Transform root, Tile blockTile)
    {
        float templesize = SceneMapConfig.buildCellSize;

        if (this.animatedSprite.transform.GetChildCount() > 0)
        {
            // The attachment child is looked up by the tower's animation base name followed by
            // "Attachment".
            this._towerBuilding.Attachment = this.animatedSprite.transform.Find(UnitResourceName + "Attachment").gameObject;
            _towerBuilding.attachedAnimatedSprite = _towerBuilding.Attachment.GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;
            // isCombine is only set further down, so on a first call GetTrigerrPos still gives the
            // base sprite's trigger point, and the attachment is placed there.
            _towerBuilding.Attachment.transform.position = GetTrigerrPos();

            if (_towerBuilding.attachedAnimatedSprite != null)
            {
                // Sized at six build cells, so a cell size of 0.5 gives a scale of 3 on x and y.
                _towerBuilding.attachedAnimatedSprite.scale = new Vector3(6 * templesize, 6 * templesize);
                _towerBuilding.attachedAnimatedSprite.color = ConfigManager.Instance.NowSceneColor;
                _towerBuilding.attachedAnimatedSprite.RefreshGeometry();
                // isCombine becomes true only when the tk2d component exists. isAttached is set
                // even without it.
                _towerBuilding.isCombine = true;
            }

            _towerBuilding.isAttached = true;
        }

        this._unitObj.transform.parent = root.transform;
        // The unit sits at the centre of the tile's polygon, shifted by the building's
        // PosX/PosY/PosZ offsets.
        this._unitObj.transform.position = blockTile.GetPoly().Center + new Vector3(_towerBuilding.PosX, _towerBuilding.PosY, _towerBuilding.PosZ);

        if (this._unitObj.transform.childCount > 0)
        {
            // The first child is zeroed so that it sits exactly at the unit's new position.
            var child = this._unitObj.transform.GetChild(0);
            child.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Recoil state shared by SetRecoil and Update: _recoilDeltaTime counts up to _recoilTime, and
    /// _recoilBakScale is the scale restored when the pulse ends.
    /// </summary>
    private bool _isRecoil;
    private float _recoilScale;
    private float _recoilTime;
    private float _recoilDeltaTime = 0f;
    private Vector3 _recoilBakScale;
    /// <summary>
    /// Starts a recoil pulse. The call is ignored while a pulse is running or when there is no
    /// attachment, so shots that overlap don't stack. The duration is multiplied by Time.timeScale,
    /// so 0.17 at timeScale 2 becomes 0.34.
    /// </summary>
    public void SetRecoil(float scale, float time = 0.5f)
    {
        if (!_isRecoil && _towerBuilding.attachedAnimatedSprite != null)
        {
            _recoilScale = scale;
            _recoilTime = time * Time.timeScale;
            _recoilDeltaTime = 0;
            _isRecoil = true;
            _recoilBakScale = this.animatedSprite.scale;
            // Grows the attachment by scale on x and y, so +6 on a scale of 3 gives 9. Update then
            // blends it back over _recoilTime.
            _towerBuilding.attachedAnimatedSprite.scale = new Vector3(_towerBuilding.attachedAnimatedSprite.scale.x + _recoilScale, _towerBuilding.attachedAnimatedSprite.scale.y + _recoilScale);
        }
    }

    /// <summary>
    /// InitSoldierProperty runs first so that _DamageType is already filled in when the
    /// ControllerTower is built with it.
    /// </summary>
    protected override void CreateController()
    {
        InitSoldierProperty();
        _controller = _controllerTower = new ControllerTower(this._unitObj, this._DamageType);
        // RangeAttack decides which attack behavior the controller supplies. Both are stored in
        // _behaviorAttack, which the firing and hit code below reads.
        if (RangeAttack())
        {
            _behaviorAttack = _controller.GetBehavior(typeof(BehaviorRangeAttack)) as BehaviorRangeAttack;
        }
        else
        {
            _behaviorAttack = _controller.GetBehavior(typeof(BehaviorAttack)) as BehaviorAttack;
        }
    }

    public void Clean()
    {
        _attackHelper.Clean();
    }
    /// <summary>
    /// Gets the animation base name from the building defines, keyed by tower type. AssignBuilding
    /// appends "Attachment" to this name to find the child sprite.
    /// </summary>
    protected override string UnitResourceName
    {
        get
        {
            return CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((BuildingType)_towerType).AnimationBaseName;
        }
    }

    /// <summary>
    /// With an attachment, only the attachment is mirrored, by negating its x scale. This happens
    /// only when the requested state differs from _isFlip, so repeated calls with the same value
    /// don't undo the flip. Without an attachment, the base Soldier flip is used.
    /// </summary>
    public override void SetFlip(bool f)
    {
        if (_towerBuilding.isCombine)
        {
            if (_towerBuilding.attachedAnimatedSprite != null && (f != _isFlip))
            {
                _towerBuilding.attachedAnimatedSprite.scale = new Vector3(-_towerBuilding.attachedAnimatedSprite.scale.x, _towerBuilding.attachedAnimatedSprite.scale.y, _towerBuilding.attachedAnimatedSprite.scale.z);
                this._isFlip = f;
            }
        }
        else
        {
            base.SetFlip(f);
        }
    }

    /// <summary>
    /// Only records the target facing; Update performs the turn when needRotate is set.
    /// </summary>
    public void SetSwirling(int aimOrientation)
    {
        this.AimOrientation = aimOrientation;
    }

    /// <summary>
    /// Tower5 never queues the base attack operation.
    /// </summary>
    public override void AddAttackOp()
    {
        if (GetTowerType == BuildingType.Tower5)
        {
            return;
        }
        base.AddAttackOp();
    }

    /// <summary>
    /// Fires a shot straight away when the attack starts, on top of the base start behavior.
    /// </summary>
    public override void OnStartAttack()
    {
        base.OnStartAttack();
        OnAttackTarget();
    }

    /// <summary>
    /// Launches the tower's one reusable bullet at the behavior's current target. The first shot
    /// creates it through Role.CreateBullet, and later shots only move its start and end points.
    /// The start is always the muzzle point from GetTrigerrPos.
    /// </summary>
    public override void OnAttackTarget()
    {
        Unit t = _behaviorAttack.GetUnitTarget();
        // The sound name is built from the unit name in lower case, so a UnitName of "Tower1"
        // plays "sfx_tower1_attack".
        AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack", AudioManager.AudioType.sfx, false, false);
        if (GetTowerType == BuildingType.Tower2 || GetTowerType == BuildingType.Tower4)
        {
            // Tower2 and Tower4 get a recoil pulse of +6 scale over 0.17 s.
            SetRecoil(6f, 0.17f);
        }

        // Tower5 aims at the target's exact position, with no random offset.
        if (GetTowerType == BuildingType.Tower5)
        {
            if (bullet == null)
            {
                bullet = Role.CreateBullet(GetTrigerrPos(), t.Position, _bulletName);
            }
            else
            {
                bullet.SetStartEndPos(GetTrigerrPos(), t.Position);
            }
        }
        else if (GetTowerType == BuildingType.Tower7)
        {
            // The Tower7 bullet runs from the muzzle to the tower's own Position rather than to
            // the target, and each shot gives a weak camera shake.
            if (bullet == null)
            {
                bullet = Role.CreateBullet(GetTrigerrPos(), Position, _bulletName);
            }
            else
            {
                bullet.SetStartEndPos(GetTrigerrPos(), Position);
            }

            CameraShakeManager.Instance.playShake(CameraShakeManager.ShakeLevel.weak, 0.2f, 1);
        }
        else if (GetTowerType == BuildingType.Tower4)
        {
            // Tower4 plays its preloaded start effect, and the end point is moved by the target's
            // random offset so that shots spread around the target.
            PlayPreLoadFx(FxPool.PreLoadFxName.canon_start, 1, null);
            if (bullet == null)
            {
                bullet = Role.CreateBullet(GetTrigerrPos(), t.Position + t.GetRandomOffset(), _bulletName);
            }
            else
            {
                bullet.SetStartEndPos(GetTrigerrPos(), t.Position + t.GetRandomOffset());
            }
        }
        else if (GetTowerType == BuildingType.Tower1)
        {
            // Tower1 works like Tower4 but with the arrow start effect.
            PlayPreLoadFx(FxPool.PreLoadFxName.arrow_start, 1, null);
            if (bullet == null)
            {
                bullet = Role.CreateBullet(GetTrigerrPos(), t.Position + t.GetRandomOffset(), _bulletName);
            }
            else
            {
                bullet.SetStartEndPos(GetTrigerrPos(), t.Position + t.GetRandomOffset());
            }
        }
        else
        {
            if (bullet == null)
            {
                bullet = Role.CreateBullet(GetTrigerrPos(), t.Position + t.GetRandomOffset(), _bulletName);
            }
            else
            {
                bullet.SetStartEndPos(GetTrigerrPos(), t.Position + t.GetRandomOffset());
            }
        }

        // Whatever the end point is, the landing is recorded as the target's exact position. The
        // tower is set as the firer for the hit callback.
        bullet.FireTarget(BulletHitUnitCallback);
        bullet.LandingPos = t.Position;
        bullet.FirerUnit = this;

        // Area towers hand over the behavior's area target list; others get a new list holding
        // only the target. Both pass the buffed per-attack damage (_damagePerAttack) and the
        // unbuffed value (DamagePerAttack).
        if (GetDamageType == DamageType.Aoe)
        {
            bullet.SetUnitTargets(_behaviorAttack.GetAorAttackUnitTarget(), _damagePerAttack, DamagePerAttack);
        }
        else
        {
            List<Unit> list = new List<Unit>();
            list.Add(t);
            bullet.SetUnitTargets(list, _damagePerAttack, DamagePerAttack);
        }
    }

    /// <summary>
    /// Only Tower2 and Tower3 play a hit sound. The attack effect is always played on the
    /// behavior's current target at the hit position.
    /// </summary>
    public override void OnAttackHit(BuildingBase target, Vector3 pos)
    {
        if (GetTowerType == BuildingType.Tower2)
        {
            AudioManager.Instance.PlayClip("sfx_tower2_hit", AudioManager.AudioType.sfx, false, false);
        }
        else if (GetTowerType == BuildingType.Tower3)
        {
            AudioManager.Instance.PlayClip("sfx_tower3_hit", AudioManager.AudioType.sfx, false, false);
        }

        _behaviorAttack.GetUnitTarget().PlayAttackEffect(this, pos);
    }

    /// <summary>
    /// For area behavior, the area target list is refreshed first so the checks below see the units
    /// present now. A Tower2 hit that covers 5 or more units shakes the camera.
    /// </summary>
    protected override void TakeDamageUnitTarget(BuildingBase target, Vector3 pos)
    {
        if (_behaviorAttack.GetDamageType == DamageType.Aoe)
        {
            _behaviorAttack.UpdataAorTarget();
            if (GetTowerType == BuildingType.Tower2 && _behaviorAttack.GetAorAttackUnitTarget().Count >= 5)//爆破塔
            {
                CameraShakeManager.Instance.playShake(CameraShakeManager.ShakeLevel.weak, 0.3f, 3);
            }
        }

        // Only when there is no building target and the tower is Tower7, the bullet left from the
        // last shot gets its targets reloaded, using the same area-or-single choice as
        // OnAttackTarget.
        if (target == null)
        {
            if (GetTowerType == BuildingType.Tower7)//电塔
            {
                if (GetDamageType == DamageType.Aoe)
                {
                    bullet.SetUnitTargets(_behaviorAttack.GetAorAttackUnitTarget(), _damagePerAttack, DamagePerAttack);
                }
                else
                {
                    List<Unit> list = new List<Unit>();
                    list.Add(_behaviorAttack.GetUnitTarget());
                    bullet.SetUnitTargets(list, _damagePerAttack, DamagePerAttack);
                }
            }
        }
    }

    public override void Update(float dt)
    {
        base.Update(dt);

        // Each frame, scale is the current y weighted by the remaining fraction plus the saved x
        // weighted by the elapsed fraction, which pulls it toward the saved size. For example,
        // with duration 0.2, elapsed 0.05, current 9 and saved 3: 9*0.75 + 3*0.25 = 7.5.
        if (_isRecoil)
        {
            if (_recoilDeltaTime < _recoilTime)
            {
                float scale = _towerBuilding.attachedAnimatedSprite.scale.y * (_recoilTime - _recoilDeltaTime) / _recoilTime
                    + _recoilBakScale.x * _recoilDeltaTime / _recoilTime;
                // The sign of x follows Orientation, so a tower facing above 180 stays mirrored
                // during the recoil.
                if (Orientation <= 180)
                {
                    _towerBuilding.attachedAnimatedSprite.scale = new Vector3(scale, scale);
                }
                else
                {
                    _towerBuilding.attachedAnimatedSprite.scale = new Vector3(-scale, scale);
                }
                _recoilDeltaTime += dt;
            }
            else
            {
                // Once the elapsed time reaches the duration, the base sprite's scale is restored
                // and the flag is cleared so SetRecoil can start a new pulse.
                this.animatedSprite.scale = _recoilBakScale;
                _isRecoil = false;
            }
        }

        // Turning runs only for rotating towers, only until the facing matches the aim, and at
        // most once per fixDelta.
        if (needRotate && Orientation != AimOrientation)
        {
            delta += dt;
            if (delta > fixDelta)
            {
                //顺逆时针哪里近
                if ((AimOrientation > Orientation && AimOrientation - Orientation <= 180) || (AimOrientation < Orientation && Orientation - AimOrientation >= 180))
                {
                    Orientation += 15;
                }
                else
                {
                    Orientation -= 15;
                }

                // Wrapping keeps the value within 0..360. A value of exactly 360 is kept and shown
                // as clip "0" mirrored.
                if (Orientation > 360)
                {
                    Orientation -= 360;
                }

                if (Orientation < 0)
                {
                    Orientation += 360;
                }

                // Up to 180, the clip named by the angle plays unflipped. Above 180, clip 360 -
                // Orientation plays flipped, so 225 plays "135" mirrored.
                if (Orientation <= 180)
                {
                    SetFlip(false);

                    _towerBuilding.PlayShaderEffect(BuildingBase.ShaderEffect.Default);
                    PlayClip(Orientation.ToString(), 1);
                }
                else
                {
                    int clipNumber = 360 - Orientation;
                    _towerBuilding.PlayShaderEffect(BuildingBase.ShaderEffect.Default);
                    PlayClip(clipNumber.ToString(), 1);
                    SetFlip(true);
                }
                delta = 0;
            }
        }
    }

    /// <summary>
    /// With an attachment, the clip name gets the building level appended, so "135" at level 3
    /// plays "135_3". Otherwise AnimationManager plays it on this unit.
    /// </summary>
    public override void PlayClip(string clipname, float speedScale = 1)
    {
        if (_towerBuilding.isCombine == true)
        {
            _towerBuilding.attachedAnimatedSprite.Play(clipname + "_" + _towerBuilding.BuildingLevel.ToString(), speedScale, false);
        }
        else
        {
            AnimationManager.Instance.Play(this, clipname, speedScale);
        }
    }
    /// <summary>
    /// Re-reads the stats for the current _level, for example after TowerLevel has been set.
    /// </summary>
    public void UpdataSoldierProperty()
    {
        InitSoldierProperty();
    }

    public BuildingType GetTowerType
    {
        get { return (BuildingType)_towerType; }
    }
    /// <summary>
    /// Loads the stats row for this tower's type and _level, treating level 0 as level 1. A type
    /// outside Tower1..Tower7 leaves the stat fields as they were.
    /// </summary>
    protected override void InitSoldierProperty()
    {
        if (_level == 0)
        {
            _level = 1;
        }
        BuildingDefines building = BuildingFactory.GetBuildingDefines(_towerBuilding.BuildingType);
        // The bullet name comes from the building defines, keyed by the building's type, not from
        // the level tables.
        _bulletName = (int)building.BulletName;

        switch (this._towerType)
        {
            case (int)BuildingType.Tower1://弓塔
                _DPS = CharacterDefineData.Instance.Manager.
                    Tower1PropertyData.GetPropertyByKeyName(_level).Dps;
                this._attackRange = CharacterDefineData.Instance.Manager.
                    Tower1PropertyData.GetPropertyByKeyName(_level).Range;
                this._attackPerSecond = CharacterDefineData.Instance.Manager.
                    Tower1PropertyData.GetPropertyByKeyName(_level).AttackPerSecond;
                _Radius = CharacterDefineData.Instance.Manager.
                    Tower1PropertyData.GetPropertyByKeyName(_level).Radius;
                _AoeLimit = CharacterDefineData.Instance.Manager.
                    Tower1PropertyData.GetPropertyByKeyName(_level).AoeLimit;
                _DamageType = CharacterDefineData.Instance.Manager.
                   Tower1PropertyData.GetPropertyByKeyName(_level).DamageType;
                _TargetType = CharacterDefineData.Instance.Manager.
                    Tower1PropertyData.GetPropertyByKeyName(_level).TargetType;
                break;
            case (int)BuildingType.Tower2://爆破塔
                // Tower2 and Tower4 are the only types that turn toward their aim.
                this.needRotate = true;
                _DPS = CharacterDefineData.Instance.Manager.
                   Tower2PropertyData.GetPropertyByKeyName(_level).Dps;
                this._attackRange = CharacterDefineData.Instance.Manager.
                    Tower2PropertyData.GetPropertyByKeyName(_level).Range;
                this._attackPerSecond = CharacterDefineData.Instance.Manager.
                    Tower2PropertyData.GetPropertyByKeyName(_level).AttackPerSecond;
                _Radius = CharacterDefineData.Instance.Manager.
                    Tower2PropertyData.GetPropertyByKeyName(_level).Radius;
                _AoeLimit = CharacterDefineData.Instance.Manager.
                    Tower2PropertyData.GetPropertyByKeyName(_level).AoeLimit;
                _DamageType = CharacterDefineData.Instance.Manager.
                   Tower2PropertyData.GetPropertyByKeyName(_level).DamageType;
                _TargetType = CharacterDefineData.Instance.Manager.
                    Tower2PropertyData.GetPropertyByKeyName(_level).TargetType;
                break;
            case (int)BuildingType.Tower3://炮台
                _DPS = CharacterDefineData.Instance.Manager.
                  Tower3PropertyData.GetPropertyByKeyName(_level).Dps;
                this._attackRange = CharacterDefineData.Instance.Manager.
                    Tower3PropertyData.GetPropertyByKeyName(_level).Range;
                this._attackPerSecond = CharacterDefineData.Instance.Manager.
                    Tower3PropertyData.GetPropertyByKeyName(_level).AttackPerSecond;
                _Radius = CharacterDefineData.Instance.Manager.
                    Tower3PropertyData.GetPropertyByKeyName(_level).Radius;
                _AoeLimit = CharacterDefineData.Instance.Manager.
                    Tower3PropertyData.GetPropertyByKeyName(_level).AoeLimit;
                _DamageType = CharacterDefineData.Instance.Manager.
                   Tower3PropertyData.GetPropertyByKeyName(_level).DamageType;
                _TargetType = CharacterDefineData.Instance.Manager.
                    Tower3PropertyData.GetPropertyByKeyName(_level).TargetType;
                break;
            case (int)BuildingType.Tower4://加特林
                this.needRotate = true;
                _DPS = CharacterDefineData.Instance.Manager.
                  Tower4PropertyData.GetPropertyByKeyName(_level).Dps;
                this._attackRange = CharacterDefineData.Instance.Manager.
                    Tower4PropertyData.GetPropertyByKeyName(_level).Range;
                this._attackPerSecond = CharacterDefineData.Instance.Manager.
                    Tower4PropertyData.GetPropertyByKeyName(_level).AttackPerSecond;
                _Radius = CharacterDefineData.Instance.Manager.
                    Tower4PropertyData.GetPropertyByKeyName(_level).Radius;
                _AoeLimit = CharacterDefineData.Instance.Manager.
                    Tower4PropertyData.GetPropertyByKeyName(_level).AoeLimit;
                _DamageType = CharacterDefineData.Instance.Manager.
                   Tower4PropertyData.GetPropertyByKeyName(_level).DamageType;
                _TargetType = CharacterDefineData.Instance.Manager.
                    Tower4PropertyData.GetPropertyByKeyName(_level).TargetType;
                break;
            case (int)BuildingType.Tower5://毒塔
                _DPS = CharacterDefineData.Instance.Manager.
                  Tower5PropertyData.GetPropertyByKeyName(_level).Dps;
                this._attackRange = CharacterDefineData.Instance.Manager.
                    Tower5PropertyData.GetPropertyByKeyName(_level).Range;
                this._attackPerSecond = CharacterDefineData.Instance.Manager.
                    Tower5PropertyData.GetPropertyByKeyName(_level).AttackPerSecond;
                _Radius = CharacterDefineData.Instance.Manager.
                    Tower5PropertyData.GetPropertyByKeyName(_level).Radius;
                _AoeLimit = CharacterDefineData.Instance.Manager.
                    Tower5PropertyData.GetPropertyByKeyName(_level).AoeLimit;
                _DamageType = CharacterDefineData.Instance.Manager.
                   Tower5PropertyData.GetPropertyByKeyName(_level).DamageType;
                _TargetType = CharacterDefineData.Instance.Manager.
                    Tower5PropertyData.GetPropertyByKeyName(_level).TargetType;
                break;
            case (int)BuildingType.Tower6://电磁炮塔
                _DPS = CharacterDefineData.Instance.Manager.
                    Tower6PropertyData.GetPropertyByKeyName(_level).Dps;
                this._attackRange = CharacterDefineData.Instance.Manager.
                    Tower6PropertyData.GetPropertyByKeyName(_level).Range;
                this._attackPerSecond = CharacterDefineData.Instance.Manager.
                    Tower6PropertyData.GetPropertyByKeyName(_level).AttackPerSecond;
                _Radius = CharacterDefineData.Instance.Manager.
                    Tower6PropertyData.GetPropertyByKeyName(_level).Radius;
                _AoeLimit = CharacterDefineData.Instance.Manager.
                    Tower6PropertyData.GetPropertyByKeyName(_level).AoeLimit;
                _DamageType = CharacterDefineData.Instance.Manager.
                   Tower6PropertyData.GetPropertyByKeyName(_level).DamageType;
                _TargetType = CharacterDefineData.Instance.Manager.
                    Tower6PropertyData.GetPropertyByKeyName(_level).TargetType;
                break;
            case (int)BuildingType.Tower7://电塔
                _DPS = CharacterDefineData.Instance.Manager.
                  Tower7PropertyData.GetPropertyByKeyName(_level).Dps;
                this._attackRange = CharacterDefineData.Instance.Manager.
                    Tower7PropertyData.GetPropertyByKeyName(_level).Range;
                this._attackPerSecond = CharacterDefineData.Instance.Manager.
                    Tower7PropertyData.GetPropertyByKeyName(_level).AttackPerSecond;
                _Radius = CharacterDefineData.Instance.Manager.
                    Tower7PropertyData.GetPropertyByKeyName(_level).Radius;
                _AoeLimit = CharacterDefineData.Instance.Manager.
                    Tower7PropertyData.GetPropertyByKeyName(_level).AoeLimit;
                _DamageType = CharacterDefineData.Instance.Manager.
                   Tower7PropertyData.GetPropertyByKeyName(_level).DamageType;
                _TargetType = CharacterDefineData.Instance.Manager.
                    Tower7PropertyData.GetPropertyByKeyName(_level).TargetType;
                // Tower7 also reads a pause time, which is exposed through GetTower7PauseTime.
                _tower7PauseTime = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(_level).PauseTime;
                break;
        }
        // The base values are captured before ApplyBuff so that the buff calculation starts from
        // unbuffed numbers. _damagePerAttack is reset to DPS divided by base attacks per second.
        _attackPerSecondBase = _attackPerSecond;
        this._damagePerAttack = DamagePerAttack;
        _attackRangeBase = _attackRange;

        ApplyBuff();
    }

    /// <summary>
    /// Hit points come from the same per-type table at the current _level; any other type returns
    /// 0.
    /// </summary>
    protected override int HpMax
    {
        get
        {
            switch (this._towerType)
            {
                case (int)BuildingType.Tower1:
                    return CharacterDefineData.Instance.Manager.
                      Tower1PropertyData.GetPropertyByKeyName(_level).Hitpoints;
                case (int)BuildingType.Tower2:
                    return CharacterDefineData.Instance.Manager.
                      Tower2PropertyData.GetPropertyByKeyName(_level).Hitpoints;
                case (int)BuildingType.Tower3:
                    return CharacterDefineData.Instance.Manager.
                      Tower3PropertyData.GetPropertyByKeyName(_level).Hitpoints;
                case (int)BuildingType.Tower4:
                    return CharacterDefineData.Instance.Manager.
                      Tower4PropertyData.GetPropertyByKeyName(_level).Hitpoints;
                case (int)BuildingType.Tower5:
                    return CharacterDefineData.Instance.Manager.
                      Tower5PropertyData.GetPropertyByKeyName(_level).Hitpoints;
                case (int)BuildingType.Tower6:
                    return CharacterDefineData.Instance.Manager.
                      Tower6PropertyData.GetPropertyByKeyName(_level).Hitpoints;
                case (int)BuildingType.Tower7:
                    return CharacterDefineData.Instance.Manager.
                      Tower7PropertyData.GetPropertyByKeyName(_level).Hitpoints;
                default:
                    return 0;
            }
        }
    }
    /// <summary>
    /// Converts a world point into a facing on the 15-degree clip grid. It measures the horizontal
    /// angle to the point from the (-1,1) diagonal, using 360 minus that angle when x + z &lt; 0. A
    /// point at +z gives 45, +x gives 135 and -x gives 315.
    /// </summary>
    public int GetTowerTargetOrientation(Vector3 dir)
    {
        Vector2 TMP = new Vector2((dir - Position).x, (dir - Position).z);
        float cosa = Mathf.Acos((-TMP.x + TMP.y) / (1.414214f * TMP.magnitude)) * Mathf.Rad2Deg;
        if (-TMP.y - TMP.x > 0)
            cosa = 360 - cosa;
        int Clip = 0;
        // The int cast and integer division round down, so 44.9 becomes 44, then 30.
        Clip = ((int)cosa) / 15 * 15;
        return Clip;
    }

    /// <summary>
    /// Offsets Position along the cached sprite transform's up and right axes by the sprite's
    /// corner extents, scaled by triggerPos. The sprite's flipped state picks which corner
    /// components are used, and _isFlip negates the right-hand term.
    /// </summary>
    private Vector3 GetBaseTriggerPos()
    {
        Vector4 corner = animatedSprite.GetPositionCorner();
        Vector2 triggerPos = animatedSprite.triggerPos;
        if (_isFlip)
        {
            return animatedSprite.flipped ? Position + (corner.x - corner.y) * triggerPos.y * _animatedSpriteTransformCatch.up - (corner.z - corner.w) * triggerPos.x * _animatedSpriteTransformCatch.right
                : Position + (corner.w - corner.z) * triggerPos.y * _animatedSpriteTransformCatch.up - (corner.y - corner.x) * triggerPos.x * _animatedSpriteTransformCatch.right;
        }

        return animatedSprite.flipped ? Position + (corner.x - corner.y) * triggerPos.y * _animatedSpriteTransformCatch.up + (corner.z - corner.w) * triggerPos.x * _animatedSpriteTransformCatch.right
            : Position + (corner.w - corner.z) * triggerPos.y * _animatedSpriteTransformCatch.up + (corner.y - corner.x) * triggerPos.x * _animatedSpriteTransformCatch.right;
    }

    /// <summary>
    /// With an attachment, the attachment's own offset is added on top of the base sprite's trigger
    /// point, using the same formula on the attachment's transform.
    /// </summary>
    public override Vector3 GetTrigerrPos()
    {
        if (_towerBuilding.isCombine)
        {
            Vector3 basePos = GetBaseTriggerPos();
            Vector4 corner = _towerBuilding.attachedAnimatedSprite.GetPositionCorner();
            Vector2 triggerPos = _towerBuilding.attachedAnimatedSprite.triggerPos;
            if (_isFlip)
            {
                return _towerBuilding.attachedAnimatedSprite.flipped ? basePos + (corner.x - corner.y) * triggerPos.y * _towerBuilding.attachedAnimatedSprite.transform.up - (corner.z - corner.w) * triggerPos.x * _towerBuilding.attachedAnimatedSprite.transform.right
                    : basePos + (corner.w - corner.z) * triggerPos.y * _towerBuilding.attachedAnimatedSprite.transform.up - (corner.y - corner.x) * triggerPos.x * _towerBuilding.attachedAnimatedSprite.transform.right;
            }

            return _towerBuilding.attachedAnimatedSprite.flipped ? basePos + (corner.x - corner.y) * triggerPos.y * _towerBuilding.attachedAnimatedSprite.transform.up + (corner.z - corner.w) * triggerPos.x * _towerBuilding.attachedAnimatedSprite.transform.right
                : basePos + (corner.w - corner.z) * triggerPos.y * _towerBuilding.attachedAnimatedSprite.transform.up + (corner.y - corner.x) * triggerPos.x * _towerBuilding.attachedAnimatedSprite.transform.right;
        }

        return GetBaseTriggerPos();
    }

    /// <summary>
    /// The setter only stores the level; stats stay as they are until UpdataSoldierProperty or
    /// InitSoldierProperty runs.
    /// </summary>
    public int TowerLevel
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }

    /// <summary>
    /// Per-shot damage spreads the table DPS over unbuffed attacks, so a DPS of 60 at 1.5 attacks
    /// per second gives 40.
    /// </summary>
    protected override float DamagePerAttack
    {
        get
        {
            return _DPS / _attackPerSecondBase;
        }
    }

    public int GetDPS
    {
        get { return _DPS; }
    }

    public DamageType GetDamageType
    {
        get { return _DamageType; }
    }

    public TargetType GetTargetType
    {
        get { return _TargetType; }
    }

    /// <summary>
    /// Returns the unbuffed base rate; the buffed rate is kept in _attackPerSecond.
    /// </summary>
    protected override float AttackPerSecond
    {
        get { return _attackPerSecondBase; }
    }
    public PropertyBase GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower1PropertyData.GetPropertyByKeyName(level);
    }

    /// <summary>
    /// Set only for Tower7 in InitSoldierProperty; stays 0 for other towers.
    /// </summary>
    float _tower7PauseTime = 0f;
    public float GetTower7PauseTime
    {
        get { return _tower7PauseTime; }
    }

    /// <summary>
    /// Both accepts any target type; otherwise the type must match exactly.
    /// </summary>
    bool CanAttackTarget(TargetType tt)
    {
        return _TargetType == TargetType.Both || tt == _TargetType;
    }

    /// <summary>
    /// Returns no target when there is no attacking role, no troops, or all troops are dead.
    /// Otherwise the pet, then the hero, is chosen over soldiers, with the closest soldier as the
    /// fallback.
    /// </summary>
    public Unit SingleSeekEnemy()
    {
        if (Level.Instance.AttackRole == null)
        {
            return null;
        }
        if (Level.Instance.AttackRole.Troops == null
            || Level.Instance.AttackRole.Troops.AllTroopsDead())
        { 
            return null; 
        }

        // The helper must be refreshed before soldierBigestTargetValue and closestSoldier are read
        // below.
        _attackHelper.UpdateSoldierBigestTargetValue(this);
        _attackHelper.UpdateClosestSoldier(this);
        HeroBase hero = Level.Instance.AttackRole.Troops.dropedHero;
        PetBase pet = null;
        if (hero != null)
        {
            pet = Level.Instance.AttackRole.Troops.dropedHero.pet;
        }

        // The pet wins only if its TargetValue is strictly higher than the best soldier's and it
        // is within Range horizontally; on a tie, soldiers win.
        if (pet != null && !pet.IsDead() && pet.GetIsActive()
            && CanAttackTarget(pet.PetSelfTargetType) && pet.TargetValue > _attackHelper.soldierBigestTargetValue)
        {
            Vector3 toUnit = pet.Position - Position;
            toUnit.y = 0.0f;
            if (toUnit.sqrMagnitude <= Range * Range)
            {
                return pet;
            }
        }
        // The hero is always checked as a Ground target.
        if (hero != null && !hero.IsDead() && hero.GetIsActive()
            && CanAttackTarget(TargetType.Ground) && hero.TargetValue > _attackHelper.soldierBigestTargetValue)
        {
            Vector3 toUnit = hero.Position - Position;
            toUnit.y = 0.0f;
            if (toUnit.sqrMagnitude <= Range * Range)
            {
                return hero;
            }
        }

        return _attackHelper.closestSoldier;
    }

    /// <summary>
    /// Same guards and pet-then-hero priority as SingleSeekEnemy, but the fallback is the soldier
    /// from the largest clump rather than the closest one.
    /// </summary>
    public Unit AoeSeekEnemy()
    {
        if (Level.Instance.AttackRole == null)
        { 
            return null; 
        }

        if (Level.Instance.AttackRole.Troops == null 
            || Level.Instance.AttackRole.Troops.AllTroopsDead())
        {
            return null; 
        }

        _attackHelper.UpdateSoldierBigestTargetValue(this);
        _attackHelper.UpdateClosestSoldier(this);
        // The clump must also be refreshed here before maxClumpSoldier is read.
        _attackHelper.UpdateSoldierClump(this);
        HeroBase hero = Level.Instance.AttackRole.Troops.dropedHero;
        PetBase pet = null;
        if (hero != null)
        {
            pet = Level.Instance.AttackRole.Troops.dropedHero.pet;
        }

        if (pet != null && !pet.IsDead() && pet.GetIsActive()
            && CanAttackTarget(pet.PetSelfTargetType) && pet.TargetValue > _attackHelper.soldierBigestTargetValue)
        {
            Vector3 toUnit = pet.Position - Position;
            toUnit.y = 0.0f;
            if (toUnit.sqrMagnitude <= Range * Range)
            {
                return pet;
            }
        }
        if (hero != null && !hero.IsDead() && hero.GetIsActive()
            && CanAttackTarget(TargetType.Ground) && hero.TargetValue > _attackHelper.soldierBigestTargetValue)
        {
            Vector3 toUnit = hero.Position - Position;
            toUnit.y = 0.0f;
            if (toUnit.sqrMagnitude <= Range * Range)
            {
                return hero;
            }
        }

        return _attackHelper.maxClumpSoldier;
    }

    /// <summary>
    /// One list is shared by both surround searches and returned directly, so its contents are
    /// replaced on the next call of either one.
    /// </summary>
    private readonly List<Unit> _enemys = new List<Unit>();
    /// <summary>
    /// Collects living, active, attackable units within _Radius of the target, horizontally,
    /// leaving out the target itself. It then appends the target last.
    /// </summary>
    public List<Unit> SeekSurroundEnemy(Unit targetEnemy)
    {
        _enemys.Clear();
        if (Level.Instance.AttackRole == null
            || Level.Instance.AttackRole.Troops == null
            || Level.Instance.AttackRole.Troops.AllTroopsDead())
        {
            return _enemys;
        }

        HeroBase hero = Level.Instance.AttackRole.Troops.dropedHero;
        PetBase pet = null;
        if (hero != null)
        {
            pet = Level.Instance.AttackRole.Troops.dropedHero.pet;
        }
        List<Soldier> soldiers = Level.Instance.AttackRole.Troops.dropedSoldiers;
        // Squared distances are compared so no square root is needed; y is zeroed so only
        // horizontal distance counts.
        float sqrRadius = _Radius * _Radius;
        if (hero != null && !hero.IsDead() && hero.GetIsActive()
            && hero != targetEnemy && CanAttackTarget(TargetType.Ground))
        {
            Vector3 toUnit = hero.Position - targetEnemy.Position;
            toUnit.y = 0.0f;
            if (toUnit.sqrMagnitude <= sqrRadius)
            {
                _enemys.Add(hero);
            }
        }
        if (pet != null && !pet.IsDead() && pet.GetIsActive()
            && pet != targetEnemy && CanAttackTarget(pet.PetSelfTargetType))
        {
            Vector3 toUnit = pet.Position - targetEnemy.Position;
            toUnit.y = 0.0f;
            if (toUnit.sqrMagnitude <= sqrRadius)
            {
                _enemys.Add(pet);
            }
        }

        foreach (var soldier in soldiers)
        {
            if (soldier != null && !soldier.IsDead() && soldier.GetIsActive()
                && soldier != targetEnemy && CanAttackTarget(soldier.TroopSelfType))
            {
                Vector3 toUnit = soldier.Position - targetEnemy.Position;
                toUnit.y = 0.0f;
                if (toUnit.sqrMagnitude <= sqrRadius)
                {
                    _enemys.Add(soldier);
                }
            }
        }
        // Keeps the _AoeLimit nearest units. With a limit of 2 and 5 found, three are removed, and
        // adding the target gives 3. A limit of 0 leaves only the target.
        if (_enemys.Count > _AoeLimit)
        {
            _comparePos = targetEnemy.Position;
            _enemys.Sort(CompareUnitDist);
            _enemys.RemoveRange(_AoeLimit, (_enemys.Count - _AoeLimit));
        }
        _enemys.Add(targetEnemy);
        return _enemys;
    }

    /// <summary>
    /// Same as SeekSurroundEnemy, except distances and sorting are measured from the tower's own
    /// transform position instead of the target.
    /// </summary>
    public List<Unit> SeekSurroundEnemyTower7(Unit targetEnemy)
    {
        _enemys.Clear();
        if (Level.Instance.AttackRole == null 
            || Level.Instance.AttackRole.Troops == null
            || Level.Instance.AttackRole.Troops.AllTroopsDead())
        {
            return _enemys;
        }

        HeroBase hero = Level.Instance.AttackRole.Troops.dropedHero;
        PetBase pet = null;
        if (hero != null)
        {
            pet = Level.Instance.AttackRole.Troops.dropedHero.pet;
        }
        List<Soldier> soldiers = Level.Instance.AttackRole.Troops.dropedSoldiers;
        Vector3 centerPos = _unitObj.transform.position;
        float sqrRadius = _Radius * _Radius;
        if (hero != null && !hero.IsDead() && hero.GetIsActive()
            && hero != targetEnemy && CanAttackTarget(TargetType.Ground))
        {
            Vector3 toUnit = hero.Position - centerPos;
            toUnit.y = 0.0f;
            if (toUnit.sqrMagnitude <= sqrRadius)
            {
                _enemys.Add(hero);
            }
        }
        if (pet != null && !pet.IsDead() && pet.GetIsActive()
            && pet != targetEnemy && CanAttackTarget(pet.PetSelfTargetType))
        {
            Vector3 toUnit = pet.Position - centerPos;
            toUnit.y = 0.0f;
            if (toUnit.sqrMagnitude <= sqrRadius)
            {
                _enemys.Add(pet);
            }
        }

        foreach (var soldier in soldiers)
        {
            if (soldier != null && !soldier.IsDead() && soldier.GetIsActive()
                && soldier != targetEnemy && CanAttackTarget(soldier.TroopSelfType))
            {
                Vector3 toUnit = soldier.Position - centerPos;
                toUnit.y = 0.0f;
                if (toUnit.sqrMagnitude <= sqrRadius)
                {
                    _enemys.Add(soldier);
                }
            }
        }
        if (_enemys.Count > _AoeLimit)
        {
            _comparePos = centerPos;
            _enemys.Sort(CompareUnitDist);
            _enemys.RemoveRange(_AoeLimit, (_enemys.Count - _AoeLimit));
        }
        _enemys.Add(targetEnemy);
        return _enemys;
    }

    /// <summary>
    /// Static and shared by all towers; it is set just before each Sort. List.Sort is not stable,
    /// so units at equal distance keep no fixed order.
    /// </summary>
    private static Vector3 _comparePos = Vector3.zero;
    private static int CompareUnitDist(Unit u1, Unit u2)
    {
        var u1Dis = u1.Position - _comparePos;
        u1Dis.y = 0;
        var u2Dis = u2.Position - _comparePos;
        u2Dis.y = 0;
        if (u1Dis.sqrMagnitude > u2Dis.sqrMagnitude)
        {
            return 1;
        }
        if (u1Dis.sqrMagnitude < u2Dis.sqrMagnitude)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// True when the target is within Range horizontally; y is ignored.
    /// </summary>
    public bool TowerWithinRange(Vector3 TargetPos)
    {
        Vector3 toTarget = TargetPos - Position;
        toTarget.y = 0.0f;
        float bulletLength = Range;
        if (toTarget.sqrMagnitude <= bulletLength * bulletLength)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Needs CreateController to have run, unlike GetPauseTime, which returns 0 when there is no
    /// controller.
    /// </summary>
    public bool SetPauseAITime(float time)
    {
        return _controllerTower.SetPauseAITime(time,true);
    }
    public float GetPauseAITime()
    {
        return _controllerTower.GetPauseTime;
    }
    public bool IsDeadTower()
    {
        return _towerBuilding.IsDestroyed();
    }
    public BuildingBase TowerBuilding
    {
        get { return _towerBuilding; }
    }

    /// <summary>
    /// A missing building counts as not upgrading.
    /// </summary>
    public bool TowerIsUpgrading()
    {
        if (_towerBuilding != null)
        {
            return _towerBuilding.IsUpgrading();
        }
        return false;
    }

    public float GetPauseTime
    {
        get
        {
            return _controllerTower != null ? _controllerTower.GetPauseTime : 0;
        }
    }
    /// <summary>
    /// Left empty, so HP buffs are not applied to towers through this override.
    /// </summary>
    protected override void ApplyHpBuff()
    {
    }
    /// <summary>
    /// Buffs are applied to the unbuffed values as base * (1 + percent) + flat. For example, damage
    /// 40 with +25% and +5 gives 55. The results are pushed into the attack behavior when it
    /// exists.
    /// </summary>
    protected override void ApplyDpsBuff()
    {
        float add = _towerBuilding.unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.All);
        float addP = _towerBuilding.unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.All);
        _damagePerAttack = DamagePerAttack * (1.0f + addP) + add;

        add = _towerBuilding.unitBuffManager.GetBuffValue(UnitBuff.BuffType.AddAttackSpeed, UnitBuffAffectSource.BuffTarget.All);
        addP = _towerBuilding.unitBuffManager.GetBuffValueP(UnitBuff.BuffType.AddAttackSpeed, UnitBuffAffectSource.BuffTarget.All);
        _attackPerSecond = AttackPerSecond * (1.0f + addP) + add;
        if (_behaviorAttack != null)
        {
            _behaviorAttack.DamagePerAttack = _damagePerAttack;
            _behaviorAttack.AttackPerSecond = _attackPerSecond;
        }
        // Animation speed follows the buffed rate, so a base of 2 buffed to 3 plays at 1.5 times
        // speed.
        _animSpeedScale = _attackPerSecond / AttackPerSecond;
    }
}
