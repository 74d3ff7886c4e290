/*
 * Base for map objects that own tiles. It builds a tk2d animated sprite from a resource prefab
 * placed at the block tile's polygon centre, anchors a name hint and an editor build menu above
 * it, and drives the selection feedback: a colour flash and a scale bump. Init must run first, and
 * in order: the sprite is created, then its scale and height are backed up for the bump, then the
 * hint manager is made, because each step reads what the one before set. SetFlash and SetBump only
 * set state, and UpdateAnim advances it each frame. OnSelect and OnPullDown bracket a pick-up: the
 * first may record the position and starts the feedback, the second stops it and hands the drop or
 * release to the building tile.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// _blockTile must be set before Init, since CreateSpriteAnimation reads its root and its polygon
/// centre.
/// </summary>
public abstract class ActorBase : AnimationInterface, ITileOwner
{
    protected MenuBuild _editorMenuBuild;

    protected readonly Role _role;
    protected readonly TileMap _tileMap;

    public Tile _buildingTile;
    protected Tile _blockTile;
    protected Tile _protectTile;

    /// <summary>
    /// Target colour of the flash; UpdateAnim blends back and forth between the backed-up colour
    /// and this one.
    /// </summary>
    public Color FlashColor = new Color(0.65f, 0.65f, 0.65f, 1);

    protected GameObject _obj;
    /// <summary>
    /// Bump state: the active flag, the length of each half of the bump, the elapsed time and the
    /// growth rate per second, all set by SetBump and advanced by UpdateAnim.
    /// </summary>
    protected bool _isBump;
    protected float _bumpTime;
    protected float _bumpDeltaTime;
    protected float _bumpScale;

    /// <summary>
    /// Backed up by InitBump so the bump can snap back exactly at its end instead of relying on the
    /// per-frame increments cancelling out.
    /// </summary>
    protected Vector3 _bumpBakScale;
    protected Vector3 _bumpAttachedBakScale;
    protected float _dropbakY;
    /// <summary>
    /// Flash state: _bakColor is the colour when a cycle starts, _nowColor the blended colour,
    /// _deltaTime the time into the current cycle of _flashTime seconds.
    /// </summary>
    protected bool _isFlash;
    protected float _flashTime;
    protected float _deltaTime;
    protected Color _nowColor;
    protected Color _bakColor;

    /// <summary>
    /// Colour right after the sprite is created; turning the flash off restores this, not
    /// _bakColor.
    /// </summary>
    protected Color _initColor;

    protected TopHintManager _topHintManager;

    public abstract Vector3 GetWorkerCanWalkPositonRandom();

    public ActorBase(Role role, TileMap tilemap)
    {
        _tileMap = tilemap;
        _role = role;
    }

    public virtual void Init()
    {
        // Without a tile map no sprite, bump backup or hint manager is created, and later calls
        // that need them find null.
        if (_tileMap == null)
        {
            return;
        }

        // InitBump backs up the scale that sprite creation just set, and CreateUI reads
        // TopPosition, which needs the sprite, so this order has to stay.
        CreateSpriteAnimation();
        InitBump();
        CreateUI();
    }

    protected void InitBump()
    {
        if (animatedSprite != null)
        {
            _bumpBakScale = animatedSprite.scale;
            // A combined actor bumps its attached sprite as well, so that scale is backed up
            // separately.
            if (isCombine)
            {
                _bumpAttachedBakScale = attachedAnimatedSprite.scale;
            }
            _dropbakY = animatedSprite.transform.localPosition.y;
        }
    }

    public virtual tk2dAnimatedSprite animatedSprite { get; set; }
    public virtual tk2dAnimatedSprite attachedAnimatedSprite { get; set; }

    public virtual Tile Tile
    {
        get { return _buildingTile; }
    }

    public virtual bool IsDestroyed()
    {
        return false;
    }

    public virtual SolroVel.NavPoly GetBuildPoly()
    {
        return null;
    }

    protected virtual string BlockFlagName
    {
        get { return "block"; }
    }

    /// <summary>
    /// Takes the sprite's up vector times the z component of its position corner, using the
    /// attached sprite when combined, and moves the point 600 units back along the camera's forward
    /// direction, toward the camera.
    /// </summary>
    public Vector3 GetTopOffset()
    {
        if (animatedSprite == null)
        {
            return Vector3.zero;
        }

        Vector4 positonCorner2;
        Vector3 topOffset; 
        if (isCombine)
        {
            positonCorner2 = attachedAnimatedSprite.GetPositionCorner();
            topOffset = attachedAnimatedSprite.transform.up * positonCorner2.z - Camera.mainCamera.transform.forward * 600;
        }
        else
        {
            positonCorner2 = animatedSprite.GetPositionCorner();
            topOffset = animatedSprite.transform.up * positonCorner2.z - Camera.mainCamera.transform.forward * 600;
        }

        return topOffset;
    }

    /// <summary>
    /// Same idea as GetTopOffset, but it uses the w component, always the main sprite and only a
    /// 50-unit shift toward the camera.
    /// </summary>
    public Vector3 GetBottomOffset()
    {
        if (animatedSprite == null)
        {
            return Vector3.zero;
        }

        var positonCorner = animatedSprite.GetPositionCorner();
        var topOffset = animatedSprite.transform.up * positonCorner.w - Camera.mainCamera.transform.forward * 50;
        return topOffset;
    }

    protected virtual void CreateUI()
    {
        // The hint manager starts at TopPosition with the camera's up vector as its direction;
        // Position's setter keeps the start point in step.
        _topHintManager = new TopHintManager();
        _topHintManager.startPosition = TopPosition;
        _topHintManager.dir = Camera.mainCamera.transform.up;
    }

    /// <summary>
    /// Acts only in editor mode and only once per actor. It clones the level's build menu, attaches
    /// it to the game UI, places it at TopPosition's x and y while keeping its own z, and leaves it
    /// deactivated until shown.
    /// </summary>
    public void CreateEditorBuildMenu()
    {
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Editor)
        {
            if (_editorMenuBuild == null)
            {
                GameObject obj = Level.Instance.menuBuild.gameObject;
                obj = UnityEngine.Object.Instantiate(obj) as GameObject;
                if (obj != null)
                {
                    obj.name = "_editorMenuBuild";
                    _editorMenuBuild = obj.GetComponent<MenuBuild>();
                }

                if (_editorMenuBuild != null)
                {
                    Level.Instance.AttachGameUI(_editorMenuBuild.transform);
                    var p = TopPosition;
                    _editorMenuBuild.transform.position = new Vector3(p.x, p.y, _editorMenuBuild.transform.position.z);
                    _editorMenuBuild.DeActive();
                }
            }
        }
    }

    public void ShowEditorBuildMenu()
    {
        if (_editorMenuBuild != null)
        {
            // SetBuilding with this actor is the call that shows the menu; Toggle uses the same
            // call.
            _editorMenuBuild.SetBuilding(this, false);
        }
    }

    public void HideEditorBuildMenu()
    {
        if (_editorMenuBuild != null)
        {
            _editorMenuBuild.DeActive();
        }
    }

    /// <summary>
    /// Does nothing if the menu was never created, which is the case outside editor mode.
    /// </summary>
    public void ToggleEditorBuildMenu()
    {
        if (_editorMenuBuild == null)
        {
            return;
        }

        if (_editorMenuBuild.IsActive())
        {
            _editorMenuBuild.DeActive();
        }
        else
        {
            _editorMenuBuild.SetBuilding(this, false);
        }
    }

    /// <summary>
    /// The block tile's polygon is used if there is one, otherwise the building tile's. The actor
    /// counts as hidden when that polygon's centre lies within Range of any FogTrap building of the
    /// owning role. With neither tile it is never hidden.
    /// </summary>
    public bool IsHideByFog()
    {
        SolroVel.NavPoly poly = null;
        if (_blockTile != null)
        {
            poly = _blockTile.GetPoly();
        }
        else if (_buildingTile != null)
        {
            poly = _buildingTile.GetPoly();
        }

        if (poly != null)
        {
            var list = new List<BuildingBase>();
            _role.GetAllBuildingByType((int) AutoGenerate.Type.BuildingType.FogTrap, list, false);

            foreach (var building in list)
            {
                var fogTrap = building as BuildingFogTrap;
                if (fogTrap != null && Vector3.Distance(poly.Center, building.Position) <= fogTrap.Range)
                {
                    return true;
                }
            }
        }

        return false;
    }

    protected ItemLabel _buildingUILableName;

    /// <summary>
    /// The label is taken from the pool and registered with the hint manager only the first time;
    /// later calls just show and reposition it. Its scale is reset to one on every call.
    /// </summary>
    protected void ShowName()
    {
        if (_topHintManager == null)
        {
            return;
        }

        if (_buildingUILableName == null)
        {
            var obj = ObjectPoolManager.Instance.CreateObject("ui/BuildingName");
            _buildingUILableName = obj.GetComponentInChildren<ItemLabel>();
            Level.Instance.AttachGameUI(_buildingUILableName.transform);

            _topHintManager.Add(_buildingUILableName.gameObject, TopHintType.BuildingName, 4f);
            _topHintManager.Sort();
        }

        _topHintManager.Show(TopHintType.BuildingName);
        _topHintManager.RePosition();
        _buildingUILableName.transform.localScale = Vector3.one;
    }

    protected void HideName()
    {
        if (_topHintManager == null)
        {
            return;
        }

        if (_buildingUILableName == null)
        {
            return;
        }

        // Unregister before returning the label to the pool, and clear the field so the next
        // ShowName fetches and registers a fresh one.
        _topHintManager.Remove(_buildingUILableName.gameObject);
        ObjectPoolManager.Instance.RemoveObject("ui/BuildingName", _buildingUILableName.gameObject);
        _buildingUILableName = null;
    }

    // actor shadow relative
    protected GameObject _actorShadow;
    protected tk2dAnimatedSprite _actorShadowSprite;
    protected virtual string ActorShadowPathName
    {
        get { return "Plat/tkData/Sprite/buildingShadow"; }
    }

    protected abstract string BuildingResourcePath { get; }

    protected abstract string BuildingResourceName { get; }

    /// <summary>
    /// Loads the prefab from path plus name and instantiates it with the camera's rotation under
    /// the block tile's root. For example, a cell size of 2 gives a sprite scale of (10, 10). It is
    /// tinted with the scene colour, and that colour is saved as _initColor.
    /// </summary>
    protected virtual void CreateSpriteAnimation()
    {
        var cellSize = SceneMapConfig.buildCellSize;
        var par = _blockTile.Root;

        _obj = Resources.Load(BuildingResourcePath + BuildingResourceName) as GameObject;

        _obj = UnityEngine.Object.Instantiate(_obj, Vector3.zero, Camera.mainCamera.transform.rotation) as GameObject;
        if (_obj != null)
        {
            _obj.transform.parent = par.transform;
            animatedSprite = _obj.GetComponent("tk2dAnimatedSprite") as tk2dAnimatedSprite;
        }

        if (animatedSprite != null)
        {
            animatedSprite.scale = new Vector3(5 * cellSize, 5*cellSize);
            animatedSprite.RefreshGeometry();
            animatedSprite.color = ConfigManager.Instance.NowSceneColor;
        }

        if (_obj != null)
        {
            _obj.transform.position = _blockTile.GetPoly().Center;
        }

        if (animatedSprite != null)
        {
            _initColor = animatedSprite.color;
        }
    }

    public virtual void Dismantle()
    {
    }

    public void SetColor(Color c)
    {
        animatedSprite.color = c;

        if (isCombine)
        {
            attachedAnimatedSprite.color = c;
        }
    }

    /// <summary>
    /// Starting a flash backs up the current colour and restarts the cycle. A start while already
    /// flashing is ignored unless bForce is set. Stopping restores _initColor.
    /// </summary>
    public void SetFlash(bool flash, float time = 1.5f, bool bForce = false)
    {
        if (flash)
        {
            if (bForce || !_isFlash)
            {
                _isFlash = true;
                _bakColor = animatedSprite.color;
                _nowColor = _bakColor;
                _deltaTime = 0;
                _flashTime = time;
            }
        }

        if (!flash)
        {
            if (bForce || _isFlash)
            {
                _isFlash = false;
                SetColor(_initColor);
            }
        }
    }

    /// <summary>
    /// Ignored while a bump is running, so repeated selection does not stack bumps.
    /// </summary>
    public void SetBump(float scale, float time = 0.5f)
    {
        if (!_isBump)
        {
            _bumpScale = scale;
            _bumpTime = time;
            _bumpDeltaTime = 0;
            _isBump = true;
        }
    }

    /// <summary>
    /// With bForce false, the position is recorded only when the building tile reports that it can
    /// be put down.
    /// </summary>
    public virtual void SaveCurSelOriginalPos(bool bForce = true)
    {
        if (bForce || CanPutDown())
        {
            _curSelOriginalPos = Position;
        }
    }

    public Vector3 curSelOriginalPos
    {
        get { return _curSelOriginalPos; }
    }

    protected Vector3 _curSelOriginalPos;

    /// <summary>
    /// Outside attack mode it plays the select sound, starts the flash, bumps by 20 for 0.08 s and
    /// selects the building tile. The name label and the Select message happen in every mode.
    /// </summary>
    public virtual void OnSelect()
    {
        SaveCurSelOriginalPos(false);

        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
        {
            AudioManager.Instance.PlayClip("sfx_Obstacles_select", AudioManager.AudioType.sfx, false, false);

            SetFlash(true, 1.5f, false);
            SetBump(20, 0.08f);

            if (_buildingTile != null)
            {
                _buildingTile.OnSelect();
            }
        }

        ShowName();
        if (_buildingUILableName != null)
        {
            _buildingUILableName.FillData(BuildingName);
        }

        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Select, this));
    }

    /// <summary>
    /// Delegates to the building tile, so _buildingTile must be set.
    /// </summary>
    public virtual bool CanPutDown()
    {
        return _buildingTile.CanPutDown();
    }

    public virtual bool IsMoved()
    {
        return false;
    }

    public virtual bool IsCreated()
    {
        return false;
    }

    public virtual SolroVel.NavPoly GetBlockPoly()
    {
        return _blockTile != null ? _blockTile.GetPoly() : null;
    }

    public virtual bool NeedReBuildNavMesh()
    {
        return true;
    }

    /// <summary>
    /// With onlyRelease, the flash and the name hint are left alone, the tile is released instead
    /// of pulled down, and no PutingDown message is sent. In both cases the tile is touched only
    /// when CanPutDown holds, and the current position then becomes the saved original.
    /// </summary>
    public virtual void OnPullDown(bool onlyRelease)
    {
        if (!onlyRelease)
        {
            if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
            {
                SetFlash(false, 1.5f, false);
            }
            if (_topHintManager != null)
            {
                _topHintManager.Hide(TopHintType.BuildingName);
            }
        }

        if (CanPutDown())
        {
            SaveCurSelOriginalPos(true);

            if (onlyRelease)
            {
                _buildingTile.OnRelease(true, true);
            }
            else
            {
                _buildingTile.OnPullDown(true, true);
                MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.PutingDown, this));
            }
        }
    }

    /// <summary>
    /// Scales triggerPos by the extents taken from the position corner: w minus z along up and y
    /// minus x along right, or x minus y and z minus w when flipped. triggerPos therefore acts as a
    /// fraction of those extents, measured from Position.
    /// </summary>
    public virtual Vector3 GetTrigerrPos()
    {
        if (animatedSprite == null)
        {
            return Position;
        }
        var positonCorner = animatedSprite.GetPositionCorner();
        var trigger = animatedSprite.triggerPos;
        if (animatedSprite.flipped)
            return Position + (positonCorner.x - positonCorner.y)*trigger.y*animatedSprite.transform.up +
                   (positonCorner.z - positonCorner.w)*trigger.x*animatedSprite.transform.right;
        else
            return Position + (positonCorner.w - positonCorner.z)*trigger.y*animatedSprite.transform.up +
                   (positonCorner.y - positonCorner.x)*trigger.x*animatedSprite.transform.right;
    }

    public virtual void OnRelease()
    {
    }

    public virtual Vector3 Position
    {
        // Without a building tile the getter gives the origin; the setter needs both the building
        // tile and the hint manager, so it is valid only after Init.
        get { return _buildingTile != null ? _buildingTile.Position : Vector3.zero; }
        set
        {
            _buildingTile.Position = value;
            _topHintManager.startPosition = TopPosition;
            _topHintManager.RePosition();
        }
    }

    public virtual Vector3 TopPosition
    {
        get
        {
            if (animatedSprite == null)
            {
                // Without a sprite, the block tile supplies the top point; BottomPosition falls
                // back the same way.
                return _blockTile.TopPositoin;
            }

            return isCombine ? attachedAnimatedSprite.transform.position + GetTopOffset() : animatedSprite.transform.position + GetTopOffset();
        }
    }

    public virtual Vector3 BottomPosition
    {
        get
        {
            if (animatedSprite == null)
            {
                return _blockTile.BottomPositoin;
            }

            return animatedSprite.transform.position + GetBottomOffset();
        }
    }

    public bool isAttached = false;
    public bool isCombine = false;

    public GameObject Attachment;

    public tk2dAnimatedSprite _lightAnimatedSprite;
    public GameObject _light;

    public virtual AnimationRecord animationRecord { get; set; }

    public virtual void UpdateAnim()
    {
        if (_isFlash)
        {
            // When a cycle ends, the backed-up colour is restored and taken again as the new
            // start, so the flash repeats until SetFlash(false).
            if (_deltaTime > _flashTime)
            {
                SetColor(_bakColor);
                _bakColor = animatedSprite.color;
                _nowColor = _bakColor;
                _deltaTime = 0;
            }
            else
            {
                // With _flashTime 1.5, the half is 0.75. At 0.375 s the colour is half backed-up
                // and half FlashColor, at 0.75 s it is fully FlashColor, and by 1.5 s it is back
                // to the backed-up colour.
                var deltaTime = _flashTime/2;

                if (_deltaTime <= _flashTime/2)
                {
                    _nowColor = _bakColor*((deltaTime - _deltaTime)/deltaTime) + FlashColor*(_deltaTime/deltaTime);
                }
                else
                {
                    _nowColor = FlashColor*((_flashTime - _deltaTime)/deltaTime) +
                                _bakColor*((_deltaTime - deltaTime)/deltaTime);
                }

                SetColor(_nowColor);
            }

            _deltaTime += Time.deltaTime;
        }

        if (_isBump)
        {
            // For SetBump(20, 0.08), each second of the first 0.08 s adds 20 to the height scale,
            // 6 to the width scale and 6 to the local y. That is +1.6 height and +0.48 width in
            // total.
            if (_bumpDeltaTime < _bumpTime)
            {
                animatedSprite.scale = new Vector3(animatedSprite.scale.x + 0.3f*_bumpScale*Time.deltaTime,
                    animatedSprite.scale.y + _bumpScale*Time.deltaTime);
                animatedSprite.transform.localPosition = new Vector3(animatedSprite.transform.localPosition.x,
                    animatedSprite.transform.localPosition.y + 0.3f*_bumpScale*Time.deltaTime,
                    animatedSprite.transform.localPosition.z);

                if (isCombine)
                {
                    attachedAnimatedSprite.scale = new Vector3(attachedAnimatedSprite.scale.x + 0.3f*_bumpScale*Time.deltaTime,
                        attachedAnimatedSprite.scale.y + _bumpScale*Time.deltaTime);
                }

                if (_lightAnimatedSprite != null)
                {
                    _lightAnimatedSprite.scale = new Vector3(_lightAnimatedSprite.scale.x + 0.3f*_bumpScale*Time.deltaTime* ConfigManager.Instance.LightScale,
                        _lightAnimatedSprite.scale.y + _bumpScale*Time.deltaTime* ConfigManager.Instance.LightScale);
                }
            }
            else if (_bumpDeltaTime > _bumpTime && _bumpDeltaTime < 2*_bumpTime)
            {
                // The second half takes the height and y back down while the width keeps growing;
                // the final branch below restores the backed-up values.
                animatedSprite.scale = new Vector3(animatedSprite.scale.x + 0.3f*_bumpScale*Time.deltaTime,
                    animatedSprite.scale.y - _bumpScale*Time.deltaTime);
                animatedSprite.transform.localPosition = new Vector3(animatedSprite.transform.localPosition.x,
                    animatedSprite.transform.localPosition.y - 0.3f*_bumpScale*Time.deltaTime,
                    animatedSprite.transform.localPosition.z);

                if (isCombine)
                {
                    attachedAnimatedSprite.scale = new Vector3(attachedAnimatedSprite.scale.x + 0.3f*_bumpScale*Time.deltaTime,
                        attachedAnimatedSprite.scale.y - _bumpScale*Time.deltaTime);
                }

                if (_lightAnimatedSprite != null)
                {
                    _lightAnimatedSprite.scale = new Vector3(_lightAnimatedSprite.scale.x + 0.3f*_bumpScale*Time.deltaTime* ConfigManager.Instance.LightScale,
                        _lightAnimatedSprite.scale.y - _bumpScale*Time.deltaTime* ConfigManager.Instance.LightScale);
                }
            }
            else
            {
                // Ending snaps the sprite's scale and height back to the InitBump backups. The
                // light gets the main sprite's backed-up scale times LightScale.
                animatedSprite.scale = _bumpBakScale;
                animatedSprite.transform.localPosition = new Vector3(animatedSprite.transform.localPosition.x, _dropbakY,
                    animatedSprite.transform.localPosition.z);

                _isBump = false;

                if (isCombine)
                {
                    attachedAnimatedSprite.scale = _bumpAttachedBakScale;
                }

                if (_lightAnimatedSprite != null)
                {
                    _lightAnimatedSprite.scale = _bumpBakScale * (float) ConfigManager.Instance.LightScale;
                }
            }

            _bumpDeltaTime += Time.deltaTime;
        }
    }

    public virtual void Run()
    {
    }

    public abstract bool IsWorkerProcessing();
    public abstract float WorkerProcessLeftTime { get; }
    public abstract bool WorkerSpeedProcess();

    public abstract string BuildingName { get; }

    public abstract Vector3 GetCanWalkPositonRandom();
    public abstract Vector3 GetDoorPositon();
}
