/*
 * Runs a single battlefield actor from creation to removal. It wraps a tk2d animated sprite in a
 * parent GameObject that carries a UnitObj, which is registered with the level's unit manager.
 * Each frame it steps the timed visual effects (flash, fade, bump, drop, shader swap), the sprite
 * and the buffs, and it picks clip names from the state and a direction mapped to one of eight
 * orientations. Damage, death and attacks change hp and add replay ops only while recording.
 * Target selection paths around the opposing role's walls and keeps results in static caches
 * shared by all units. Call order is constructor, then Init, then Update and LateUpdate each
 * frame, with ClearAttackTargetCatches or ClearCatch resetting the shared caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class Unit : AnimationInterface
{
	/// <summary>
	/// Size passed to every NavAgent this class creates and returned by UnitSize. It is one
	/// constant for all unit types.
	/// </summary>
	private const float _unitSize = 3.0f;
	/// <summary>
	/// Path-length budget that SelBuildingTarget passes both to the favorite-building search and to
	/// the wall fallback.
	/// </summary>
	public const float availableDist = 40.0f;
	public const float availableDiffDist = 5.0f;
	
	/// <summary>
	/// Besides naming the kind, the int value is packed into cache keys as ((int)type &lt;&lt; 16)
	/// | subType. CreateSpriteAnimation scales sprites only for Soldier, Hero, Villager, Worker and
	/// Pet. AddAttackOp records building attacks for Soldier, Hero and Pet and unit attacks for
	/// Tower. GetAttackTargetCatch treats the value 1 (Hero) specially.
	/// </summary>
	public enum UnitType
	{
		Soldier,
		Hero,
		Tower,
		Bullet,
		Trap,
		Villager,
		Worker,
		Pet
	}
	
	/// <summary>
	/// Each value indexes _animatedStateString, so the two must keep the same order and length. For
	/// example, skill1Cast (7) gives the prefix "Skill1", and both Death (6) and death (9) give
	/// "Death".
	/// </summary>
	public enum UnitAnimationState
	{
		Idle,
		Walk,
		Attack,
		MeleeAttack,
		Ready,
		Throw,
		Death,
		skill1Cast,
		skill2Cast,
		death,
		Construct,
	}
	
	/// <summary>
	/// Each value indexes _orientationString. SetOrientation flips the sprite for values 3 to 5
	/// (_225, _270, _315), and Orientation() mirrors them to 5 - value, so _225 plays the _135
	/// clip, _270 plays _90 and _315 plays _45. _0 and _180 (6 and 7) are never flipped and come
	/// only from GetTargetOrientationComplet.
	/// </summary>
	public enum UnitOrientation
	{
		_45,
		_90,
		_135,
		_225,
		_270,
		_315,
		_0,
		_180
	}
	
	/// <summary>
	/// Clip-name prefixes in UnitAnimationState order. PlayClip appends an optional "01"/"02"
	/// variant and then an orientation suffix.
	/// </summary>
	private readonly string[] _animatedStateString = new string[]{ "Idle", 
															"Walk", 
															"Attack", 
															"MeleeAttack",
															"Ready",
															"Throw",
															"Death",
															"Skill1",
															"Skill2",
															"Death", 
		                                                    "Construct",
														};

    /// <summary>
    /// Static id counter shared by every unit. It is held as a buffer made by BufferBite and
    /// decoded again on every read.
    /// </summary>
    private static byte[] _curIdBytes;
    /// <summary>
    /// On first read the counter is seeded with 1, so the first unit to run Init gets id 1. The
    /// setter re-encodes the whole buffer.
    /// </summary>
    public static int curId
    {
        get
        {
            if (_curIdBytes == null)
            {
                _curIdBytes = BufferBite.Bite(1L);
            }
            return BufferBite.DebiteInt(_curIdBytes);
        }
        set
        {
            _curIdBytes = BufferBite.Bite((long)value);
        }
    }

    /// <summary>
    /// Per-unit id, held in the same encoded form as curId. It is replaced in Init. AddAttackOp
    /// keeps only its low 16 bits.
    /// </summary>
    private byte[] _idBytes;
    public int id
    {
        get
        {
            if (_idBytes == null)
            {
                _idBytes = BufferBite.Bite(1L);
            }
            return BufferBite.DebiteInt(_idBytes);
        }
        set
        {
            _idBytes = BufferBite.Bite((long)value);
        }
    }

    /// <summary>
    /// The sprite's transform, cached in Init right after CreateSpriteAnimation. The top-hint,
    /// effect and trigger positions are all measured from it, so none of them work before Init.
    /// </summary>
    protected Transform _animatedSpriteTransformCatch;
	/// <summary>
	/// Set by SetVisiableNotDisableAI. GetIsActive requires it, so a hidden unit plays no effects
	/// unless an effect call passes force.
	/// </summary>
	public bool isVisiable;
    public tk2dAnimatedSprite animatedSprite { get; set; }
    /// <summary>
    /// Absolute x scale taken at creation, so it keeps its sign no matter what SetFlip does later.
    /// </summary>
    public float animatedSpriteDefaultScale { get; set; }
    public AnimationRecord animationRecord { get; set; }
    protected Role _role;

    protected UnitObj _unitObj;

    protected ControllerBase _controller;
    protected GameObject _selectedPlat;

    protected GameObject _hpPlat;
    protected GameObject _dpsPlat;
    protected GameObject _unitShadow;
    protected GameObject _freeze;

    /// <summary>
    /// Target colour of the flash cycle blended in Update.
    /// </summary>
    public Color FlashColor = new Color(1.0f, 1.0f, 0.0f, 1.0f);
    protected int row;
    protected int col;

    protected SolroVel.Agent.NavAgent _navAgent;

    /// <summary>
    /// Bump state. Update grows the y scale for _bumpTime seconds, shrinks it for the same time,
    /// then restores _bumpBakScale.
    /// </summary>
    protected bool _isBump;
    protected float _bumpTime;
    protected float _bumpDeltaTime;
    protected float _bumpScale;
    protected Vector3 _bumpBakScale;

    /// <summary>
    /// Drop state. SetDrop inflates and lifts the sprite, and Update undoes that linearly over
    /// _dropTime before snapping back to the saved scale and Y.
    /// </summary>
    protected bool _isDrop;
    protected float _dropTime;
    protected float _dropDeltaTime;
    protected Vector3 _dropScale;
    protected Vector3 _dropBakScale;
    protected float _dropY;
    protected float _dropbakY;

    /// <summary>
    /// Flash state. `of` is the time elapsed in the current cycle and _bakColor is the colour
    /// blended against FlashColor.
    /// </summary>
    protected bool _isFlash;
    protected float _flashTime;
    protected float of;
    protected Color _nowColor;
    protected Color _bakColor;
    /// <summary>
    /// Colour right after sprite creation. Turning the flash off restores this colour, not
    /// _bakColor.
    /// </summary>
    protected Color _initColor;

    /// <summary>
    /// Fade state. Update drives alpha from 1 down to 0 across _fadeTime.
    /// </summary>
    protected bool _isFade;
    protected float _fadeTime;
    protected float _fadedeltaTime;

    /// <summary>
    /// Renderer material saved by the first PlayShaderEffect and restored by PlayShaderEffectEnd.
    /// </summary>
    private Material _bakMaterial;
    /// <summary>
    /// While non-null, Update reapplies this material whenever the renderer's material has been
    /// replaced.
    /// </summary>
    private Material _effectMaterial;

    public AutoGenerate.Type.UnitScale TroopUnitScale = AutoGenerate.Type.UnitScale.Large;

    public float BeatBackRemove;
    public float BeatBackPauseTime;

    /// <summary>
    /// Logical facing. Clip names use Orientation(), which mirrors flipped values.
    /// </summary>
    private UnitOrientation _orientation;

    /// <summary>
    /// Last direction given to PlayClip(state, dir). That overload compares against it to skip
    /// replaying the same clip.
    /// </summary>
    private Vector3 _dir;

    /// <summary>
    /// Records which PlayClip overload started the current clip: 1 for direction-based, 2 for
    /// orientation-based (the default), 3 for an explicit clip name. Only the value 1 lets
    /// PlayClip(state, dir) return early.
    /// </summary>
    private int _lastPlayclip;

    private UnitAnimationState _animationState;

    /// <summary>
    /// True while the sprite's x scale is negated to mirror the art.
    /// </summary>
    protected bool _isFlip;

    /// <summary>
    /// Speed passed to AnimationManager when clips are started through the orientation overload.
    /// </summary>
    protected float _animSpeedScale = 1.0f;

    /// <summary>
    /// Normalized direction stored by SetFaceDir.
    /// </summary>
    public Vector3 FaceDir;

    /// <summary>
    /// Building this unit is registered as aiming at. SelTargetBuilding and DisableAimObj call
    /// CancelAim on it before letting it go.
    /// </summary>
    public BuildingBase lastTargetBuilding;

    /// <summary>
    /// Clip-name suffixes in UnitOrientation order.
    /// </summary>
    private readonly string[] _orientationString = new string[]{"_45",
                                                          "_90",
                                                          "_135",
                                                          "_225",
                                                          "_270",
                                                          "_315",
                                                          "_0",
                                                          "_180"
															};

    /// <summary>
    /// Hp kept encoded by BufferBite, seeded lazily in the same way as the id buffers and decoded
    /// as a float on each read.
    /// </summary>
    private byte[] _hpBytes;
    protected float _hp
    {
        get
        {
            if (_hpBytes == null)
            {
                _hpBytes = BufferBite.Bite(1L);
            }
            return BufferBite.DebiteFloat(_hpBytes);
        }
        set
        {
            _hpBytes = BufferBite.Bite(value);
        }
    }

    public float Hp
    {
        get { return _hp; }
    }

    /// <summary>
    /// Adds the amount straight to the stored hp. No clamp is applied in this method.
    /// </summary>
    public void RecoverHp(int hp)
    {
        _hp += hp;
    }

	/// <summary>
	/// Stores spawn data only. No GameObject exists until Init. The NavAgent is built on the
	/// level's nav mesh, so Level.Instance.gameScene must be ready. When visialbe is false,
	/// CreateSpriteAnimation later hides the sprite and disables AI.
	/// </summary>
	public Unit(Role role, Vector3 pos, int row, int col, UnitType unitType, bool visialbe = false)
	{
		startPos = pos;
        this.row = row;
        this.col = col;
		_role = role;
        isVisiable = visialbe;
        _orientation = UnitOrientation._45;

        _dir = new Vector3(0.0f, 0.0f, 0.0f);

        _lastPlayclip = 0;
        _animationState = UnitAnimationState.Idle;
        
        _isFlip = false;

		_navAgent = new SolroVel.Agent.NavAgent(Level.Instance.gameScene.GetNavMesh(), _unitSize);
		
		FaceDir = new Vector3(0, 0, 0);

        _unitType = unitType;
        
        _bIsDead = false;

        IsInCommand = false;

        // Created here rather than in Init because Update, TakeDamage and Dismantle all call it.
        unitBuffManager = new UnitBuffManager();
	}
	
    public Role Role
	{
		get
		{
			return _role;
		}
	}
	
    public SolroVel.Agent.NavAgent NavAgent
	{
		get 
		{
			return _navAgent;
		}
	}

    private readonly UnitType _unitType;
    public UnitType GetUnitType
    {
        get { return _unitType; }
    }

    /// <summary>
    /// Set in Init. Packed into the low 16 bits of the target-cache keys.
    /// </summary>
    private int _unitSubType;
    /// <summary>
    /// Spawn position. CreateSpriteAnimation places both the sprite and its parent here.
    /// </summary>
    public Vector3 startPos;

    public float UnitSize 
    {
        get 
        {
            return _unitSize;
        }
    }

    /// <summary>
    /// Order matters. The sprite and UnitObj must exist before the transform is cached.
    /// CreateController needs _unitObj, and its result is then handed to the UnitObj.
    /// UpdateTopOffset needs the cached transform, and the TopHintManager starts from sprite
    /// position plus that offset, pointing along the camera's up vector.
    /// </summary>
    public virtual void Init(int type)
    {
        // Post-increment: with the counter at 5, this unit gets id 5 and the counter moves to 6.
        id = curId++;

        _unitSubType = type;

        CreateSpriteAnimation(startPos);
        _animatedSpriteTransformCatch = animatedSprite.transform;
        CreateController();
        _unitObj.controller = _controller;
        
        UpdateTopOffset();

        _topHintManager = new TopHintManager();
        _topHintManager.startPosition = _animatedSpriteTransformCatch.position + GetTopOffset();
        _topHintManager.dir = Camera.mainCamera.transform.up;
    }

    /// <summary>
    /// Stack of overhead hints (hp bar, skill effect) anchored above the sprite. It is null until
    /// Init, and the hp and refraction methods check or use it.
    /// </summary>
    protected TopHintManager _topHintManager;
    /// <summary>
    /// Pooled hp bar. It exists only between the first ShowHp and the next HideHp.
    /// </summary>
    protected ItemProgressBar _hpProgressBar;
    /// <summary>
    /// Seconds left before Update hides the hp bar.
    /// </summary>
    private float _hpShowTimer;

    /// <summary>
    /// Does nothing before Init. The first call takes a bar from the "ui/HpBar" pool, attaches it
    /// to the game UI inactive, registers it as the ProcessBar hint and re-sorts the hints. Every
    /// call then shows that hint, repositions the stack and resets the bar's scale.
    /// </summary>
    protected void ShowHp()
    {
        if (_topHintManager == null)
        {
            return;
        }
        if (_hpProgressBar == null)
        {
            var hpObj = ObjectPoolManager.Instance.CreateObject("ui/HpBar");
            hpObj.name = "unit_hpBar";

            _hpProgressBar = hpObj.GetComponent<ItemProgressBar>();
            Level.Instance.AttachGameUI(_hpProgressBar.transform);
            _hpProgressBar.gameObject.SetActiveRecursively(false);

            _topHintManager.Add(hpObj, TopHintType.ProcessBar, 1.2f);

            UISprite sprite = _hpProgressBar.processBar.foreground.GetComponent<UISprite>();
            sprite.spriteName = "HpColor";

            _topHintManager.Sort();
        }

        _topHintManager.Show(TopHintType.ProcessBar);
        _topHintManager.RePosition();
        _hpProgressBar.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Each call refills the bar and restarts a 3-second timer, so steady damage keeps it visible.
    /// Hits at t = 0 and t = 2 hide it at t = 5.
    /// </summary>
    protected void ShowHp(int curHp, int maxHp)
    {
        ShowHp();
        _hpProgressBar.FillData(string.Empty, null, maxHp, curHp, ItemProgressBar.ProgressType.HP, ItemProgressBar.TextSuffixFormat.Empty);
        _hpShowTimer = 3.0f;
    }

    /// <summary>
    /// Unregisters the bar and returns it to the pool. Clearing the field makes the next ShowHp
    /// fetch a fresh one.
    /// </summary>
    protected virtual void HideHp()
    {
        if (_topHintManager == null)
        {
            return;
        }
        if (_hpProgressBar == null)
        {
            return;
        }
        _topHintManager.Remove(_hpProgressBar.gameObject);
        ObjectPoolManager.Instance.RemoveObject("ui/HpBar", _hpProgressBar.gameObject);
        _hpProgressBar = null;
    }

    public void SetManulUpdate(bool value)
    {
        if (animatedSprite != null)
        {
            animatedSprite.bManuUpdate = value;
        }
    }
    
    /// <summary>
    /// Per-frame step for a unit that has run Init. In order it handles the hp-bar timeout, flash,
    /// fade, bump, drop, effect-material upkeep, the sprite's Run, then buffs and the range-buff
    /// hook.
    /// </summary>
    public virtual void Update(float dt)
    {
        if (_hpShowTimer > 0.0f)
        {
            _hpShowTimer -= dt;
            if (_hpShowTimer <= 0)
            {
                HideHp();
            }
        }

        // The colour moves linearly to FlashColor over the first half of _flashTime and back over
        // the second half. With time 1.5 the half is 0.75: at 0.375 it is an even mix, at 0.75 it
        // is pure FlashColor. After the full time it restores the base colour, captures it again
        // and restarts, so the flash repeats until SetFlash(false).
        if (_isFlash)
        {
            if (of > _flashTime)
            {
                this.SetColor(_bakColor);
                _bakColor = animatedSprite.color;
                _nowColor = _bakColor;
                of = 0.0f;
            }
            else
            {
                float bf = _flashTime / 2;
                if (of <= (_flashTime / 2))
                {
                    // First half: the weight on FlashColor rises from 0 to 1 as `of` goes from 0
                    // to bf.
                    _nowColor = _bakColor * ((bf - of) / bf) + FlashColor * (of / bf);
                }
                else
                {
                    // Second half: the weight on FlashColor falls from 1 to 0 as `of` goes from bf
                    // to _flashTime.
                    _nowColor = FlashColor * ((_flashTime - of) / bf) + _bakColor * ((of - bf) / bf);
                }
                this.SetColor(_nowColor);
            }
            of += dt;
        }

        // Alpha falls linearly with white RGB. With _fadeTime 2, alpha is 0.75 after 0.5 seconds.
        // At the end the colour returns to the scene soldier colour, while the shader set by
        // SetFade stays until PlayShaderEffectEnd.
        if (_isFade)
        {
            if (_fadedeltaTime > _fadeTime)
            {
                this.SetColor(ConfigManager.Instance.NowSceneColorSoldier);
                _isFade = false;
            }
            else
            {
                float alpha = (_fadeTime - _fadedeltaTime) / _fadeTime;
                this.SetColor(new Color(1f, 1f, 1f, alpha));
                _fadedeltaTime += dt;
            }
        }

        // The y scale changes by _bumpScale per second, up during the first _bumpTime and down
        // during the second. Scale 2 with time 0.5 rises by about 1 and falls back. Restoring
        // _bumpBakScale then removes per-frame drift.
        if (_isBump)
        {
            if (_bumpDeltaTime < _bumpTime)
            {
                animatedSprite.scale = new Vector3(animatedSprite.scale.x, animatedSprite.scale.y + _bumpScale * dt);
            }
            else if (_bumpDeltaTime > _bumpTime && _bumpDeltaTime < 2.0f * _bumpTime)
            {
                animatedSprite.scale = new Vector3(animatedSprite.scale.x, animatedSprite.scale.y - _bumpScale * dt);
            }
            else
            {
                animatedSprite.scale = _bumpBakScale;
                _isBump = false;
            }
            _bumpDeltaTime += dt;
        }

        // Reverses SetDrop's head start. Each frame it removes _dropScale*dt from the scale and
        // _dropY*dt from the height, then snaps to the saved scale and Y when time is up. With y
        // 10 and time 0.5, the sprite starts 5 higher and sinks at 10 per second.
        if (_isDrop)
        {
            if (_dropDeltaTime < _dropTime)
            {
                animatedSprite.scale -= _dropScale * dt;
                animatedSprite.transform.position = new Vector3(animatedSprite.transform.position.x, animatedSprite.transform.position.y - _dropY * dt, animatedSprite.transform.position.z);
            }
            else
            {
                animatedSprite.scale = _dropBakScale;
                animatedSprite.transform.position = new Vector3(animatedSprite.transform.position.x, _dropbakY, animatedSprite.transform.position.z);
                _isDrop = false;
            }
            _dropDeltaTime += dt;
        }

        // If another system swapped the renderer material while an effect is active, this saves
        // the new shared material as the backup, copies its main texture into the effect and puts
        // the effect back.
        if (_effectMaterial != null && animatedSprite.renderer.material != _effectMaterial)
        {
            _bakMaterial = animatedSprite.renderer.sharedMaterial;
            _effectMaterial.SetTexture("_MainTex", animatedSprite.renderer.material.GetTexture("_MainTex"));
            animatedSprite.renderer.material = _effectMaterial;
        }

        if (animatedSprite != null)
        {
            animatedSprite.Run(dt);
        }
        // Buffs advance after the animation, and the range-buff hook runs every frame.
        unitBuffManager.Update(dt);
        ApplyRangeBuff();
    }

    /// <summary>
    /// Clears the favorite-building cache, which is static, so one unit's LateUpdate resets it for
    /// all units. The list therefore lasts at most until the next LateUpdate call.
    /// </summary>
    public void LateUpdate(float dt)
    {
        _favoriteBuildingList.Clear();
        _favorite = -1;
    }


    /// <summary>
    /// Moves the overhead hint stack with the sprite. It needs Init to have run.
    /// </summary>
    public virtual void UpdateTopHintPosition()
    {
        _topHintManager.startPosition = _animatedSpriteTransformCatch.position + GetTopOffset();
        _topHintManager.RePosition();
    }

    public TopHintManager UnitTopHintManager
    {
        get { return _topHintManager; }
    }

    /// <summary>
    /// Default controller. Init calls it after _unitObj exists and then assigns the result to the
    /// UnitObj.
    /// </summary>
    protected virtual void CreateController()
    {
        _controller = new ControllerBase(_unitObj);
    }

    /// <summary>
    /// Logical position held by the UnitObj. SetPositionImmediate also writes the transform and
    /// moves the hints.
    /// </summary>
    public Vector3 Position
    {
        get { return _unitObj.Position; }
        set { _unitObj.Position = value; }
    }

    /// <summary>
    /// Flying or jumping units skip every wall and path check in CanAttack and
    /// SelFavoriteBuildingTarget.
    /// </summary>
    public virtual bool CanFly()
    {
        return false;
    }

    /// <summary>
    /// Height that ShowHideShadow subtracts to put a flying unit's shadow on the ground.
    /// </summary>
    public virtual float FlyHeight()
    {
        return 12.0f;
    }

    public virtual bool CanJump()
    {
        return false;
    }

    /// <summary>
    /// Chooses the ranged branch in CanAttack and target selection. Its negation is passed to
    /// FindValidFieldInRange.
    /// </summary>
    public virtual bool RangeAttack()
    {
        return false;
    }

    /// <summary>
    /// Teleports the unit by setting both the logical and transform positions, then moves the
    /// hints.
    /// </summary>
    public void SetPositionImmediate(Vector3 pos)
    {
        Position = pos;
        _unitObj.transform.position = Position;

        UpdateTopHintPosition();
    }
	
    /// <summary>
    /// Loads the prefab from UnitResourcePath + UnitResourceName, which depends on quality, and
    /// instantiates it facing the camera. It is wrapped in a new parent of the same name that
    /// carries UnitObj and is registered with the unit manager. It then sets colour and scale,
    /// records _initColor and the default scale, and hides the unit when it was built invisible.
    /// </summary>
    protected virtual void CreateSpriteAnimation(Vector3 pos)
    {
        float scale = SceneMapConfig.buildCellSize;
        GameObject go = Resources.Load(UnitResourcePath + UnitResourceName) as GameObject;
        go = UnityEngine.Object.Instantiate(go, pos, Camera.mainCamera.transform.rotation) as GameObject;


        // The parent carries the logical position and UnitObj, so the child sprite can be flipped,
        // bumped or dropped locally without moving it.
        GameObject go1 = new GameObject(go.name);
        go1.transform.position = pos;
        go1.transform.rotation = Camera.mainCamera.transform.rotation;
        go.transform.parent = go1.transform;
        
        _unitObj = go1.AddComponent<UnitObj>();
        _unitObj.unit = this;

        Level.Instance.unitManager.AddUnit(_unitObj);

        this.animatedSprite = go.GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;
        if (this.animatedSprite != null)
        {
            this.animatedSprite.bManuUpdate = false;
            
            this.animatedSprite.color = ConfigManager.Instance.NowSceneColorSoldier;
            
        }   
        if (this.GetUnitType == Unit.UnitType.Soldier || this.GetUnitType == Unit.UnitType.Hero || this.GetUnitType == Unit.UnitType.Villager ||
            this.GetUnitType == Unit.UnitType.Worker || this.GetUnitType == Unit.UnitType.Pet)
        {
            // Walking types get 5 * buildCellSize * SizeAdjust. A cell size of 2 and SizeAdjust of
            // 1 give a scale of 10.
            this.animatedSprite.scale = new Vector3(5 * scale * SizeAdjust,
                                                    5 * scale * SizeAdjust);
        }
        this.animatedSprite.RefreshGeometry();

        _initColor = this.animatedSprite.color;

        animatedSpriteDefaultScale = Mathf.Abs(this.animatedSprite.scale.x);

        // Goes through SetVisiable, so an invisible spawn also has its AI disabled.
        if (!isVisiable)
        {
            SetVisiable(false);
        }
    }

    /// <summary>
    /// Unregisters and destroys the parent object, whose child sprite goes with it, clears the
    /// hints, cleans the sprite and releases the buffs. Destroy() routes here.
    /// </summary>
    public virtual void Dismantle()
    {
        if (_unitObj != null)
        {
            Level.Instance.unitManager.RemoveUnit(_unitObj);
            UnityEngine.Object.Destroy(_unitObj.gameObject);
        }

        if (_topHintManager != null)
        {
            _topHintManager.Clear();
        }

        if (animatedSprite)
        {
            animatedSprite.Clean();
            animatedSprite = null;
        }
        unitBuffManager.Clean();
    }

    public ControllerBase controller
    {
        get 
        {
            return _controller;
        }
    }

    /// <summary>
    /// Lazily instantiates the selection plate under the UnitObj, 1.5 units along the camera's
    /// forward vector from it. Later calls set its active state to show.
    /// </summary>
    public void ShowHideSelectedPlat(bool show)
    {
        if (_selectedPlat == null)
        {
			_selectedPlat = Resources.Load(UnitSelectedPathName) as GameObject;
            _selectedPlat = UnityEngine.Object.Instantiate(_selectedPlat) as GameObject;
            _selectedPlat.transform.parent = _unitObj.transform;
            _selectedPlat.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            Vector3 p = _selectedPlat.transform.position;
            _selectedPlat.transform.position = p + Camera.mainCamera.transform.forward * 1.5f;
        }
        else
        {
            _selectedPlat.SetActiveRecursively(show);
        }

    }

    /// <summary>
    /// The plate is created only when asked to show, so hiding before it exists does nothing. It is
    /// placed 5 units along the camera's forward vector and toggled only when its active state
    /// differs from show.
    /// </summary>
    public void ShowHideDpsPlat(bool show)
    {
        if (_dpsPlat == null)
        {
            if (show)
            {
                _dpsPlat = Resources.Load(UnitDpsBuffPlat) as GameObject;
                _dpsPlat = UnityEngine.Object.Instantiate(_dpsPlat) as GameObject;
                _dpsPlat.transform.parent = _unitObj.transform;
                _dpsPlat.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                Vector3 p = _dpsPlat.transform.position;
                _dpsPlat.transform.position = p + Camera.mainCamera.transform.forward * 5f;
                _dpsPlat.SetActiveRecursively(show);
                _dpsPlat.SetActiveRecursively(show);
            }
        }
        else
        {
            if(_dpsPlat.activeSelf != show)
            { 
                _dpsPlat.SetActiveRecursively(show);
            }
        }

    }

    /// <summary>
    /// Same pattern as ShowHideDpsPlat, for the HP-buff plate.
    /// </summary>
    public void ShowHideHpPlat(bool show)
    {
        if (_hpPlat == null)
        {
            if (show)
            {
                _hpPlat = Resources.Load(UnitHPBuffPlat) as GameObject;
                _hpPlat = UnityEngine.Object.Instantiate(_hpPlat) as GameObject;
                _hpPlat.transform.parent = _unitObj.transform;
                _hpPlat.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                Vector3 p = _hpPlat.transform.position;
                _hpPlat.transform.position = p + Camera.mainCamera.transform.forward * 5f;
                _hpPlat.SetActiveRecursively(show);
                _hpPlat.SetActiveRecursively(show);
            }
        }
        else
        {
            if(_hpPlat.activeSelf != show)
            { 
                _hpPlat.SetActiveRecursively(show);
            }
        }
    }

    /// <summary>
    /// The ice effect is parented to the sprite transform, so it follows flips and drops. It is
    /// created on the first show and only toggled afterwards.
    /// </summary>
    public void ShowHideFreeze(bool show)
    {
        if (_freeze == null && show)
        {
            _freeze = Resources.Load("Skill/Fx/FreezeHero") as GameObject;
            _freeze = UnityEngine.Object.Instantiate(_freeze) as GameObject;
            _freeze.transform.parent = animatedSprite.transform;
            _freeze.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }
        else if (_freeze != null)
        {
            _freeze.SetActiveRecursively(show);
        }
    }
    
    /// <summary>
    /// Acts only at High quality. At any other level the call returns without creating or hiding
    /// anything.
    /// </summary>
    public void ShowHideShadow(bool show)
    {
        if (ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.High)
        {
            
        }
        else
        {
            return;
        }
        if (_unitShadow == null && show)
        {
			float scale = SceneMapConfig.buildCellSize;
			_unitShadow = Resources.Load(UnitShadowPathName) as GameObject;
            _unitShadow = UnityEngine.Object.Instantiate(_unitShadow) as GameObject;
            tk2dSprite sprite = _unitShadow.GetComponent("tk2dSprite") as tk2dSprite;
            
            // Parented to the sprite and scaled 5 * buildCellSize, without SizeAdjust. A flying
            // unit's shadow drops by FlyHeight, 12 by default, and the whole shadow moves 1.5
            // along the camera's forward vector.
            _unitShadow.transform.parent = animatedSprite.transform;
            sprite.scale = new Vector3(5*scale, 5*scale);
            _unitShadow.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            Vector3 p = _unitShadow.transform.position;
            if (CanFly())
            {
                p.y -= FlyHeight();
            }
            _unitShadow.transform.position = p + Camera.mainCamera.transform.forward * 1.5f;
        }
        else if (_unitShadow != null)
        {
            _unitShadow.SetActiveRecursively(show);
        }
    }

    public GameObject Shadow
    {
        get
        {
            return _unitShadow;
        }
    }

    public void AdjustShadowPosition()
    {
    }

    /// <summary>
    /// Starting captures the current colour as the base. A start while already flashing is ignored,
    /// so its time argument is dropped. Stopping restores _initColor.
    /// </summary>
    public void SetFlash(bool flash, float time = 1.5f)
    {
        if (flash && !_isFlash)
        {
            _isFlash = true;
            _bakColor = animatedSprite.color;
            _nowColor = _bakColor;
            of = 0;
            _flashTime = time;
        }
        if (!flash && _isFlash)
        {
            _isFlash = false;
            this.SetColor(_initColor);
        }
    }

    /// <summary>
    /// Resets the colour, clears the controller's IsColor flag and cancels any flash without
    /// restoring its colour. It then swaps in the "Custom/PremulVertexColorAttach" shader with no
    /// extra texture and restarts the fade timer.
    /// </summary>
    public void SetFade(float time)
    {
        _isFade = true;
        this.SetColor(ConfigManager.Instance.NowSceneColorSoldier);
        controller.IsColor = false;

        _isFlash = false;

        PlayShaderEffect("Custom/PremulVertexColorAttach", string.Empty, string.Empty);
        _fadedeltaTime = 0.0f;
        _fadeTime = time;
    }

    public void SetColor(Color c)
    {
        animatedSprite.color = c;

    }

    private Vector3 _topOffset;

    /// <summary>
    /// Offset from the sprite to its top: the sprite's up vector times the z of GetPositionCorner,
    /// pulled 30 units back along the camera's forward vector (toward the camera).
    /// </summary>
    public virtual void UpdateTopOffset()
    {
        Vector4 cornor = animatedSprite.GetPositionCorner();
        _topOffset = _animatedSpriteTransformCatch.up * cornor.z - Camera.mainCamera.transform.forward * 30;
    }

    public Vector3 GetTopOffset()
    {
        return _topOffset;
    }

    /// <summary>
    /// The same offset moved 10 units back along the camera's forward vector, so it sits a net 20
    /// toward the camera.
    /// </summary>
    public Vector3 GetTopOffset2()
    {
        return _topOffset + Camera.mainCamera.transform.forward * 10;
    }

    /// <summary>
    /// A random point between the sprite origin and the top height. It draws from the replay
    /// library's Random and is not pulled toward the camera.
    /// </summary>
    public Vector3 GetRandomOffset()
    {
        Vector4 cornor = animatedSprite.GetPositionCorner();
        return _animatedSpriteTransformCatch.up * cornor.z * MelnoRel.Replays.Random.value;
    }

    /// <summary>
    /// Maps the sprite's triggerPos fractions onto the corner rectangle. animatedSprite.flipped
    /// picks which corner differences are used, and _isFlip negates the horizontal term. For
    /// example, unflipped in both senses with tg (0.5, 0.5) gives Position + 0.5(w - z)·up + 0.5(y
    /// - x)·right.
    /// </summary>
    public virtual Vector3 GetTrigerrPos()
    {
        Vector4 cornor = animatedSprite.GetPositionCorner();
        Vector2 tg = animatedSprite.triggerPos;
        if (_isFlip)
        {
            if (animatedSprite.flipped)
            {
                return Position + (cornor.x - cornor.y) * tg.y * _animatedSpriteTransformCatch.up
                    - (cornor.z - cornor.w) * tg.x * _animatedSpriteTransformCatch.right;
            }
            else
            {
                return Position + (cornor.w - cornor.z) * tg.y * _animatedSpriteTransformCatch.up
                    - (cornor.y - cornor.x) * tg.x * _animatedSpriteTransformCatch.right;
            }
        }
        else
        {
            if (animatedSprite.flipped)
            {
                return Position + (cornor.x - cornor.y) * tg.y * _animatedSpriteTransformCatch.up
                    + (cornor.z - cornor.w) * tg.x * _animatedSpriteTransformCatch.right;
            }
            else
            {
                return Position + (cornor.w - cornor.z) * tg.y * _animatedSpriteTransformCatch.up
                    + (cornor.y - cornor.x) * tg.x * _animatedSpriteTransformCatch.right;
            }
        }
        
    }

    public virtual void Destroy()
    {
        Dismantle();
    }

    /// <summary>
    /// The resource name doubles as the unit name. StartTelport compares it with "Priest".
    /// </summary>
    public string UnitName
    {
        get { return UnitResourceName; }
    }

    protected string UnitFxPath
    {
        get 
        {
            return "Skill/Fx/";
        }
    }

    protected virtual string UnitResourceName
    {
        get { return "Unit"; }
    }


    protected virtual string UnitSelectedPathName
    {
        get 
        {
            return "Plat/tkData/Sprite/heroSelectedPlat";
        }
    }

    protected virtual string UnitDpsBuffPlat
    {
        get
        {
            return "Plat/tkData/Sprite/EquipAddDPSBuff";
        }
    }

    protected virtual string UnitHPBuffPlat
    {
        get
        {
            return "Plat/tkData/Sprite/EquipAddHPBuff";
        }
    }

    protected virtual string UnitShadowPathName
    {
        get 
        {
            return "Plat/tkData/Sprite/unitShadow";
        }
    }

    /// <summary>
    /// Low quality loads sprites from a separate folder, and every other quality level shares the
    /// default folder.
    /// </summary>
    protected virtual string UnitResourcePath
    {
        get
        {
			if (ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.Low)
			{
				return "Building/tkDataLow/Sprite/";
			}
            return "Building/tkData/Sprite/";
        }
    }

    /// <summary>
    /// Changes visuals and AI together. Use SetVisiableNotDisableAI to leave AI running.
    /// </summary>
    public virtual void SetVisiable(bool visiable, bool child = false)
    {
        SetVisiableNotDisableAI(visiable, child);
        EnableAI(visiable);
    }

    /// <summary>
    /// The flag is stored even when no sprite exists, so GetIsActive stays consistent. Showing
    /// reactivates the sprite, the shadow and both buff plates, but not the selection plate or the
    /// hints. Hiding also hides every hint and the selection plate.
    /// </summary>
    public virtual void SetVisiableNotDisableAI(bool visiable, bool child = false)
    {
        isVisiable = visiable;

        if (!animatedSprite)
        {
            return;
        }

        if (isVisiable)
        {
            if (child)
            {
                animatedSprite.gameObject.SetActiveRecursively(true);
            }
            else
            {
                animatedSprite.gameObject.SetActive(true);
            }
            if (_unitShadow)
            {
                _unitShadow.SetActive(true);
            }
            
            if (_dpsPlat)
            {
                _dpsPlat.SetActiveRecursively(true);
            }
            if (_hpPlat)
            {
                _hpPlat.SetActiveRecursively(true);
            }
        }
        else
        {
            if (_topHintManager != null)
            {
                 _topHintManager.HideAll();
            }
            animatedSprite.gameObject.SetActiveRecursively(false);
            if (_unitShadow)
            {
                _unitShadow.SetActiveRecursively(false);
            }
            if (_selectedPlat)
            {
                _selectedPlat.SetActiveRecursively(false);
            }
            if (_dpsPlat)
            {
                _dpsPlat.SetActiveRecursively(false);
            }
            if (_hpPlat)
            {
                _hpPlat.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Needs the UnitObj, so it fails before CreateSpriteAnimation.
    /// </summary>
    public void EnableAI(bool enable)
    {
        _unitObj.EnableAI(enable);
    }

    /// <summary>
    /// Playback state is kept by AnimationManager per unit, not read from the sprite here.
    /// </summary>
    public bool IsPlaying()
    {
        return AnimationManager.Instance.IsPlaying(this);
    }

    public bool IsPlaying(string clipName)
    {
        return AnimationManager.Instance.IsPlaying(this, clipName);
    }

    /// <summary>
    /// Clears the pool-wide preload entry, not just this unit's effects.
    /// </summary>
    public void ClearPreLoadFx(FxPool.PreLoadFxName fxName)
    {
        FxPool.Instance.ClearPreloadFx(fxName);
    }

    /// <summary>
    /// Returns null while the unit is inactive or the pool has nothing. Otherwise it places the
    /// effect at the given world point.
    /// </summary>
    public GameObject PlayPreLoadFx(FxPool.PreLoadFxName fxName, Vector3 pos)
    {
        if (!GetIsActive())
            return null;

        FxPair fx;
        FxPool.Instance.RequestAPreloadFx(fxName, out fx);
        if (fx != null && fx.effect != null)
        {
            fx.effect.transform.position = pos;
        }
        return fx != null ? fx.effect : null;
    }

    /// <summary>
    /// Anchor codes: 0 is the sprite position, 1 the trigger point, 2 half the top offset, 3 the
    /// sprite position pushed 50 along the camera's forward vector, and 4 the full top offset. Any
    /// other value keeps the pool's position. force bypasses the active check. Positive lastTime
    /// and size override every child particle system's start lifetime and size.
    /// </summary>
    public GameObject PlayPreLoadFx(FxPool.PreLoadFxName fxName, int pos = 0, Transform t = null, float lastTime = -1, float size = -1, bool force = false)
    {
        if (!GetIsActive() && !force)
            return null;

        FxPair fx;
        FxPool.Instance.RequestAPreloadFx(fxName, out fx, t);
        if (fx != null && fx.effect != null)
        {
            if (pos == 1)
            {
                fx.effect.transform.position = GetTrigerrPos();
            }
            else if (pos == 0)
            {
                fx.effect.transform.position = _animatedSpriteTransformCatch.position;
            }
            else if (pos == 2)
            {
                fx.effect.transform.position = _animatedSpriteTransformCatch.position + GetTopOffset() / 2;
            }
            else if (pos == 3)
            {
                fx.effect.transform.position = _animatedSpriteTransformCatch.position;
                Vector3 o = fx.effect.transform.position;
                fx.effect.transform.position = o + Camera.mainCamera.transform.forward * 50;
            }
            else if (pos == 4)
            {
                fx.effect.transform.position = _animatedSpriteTransformCatch.position + GetTopOffset();
            }

            if (lastTime > 0)
            {
                var particals = fx.effect.GetComponentsInChildren<ParticleSystem>();
                if (particals != null)
                {
                    foreach (var p in particals)
                    {
                        p.startLifetime = lastTime;
                    }
                }
            }

            if (size > 0)
            {
                var particals = fx.effect.GetComponentsInChildren<ParticleSystem>();
                if (particals != null)
                {
                    foreach (var p in particals)
                    {
                        p.startSize = size;
                    }
                }
            }

            return fx.effect;
        }
        return null;
    }

    /// <summary>
    /// The backup is taken only when none is held, so chained effects still restore the first
    /// material. Each call builds a new material from the named shader and copies the main texture.
    /// A non-empty parameterName also loads textureName from Resources into that slot.
    /// </summary>
    public void PlayShaderEffect(string name, string parameterName = "", string textureName = "")
    {
        if (_bakMaterial == null)
        {
            _bakMaterial = animatedSprite.renderer.sharedMaterial;
        }

        _effectMaterial = new Material(Shader.Find(name));
        _effectMaterial.SetTexture("_MainTex", animatedSprite.renderer.material.GetTexture("_MainTex"));

        if (!parameterName.Equals(string.Empty))
        {
            _effectMaterial.SetTexture(parameterName, Resources.Load(textureName) as Texture);
        }
        animatedSprite.renderer.material = _effectMaterial;
    }

    /// <summary>
    /// Restores the backup and clears the effect, so Update stops reapplying it. The backup itself
    /// is kept.
    /// </summary>
    public void PlayShaderEffectEnd()
    {
        if (_bakMaterial != null)
        {
            animatedSprite.renderer.material = _bakMaterial;
        }
        _effectMaterial = null;
    }

    /// <summary>
    /// Loads "Skill/Fx/" + fxName and instantiates it for each call. pos 1 (the default) adds half
    /// the top offset, pos 2 the full offset, anything else keeps the sprite position. needFollow
    /// makes the pool track the sprite transform. Returns null when inactive (unless forced) or
    /// when the prefab is missing.
    /// </summary>
    public GameObject PlayFx(string fxName, int pos = 1, bool needFollow = false, float lastTime = -1, float size = -1, bool isCheckParticle = false, bool force = false)
    {
        if (!GetIsActive() && !force)
            return null;

        GameObject fx = Resources.Load(UnitFxPath + fxName) as GameObject;
        if (fx != null)
        {
            fx = UnityEngine.Object.Instantiate(fx) as GameObject;
            fx.transform.transform.position = _animatedSpriteTransformCatch.position;
            if (pos == 1)
            {
                fx.transform.transform.position += GetTopOffset() / 2;
            }
            else if (pos == 2)
            {
                fx.transform.transform.position += GetTopOffset();
            }

            if (needFollow)
            {
                FxPool.Instance.AddFollowFx(fx, _animatedSpriteTransformCatch, isCheckParticle);
            }
            else
            {
                FxPool.Instance.AddFx(fx);
            }

            if (lastTime > 0)
            {
                LeEffect e = fx.GetComponent<LeEffect>();
                if (e != null)
                {
                    e.liftTime = lastTime;
                }

                var particals = fx.GetComponentsInChildren<ParticleSystem>();
                if (particals != null)
                {
                    foreach (var p in particals)
                    {
                        p.startLifetime = lastTime;
                    }
                }
            }

            if (size > 0)
            {
                var particals = fx.GetComponentsInChildren<ParticleSystem>();
                if (particals != null)
                {
                    foreach (var p in particals)
                    {
                        p.startSize = size;
                    }
                }
            }
        }
        return fx;
    }
    
    public BehaviorAttack GetCurBehaviorAttack()
    {
        return _behaviorAttack;
    }
    
    /// <summary>
    /// Ends the attack behaviour only while it is running.
    /// </summary>
    public virtual void StopAttack()
    {
        if (_behaviorAttack != null && _behaviorAttack.IsRun())
        {
            _behaviorAttack.ExecuteEnd();
        }
    }

    /// <summary>
    /// Records an attack only while a replay is being written, that is, not during playback.
    /// CriticalHit, Frozen and Silence are checked, and each one the buff manager reports as
    /// checked becomes a flag. ParseAttackOpHitParam maps those flags back during playback.
    /// </summary>
    public virtual void AddAttackOp()
    {
        if (!Level.Instance.IsReplay() && Level.Instance.gameScene.replay != null)
        {
            unitBuffManager.CheckBuff(UnitBuff.BuffType.CriticalHit);
            unitBuffManager.CheckBuff(UnitBuff.BuffType.Frozen);
            unitBuffManager.CheckBuff(UnitBuff.BuffType.Silence);

            var paramFlag = (ControllerManager.HitParam.ParamFlag)0;
            if (unitBuffManager.IsChecked(UnitBuff.BuffType.CriticalHit))
            {
                paramFlag |= ControllerManager.HitParam.ParamFlag.CriticalHit;
            }
            if (unitBuffManager.IsChecked(UnitBuff.BuffType.Frozen))
            {
                paramFlag |= ControllerManager.HitParam.ParamFlag.FrozenHit;
            }
            if (unitBuffManager.IsChecked(UnitBuff.BuffType.Silence))
            {
                paramFlag |= ControllerManager.HitParam.ParamFlag.SilenceHit;
            }

            if (this.GetUnitType == Unit.UnitType.Soldier || this.GetUnitType == Unit.UnitType.Hero || GetUnitType == UnitType.Pet)
            {
                BuildingBase t = _behaviorAttack.GetBuildingTarget();
                if (t != null)
                {
                    // Target id in the high bits, attacker id in the low 16. Target 3 and attacker
                    // 5 give 196613. An attacker id of 70000 keeps only 4464.
                    int attackData = (t.id << 16) | (id & 0xffff);
                    Level.Instance.gameScene.replay.AddOp(new MelnoRel.Replays.ReplayOp(MelnoRel.Replays.OpType.AttackTarget, Position, 
                                                                                        Level.Instance.levelTime, attackData, (int)paramFlag));
                }

            }
            else if (this.GetUnitType == Unit.UnitType.Tower)
            {
                // Towers attack units, so the target is read from the unit slot.
                Unit t = _behaviorAttack.GetUnitTarget();
                if (t != null)
                {
                    int attackData = (t.id << 16) | (id & 0xffff);
                    Level.Instance.gameScene.replay.AddOp(new MelnoRel.Replays.ReplayOp(MelnoRel.Replays.OpType.AttackTarget, Position,
                                                                                        Level.Instance.levelTime, attackData, (int)paramFlag));
                }
            }
        }
    }

    /// <summary>
    /// Null is ignored. Each flag present sets the matching buff checker.
    /// </summary>
    public virtual void ParseAttackOpHitParam(ControllerManager.HitParam hitParam)
    {
        if (hitParam != null)
        {
            if (hitParam.IsSpecialHit(ControllerManager.HitParam.ParamFlag.CriticalHit))
            {
                unitBuffManager.SetCheckerCheck(UnitBuff.BuffType.CriticalHit);
            }
            if (hitParam.IsSpecialHit(ControllerManager.HitParam.ParamFlag.FrozenHit))
            {
                unitBuffManager.SetCheckerCheck(UnitBuff.BuffType.Frozen);
            }
            if (hitParam.IsSpecialHit(ControllerManager.HitParam.ParamFlag.SilenceHit))
            {
                unitBuffManager.SetCheckerCheck(UnitBuff.BuffType.Silence);
            }
        }
    }

    /// <summary>
    /// No attack behaviour means nothing happens. Otherwise the op is recorded (which checks the
    /// buffs) before the DPS buff is applied and the animation starts.
    /// </summary>
    public virtual void OnStartAttack()
    {
        if (_behaviorAttack == null)
        {
            return;
        }

        AddAttackOp();

        ApplyDpsBuff();

        PlayAttackAnim();
    }

    /// <summary>
    /// Turns toward the target, using the building's RootPostion or the unit's Position, and hooks
    /// AttackCallback to the clip's animation event. No target means no clip.
    /// </summary>
    protected virtual void PlayAttackAnim()
    {
        if (_behaviorAttack.GetAttackTargetType == BehaviorAttack.AttackTargetType.Building)
        {
            BuildingBase building = _behaviorAttack.GetBuildingTarget();
            if (building != null)
            {
                Vector3 dir = building.RootPostion - Position;
                animatedSprite.animationEventDelegate = AttackCallback;
                PlayClip(UnitAnimationState.Attack, dir.normalized);
            }
        }
        else
        {
            Unit t = _behaviorAttack.GetUnitTarget();
            if (t != null)
            {
                Vector3 dir = t.Position - Position;
                animatedSprite.animationEventDelegate = AttackCallback;
                PlayClip(UnitAnimationState.Attack, dir.normalized);
            }
        }
    }

    public virtual void OnAttackTarget()
    {
        
    }

    public virtual void OnAttackHit(BuildingBase target, Vector3 pos)
    {
    }

    /// <summary>
    /// Animation-event entry. It forwards to the OnAttackTarget hook.
    /// </summary>
    protected virtual void AttackCallback(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if (this == null)
        {
            return;
        }
        OnAttackTarget();
    }

    /// <summary>
    /// A bullet hitting a building runs the hit hook first, then the damage hook.
    /// </summary>
    protected void BulletHitBuildingCallback(BuildingBase target, Vector3 pos)
    {
        if (this == null)
        {
            return;
        }
        OnAttackHit(target, pos);
        TakeDamageBuildingTarget(target, pos);
    }

    /// <summary>
    /// Same order as the building callback, but ends in TakeDamageUnitTarget.
    /// </summary>
    protected void BulletHitUnitCallback(BuildingBase target, Vector3 pos)
    {
        if (this == null)
        {
            return;
        }
        OnAttackHit(target, pos);
        TakeDamageUnitTarget(target, pos);
    }

    protected virtual void TakeDamageBuildingTarget(BuildingBase target, Vector3 pos)
    {
        
    }

    protected virtual void TakeDamageUnitTarget(BuildingBase target, Vector3 pos)
    {

    }

    /// <summary>
    /// Only tower sources produce a hit effect. Tower7's frost effect is played by the tower
    /// itself, 5 units along the camera's forward vector. Tower1 to Tower4 play on this unit, so
    /// this unit must be active. Other tower types show nothing.
    /// </summary>
    public virtual void PlayAttackEffect(Unit source, Vector3 pos)
    {
        if (source.GetUnitType == UnitType.Tower)
        {
            BuildingTowerUnit tower = source as BuildingTowerUnit;
            if (tower.GetTowerType == AutoGenerate.Type.BuildingType.Tower7)
            {
                tower.PlayPreLoadFx(FxPool.PreLoadFxName.frostBullet_hit, pos + Camera.mainCamera.transform.forward * 5);
            }
            else if (tower.GetTowerType == AutoGenerate.Type.BuildingType.Tower1)
            {
                PlayPreLoadFx(FxPool.PreLoadFxName.arrowBullet_hit, pos);
            }
            else if (tower.GetTowerType == AutoGenerate.Type.BuildingType.Tower2)
            {
                PlayPreLoadFx(FxPool.PreLoadFxName.bowBullet_hit, pos);
            }
            else if (tower.GetTowerType == AutoGenerate.Type.BuildingType.Tower3)
            {
                PlayPreLoadFx(FxPool.PreLoadFxName.aABullet_hit, pos);
            }
            else if (tower.GetTowerType == AutoGenerate.Type.BuildingType.Tower4)
            {
                PlayPreLoadFx(FxPool.PreLoadFxName.cannonBullet_hit, pos);
            }
        }
    }
    
    /// <summary>
    /// Builds and plays the clip name. Idle first clears the flip, so Idle clips use the raw
    /// orientation. Idle, Attack and Construct pick variant "01" or "02" with even odds. Attack
    /// facing _225 while flipped plays "Attack01_135" or "Attack02_135", and Walk facing _90 plays
    /// "Walk_90".
    /// </summary>
    private void PlayClip(float speedScale = 1.0f)
    {
        if (_animationState == UnitAnimationState.Idle)
        {
            SetFlip(false);
        }
        
        // The previous clip name is read before playing so OnChangePlayAnimClip can compare old
        // and new.
        string tmp = AnimationManager.Instance.PrePlayedClipName(this);

        string signedClipName = string.Empty;

        if (_animationState == UnitAnimationState.Idle || _animationState == UnitAnimationState.Attack || _animationState == UnitAnimationState.Construct)
        {
            if (MelnoRel.Replays.Random.Range(0.0f, 100.0f) < 50.0f)
            {
                signedClipName = _animatedStateString[(int)_animationState] + "01" + _orientationString[(int)this.Orientation()];
                AnimationManager.Instance.Play(this, signedClipName, speedScale);
            }
            else
            {
                signedClipName = _animatedStateString[(int)_animationState] + "02" + _orientationString[(int)this.Orientation()];
                AnimationManager.Instance.Play(this, signedClipName, speedScale);
            }
        }
        else
        {
            signedClipName = _animatedStateString[(int)_animationState] + _orientationString[(int)this.Orientation()];
            AnimationManager.Instance.Play(this, signedClipName, speedScale);
        }

        OnChangePlayAnimClip(tmp, signedClipName);
    }

    /// <summary>
    /// Ordinal substring test on the state prefix. "MeleeAttack_45" therefore also counts as an
    /// Attack clip, and both death states match "Death".
    /// </summary>
    public bool IsAnimationStateClip(UnitAnimationState state, string clipName)
    {
        int index = clipName.IndexOf(_animatedStateString[(int)state], StringComparison.Ordinal);
        return index >= 0;
    }

    /// <summary>
    /// Returns early only when the state, the exact direction vector and a direction-based last
    /// play all match. NormalArcher soldiers map Attack and Ready through the eight-way
    /// GetTargetOrientationComplet, and everything else uses the six-way mapping.
    /// </summary>
    public void PlayClip(UnitAnimationState state, Vector3 dir)
    {
        if (state == _animationState && GetDir() == dir && _lastPlayclip == 1)
        {
            return;
        }

        _dir = dir;
        _lastPlayclip = 1;
        if (this.GetUnitType == UnitType.Soldier)
        {
            Soldier soldier = this as Soldier;
            if (soldier.soldierType == (int)AutoGenerate.Type.SoldierType.NormalArcher)
            {
                if (UnitAnimationState.Attack == state || UnitAnimationState.Ready == state)
                {
                    PlayClip(state, GetTargetOrientationComplet(dir), _lastPlayclip);
                    return;
                }
            }
        }

        PlayClip(state, GetTargetOrientation(dir), _lastPlayclip);
    }
    
    /// <summary>
    /// Towers never change clips. Any repeat of the current state and orientation is skipped
    /// whatever started it. SetOrientation runs before the name is built so the flip is in place.
    /// </summary>
    public void PlayClip(UnitAnimationState state, UnitOrientation orientation = UnitOrientation._45, int source = 2)
    {
		if (GetUnitType == UnitType.Tower)
		{
			return;
		}
        if (state == _animationState && GetOrientation() == orientation)
        {
            return;
        }

        _lastPlayclip = source;
        SetAnimationState(state);
        SetOrientation(orientation);
        PlayClip(_animSpeedScale);
    }

    /// <summary>
    /// Plays a raw clip name without touching the state or orientation. Marking source 3 keeps the
    /// next direction-based call from being skipped.
    /// </summary>
    public virtual void PlayClip(string clipname, float speedScale = 1.0f)
    {
        _lastPlayclip = 3;
        string tmp = AnimationManager.Instance.PrePlayedClipName(this);
        AnimationManager.Instance.Play(this, clipname, speedScale);
        
        OnChangePlayAnimClip(tmp, clipname);
    }

    protected virtual void OnChangePlayAnimClip(string preClipName, string curClipname)
    {
    }

    public void PauseAnimation()
    {
        AnimationManager.Instance.Pause(this);
    }

    public void ResumeAnimation()
    {
        AnimationManager.Instance.Resume(this);
    }

    public bool IsPause()
    {
        return AnimationManager.Instance.IsPause(this);
    }

    /// <summary>
    /// Multiplies the current scale, so repeated calls compound. The default scale and the bump and
    /// drop backups are left as they were.
    /// </summary>
    public virtual void SetScale(float s)
    {
        animatedSprite.scale *= s;
    }

    /// <summary>
    /// Reused buffer that GetValidPolyInRange fills and PolyCompareByDist sorts.
    /// </summary>
    private readonly List<SolroVel.NavPoly> _rangeAttackPolyList = new List<SolroVel.NavPoly>();
    /// <summary>
    /// Edge point on linkedWall that target selection reports along with the wall.
    /// </summary>
    public Vector3 linkedWallEdgePt = Vector3.zero;

	/// <summary>
	/// Classifies by the signs of x and z. The 1.05 factor widens the middle band: in the +x +z
	/// quadrant, _45 needs z &gt; 2.1x. For dir (1, 0, 2.05) this gives _90, where
	/// GetTargetOrientation gives _45.
	/// </summary>
	public void SetFaceDir(Vector3 dir)
    {
        float change = 1.05f;
        if (dir.x >= 0.0f && dir.z >= 0.0f)
        {
            if (dir.z > dir.x * 2f * change)
            {
                SetOrientation(Unit.UnitOrientation._45);
            }
            else if (dir.x > dir.z * 2f * change)
            {
                SetOrientation(Unit.UnitOrientation._135);
            }
            else
            {
                SetOrientation(Unit.UnitOrientation._90);
            }
        }
        else if (dir.x >= 0.0f && dir.z < 0.0f)
        {
            if (-dir.z > dir.x * change)
            {
                SetOrientation(Unit.UnitOrientation._225);
            }
            else
            {
                SetOrientation(Unit.UnitOrientation._135);
            }
        }
        else if (dir.x < 0.0f && dir.z < 0.0f)
        {
            if (-dir.z > -dir.x * 2f * change)
            {
                SetOrientation(Unit.UnitOrientation._225);
            }
            else if (-dir.x > -dir.z * 2f * change)
            {
                SetOrientation(Unit.UnitOrientation._315);
            }
            else
            {
                SetOrientation(Unit.UnitOrientation._270);
            }
        }
        else
        {
            if (dir.z > -dir.x * change)
            {
                SetOrientation(Unit.UnitOrientation._45);
            }
            else
            {
                SetOrientation(Unit.UnitOrientation._315);
            }
        }

        FaceDir = dir.normalized;
    }

    
    /// <summary>
    /// Uses the angle inside each quadrant rather than ratios and returns that angle plus the
    /// quadrant's base. (0,0,1) gives _45 and returns 45, (1,0,1) gives _90 and returns 90, and
    /// (1,0,-1) gives _225 and returns 180.
    /// </summary>
    public float SetFaceDirSlow(Vector3 dir)
    {
        float angle;
        if (dir.x >= 0.0f && dir.z >= 0.0f)
        {
            angle = Mathf.Atan2(dir.x, dir.z) * 180 / Mathf.PI;
            if (angle < 22.5)
            {
                SetOrientation(Unit.UnitOrientation._45);
            }
            else if (angle < 67.5)
            {
                SetOrientation(Unit.UnitOrientation._90);
            }
            else
            {
                SetOrientation(Unit.UnitOrientation._135);
            }
            angle += 45;
        }
        else if (dir.x >= 0.0f && dir.z < 0.0f)
        {
            angle = Mathf.Atan2(-dir.z, dir.x) * 180 / Mathf.PI;
            if (angle < 45)
            {
                SetOrientation(Unit.UnitOrientation._135);
            }
            else
            {
                SetOrientation(Unit.UnitOrientation._225);
            }
            angle += 135;
        }
        else if (dir.x < 0.0f && dir.z < 0.0f)
        {
            angle = Mathf.Atan2(-dir.x, -dir.z) * 180 / Mathf.PI;
            if (angle < 22.5)
            {
                SetOrientation(Unit.UnitOrientation._225);
            }
            else if (angle < 67.5)
            {
                SetOrientation(Unit.UnitOrientation._270);
            }
            else
            {
                SetOrientation(Unit.UnitOrientation._315);
            }
            angle += 225;
        }
        else
        {
            angle = Mathf.Atan2(dir.z, -dir.x) * 180 / Mathf.PI;
            if (angle < 45)
            {
                SetOrientation(Unit.UnitOrientation._315);
            }
            else
            {
                SetOrientation(Unit.UnitOrientation._45);
            }
            angle += 315;
        }

        return angle;
    }

    /// <summary>
    /// Six-way mapping with no _0 or _180. In the +x -z quadrant the diagonal splits it: (1, 0,
    /// -0.5) gives _135 and (0.5, 0, -1) gives _225.
    /// </summary>
    public UnitOrientation GetTargetOrientation(Vector3 dir)
    {
        if (dir.x >= 0.0f && dir.z >= 0.0f)
        {
            if (dir.z > dir.x * 2f)
            {
                return Unit.UnitOrientation._45;
            }
            else if (dir.x > dir.z * 2f)
            {
                return Unit.UnitOrientation._135;
            }
            else
            {
                return Unit.UnitOrientation._90;
            }
        }
        if (dir.x >= 0.0f && dir.z < 0.0f)
        {
            if (-dir.z > dir.x)
            {
                return Unit.UnitOrientation._225;
            }
            else
            {
                return Unit.UnitOrientation._135;
            }
        }
        if (dir.x < 0.0f && dir.z < 0.0f)
        {
            if (-dir.z > -dir.x * 2f)
            {
                return Unit.UnitOrientation._225;
            }
            else if (-dir.x > -dir.z * 2f)
            {
                return Unit.UnitOrientation._315;
            }
            else
            {
                return Unit.UnitOrientation._270;
            }
        }

        if (dir.z > -dir.x)
        {
            return Unit.UnitOrientation._45;
        }
        else
        {
            return Unit.UnitOrientation._315;
        }
    }

    /// <summary>
    /// Eight-way variant. Near-diagonal directions in the +x -z and -x +z quadrants get _180 and
    /// _0: (1,0,-1) gives _180 and (-1,0,1) gives _0.
    /// </summary>
    public UnitOrientation GetTargetOrientationComplet(Vector3 dir)
    {
        if (dir.x >= 0.0f && dir.z >= 0.0f)
        {
            if (dir.z > dir.x * 2f)
            {
                return Unit.UnitOrientation._45;
            }
            else if (dir.x > dir.z * 2f)
            {
                return Unit.UnitOrientation._135;
            }
            else
            {
                return Unit.UnitOrientation._90;
            }
        }
        if (dir.x >= 0.0f && dir.z < 0.0f)
        {
            if (-dir.z > dir.x * 2f)
            {
                return Unit.UnitOrientation._225;
            }
            else if (dir.x > -dir.z * 2f)
            {
                return Unit.UnitOrientation._135;
            }
            else
            {
                return Unit.UnitOrientation._180;
            }
        }
        if (dir.x < 0.0f && dir.z < 0.0f)
        {
            if (-dir.z > -dir.x * 2f)
            {
                return Unit.UnitOrientation._225;
            }
            else if (-dir.x > -dir.z * 2f)
            {
                return Unit.UnitOrientation._315;
            }
            else
            {
                return Unit.UnitOrientation._270;
            }
        }

        if (dir.z > -dir.x * 2f)
        {
            return Unit.UnitOrientation._45;
        }
        else if (-dir.x > dir.z * 2f)
        {
            return Unit.UnitOrientation._315;
        }
        else
        {
            return Unit.UnitOrientation._0;
        }
    }

    /// <summary>
    /// Flips only for _225, _270 and _315, the indices 3 to 5.
    /// </summary>
    protected void SetOrientation(UnitOrientation orientation)
    {
        _orientation = orientation;
        if ((int)_orientation < 3 || (int)_orientation > 5)
        {
            SetFlip(false);
        }
        else
        {
            SetFlip(true);
        }
    }

    public UnitOrientation GetOrientation()
    {
        return _orientation;
    }

    public Vector3 GetDir()
    {
        return _dir;
    }

    /// <summary>
    /// Mirrors a flipped orientation onto its unflipped art. Index 3 becomes 2 (_135), 4 becomes 1
    /// (_90) and 5 becomes 0 (_45).
    /// </summary>
    private UnitOrientation Orientation()
    {
        if (_isFlip)
        {
            return (UnitOrientation)(5 - (int)_orientation);
        }
        else
        {
            return _orientation;
        }
    }

    private void SetAnimationState(UnitAnimationState state)
    {
        _animationState = state;
    }

    public UnitAnimationState GetAnimationState()
    {
        return _animationState;
    }

    public bool GetFlip()
	{
		return _isFlip;
	}
	
	/// <summary>
	/// The bump and drop backups are negated too, so restoring them at the end of an effect keeps
	/// the mirror. Nothing changes when the flag already matches or no sprite exists.
	/// </summary>
	public virtual void SetFlip(bool f)
	{
		if (animatedSprite != null && f != _isFlip)
        {
			animatedSprite.scale = new Vector3(-animatedSprite.scale.x, animatedSprite.scale.y, animatedSprite.scale.z);
            _dropBakScale = new Vector3(-_dropBakScale.x, _dropBakScale.y, _dropBakScale.z);
            _bumpBakScale = new Vector3(-_bumpBakScale.x, _bumpBakScale.y, _bumpBakScale.z);
			_isFlip = f;
		}
	}

    /// <summary>
    /// Ignored while a bump is running. The scale saved here is what Update restores at the end.
    /// </summary>
    public void SetBump(float scale, float time = 0.5f)
    {
        if (!_isBump)
        {
            _bumpScale = scale;
            _bumpTime = time;
            _bumpDeltaTime = 0.0f;
            _isBump = true;

            _bumpBakScale = animatedSprite.scale;
        }
    }

    /// <summary>
    /// Ignored while a drop is running. It saves the scale and Y, then applies the whole offset
    /// (scale*time, y*time) at once for Update to remove gradually.
    /// </summary>
    public void SetDrop(Vector3 scale, float y, float time)
    {
        if (!_isDrop)
        {
            _dropScale = scale;
            _dropTime = time;
            _dropDeltaTime = 0.0f;
            _isDrop = true;

            _dropBakScale = animatedSprite.scale;

            _dropY = y;
            _dropbakY = animatedSprite.transform.position.y;

            animatedSprite.scale = _dropBakScale + scale * time;
            animatedSprite.transform.position = new Vector3(animatedSprite.transform.position.x,
                                                            animatedSprite.transform.position.y + y * time,
                                                            animatedSprite.transform.position.z);
        }
    }

	public void OnDraw()
	{
	}
	
	public virtual bool IsDead()
	{
        return _bIsDead;
	}
	
    /// <summary>
    /// Runs once. Hp is set to 0, non-heroes are hidden with their AI disabled while heroes stay
    /// visible, the aim is released, all hints are hidden and the hp bar goes back to its pool.
    /// </summary>
    protected virtual void Dead()
    {
        if (_bIsDead)
        {
            return;
        }

        _bIsDead = true;
        _hp = 0;
        
        if (this.GetUnitType != UnitType.Hero)
        {
            SetVisiable(false);
        }
        
        DisableAimObj();

        _topHintManager.HideAll();
        HideHp();
    }

    /// <summary>
    /// Releases this unit's aim registration on its last target building.
    /// </summary>
    public void DisableAimObj()
    {
        if (lastTargetBuilding != null)
        {
            lastTargetBuilding.CancelAim(this);
            lastTargetBuilding = null;
        }
    }

	/// <summary>
	/// With bTakeDamage, a dead unit is ignored. During replay playback hp is pinned to 1 instead
	/// of killing, and while recording a KillUnit op with this id is added. Without the flag the
	/// unit dies at once and no op is recorded.
	/// </summary>
	public virtual void Kill(bool bTakeDamage = false)
	{
        if (bTakeDamage)
        {
            if (IsDead())
            {
                return;
            }
            
            if (Level.Instance.IsReplay())
            {
                _hp = 1;
            }
            else
            {
                _hp = 0;
                Dead();
            }

            if (!Level.Instance.IsReplay() && Level.Instance.gameScene.replay != null)
            {
                Level.Instance.gameScene.replay.AddOp(new MelnoRel.Replays.ReplayOp(MelnoRel.Replays.OpType.KillUnit, Vector3.zero, Level.Instance.levelTime, id));
            }
        }
        else
        {
            _hp = 0;
            Dead();
        }
	}
	
    /// <summary>
    /// The general DecreaseHurt buff wins. Only when it yields 0 or less is the range or melee
    /// variant consulted. A fraction of 0.25 turns 100 damage into 75. All three checkers are
    /// closed afterwards, whichever branch ran.
    /// </summary>
    protected float DecreaseDamage(float damage, bool bRange)
    {
        unitBuffManager.CheckBuff(UnitBuff.BuffType.DecreaseHurt);

        float percentage = unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.DecreaseHurt);
        if (percentage <= 0.0f)
        {
            if (bRange)
            {
                unitBuffManager.CheckBuff(UnitBuff.BuffType.DecreaseRangeHurt);
                percentage = unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.DecreaseRangeHurt);
            }
            else
            {
                unitBuffManager.CheckBuff(UnitBuff.BuffType.DecreaseMeleeHurt);
                percentage = unitBuffManager.GetBuffAddedValueFromChecker(UnitBuff.BuffType.DecreaseMeleeHurt);
            }
        }

        if (percentage > 0.0f)
        {
            damage *= (1.0f - percentage);
        }

        unitBuffManager.CheckOver(UnitBuff.BuffType.DecreaseHurt);
        unitBuffManager.CheckOver(UnitBuff.BuffType.DecreaseRangeHurt);
        unitBuffManager.CheckOver(UnitBuff.BuffType.DecreaseMeleeHurt);
        return damage;
    }

    /// <summary>
    /// A NoDamage buff makes TakeDamage return 0 before anything else is applied.
    /// </summary>
    public bool CanDamage()
    {
        return !unitBuffManager.HasBuff(UnitBuff.BuffType.NoDamage);
    }

    /// <summary>
    /// Amount subtracted from incoming damage before the reductions. The base class absorbs
    /// nothing.
    /// </summary>
    protected virtual float CheckAbsorbDamage(float damage)
    {
        return 0.0f;
    }

	/// <summary>
	/// Returns the damage actually applied. It returns 0 when dead or immune. After absorb and
	/// reduction the damage is capped at current hp, so 80 against 50 hp returns 50 and kills.
	/// </summary>
	public virtual float TakeDamage(float damage)
	{
        if (IsDead())
        {
            return 0.0f;
        }

        if (!CanDamage())
        {
            return 0.0f;
        }
        ApplyHpBuff();

        damage -= CheckAbsorbDamage(damage);

        // Always passes true, so the range-specific reduction is the one consulted here.
        damage = DecreaseDamage(damage, true);
		if (damage > _hp)
        {
			damage = _hp;
		}
		
        // Each positive hit while refraction charges remain is cancelled and uses up a charge. The
        // SkillFX hint stays shown while any charge is left.
        if (damage > 0.0f)
        {
            if (_refractionNumber > 0)
            {
                damage = 0.0f;
                --_refractionNumber;
            }

            if (_refractionNumber > 0)
            {
                _topHintManager.Show(TopHintType.SkillFX);
            }
            else
            {
                _topHintManager.Hide(TopHintType.SkillFX);
            }
        }

		if (damage > 0)
        {
			// Hp drops by the damage rounded to the nearest whole number (ties go to even), so
			// 10.5 removes 10 and 11.5 removes 12.
			_hp -= System.Convert.ToInt32(damage);

            // Floating damage numbers appear at most once every 0.5 level seconds, and only when
            // enabled in the config.
            if (Level.Instance.levelTime - _lastDamageShowInterval > 0.5)
            {
                _lastDamageShowInterval = Level.Instance.levelTime;
                if (ConfigManager.bShowDamage)
                {
                    LeTextAnimatorManager.ThrowEffect("ui/TextEffect/TextEffect", damage + string.Empty, _topHintManager.TopPosition, Color.green);
                }
            }
		}

        // Flooring counts any hp below 1 as dead. During playback hp is pinned to 1 instead, and
        // while recording a KillUnit op is added.
        bool _dead = Mathf.FloorToInt(_hp) <= 0;
		if (_dead)
        {
            if (Level.Instance.IsReplay())
            {
                _hp = 1;
            }
            else
            {
                Dead();
            }
			
            if (!Level.Instance.IsReplay() && Level.Instance.gameScene.replay != null)
            {
                Level.Instance.gameScene.replay.AddOp(new MelnoRel.Replays.ReplayOp(MelnoRel.Replays.OpType.KillUnit, Vector3.zero, Level.Instance.levelTime, id));
            }
        }

		return damage;
	}

    /// <summary>
    /// Level time of the last floating damage number shown.
    /// </summary>
    private float _lastDamageShowInterval; 

    /// <summary>
    /// Requires an existing, enabled UnitObj and the visible flag. All effect-playing methods check
    /// it.
    /// </summary>
    public bool GetIsActive()
    {
        return _unitObj != null && _unitObj.enabled && isVisiable;
    }

    protected virtual void ApplyHpBuff()
    {
    }

    protected virtual void ApplyDpsBuff()
    {
    }

    protected virtual void ApplyRangeBuff()
    {
    }

    /// <summary>
    /// Runs the three buff hooks in a fixed order.
    /// </summary>
    public void ApplyBuff()
    {
        ApplyHpBuff();
        ApplyDpsBuff();
        ApplyRangeBuff();
    }

    /// <summary>
    /// Reads the static favorite state, so it reflects the last favorite query made by any unit.
    /// </summary>
    public virtual AutoGenerate.Type.Favorite FavoriteBuildingType
    {
        get
        {
            if (_bHasFavorite)
            {
                return (AutoGenerate.Type.Favorite)_favorite;
            }
            else
            {
                return AutoGenerate.Type.Favorite.Empty;
            }
        }
    }

    public virtual float FavoriteAdvantage
    {
        get
        {
            return 1.0f;
        }
    }

    /// <summary>
    /// Multiplies the walking-unit sprite scale set in CreateSpriteAnimation.
    /// </summary>
    public virtual float SizeAdjust
    {
        get
        {
            return 1.0f;
        }
    }

    /// <summary>
    /// Cached target choice. It holds the chooser's position and walkable poly, the packed type
    /// key, and the chosen building with its link data.
    /// </summary>
    private class CatchSelTarget
    {
        public BuildingBase target;
        public SolroVel.NavPoly targetPoly;
        public int unitType;
        public BuildingWall linkedWall;
        public Vector3 linkedWallEdgePt;
        public SolroVel.NavPoly inPoly;

        public CatchSelTarget(Vector3 center, int unitType, BuildingBase target, SolroVel.NavPoly targetPoly, BuildingWall linkedWall, Vector3 linkedWallEdgePt)
        {
            Refresh(center, unitType, target, targetPoly, linkedWall, linkedWallEdgePt);
        }

        public void Refresh(Vector3 newCenter, int newUnitType, BuildingBase newTarget, SolroVel.NavPoly newTargetPoly, BuildingWall newLinkedWall, Vector3 newLinkedWallEdgePt)
        {
            center = newCenter;
            target = newTarget;
            targetPoly = newTargetPoly;
            unitType = newUnitType;
            linkedWall = newLinkedWall;
            linkedWallEdgePt = newLinkedWallEdgePt;
        }

        public Vector3 center = Vector3.zero;
    }

    /// <summary>
    /// Cached result of GetCanRangeAttackAndValidPoly, keyed by target poly, start poly and packed
    /// type key.
    /// </summary>
    private class CatchCanRangeAttackAndValidPoly
    {
        public int unitType;
        public SolroVel.NavPoly target;
        public SolroVel.NavPoly inPoly;
        public SolroVel.NavPoly validPoly;

        public CatchCanRangeAttackAndValidPoly(int unitType, SolroVel.NavPoly target, SolroVel.NavPoly inPoly, SolroVel.NavPoly validPoly)
        {
            Refresh(unitType, target, inPoly, validPoly);
        }

        public void Refresh(int newUnitType, SolroVel.NavPoly newTarget, SolroVel.NavPoly newInPoly, SolroVel.NavPoly newValidPoly)
        {
            unitType = newUnitType;
            target = newTarget;
            inPoly = newInPoly;
            validPoly = newValidPoly;
        }
    }

    /// <summary>
    /// Both caches are static and shared by every unit, and each holds at most 20 entries.
    /// </summary>
    private static readonly List<CatchSelTarget> _lastTargetList = new List<CatchSelTarget>();
    private static readonly List<CatchCanRangeAttackAndValidPoly> _lastTargetCanRangeAttackAndValidPolyList = new List<CatchCanRangeAttackAndValidPoly>();

    /// <summary>
    /// Resets the favorite cache and the range-poly cache. The target-building cache is cleared by
    /// ClearAttackTargetCatches.
    /// </summary>
    public static void ClearCatch()
    {
        _favoriteBuildingList.Clear();
        _favorite = -1;
        _lastTargetCanRangeAttackAndValidPolyList.Clear();
    }

    /// <summary>
    /// Below 20 entries, a new entry is added if the centre lies on a walkable poly. When full, the
    /// first entry with a null or destroyed target is overwritten. If no entry qualifies, nothing
    /// is stored.
    /// </summary>
    private void CatchLastTargetBuilding(Vector3 center, int unitType, BuildingBase targetBuilding, SolroVel.NavPoly newTargetPoly, BuildingWall newLinkedWall, Vector3 newLinkedWallEdgePt)
    {
        if (_lastTargetList.Count < 20)
        {
            Vector3 proj;
            SolroVel.NavPoly inPoly;

            _navAgent.navMeshQuery.FindPoly(center, Level.Instance.gameScene.WalkingFlag, out proj, out inPoly);

            if (inPoly != null)
            {
                CatchSelTarget _new = new CatchSelTarget(center, unitType, targetBuilding, newTargetPoly, newLinkedWall, newLinkedWallEdgePt);
                _new.inPoly = inPoly;
                _lastTargetList.Add(_new);
            }
        }
        else
        {
            for (int i = 0; i < _lastTargetList.Count; ++i)
            {
                if (_lastTargetList[i].target == null || (_lastTargetList[i].target != null && _lastTargetList[i].target.IsDestroyed()))
                {
                    Vector3 proj;
                    SolroVel.NavPoly inPoly;
                    _navAgent.navMeshQuery.FindPoly(center, Level.Instance.gameScene.WalkingFlag, out proj, out inPoly);
                    if (inPoly != null)
                    {
                        _lastTargetList[i].Refresh(center, unitType, targetBuilding, newTargetPoly, newLinkedWall, newLinkedWallEdgePt);
                        _lastTargetList[i].inPoly = inPoly;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Skips entries whose target, poly or wall is gone and entries with another type key. A hit
    /// needs the centre within 10 units (squared distance 100 or less) and inside the entry's poly,
    /// so 8 units away in the same poly hits and 11 misses.
    /// </summary>
    private bool GetHitLastTargetBuilding(Vector3 center, int unitType, out BuildingBase hitBuilding, out SolroVel.NavPoly newTargetPoly, out BuildingWall newLinkedWall, out Vector3 newLinkedWallEdgePt)
    {
        for (int i = 0; i < _lastTargetList.Count; ++i)
        {
            if (_lastTargetList[i].target == null || (_lastTargetList[i].target != null && (_lastTargetList[i].target.IsDestroyed() ||
                _lastTargetList[i].targetPoly != null && _lastTargetList[i].targetPoly.IsDestroyed() ||
                _lastTargetList[i].linkedWall != null && _lastTargetList[i].linkedWall.IsDestroyed() || _lastTargetList[i].unitType != unitType)))
            {
                continue;
            }

            Vector3 targetCenter = _lastTargetList[i].center;
            float diff = (targetCenter - center).sqrMagnitude;
            if (diff <= 10.0f * 10.0f && _lastTargetList[i].inPoly.IsInPoly(center))
            {
                hitBuilding = _lastTargetList[i].target;
                newTargetPoly = _lastTargetList[i].targetPoly;
                newLinkedWall = _lastTargetList[i].linkedWall;
                newLinkedWallEdgePt = _lastTargetList[i].linkedWallEdgePt;
                return true;
            }
        }

        hitBuilding = null;
        newTargetPoly = null;
        newLinkedWall = null;
        newLinkedWallEdgePt = Vector3.zero;
        return false;
    }

    /// <summary>
    /// Same capacity and reuse rule as CatchLastTargetBuilding. A null inPoly is never stored.
    /// </summary>
    private void CatchLastCanRangeAttackAndValidPoly(int unitType, SolroVel.NavPoly target, SolroVel.NavPoly inPoly, SolroVel.NavPoly validPoly)
    {
        if (_lastTargetCanRangeAttackAndValidPolyList.Count < 20)
        {
            if (inPoly != null)
            {
                CatchCanRangeAttackAndValidPoly _new = new CatchCanRangeAttackAndValidPoly(unitType, target, inPoly, validPoly);
                _lastTargetCanRangeAttackAndValidPolyList.Add(_new);
            }
        }
        else
        {
            for (int i = 0; i < _lastTargetCanRangeAttackAndValidPolyList.Count; ++i)
            {
                if (_lastTargetCanRangeAttackAndValidPolyList[i].target == null || (_lastTargetCanRangeAttackAndValidPolyList[i].target != null && _lastTargetCanRangeAttackAndValidPolyList[i].target.IsDestroyed()))
                {
                    if (inPoly != null)
                    {
                        _lastTargetCanRangeAttackAndValidPolyList[i].Refresh(unitType, target, inPoly, validPoly);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Matches only the exact target poly and start poly, after the same staleness and type checks.
    /// </summary>
    private bool GetHitLastCanRangeAttackAndValidPoly(int unitType, SolroVel.NavPoly target, SolroVel.NavPoly inPoly, out SolroVel.NavPoly validPoly)
    {
        for (int i = 0; i < _lastTargetCanRangeAttackAndValidPolyList.Count; ++i)
        {
            if (_lastTargetCanRangeAttackAndValidPolyList[i].target == null || (_lastTargetCanRangeAttackAndValidPolyList[i].target != null && (_lastTargetCanRangeAttackAndValidPolyList[i].target.IsDestroyed() ||
                _lastTargetCanRangeAttackAndValidPolyList[i].inPoly != null && _lastTargetCanRangeAttackAndValidPolyList[i].inPoly.IsDestroyed() ||
                _lastTargetCanRangeAttackAndValidPolyList[i].validPoly != null && _lastTargetCanRangeAttackAndValidPolyList[i].validPoly.IsDestroyed() || _lastTargetCanRangeAttackAndValidPolyList[i].unitType != unitType)))
            {
                continue;
            }

            if (_lastTargetCanRangeAttackAndValidPolyList[i].target == target && _lastTargetCanRangeAttackAndValidPolyList[i].inPoly == inPoly)
            {
                validPoly = _lastTargetCanRangeAttackAndValidPolyList[i].validPoly;
                return true;
            }
        }

        validPoly = null;
        return false;
    }

    /// <summary>
    /// Casts the segment against the nav mesh's "wall" block field. The opposing role's wall is
    /// then looked up by the hit poly's edge point nearest the start.
    /// </summary>
    protected bool IsIntersectedByWall(Vector3 startPt, Vector3 endPt, out BuildingWall intersectwall, out Vector3 intersectPt)
    {
        intersectwall = null;
        SolroVel.NavPoly intersectPoly;
        if (!Level.Instance.gameScene.GetNavMesh().IntersectByBlockField(startPt, endPt,
                                                              Level.Instance.gameScene.GetFlagByName("wall"),
                                                              null,
                                                              out intersectPoly,
                                                              out intersectPt))
        {
            return false;
        }
        
        Vector3 toPoint = intersectPoly.GetEdgePoint(startPt);
        intersectwall = Level.Instance.GetTargetRole(_role).GetWallByPos(toPoint);
        
        return intersectwall != null;
    }

    /// <summary>
    /// Every crossing wall that has neighbours adds 10, and the crossing wall farthest from the end
    /// point is kept. With a positive maxPathLength the budget becomes 10 per crossing plus that
    /// wall's distances to the end and start. For two crossings with distances 12 and 8 the budget
    /// is 40, and a longer path counts as blocked.
    /// </summary>
    protected bool IsBlockedByWall(bool bRange, Vector3 startPt, Vector3 endPt, float maxPathLength, out BuildingWall intersectwall)
    {
        intersectwall = null;
        float priority = 0;
        float intersectEndDist = -1.0f;
        List<BuildingWall> targetWallList = Level.Instance.GetTargetRole(_role).wallList;
        for (int i = 0; i < targetWallList.Count; i++)
        {
            BuildingWall wall = targetWallList[i];
            if (wall.NeighbourNum == 0)
            {
                continue;
            }

            if (wall.GetBlockPoly().IsIntersectWithSegment(startPt, endPt))
            {
                priority += 10.0f;
                float dist = Vector3.Distance(wall.Position, endPt);
                if (intersectEndDist < 0 || intersectEndDist < dist)
                {
                    intersectEndDist = dist;
                    intersectwall = wall;
                }
            }
        }

        if (intersectwall == null)
        {
            return false;
        }
        if (maxPathLength > 0.0f)
        {
            priority += intersectEndDist + Vector3.Distance(startPt, intersectwall.Position);
        }
        else
        {
            // Without a length limit, any path found means not blocked.
            priority = -1;
        }

        SolroVel.NavPoly poly;
        int flag = Level.Instance.gameScene.WalkingFlag;
        // The start point is snapped onto the nearest walkable poly before the search.
        _navAgent.FindNearestPoly(startPt, flag, out startPt, out poly);

        if (_navAgent.FindPath(startPt, endPt, flag, priority, 0, false))
        {
            if (priority > 0.0f && _navAgent.GetPathTotalLength() > priority)
            {
                return true;
            }
            return false;
        }

        // No path at all counts as blocked.
        return true;
    }

    /// <summary>
    /// True when a path exists and, if a positive limit is given, is no longer than it.
    /// </summary>
    protected bool CanReachTarget(Vector3 startPt, Vector3 endPt, float maxPathLength)
    {
        if (_navAgent.FindPath(startPt, endPt, Level.Instance.gameScene.WalkingFlag, maxPathLength, 0, false))
        {
            if (maxPathLength > 0.0f && _navAgent.GetPathTotalLength() > maxPathLength)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reference point shared by both sort comparers. It must be set right before each Sort.
    /// </summary>
    private Vector3 _compareTargetPt;

    /// <summary>
    /// Sorts polys in ascending order of squared distance from each poly's nearest point to the
    /// reference point.
    /// </summary>
    private int PolyCompareByDist(SolroVel.NavPoly p1, SolroVel.NavPoly p2)
    {
        Vector3 s1 = p1.GetNearestPoint(_compareTargetPt);
        Vector3 s2 = p2.GetNearestPoint(_compareTargetPt);
        float diff1 = (_compareTargetPt - s1).sqrMagnitude;
        float diff2 = (_compareTargetPt - s2).sqrMagnitude;
        if (diff1 > diff2)
        {
            return 1;
        }
        else if (diff2 > diff1)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Finds a walkable poly within range of the target that the unit can reach. The start is
    /// snapped onto intersectWall's build poly when one is given, then onto a walkable poly, and
    /// the result is null if there is none. A cached answer is returned first, and any new success
    /// is cached.
    /// </summary>
    public SolroVel.NavPoly GetCanRangeAttackAndValidPoly(Vector3 targetPos, float range, float maxPathLength, BuildingWall intersectWall = null)
    {
        Vector3 curPt = Position;
        Vector3 newPt = curPt;
        int flag = Level.Instance.gameScene.WalkingFlag;
        if (intersectWall != null)
        {
            newPt = intersectWall.GetBuildPoly().GetNearestPoint(newPt);
        }

        SolroVel.NavPoly fromInPoly;
        SolroVel.NavPoly selPoly;
        _navAgent.FindNearestPoly(newPt, flag, out newPt, out fromInPoly);
        if (fromInPoly == null)
        {
            return null;
        }

        SolroVel.NavPoly targetInPoly;
        int unitType = ((int)_unitType << 16) | (_unitSubType & 0xffff);
        Vector3 proj;
        _navAgent.FindNearestPoly(targetPos, 0, out proj, out targetInPoly);
        if (GetHitLastCanRangeAttackAndValidPoly(unitType, targetInPoly, fromInPoly, out selPoly))
        {
            return selPoly;
        }

        selPoly = null;

        SolroVel.NavMesh navMesh = Level.Instance.gameScene.GetNavMesh();

        float newRange = range;
        navMesh.GetValidPolyInRange(targetPos, newRange, flag, _rangeAttackPolyList);
        
        _compareTargetPt = newPt;
        // Candidates are ordered nearest to the start first.
        _rangeAttackPolyList.Sort(PolyCompareByDist);

        const int maxSearchPolyCount = 4;
        int searchPolyCount = maxSearchPolyCount;
        int halfPolyCount = searchPolyCount / 2;
        // Samples at most 4 polys. With 12 candidates the step is 3: polys 0 and 3 are tried, then
        // the index jumps to 12 - 1 - 6 = 5, then 8. With fewer than 4 candidates the step is 0,
        // so the first poly is tried twice and then the last.
        int step = _rangeAttackPolyList.Count / 4;

        for (int i = 0; i < _rangeAttackPolyList.Count; i += step)
        {
            if (searchPolyCount <= 0)
            {
                break;
            }

            if (searchPolyCount == halfPolyCount)
            {
                i = _rangeAttackPolyList.Count - 1 - step * 2;
            }
            
            SolroVel.NavPoly checkPoly = _rangeAttackPolyList[i];

            // A candidate already containing the unit wins without a path search.
            if (checkPoly.IsInPoly(curPt))
            {
                selPoly = checkPoly;
                break;
            }

            proj = checkPoly.GetNearestPoint(newPt);

            float straightDist = (proj - newPt).sqrMagnitude;
            // Stops scanning once the squared straight-line distance exceeds a positive
            // maxPathLength.
            if (maxPathLength > 0f && straightDist > maxPathLength)
            {
                break;
            }
            --searchPolyCount;

            // A path over the limit just moves on to the next sample.
            if (_navAgent.FindPath(newPt, proj, fromInPoly, checkPoly, flag, maxPathLength, 0, false))
            {
                float pathLen = _navAgent.GetPathTotalLength();

                if (maxPathLength > 0.0f && pathLen > maxPathLength)
                {
                    continue;
                }
                selPoly = checkPoly;
                break;
            }
        }

        if (selPoly != null)
        {
            CatchLastCanRangeAttackAndValidPoly(unitType, targetInPoly, fromInPoly, selPoly);
        }

        return selPoly;
    }

    /// <summary>
    /// Succeeds at once when the nearest point of intersectWall's block poly lies within
    /// attackRange plus half the target's block size of the target. Range 10 with block 4 needs a
    /// squared distance of 144 or less. selPoly is always null here.
    /// </summary>
    private bool CanRangeAttack(float attackRange, BuildingWall intersectWall, BuildingBase targetBuilding, float maxPathLength, out SolroVel.NavPoly selPoly)
    {
        selPoly = null;
        Vector3 targetPos = targetBuilding.Position;

        Vector3 endPt = intersectWall.GetBlockPoly().GetNearestPoint(Position);

        Vector3 subVec = targetPos - endPt;
        subVec.y = 0;
        float newAttackRange = attackRange + targetBuilding.BlockSize * 0.5f;
        newAttackRange *= newAttackRange;
        if (subVec.sqrMagnitude <= newAttackRange)
        {
            linkedWall = intersectWall;
            linkedWallEdgePt = endPt;
            return true;
        }

        // Otherwise the walls crossing the target-to-unit line within that radius of the target
        // are tried, farthest from the target first. The first reachable one becomes the link.
        List<BuildingWall> endWalls = FindIntersectWalls(targetPos, Position, attackRange + targetBuilding.BlockSize * 0.5f, false);
        for (int i = endWalls.Count - 1; i >= 0; --i)
        {
            BuildingWall endWall = endWalls[i];
            int flag = Level.Instance.gameScene.WalkingFlag;
            Vector3 w = endWall.GetBlockPoly().GetNearestPoint(Position);
            if (_navAgent.FindPath(Position, w, flag, maxPathLength, 0, false))
            {
                linkedWall = endWall;
                linkedWallEdgePt = w;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// First asks the nav mesh for ground or building in range along the direction from target
    /// toward unit, then needs a jump or a path to that point. Otherwise it falls back to a poly
    /// within 0.707 * range: range 10 with block 4 becomes 12, then 8.484.
    /// </summary>
    private bool CanRangeAttack(float range, BuildingBase target, out SolroVel.NavPoly selPoly)
    {
        Vector3 from = Position;
        Vector3 to = target.Position;
        Vector3 dir = from - to;
        dir.Normalize();
        range += target.BlockSize * 0.5f;
        selPoly = null;
        Vector3 proj;
        int flag = Level.Instance.gameScene.GetFlagByName("ground") | Level.Instance.gameScene.GetFlagByName("building");

        SolroVel.NavMesh navMesh = Level.Instance.gameScene.GetNavMesh();
        bool bFind = navMesh.FindValidFieldInRange(to, range, !this.RangeAttack(), flag, dir, out proj);
        
        if (!bFind || !(this.CanJump() || this.NavAgent.FindPath(from, proj, flag)))  // jump can't use this function to find path, for FindValidFielInRange not take jump into count
        {
            bFind = false;
            SolroVel.NavPoly checkPoly = GetCanRangeAttackAndValidPoly(target.GetBlockPoly().GetNearestPoint(to), 0.707f * range, -1f);
            if (checkPoly != null)
            {
                Vector3 enterPt, exitPt;
                // The fallback still returns true when the poly misses the circle. selPoly is set
                // only when the poly does intersect it.
                if (checkPoly.GetIntersectCircularField(to, range, out enterPt, out exitPt))
                {
                    selPoly = checkPoly;
                }
                bFind = true;
            }
        }
        return bFind;
    }

    /// <summary>
    /// Cached CanAttack result: the target actually chosen, which may be a wall, the final target
    /// asked for, the attacker's poly, type, subtype and link data.
    /// </summary>
    private class AttackTargetCatch
    {
        public BuildingBase target;
        public BuildingBase finalTarget;
        public SolroVel.NavPoly inPoly;
        public int type;
        public int subType;
        public SolroVel.NavPoly targetPoly;
        public BuildingWall linkedWall;
        public Vector3 linkedWallEdgePt = Vector3.zero;

        public AttackTargetCatch(BuildingBase target, BuildingBase finalTarget, SolroVel.NavPoly inPoly, BuildingWall linkedWall, Vector3 linkedWallEdgePt, int type, int subType)
        {
            this.target = target;
            this.finalTarget = finalTarget;
            this.inPoly = inPoly;
            this.linkedWall = linkedWall;
            this.linkedWallEdgePt = linkedWallEdgePt;
            this.type = type;
            this.subType = subType;
        }
    }

    /// <summary>
    /// Static and uncapped. ClearAttackTargetCatches(false) removes the stale entries.
    /// </summary>
    private static readonly List<AttackTargetCatch> _attackTargetCatches = new List<AttackTargetCatch>();

    /// <summary>
    /// Adds nothing when the same object is already present or an entry has the same poly, type and
    /// subtype, so the first entry wins. Reaching an entry with a null poly also ends the scan
    /// without adding.
    /// </summary>
    private void AddAttackTargetCatch(AttackTargetCatch info)
    {
        for (int i = 0; i < _attackTargetCatches.Count; ++i)
        {
            AttackTargetCatch _a = _attackTargetCatches[i];
            if (_a == info || _a.inPoly == null)
            {
                return;
            }
            if (_a.inPoly == info.inPoly && _a.type == info.type && _a.subType == info.subType)
            {
                return;
            }
        }
        _attackTargetCatches.Add(info);
    }

    /// <summary>
    /// Snaps pos to a walkable poly, then takes the first live entry with the same final target,
    /// type and subtype. Type 1 (Hero) matches from any position, and other types need pos inside
    /// the entry's poly.
    /// </summary>
    private AttackTargetCatch GetAttackTargetCatch(BuildingBase finalTarget, int type, int subType, Vector3 pos)
    {
        int flag = Level.Instance.gameScene.WalkingFlag;
        SolroVel.NavPoly inPoly;
        _navAgent.FindNearestPoly(pos, flag, out pos, out inPoly);

        for (int i = 0; i < _attackTargetCatches.Count; ++i)
        {
            AttackTargetCatch _a = _attackTargetCatches[i];
            if (_a.target.IsDestroyed() || _a.finalTarget != finalTarget || _a.inPoly == null || _a.type != type || _a.subType != subType)
            {
                continue;
            }

            if (type == 1 || _a.inPoly.IsInPoly(pos))
            {
                return _a;
            }
        }
        return null;
    }

    /// <summary>
    /// false removes entries with a null or destroyed target, poly or final target, and true clears
    /// all entries. Both also clear the target-building cache and call ClearCatch.
    /// </summary>
    public static void ClearAttackTargetCatches(bool clean)
    {
        if (!clean)
        {
            for (int i = 0; i < _attackTargetCatches.Count; ++i)
            {
                if (_attackTargetCatches[i].target == null || _attackTargetCatches[i].inPoly == null || _attackTargetCatches[i].finalTarget == null || 
                    _attackTargetCatches[i].target.IsDestroyed() || _attackTargetCatches[i].inPoly.IsDestroyed() || _attackTargetCatches[i].finalTarget.IsDestroyed())
                {
                    _attackTargetCatches.RemoveAt(i);
                    --i;
                }
            }
        }
        else
        {
            _attackTargetCatches.Clear();
        }

        _lastTargetList.Clear();

        ClearCatch();
    }

    /// <summary>
    /// Drops the links and nulls the target on every cached selection with this unit's type key.
    /// Those entries are then skipped by lookups and can be reused as slots.
    /// </summary>
    public void ClearTarget()
    {
        ClearTargetLink();

        int unitType = ((int)_unitType << 16) | (_unitSubType & 0xffff);
        foreach (CatchSelTarget t in _lastTargetList)
        {
            if (t.unitType == unitType)
            {
                t.target = null;
            }
        }
    }

    public void ClearTargetLink()
    {
        linkedWall = null;
        linkedPoly = null;
    }

    /// <summary>
    /// Starts false from the constructor.
    /// </summary>
    public bool IsInCommand
    {
        get;
        set;
    }

    /// <summary>
    /// Flying or jumping units always succeed with the original target and cleared links. Otherwise
    /// it tries, in order, an unblocked line, a cached answer, a ranged spot and the nearest
    /// reachable wall as a substitute target. Each fresh success is cached.
    /// </summary>
    public bool CanAttack(BuildingBase target, float attackRange, out BuildingBase newTarget)
    {
        newTarget = target;
        linkedWall = null;
        linkedPoly = null;
        bool bRange = RangeAttack();
        if (this.CanFly() || this.CanJump())
        {
            return true;
        }

        BuildingWall intersectWall;
        Vector3 from = Position;
        int flag = Level.Instance.gameScene.WalkingFlag;
        SolroVel.NavPoly startPoly;
        _navAgent.FindNearestPoly(from, flag, out from, out startPoly);
        Vector3 to = target.GetBlockPoly().GetNearestPoint(from);
        bool bIsBlockedWall = IsBlockedByWall(bRange, from, to, -1, out intersectWall);
        if (!bIsBlockedWall)
        {
            SolroVel.NavPoly fromInPoly;
            Vector3 fromPt;
            // The cache key uses the poly under the unit's actual position, not the snapped start.
            _navAgent.navMeshQuery.FindPoly(Position, Level.Instance.gameScene.WalkingFlag, out fromPt, out fromInPoly);
            AttackTargetCatch _new = new AttackTargetCatch(newTarget, target, fromInPoly, linkedWall, linkedWallEdgePt, (int)_unitType, _unitSubType);
            AddAttackTargetCatch(_new);
            return true;
        }

        AttackTargetCatch checkFinalTarget = GetAttackTargetCatch(target, (int)_unitType, _unitSubType, Position);
        if (checkFinalTarget != null)
        {
            newTarget = checkFinalTarget.target;
            linkedPoly = checkFinalTarget.targetPoly;
            linkedWall = checkFinalTarget.linkedWall;
            linkedWallEdgePt = checkFinalTarget.linkedWallEdgePt;
            return true;
        }

        if (bRange && CanRangeAttack(attackRange, target, out linkedPoly))
        {
            SolroVel.NavPoly fromInPoly;
            Vector3 fromPt;
            _navAgent.navMeshQuery.FindPoly(Position, Level.Instance.gameScene.WalkingFlag, out fromPt, out fromInPoly);
            AttackTargetCatch _new = new AttackTargetCatch(newTarget, target, fromInPoly, linkedWall, linkedWallEdgePt, (int)_unitType, _unitSubType);
            _new.targetPoly = linkedPoly;
            AddAttackTargetCatch(_new);
            return true;
        }

        BuildingBase t = FindNearestNoBlockedWall(from, to);
        if (t != null)
        {
            newTarget = t;
            SolroVel.NavPoly fromInPoly;
            Vector3 fromPt;
            _navAgent.navMeshQuery.FindPoly(Position, Level.Instance.gameScene.WalkingFlag, out fromPt, out fromInPoly);
            AttackTargetCatch _new = new AttackTargetCatch(newTarget, target, fromInPoly, linkedWall, linkedWallEdgePt, (int)_unitType, _unitSubType);
            AddAttackTargetCatch(_new);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same checks as the caching overload without the cache or the wall substitute. It only
    /// answers whether the target can be hit directly or from range.
    /// </summary>
    public bool CanAttack(BuildingBase target, float attackRange)
    {
        bool bRange = RangeAttack();
        if (this.CanFly() || this.CanJump())
        {
            return true;
        }
        Vector3 from = Position;
        int flag = Level.Instance.gameScene.WalkingFlag;
        SolroVel.NavPoly startPoly;
        _navAgent.FindNearestPoly(from, flag, out from, out startPoly);
        Vector3 to = target.GetBlockPoly().GetNearestPoint(from);

        BuildingWall intersectWall;
        bool bIsBlockedWall = IsBlockedByWall(bRange, from, to, -1, out intersectWall);

        if (!bIsBlockedWall)
        {
            return true;
        }

        SolroVel.NavPoly targetPoly;

        if (bRange && CanRangeAttack(attackRange, target, out targetPoly))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Favorite-query state shared by all units. LateUpdate resets the list and key every frame.
    /// </summary>
    private static int _favorite = -1;
    private static readonly List<BuildingBase> _favoriteBuildingList = new List<BuildingBase>();
    private static bool _bHasFavorite = false;

    /// <summary>
    /// Refreshes the static list when the favorite changes or the list is empty, then takes the
    /// nearest live non-trap building. Flying, jumping or a wall target is accepted directly.
    /// Otherwise it checks walls and, for melee, a reachable linked building. A false return may
    /// still set targetBuilding, which callers use as the wall-fallback goal.
    /// </summary>
    protected virtual bool SelFavoriteBuildingTarget(int favorite, Vector3 center, float availablePathLen, bool bRanger, float attackRange, out BuildingBase targetBuilding)
    {
        targetBuilding = null;
        linkedWall = null;
        linkedPoly = null;
        Role r = Level.Instance.GetTargetRole(_role);
        bool noleft = true;
        if (_favorite != favorite || _favoriteBuildingList.Count == 0)
        {
            _favorite = favorite;
            noleft = _bHasFavorite = r.GetAllBuildingByFavorite(favorite, _favoriteBuildingList);
        }
		else
        {
			noleft = _bHasFavorite;
		}

		BuildingBase initTarget = null;
        if (_favoriteBuildingList.Count == 0)
        {
            return false;
        }

        // Compares squared distances to each building's RootPostion. -1 marks "no candidate yet".
        float tmpMinDist = -1f;
        Vector3 cPoint = center;
        for (int i = 0; i < _favoriteBuildingList.Count; ++i)
        {
            BuildingBase building = _favoriteBuildingList[i];
            if (building.IsDestroyed() || building is BuildingTrap)
            {
                continue;
            }
            Vector3 pos = building.RootPostion;
            Vector3 dir = pos - cPoint;
            float dist = dir.sqrMagnitude;
            if (tmpMinDist < 0f || tmpMinDist > dist)
            {
                tmpMinDist = dist;
                initTarget = building;
            }
        }

        if (initTarget == null)
        {
            return false;
        }

        if (this.CanFly() || this.CanJump() || initTarget.BuildingType == (int)AutoGenerate.Type.BuildingType.Wall)
        {
            targetBuilding = initTarget;
            return true;
        }

        // check 
        BuildingWall intersectWall;
        Vector3 from = Position;
        Vector3 to = initTarget.GetBlockPoly().GetNearestPoint(from);

        bool bIsBlockedWall = IsBlockedByWall(bRanger, from, to, availablePathLen, out intersectWall);

        if (!bIsBlockedWall)
        {
            targetBuilding = initTarget;
            return true;
        }

        // with ranger
        if (bRanger)
        {
            SolroVel.NavPoly targetPoly;
            if (CanRangeAttack(attackRange, intersectWall, initTarget, availablePathLen, out targetPoly))
            {
                targetBuilding = initTarget;
                if (targetPoly != null)
                {
                    linkedPoly = targetPoly;
                }
                return true;
            }
            // A failed ranged check still reports the nearest favorite so SelBuildingTarget can
            // look for a wall to break.
            targetBuilding = initTarget;
            return false;
        }

        List<BuildingWall> wallList = r.wallList;
        int wallCnt = wallList.Count;
        float availablePathLenSqr = availablePathLen * availablePathLen;
        // When the favorite query reported matches, walls must link to that favorite. Otherwise -1
        // is passed to HasLinkedBuilding and IsMatchFavorite.
        int linkedFavorite = noleft ? _favorite : -1;

        BuildingBase backupTarget = null;
        float backterDis = -1.0f;
        for (int i = 0; i < wallCnt; ++i)
        {
            BuildingWall wall = wallList[i];
            if (wall == null || wall.IsDestroyed() || !wall.HasLinkedBuilding(linkedFavorite))
            {
                continue;
            }
            // Skips walls farther than availablePathLen from the target point. Both sides are
            // compared squared.
            if ((wall.Position - to).sqrMagnitude > availablePathLenSqr)
            {
                continue;
            }

            for(int j = 0; j < wall.GetLinkedInfo().Count; ++j)
            {
                var info = wall.GetLinkedInfo()[j];
                if (info == null || !info.building.IsMatchFavorite(linkedFavorite))
                {
                    continue;
                }

                // Nearest point on the linked building's own footprint to the link point. It must
                // be reachable within availablePathLen.
                Vector3 oppositeInVaildPt = info.building.GetBuildPoly().GetNearestPoint(info.pt);
                
                if (!CanReachTarget(from, oppositeInVaildPt, availablePathLen))
                {
                    continue;
                }

                // Of the reachable linked buildings, the one nearest the unit is kept.
                float d = (from - oppositeInVaildPt).sqrMagnitude;
                if (backterDis < 0 || backterDis > d)
                {
                    backterDis = d;
                    backupTarget = info.building;
                }
            }

        }
        if (backupTarget != null)
        {
            targetBuilding = backupTarget;
            return true;
        }

        targetBuilding = initTarget;
        return false;
    }

    /// <summary>
    /// Walls crossing the line are sorted nearest the unit first. Walls with fewer than 3
    /// neighbours test their nearest block point, and others test every point from
    /// GetNearestValidPosList. The first reachable one within limitRange wins.
    /// </summary>
    public BuildingWall FindNearestNoBlockedWall(Vector3 sp, Vector3 ep, float limitRange = -1)
    {
        BuildingWall wall = null;
        int flag = Level.Instance.gameScene.WalkingFlag;
        List<BuildingWall> walls = FindIntersectWalls(ep, sp, -1, true);
        for (int i = 0; i < walls.Count; ++i)
        {
            if (walls[i].NeighbourNum < 3)
            {
                Vector3 w = walls[i].GetBlockPoly().GetNearestPoint(Position);
                if (_navAgent.FindPath(sp, w, flag, limitRange))
                {
                    wall = walls[i];
                    break;
                }
            }
            else
            {
                bool bBreak = false;
                List<Vector3> posList = walls[i].GetNearestValidPosList(Position);
                foreach (Vector3 w in posList)
                {
                    if (_navAgent.FindPath(sp, w, flag, limitRange))
                    {
                        wall = walls[i];
                        bBreak = true;
                        break;
                    }
                }
                if (bBreak)
                {
                    break;
                }
            }
        }

        // With no reachable wall, the crossing wall nearest sp is returned without any path check.
        if (wall == null)
        {
            wall = FindNearestIntersectWall(sp, ep, -1);
        }

        return wall;
    }

    private int WallCompareByDist(BuildingWall w1, BuildingWall w2)
    {
        float diff1 = (_compareTargetPt - w1.Position).sqrMagnitude;
        float diff2 = (_compareTargetPt - w2.Position).sqrMagnitude;

        if (diff1 > diff2)
        {
            return 1;
        }
        else if (diff2 > diff1)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Per-unit buffer that FindIntersectWalls returns. A later call overwrites what an earlier
    /// caller still holds.
    /// </summary>
    private readonly List<BuildingWall> _tmpWalls = new List<BuildingWall>();

    /// <summary>
    /// Keeps live, reachable walls of the opposing role with more than one neighbour, optionally
    /// within limitRange of sp, whose block poly crosses the segment. They are sorted by distance
    /// to ep when bCmpareByEp is set, otherwise to sp.
    /// </summary>
    public List<BuildingWall> FindIntersectWalls(Vector3 sp, Vector3 ep, float limitRange = -1, bool bCmpareByEp = false)
    {
        _compareTargetPt = bCmpareByEp ? ep : sp;
        _tmpWalls.Clear();
        float limitSqr = limitRange * limitRange;
        List<BuildingWall> wallList = Level.Instance.GetTargetRole(_role).wallList;
        for (int i = 0; i < wallList.Count; ++i)
        {
            BuildingWall wall = wallList[i];
            if (wall == null || wall.IsDestroyed())
            {
                continue;
            }
            if (wall.NeighbourNum <= 1)
            {
                continue;
            }
            if (wall.IsUnReachedWall())
            {
                continue;
            }
            if (limitRange > 0f)
            {
                Vector3 wpos = wall.Position;
                float dist = (sp - wpos).sqrMagnitude;
                if (dist > limitSqr)
                {
                    continue;
                }
            }

            if (!wall.GetBlockPoly().IsIntersectWithSegment(sp, ep))
            {
                continue;
            }
            _tmpWalls.Add(wall);
        }

        _tmpWalls.Sort(WallCompareByDist);
        return _tmpWalls;
    }

    /// <summary>
    /// Same filters as FindIntersectWalls, but returns only the crossing wall nearest sp.
    /// </summary>
    public BuildingWall FindNearestIntersectWall(Vector3 sp, Vector3 ep, float limitRange = -1)
    {
        BuildingWall wall = null;
        float dist = -1.0f;
        float limitSqr = limitRange * limitRange;
        List<BuildingWall> wallList = Level.Instance.GetTargetRole(_role).wallList;
        for (int i = 0; i < wallList.Count; ++i)
        {
            BuildingWall checkWall = wallList[i];
            if (checkWall == null || (wall != null && wall == checkWall) || checkWall.IsDestroyed())
            {
                continue;
            }
            if (checkWall.NeighbourNum <= 1)
            {
                continue;
            }
            if (checkWall.IsUnReachedWall())
            {
                continue;
            }
            Vector3 wpos = checkWall.Position;
            float d = (sp - wpos).sqrMagnitude;
            if (limitRange > 0f && d > limitSqr)
            {
                continue;
            }

            if (!checkWall.GetBlockPoly().IsIntersectWithSegment(sp, ep))
            {
                continue;
            }
            if (dist < 0f || dist > d)
            {
                dist = d;
                wall = checkWall;
            }
        }

        return wall;
    }

    /// <summary>
    /// A cache hit fills the link fields directly through the out arguments. Otherwise it runs the
    /// favorite search within availableDist (40). If that fails with a candidate, it takes the
    /// nearest reachable wall on the line instead. Every success is cached.
    /// </summary>
    public bool SelBuildingTarget(float _attackRange, int _favoriteBuildingType, bool ranger, out BuildingBase targetBuilding)
    {
        Vector3 cPoint = Position;
        int unitType = ((int)_unitType << 16) | (_unitSubType & 0xffff);
        if (GetHitLastTargetBuilding(cPoint, unitType, out targetBuilding, out linkedPoly, out linkedWall, out linkedWallEdgePt))
        {
            return true;
        }
        bool ret = SelFavoriteBuildingTarget(_favoriteBuildingType, cPoint, availableDist, ranger, _attackRange, out targetBuilding);
        if (!ret && targetBuilding != null)
        {
            Vector3 from = cPoint;
            Vector3 to = targetBuilding.GetBlockPoly().GetNearestPoint(from);
            BuildingBase building = FindNearestNoBlockedWall(from, to, availableDist);
            if (building != null)
            {
                ret = true;
                targetBuilding = building;
            }
        }

        if (targetBuilding != null && ret)
        {
            CatchLastTargetBuilding(Position, unitType, targetBuilding, linkedPoly, linkedWall, linkedWallEdgePt);
        }

        return ret;
    }

    /// <summary>
    /// Releases the aim on the previous target when it changes. Registering a new aim is left to
    /// the target building.
    /// </summary>
    public void SelTargetBuilding(BuildingBase targetBuilding)
    {
        if (lastTargetBuilding != null && lastTargetBuilding != targetBuilding)
        {
            lastTargetBuilding.CancelAim(this);
        }
        lastTargetBuilding = targetBuilding;
    }

    private bool _telporting;
    /// <summary>
    /// The first call creates the teleport sprite at the unit with a SelfRemover for timer seconds.
    /// Later calls reactivate it and add another SelfRemover with 0.5 seconds. Clip 0 plays, and a
    /// unit named "Priest" also plays the Teleport_start effect at its sprite.
    /// </summary>
    public void StartTelport(float timer)
    {
        _telporting = true;
        if (_priestTeleportSprite == null)
        {
            GameObject fx = Resources.Load("Skill/tkData/Sprite/PriestTeleport") as GameObject;
            fx = UnityEngine.Object.Instantiate(fx) as GameObject;
            fx.transform.position = _unitObj.Position;
            fx.transform.localRotation = _unitObj.transform.rotation;
            _priestTeleportSprite = fx.GetComponent<tk2dAnimatedSprite>();
            SelfRemover sf = fx.AddComponent<SelfRemover>();
            sf.ensureAlive(timer);
        }
        else
        {
            _priestTeleportSprite.gameObject.SetActiveRecursively(true);
            SelfRemover sf = _priestTeleportSprite.gameObject.AddComponent<SelfRemover>();
            sf.ensureAlive(0.5f);
        }
        _priestTeleportSprite.Play(0);
        if (UnitName.CompareTo("Priest") == 0)
        {
            PlayPreLoadFx(FxPool.PreLoadFxName.Teleport_start);
        }
    }

    /// <summary>
    /// Creates the teleport sprite if needed, then plays clip 1 and adds a SelfRemover for 0.4
    /// seconds.
    /// </summary>
    public void StopTelport()
    {
        _telporting = false;
        if (_priestTeleportSprite == null)
        {
            GameObject fx = Resources.Load("Skill/tkData/Sprite/PriestTeleport") as GameObject;
            fx = UnityEngine.Object.Instantiate(fx) as GameObject;
            fx.transform.position = _unitObj.Position;
            fx.transform.localRotation = _unitObj.transform.rotation;
            _priestTeleportSprite = fx.GetComponent<tk2dAnimatedSprite>();
        }
        if (_priestTeleportSprite != null)
        {
            _priestTeleportSprite.gameObject.SetActiveRecursively(true);
            _priestTeleportSprite.Play(1);
            SelfRemover sf = _priestTeleportSprite.gameObject.AddComponent<SelfRemover>();
            sf.ensureAlive(0.4f);
        }
    }

    /// <summary>
    /// Set only by Dead(). IsDead, TakeDamage and Kill read it.
    /// </summary>
    protected bool _bIsDead;
    public UnitBuffManager unitBuffManager;
    protected tk2dAnimatedSprite _priestTeleportSprite;

    /// <summary>
    /// Derived classes compute hp recovery from a percentage of their base value.
    /// </summary>
    public abstract int RecoverHpByBasePercntage(float percntage);

    /// <summary>
    /// Current attack behaviour. The attack methods return early or skip work while it is null.
    /// </summary>
    protected BehaviorAttack _behaviorAttack;


    /// <summary>
    /// Link data produced by target selection and the CanAttack checks, cleared by ClearTargetLink.
    /// </summary>
    public SolroVel.NavPoly linkedPoly;
    public BuildingWall linkedWall;

    // magic type and refraction num
    protected int _refractionNumber;

    /// <summary>
    /// Sets how many upcoming positive hits TakeDamage cancels. A positive count hides the other
    /// hints and shows SkillFX.
    /// </summary>
    public virtual void StartRefraction(int number)
    {
        _refractionNumber = number;
        if (_refractionNumber > 0)
        {
            _topHintManager.HideAll();
            _topHintManager.Show(TopHintType.SkillFX);
        }
        else 
        {
            _topHintManager.Hide(TopHintType.SkillFX);
        }
    }

    public virtual void SetRefractionNumber(int number)
    {
        StartRefraction(number);
    }

    /// <summary>
    /// Drops all remaining charges and hides the SkillFX hint.
    /// </summary>
    public virtual void StopRefraction()
    {
        _refractionNumber = 0;
        _topHintManager.Hide(TopHintType.SkillFX);
    }

    /// <summary>
    /// Credits the role's living dropped hero with the building's EXP times the hero-experience
    /// ratio, so EXP 100 with a ratio of 0.5 adds 50.
    /// </summary>
    public virtual void OnDestoryBuilding(BuildingBase build)
    {
        if (this.Role.Troops != null && this.Role.Troops.dropedHero != null && !this.Role.Troops.dropedHero.IsDead() )
        {
            float exp = build.EXP;
            this.Role.Troops.dropedHero.AddInTroopExp(exp * CharacterDefineData.Instance.Manager.RolePropertyData.GetPropertyByKeyName(AutoGenerate.Type.PropertyType.HeroExpRatioSoldierYield).ExpRatioSoldierYield);
        }

    }
}
