/*
 * Models a wall piece that records which adjacent walls touch each of its four sides, and uses
 * that set to choose its animation clip and shadow sprite. Neighbour links are kept symmetric:
 * when one wall gains, loses or re-orients a neighbour, it tells the other wall, which then
 * recomputes its own look. A selected wall can also pick up the longest straight run of walls
 * through it and move or rotate that run as one union rectangle. On put-down it then re-cuts the
 * nav mesh over both the old and the new area. Other helpers find line ends, free sides and
 * corners near a point, and nearby non-wall buildings reachable from a wall end or corner.
 */
using UnityEngine;
using System.Collections.Generic;
using AutoGenerate.Data;
using SolroVel;
using SolroVel.Agent;

/// <summary>
/// Level-dependent numbers come from the wall property table. Upgrade cost, time and required main
/// level read the row for BuildingLevel + 1, while hit points and experience read the current row
/// through BuildingLevelNoneZero.
/// </summary>
public class BuildingWall : BuildingBase
{
    /// <summary>
    /// Suffixes appended to the animation state when PlayClip builds a clip name; _none means no
    /// suffix is added.
    /// </summary>
    public enum WallOrientation
    {
        _none,
        _Left,
        _Right,
        _Both,
        _LeftEnd,
        _RightEnd,
    }

    /// <summary>
    /// One building found to be reachable from this wall: the building, the point of this wall's
    /// block area nearest to it, and the squared distance from that point to the building's
    /// position.
    /// </summary>
    public class LinkedInfo
    {
        public BuildingBase building;
        public Vector3 pt;
        public float distSqr;

        public LinkedInfo(BuildingBase building, Vector3 pt, float distSqr)
        {
            this.building = building;
            this.pt = pt;
            this.distSqr = distSqr;
        }
    }

    /// <summary>
    /// Current clip suffix, chosen by UpdateWallType from the occupied sides.
    /// </summary>
    WallOrientation _wallOrientation;
    /// <summary>
    /// Union rectangles of every wall in the selected run, one for the build area and one for the
    /// block area, rebuilt by ResetLinePoly; they are only used while _lineWalls is non-empty.
    /// </summary>
    SolroVel.NavPoly _lineBuildPoly;
    SolroVel.NavPoly _lineBlockPoly;
    /// <summary>
    /// Copy of the run's build area taken at selection, so PutLineWalls can re-cut the nav mesh
    /// over the spot the run left.
    /// </summary>
    SolroVel.NavPoly _curSelPoly;
    /// <summary>
    /// The three neighbour lists are parallel: index i in each describes the same adjacent wall, so
    /// every add or remove must touch all three together.
    /// </summary>
    List<SolroVel.NavPoly.NeighbourType> _neighbourTypes = new List<SolroVel.NavPoly.NeighbourType>();
    List<BuildingWall> _neighbourWalls = new List<BuildingWall>();
    List<SolroVel.NavPoly> _neighbourPolys = new List<SolroVel.NavPoly>();
    /// <summary>
    /// Walls picked up as one straight run when this wall is selected, this wall included; an empty
    /// list means normal single-wall behaviour.
    /// </summary>
    List<BuildingWall> _lineWalls = new List<BuildingWall>();
    /// <summary>
    /// Positions of _lineWalls at selection time, index-matched to _lineWalls, used to put the run
    /// back when a move is rejected.
    /// </summary>
    List<Vector3> _lineWallsOriginalPos = new List<Vector3>();
    /// <summary>
    /// Reused result buffer of GetNearestValidPosList; the next call clears it.
    /// </summary>
    List<Vector3> _tmpValidPosList = new List<Vector3>();
    List<LinkedInfo> _linkedInfoList = new List<LinkedInfo>(); 
    /// <summary>
    /// Set once the selected run has been moved or rotated; it decides whether put-down refreshes
    /// neighbours and re-cuts the nav mesh.
    /// </summary>
    bool _bChangeLine = false;
    /// <summary>
    /// Target point read by ptCompareByDist during a sort, because a Comparison delegate takes no
    /// extra argument.
    /// </summary>
    Vector3 _compareTargetPt;

    public BuildingWall(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize) :
        base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
        _wallOrientation = WallOrientation._none;
    }

    /// <summary>
    /// Builds the clip name from state, orientation and level. If the state prints as Idle, then
    /// _Left at level 3 gives "Idle_Left_3" and _none gives "Idle_3". Nothing plays when there is
    /// no animated sprite.
    /// </summary>
    public override void  PlayClip()
    {
        if (animatedSprite == null)
        {
            return;
        }

        if (_wallOrientation != WallOrientation._none)
        {
            AnimationManager.Instance.Play(this, _animationState.ToString() + _wallOrientation.ToString() + "_" + _level.ToString());
        }
        else
        {
            AnimationManager.Instance.Play(this, _animationState.ToString() + "_" + _level.ToString());
        }
    }

    /// <summary>
    /// Both values are stored before playing, so the clip name is built from the new ones.
    /// </summary>
    public void PlayClip(BuidingAnimationState state, WallOrientation orient)
    {
        SetAnimationState(state);
        SetWallOrientation(orient);
        PlayClip();
    }

    public void SetWallOrientation(WallOrientation orient)
    {
        _wallOrientation = orient;
    }

    protected override string ActorShadowPathName
    {
        get
        {
            return "Plat/tkData/Sprite/BuildingShadow";
        }
    }

    public override int UpgradeRequireMainLevel
    {
        get
        {
            // Reads the next level's row, so the value describes the coming upgrade rather than
            // the current level.
            return CharacterDefineData.Instance.Manager.WallPropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv;
        }
    }

    public override int LevelMax
    {
        get
        {
            // The maximum level equals the number of rows in the wall property table.
            return CharacterDefineData.Instance.Manager.WallPropertyData.WallPropertyList.Count;
        }
    }

    protected override int GetHpMax
    {
        get
        {
            return CharacterDefineData.Instance.Manager.WallPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints;
        }
    }

    public override int UpgradingCostGold
    {
        get
        {
            return CharacterDefineData.Instance.Manager.WallPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostGold;
        }
    }

    public override int UpgradingCostMana
    {
        get
        {
            return 0;
        }
    }

    public override float ScaleX
    {
        get
        {
            return 0;
        }
    }

    public override float ScaleY
    {
        get
        {
            return 0;
        }
    }

    public override float ShadowScaleX
    {
        get
        {
            return 40;
        }
    }

    public override float ShadowScaleY
    {
        get
        {
            return 40;
        }
    }

    public override float ShadowPosX
    {
        get
        {
            return 0;
        }
    }

    public override float ShadowPosY
    {
        get
        {
            return 0;
        }
    }

    public override float ShadowPosZ
    {
        get
        {
            return 0;
        }
    }

    public override float PosX
    {
        get
        {
            return 0;
        }
    }

    public override float PosY
    {
        get
        {
            return 0;
        }
    }

    public override float PosZ
    {
        get
        {
            return 0;
        }
    }

    public override int UpgradingTime
    {
        get
        {
            return CharacterDefineData.Instance.Manager.WallPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime;

        }
    }

    /// <summary>
    /// Looks up any level's row directly, unlike the properties that are fixed to the current or
    /// the next level.
    /// </summary>
    public WallProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.WallPropertyData.GetPropertyByKeyName(level);
    }

    public override int EXP
    {
        get
        {
            return CharacterDefineData.Instance.Manager.WallPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp;
        }
    }

    protected override string BlockFlagName
    {
        get
        {
            return "wall";
        }
    }

    /// <summary>
    /// After the base refresh, links are rebuilt by a full rescan of the walls, unless this wall is
    /// destroyed, in which case it only detaches.
    /// </summary>
    public override void RefreshBuilding()
    {
        base.RefreshBuilding();
        UpdateWallNeighbour(true);
    }

    /// <summary>
    /// Once the base build leaves the wall created, CreateWaitingWall places a follow-on wall next
    /// to it.
    /// </summary>
    public override void Build()
    {
        base.Build();

        if (IsCreated())
        {
            CreateWaitingWall();
        }        
    }

    /// <summary>
    /// Detaches this wall from each neighbour, which makes each of them recompute its own look,
    /// then empties this wall's three parallel lists.
    /// </summary>
    public override void Dismantle()
    {
        base.Dismantle();
        for (int i = _neighbourWalls.Count - 1; i >= 0; i--)
        {
            _neighbourWalls[i].RemoveNeighbour(this);
        }
        _neighbourWalls.Clear();
        _neighbourTypes.Clear();
        _neighbourPolys.Clear();
    }

    public override void OnRelease()
    {
        // Links are rebuilt from a full rescan after release, so they match where the wall now
        // sits.
        base.OnRelease();
        UpdateWallNeighbour(true);
    }

    protected override void SelAnimtion(BuildingState st)
    {
        switch (st)
        {
            // Moving and putting down rescan links from scratch, so the wall connects to whatever
            // now touches it.
            case BuildingState.Moving: UpdateWallNeighbour(true); break;
            case BuildingState.Puting: UpdateWallNeighbour(true); break;
            case BuildingState.Destroyed:
                // A destroyed wall updates its links without a rescan, hides its tile, asks the
                // scene to recompute wall-to-building links, and posts a wall-destroyed message
                // during a live attack that is not a replay.
                UpdateWallNeighbour(false);
                _buildingTile.Root.gameObject.SetActiveRecursively(false);                
                Level.Instance.gameScene.bUpdateWallLinkedBuilding = true;
                if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack && !Level.Instance.IsReplay())
                {
                    MsgCenter.GamePlayCenter.SendMsg(new MsgUnit(MsgUnitDefine.onDestroyWall));
                }
                break;
        }

        // The base handler runs after the wall-specific work.
        base.SelAnimtion(st);
    }

    public bool HasNeighbour()
    {
        return _neighbourWalls.Count > 0;
    }

    public int NeighbourNum
    {
        get
        {
            return _neighbourWalls.Count;
        }
    }

    public List<BuildingWall> NeighbourWalls
    {
        get
        {
            return _neighbourWalls;
        }
    }

    /// <summary>
    /// Returns the first neighbour stored with the given direction, found through the parallel
    /// index into the wall list; returns null when no neighbour lies that way.
    /// </summary>
    public BuildingWall GetNeighbourWall(SolroVel.NavPoly.NeighbourType neighbourType)
    {
        for (int i = 0; i < _neighbourTypes.Count; i++)
        {
            if (_neighbourTypes[i] == neighbourType)
            {
                return NeighbourWalls[i];
            }
        }
        return null;
    }

    /// <summary>
    /// With no run selected this is a plain single-wall move. Otherwise every wall in the run, this
    /// one included, is shifted by trans without a placement check, its top hint follows, and both
    /// union rectangles move by the same offset so they keep covering the run.
    /// </summary>
    public override void OnMove(Vector3 trans)
    {
        if (_lineWalls.Count == 0)
        {
            base.OnMove(trans);
            return;
        }

        Tile.SetMoved();
        if (_lineWalls.Count > 0)
        {
            foreach (BuildingWall line in _lineWalls)
            {
                line._buildingTile.TransNotCheck(trans);
                line._topHintManager.startPosition = line.TopPosition;
                line._topHintManager.RePosition();
            }
            Vector3 pos = _lineBuildPoly.Center + trans;
            _lineBuildPoly.UpdatePos(pos);
            _lineBlockPoly.UpdatePos(pos);
        }
        // The grid for the union area is shown only once per change; the flag also marks the run
        // as moved for put-down.
        if (!_bChangeLine)
        {
            _buildingTile.ShowGrid(true, _lineBuildPoly.Row, _lineBuildPoly.Col, _lineBuildPoly.Center, false);
            _bChangeLine = true;
        }
        // Called for its side effect of updating the grid's overlap state; the result is not used
        // here.
        CanPutDown();
    }

    public override Vector3 Position
    {
        set
        {
            // An accepted position moves the whole run. The offset is taken before base.Position
            // changes it, then applied to every other run wall and to both union rectangles.
            if (CanPutDown())
            {
                Vector3 trans = value - Position;
                base.Position = value;
                if (_lineWalls.Count > 0)
                {
                    foreach (BuildingWall line in _lineWalls)
                    {
                        if (line == this)
                        {
                            continue;
                        }
                        line._buildingTile.TransNotCheck(trans, false);
                    }
                    Vector3 pos = trans;
                    pos += _lineBuildPoly.Center;
                    _lineBuildPoly.UpdatePos(pos);
                    _lineBlockPoly.UpdatePos(pos);
                }
            }
            else
            {
                // A rejected position restores each other run wall to the spot saved at selection,
                // while this wall still takes the new value. The moved flag is cleared so put-down
                // skips the nav mesh re-cut, and every run wall refreshes its links.
                for (int i = 0; i < _lineWalls.Count; i++)
                {
                    if (_lineWalls[i] == this)
                    {
                        continue;
                    }
                    _lineWalls[i].Position = _lineWallsOriginalPos[i];
                }
                base.Position = value;
                _bChangeLine = false;
                foreach (BuildingWall line in _lineWalls)
                {
                    line.UpdateWallNeighbour(false);
                }
            }
        }
        get
        {
            return base.Position;
        }
    }

    public void SelLineWalls()
    {
        SelLineWalls(_lineWalls);
    }

    /// <summary>
    /// Turns the run 90 degrees about the Y axis around this wall's position and snaps x and z to
    /// whole units. For example, with this wall at (10,0,10), a wall at (12,0,10) has offset
    /// (2,0,0); Unity rotates that to (0,0,-2), giving (10,0,8).
    /// </summary>
    public void RotLineWalls()
    {
        if (_lineWalls.Count == 0)
        {
            return;
        }
        Vector3 center = Position;
        foreach (BuildingWall line in _lineWalls)
        {
            if (line == this)
            {
                line._buildingTile.TransNotCheck(Vector3.zero);
                continue;
            }
            Vector3 pos = line.Position;
            Vector3 rPos = pos - center;
            Quaternion rot = Quaternion.AngleAxis(90, Vector3.up);            
            pos = rot * rPos + center;
            // Rounding removes float error from the rotation, so a result such as 7.9999 lands on
            // 8.
            pos.x = Mathf.RoundToInt(pos.x);
            pos.z = Mathf.RoundToInt(pos.z);
            Vector3 trans = pos - line.Position;
            line._buildingTile.TransNotCheck(trans);
        }
        Tile.SetMoved();

        // The union rectangles are rebuilt from the new tile areas, and each wall's links are
        // refreshed without a full rescan.
        ResetLinePoly();
        foreach (BuildingWall line in _lineWalls)
        {
            line.UpdateWallNeighbour(false);
        }

        _bChangeLine = true;
        _buildingTile.ShowGrid(true, _lineBuildPoly.Row, _lineBuildPoly.Col, _lineBuildPoly.Center, false);
        CanPutDown();
    }

    public bool HasSelLineWalls()
    {
        return _lineWalls.Count > 0;
    }

    /// <summary>
    /// A run can only be picked up when this wall touches at least one other wall.
    /// </summary>
    public bool CanSelLienWalls()
    {
        return HasNeighbour();
    }

    /// <summary>
    /// While a run is held, the union build area must not overlap any tile outside the run and must
    /// lie inside the nav mesh range. The outcome is passed to SetGridIntersect on the building
    /// tile. The overlap test visits every map tile against every run wall, so its cost grows with
    /// both counts.
    /// </summary>
    public override bool CanPutDown()
    {
        if (_lineWalls.Count > 0)
        {
            bool intersected = false;
            foreach (Tile t in _tileMap.tileList)
            {
                bool skip = false;
                foreach (BuildingWall l in _lineWalls)
                {
                    if (t == l.Tile)
                    {
                        skip = true;
                        break;
                    }
                }
                if (skip)
                {
                    continue;
                }
                if (t.GetPoly().IsIntersectPoly(_lineBuildPoly))
                {
                    intersected = true;
                    break;
                }
            }
            if (!intersected)
            {
                intersected = !(Level.Instance.gameScene.InNavMeshRange(_lineBuildPoly));
            }
            _buildingTile.SetGridIntersect(intersected);
            return !intersected;
        }
        else
        {
            return base.CanPutDown();
        }
    }

    public override void OnPullDown(bool onlyRelease)
    {
        // The other run walls are placed and the run is released before the base put-down handles
        // this wall.
        if (_lineWalls.Count > 0)
        {
            PutLineWalls();
        }
        base.OnPullDown(onlyRelease);
    }

    public override SolroVel.NavPoly GetBlockPoly()
    {
        // While a run is held, anything asking for the block or build area gets the union
        // rectangle of the whole run instead of this wall's own tile.
        if (_lineWalls.Count > 0)
        {
            return _lineBlockPoly;
        }
        else
        {
            return _blockTile.GetPoly();
        }
    }

    public override SolroVel.NavPoly GetBuildPoly()
    {
        // Returns null before the building tile exists.
        if (_buildingTile == null)
        {
            return null;
        }
        if (_lineWalls.Count > 0)
        {
            return _lineBuildPoly;
        }
        else
        {
            return _buildingTile.GetPoly();
        }
    }

    public override bool NeedReBuildNavMesh()
    {
        // Reports false only while a run is held. PutLineWalls clears the run before
        // base.OnPullDown runs, so by then this reports true again.
        return _lineWalls.Count <= 0;
    }

    /// <summary>
    /// Picks the direction whose straight run through this wall is longest. The count is 1 for this
    /// wall, plus every wall reached by stepping repeatedly that way, plus, if present, every wall
    /// reached the opposite way. Ties keep the earlier winner because the comparison is strict.
    /// </summary>
    void SelLineWalls(List<BuildingWall> lineWalls)
    {
        _bChangeLine = false;
        lineWalls.Clear();

        SolroVel.NavPoly.NeighbourType bestNeiborType = SolroVel.NavPoly.NeighbourType.Empty;
        SolroVel.NavPoly.NeighbourType bestNeiborType2 = SolroVel.NavPoly.NeighbourType.Empty;
        int lineNum = -1;
        SolroVel.NavPoly.NeighbourType oppositeNeighbourType = SolroVel.NavPoly.NeighbourType.Empty;
        for (int i = 0; i < _neighbourTypes.Count; i++)
        {
            SolroVel.NavPoly.NeighbourType neighbourType = _neighbourTypes[i];
            if (neighbourType == SolroVel.NavPoly.NeighbourType.Empty)
            {
                continue;
            }
            // Skips a repeat of the first direction seen, and skips the opposite half of the best
            // run so far, which the paired count has already covered.
            if (neighbourType == bestNeiborType2 || neighbourType == oppositeNeighbourType)
            {
                continue;
            }
            if (oppositeNeighbourType == SolroVel.NavPoly.NeighbourType.Empty)
            {
                oppositeNeighbourType = neighbourType;
            }

            SolroVel.NavPoly.NeighbourType pairedNeighbourType = SolroVel.NavPoly.NeighbourType.Empty;
            SolroVel.NavPoly.NeighbourType pairedType2 = SolroVel.NavPoly.NeighbourType.Empty;
            switch (neighbourType)
            {
                case SolroVel.NavPoly.NeighbourType.Left:
                    pairedType2 = SolroVel.NavPoly.NeighbourType.Right;
                    break;
                case SolroVel.NavPoly.NeighbourType.Right:
                    pairedType2 = SolroVel.NavPoly.NeighbourType.Left;
                    break;
                case SolroVel.NavPoly.NeighbourType.Top:
                    pairedType2 = SolroVel.NavPoly.NeighbourType.Bottom;
                    break;
                case SolroVel.NavPoly.NeighbourType.Bottom:
                    pairedType2 = SolroVel.NavPoly.NeighbourType.Top;
                    break;
            }

            // The opposite direction is only counted when this wall actually has a neighbour that
            // way.
            pairedNeighbourType = SolroVel.NavPoly.NeighbourType.Empty;
            if (pairedType2 != SolroVel.NavPoly.NeighbourType.Empty)
            {
                for (int j = 0; j < _neighbourTypes.Count; j++)
                {
                    if (_neighbourTypes[j] == pairedType2)
                    {
                        pairedNeighbourType = pairedType2;
                        break;
                    }
                }
            }

            int num = 1;
            BuildingWall nextWall = GetNeighbourWall(neighbourType);
            while (nextWall != null)
            {
                num++;
                nextWall = nextWall.GetNeighbourWall(neighbourType);
            }
            nextWall = GetNeighbourWall(pairedNeighbourType);
            while (nextWall != null)
            {
                num++;
                nextWall = nextWall.GetNeighbourWall(pairedNeighbourType);
            }
            // Example: with two walls to the Left, one to the Right and three to the Top, Left
            // scores 1+2+1 = 4 and Top scores 1+3 = 4. The tie keeps the Left/Right run.
            if (lineNum < 0 || lineNum < num)
            {
                lineNum = num;
                bestNeiborType = neighbourType;
                bestNeiborType2 = pairedNeighbourType;
            }
        }

        // lineNum stays -1 when no non-empty direction was found, which leaves the run empty.
        // Otherwise the run is this wall, then the walls on each side in stepping order.
        if (lineNum > 0)
        {
            lineWalls.Add(this);
            if (bestNeiborType != SolroVel.NavPoly.NeighbourType.Empty)
            {
                BuildingWall nextWall = GetNeighbourWall(bestNeiborType);
                while (nextWall != null)
                {
                    lineWalls.Add(nextWall);
                    nextWall = nextWall.GetNeighbourWall(bestNeiborType);
                }
            }
            if (bestNeiborType2 != SolroVel.NavPoly.NeighbourType.Empty)
            {
                BuildingWall nextWall = GetNeighbourWall(bestNeiborType2);
                while (nextWall != null)
                {
                    lineWalls.Add(nextWall);
                    nextWall = nextWall.GetNeighbourWall(bestNeiborType2);
                }
            }
        }

        // Each run wall is marked selected and its position is saved in the same order as
        // _lineWalls, which the rejected-move path of the Position setter depends on.
        _lineWallsOriginalPos.Clear();
        foreach (BuildingWall w in _lineWalls)
        {
            w.SelByLine();
            _lineWallsOriginalPos.Add(w.Position);
        }
        if (_lineWalls.Count > 0)
        {
            ResetLinePoly();
            // The copy keeps the area the run covered before any move, for the nav mesh re-cut in
            // PutLineWalls; flag 0 is set on that copy.
            _curSelPoly = SolroVel.NavPoly.CreatePolyByPoly(_lineBuildPoly);
            if (_curSelPoly != null)
            {
                _curSelPoly.SetFlag(0, true);
            }
            _buildingTile.ShowGrid(false, _lineBuildPoly.Row, _lineBuildPoly.Col, _lineBuildPoly.Center, false);
        }
    }

    /// <summary>
    /// Replaces both union rectangles with new ones spanning this wall's tile and every other run
    /// wall's area, destroying the old ones first. TopLeft keeps the smallest x and largest z, and
    /// BottomRight the largest x and smallest z. For example, tiles spanning x 0..2 and x 2..4 in
    /// one row give x 0..4. Cell size and flag are copied from this wall's own tile.
    /// </summary>
    void ResetLinePoly()
    {
        if (_lineWalls.Count > 0)
        {
            if (_lineBuildPoly != null)
            {
                _lineBuildPoly.Destroy();
            }
            _lineBuildPoly = null;
            if (_lineBlockPoly != null)
            {
                _lineBlockPoly.Destroy();
            }
            _lineBlockPoly = null;
            Vector3 topLeft = _buildingTile.GetPoly().TopLeft;
            Vector3 bottomRight = _buildingTile.GetPoly().BottomRight;
            foreach (BuildingWall line in _lineWalls)
            {
                if (line == this)
                {
                    continue;
                }
                // For the other walls this is their own tile area, unless they hold a run of their
                // own.
                SolroVel.NavPoly p = line.GetBuildPoly();
                if (topLeft.x > p.TopLeft.x)
                {
                    topLeft.x = p.TopLeft.x;
                }
                if (topLeft.z < p.TopLeft.z)
                {
                    topLeft.z = p.TopLeft.z;
                }
                if (bottomRight.x < p.BottomRight.x)
                {
                    bottomRight.x = p.BottomRight.x;
                }
                if (bottomRight.z > p.BottomRight.z)
                {
                    bottomRight.z = p.BottomRight.z;
                }
            }
            _lineBuildPoly = SolroVel.NavPoly.CreatePolyByRange(topLeft, bottomRight, _buildingTile.GetPoly().CellSize, _buildingTile.GetPoly().Flag);

            topLeft = _blockTile.GetPoly().TopLeft;
            bottomRight = _blockTile.GetPoly().BottomRight;
            foreach (BuildingWall line in _lineWalls)
            {
                if (line == this)
                {
                    continue;
                }
                SolroVel.NavPoly p = line.GetBlockPoly();
                if (topLeft.x > p.TopLeft.x)
                {
                    topLeft.x = p.TopLeft.x;
                }
                if (topLeft.z < p.TopLeft.z)
                {
                    topLeft.z = p.TopLeft.z;
                }
                if (bottomRight.x < p.BottomRight.x)
                {
                    bottomRight.x = p.BottomRight.x;
                }
                if (bottomRight.z > p.BottomRight.z)
                {
                    bottomRight.z = p.BottomRight.z;
                }
            }
            _lineBlockPoly = SolroVel.NavPoly.CreatePolyByRange(topLeft, bottomRight, _blockTile.GetPoly().CellSize, _blockTile.GetPoly().Flag);
        }
    }

    /// <summary>
    /// Marks a wall as part of a picked-up run: it becomes selected, its original position is
    /// saved, its tile is selected, its links are rescanned and a 1.5 flash starts.
    /// </summary>
    void SelByLine()
    {
        _isSelected = true;
        SaveCurSelOriginalPos();
        _buildingTile.OnSelect();
        UpdateWallNeighbour(true);
		SetFlash(true, 1.50f, true);
    }

    /// <summary>
    /// Counterpart of SelByLine; links are rescanned only when the run actually moved.
    /// </summary>
    void PutByLine(bool bChange)
    {
        _isSelected = false;
        SaveCurSelOriginalPos();
        _buildingTile.OnPullDown(false, true);
        if (bChange)
        {
            UpdateWallNeighbour(true);
        }
		SetFlash(false, 1.50f, false);
    }

    /// <summary>
    /// Puts every other run wall down. If the run moved, both the area it left (_curSelPoly) and
    /// the block area it now covers go to SeparationPolyByFlagPloy, and the pending list is
    /// processed once. The selection copy is destroyed and the run emptied in every case.
    /// </summary>
    void PutLineWalls()
    {
        foreach (BuildingWall line in _lineWalls)
        {
            if (line == this)
            {
                continue;
            }
            line.PutByLine(_bChangeLine);
        }
        if (_curSelPoly != null)
        {
            if (_bChangeLine)
            {
                Level.Instance.gameScene.GetNavMesh().SeparationPolyByFlagPloy(_curSelPoly);
                Level.Instance.gameScene.GetNavMesh().SeparationPolyByFlagPloy(_lineBlockPoly);
                Level.Instance.gameScene.GetNavMesh().ProcessCurrentSeparationList();
            }
            _curSelPoly.Destroy();
            _curSelPoly = null;
        }

        _lineWalls.Clear();
    }

    public bool HasNeighbourWall(SolroVel.NavPoly.NeighbourType neighbourType)
    {
        for (int i = 0; i < _neighbourTypes.Count; i++)
        {
            if (_neighbourTypes[i] == neighbourType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 查询墙管线的尽头墙
    /// </summary>
    /// <param name="findCount">查询的总长度；-1表示不限</param>
    /// <param name="usedCount">查询的实际长度</param>
    public BuildingWall FindLineEnd(SolroVel.NavPoly.NeighbourType neighbourType, out int usedCount, int findCount = -1)
    {
        usedCount = 0;
        // A wall with zero or one neighbour is itself an end, found at distance 0.
        if (NeighbourNum <= 1)
        {
            return this;
        }

        BuildingWall n = GetNeighbourWall(neighbourType);
        if (n == null)
        {
            return null;
        }
        // A non-positive limit becomes a cap of 200 steps, which bounds the walk on a closed ring
        // where no wall has exactly one neighbour.
        int count = findCount;
        if (count <= 0)
        {
            count = 200;
        }
        // Stops at the first wall with exactly one neighbour. For a straight run A-B-C-D searched
        // from B to the Right, C has two neighbours and D has one, so D returns with usedCount 2.
        // If a wall with several neighbours has none further that way, null is returned.
        for (; n != null && count > 0; count--, n = n.GetNeighbourWall(neighbourType))
        {
            usedCount++;
            if (n.NeighbourNum == 1)
            {
                return n;
            }
        }

        return null;
    }

    /// <summary>
    /// Tries each stored direction and keeps the end with the smallest usedCount, with ties keeping
    /// the earlier direction; returns null when no direction reaches an end.
    /// </summary>
    public BuildingWall FindNearestLineEnd(int findCount = -1)
    {
        int nearCount = -1;
        BuildingWall nearEnd = null;
        for (int i = 0; i < _neighbourTypes.Count; i++)
        {
            int count;
            BuildingWall end = FindLineEnd(_neighbourTypes[i], out count, findCount);
            if (end != null)
            {
                if (nearCount < 0 || nearCount > count)
                {
                    nearEnd = end;
                    nearCount = count;
                }
            }
        }
        return nearEnd;
    }

    public bool IsNeighbour(BuildingWall wall)
    {
        foreach (BuildingWall w in _neighbourWalls)
        {
            if (w == wall)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the wall has neighbours on two opposite sides, so it sits inside a straight run on
    /// at least one axis.
    /// </summary>
    public bool HasParallelNeighbourEdge()
    {
        if (HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Top) &&
            HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Bottom))
        {
            return true;
        }
        if (HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Left) &&
            HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Right))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True for a wall with four neighbours whose top and bottom neighbours each also have both
    /// left and right neighbours.
    /// </summary>
    public bool IsUnReachedWall()
    {
        if (NeighbourNum < 4)
        {
            return false;
        }
        if (!GetNeighbourWall(SolroVel.NavPoly.NeighbourType.Top).HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Left)
            || !GetNeighbourWall(SolroVel.NavPoly.NeighbourType.Top).HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Right))
        {
            return false;
        }
        if (!GetNeighbourWall(SolroVel.NavPoly.NeighbourType.Bottom).HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Left)
            || !GetNeighbourWall(SolroVel.NavPoly.NeighbourType.Bottom).HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Right))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the diagonal wall nearest to targetPt by squared distance. Returns null with fewer
    /// than three neighbours or when no diagonal exists. Every enum value is tried; values with no
    /// case in GetNeighbourDiagonalWall yield null and are skipped.
    /// </summary>
    public BuildingWall GetNearestNeighbourDiagonalWall(Vector3 targetPt)
    {
        if (NeighbourNum < 3)
        {
            return null;
        }

        float bestMinSqrDist = -1;
        BuildingWall bestW = null;
        foreach (SolroVel.NavPoly.NeighbourType t in System.Enum.GetValues(typeof(SolroVel.NavPoly.NeighbourType)))
        {
            BuildingWall neighbourW = GetNeighbourDiagonalWall(t);
            if (neighbourW != null)
            {
                float currentSqrDist = (neighbourW.Position - targetPt).sqrMagnitude;
                if (bestMinSqrDist < 0 || currentSqrDist < bestMinSqrDist)
                {
                    bestMinSqrDist = currentSqrDist;
                    bestW = neighbourW;
                }
            }
        }

        return bestW;
    }

    /// <summary>
    /// A diagonal is reached by one step and then a quarter turn: Left then Top gives the top-left
    /// wall, Top then Right the top-right, Right then Bottom the bottom-right, and Bottom then Left
    /// the bottom-left. Only that one path is checked.
    /// </summary>
    BuildingWall GetNeighbourDiagonalWall(SolroVel.NavPoly.NeighbourType neighbourType)
    {
        BuildingWall n = GetNeighbourWall(neighbourType);
        if (n != null)
        {
            switch (neighbourType)
            {
                case SolroVel.NavPoly.NeighbourType.Left: return n.GetNeighbourWall(SolroVel.NavPoly.NeighbourType.Top);
                case SolroVel.NavPoly.NeighbourType.Right: return n.GetNeighbourWall(SolroVel.NavPoly.NeighbourType.Bottom);
                case SolroVel.NavPoly.NeighbourType.Top: return n.GetNeighbourWall(SolroVel.NavPoly.NeighbourType.Right);
                case SolroVel.NavPoly.NeighbourType.Bottom: return n.GetNeighbourWall(SolroVel.NavPoly.NeighbourType.Left);
            }
        }
        return null;
    }

    /// <summary>
    /// True when t names a side and the opposite side has a neighbour; the side t itself is not
    /// checked.
    /// </summary>
    public bool HasParallelNeighbour(SolroVel.NavPoly.NeighbourType t)
    {
        if (t == SolroVel.NavPoly.NeighbourType.Left && HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Right) ||
            t == SolroVel.NavPoly.NeighbourType.Right && HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Left) ||
            t == SolroVel.NavPoly.NeighbourType.Top && HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Bottom) ||
            t == SolroVel.NavPoly.NeighbourType.Bottom && HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Top))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 比较与_compareTargetPt的距离
    /// </summary>
    int ptCompareByDist(Vector3 p1, Vector3 p2)
    {
        // Orders ascending: the point nearer the target compares as smaller, using squared
        // distances.
        float dist1 = (_compareTargetPt - p1).sqrMagnitude;
        float dist2 = (_compareTargetPt - p2).sqrMagnitude;
        if (dist1 > dist2)
        {
            return 1;
        }
        else if (dist2 > dist1)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Collects the midpoint of each side without a neighbour and each block-area corner without a
    /// diagonal wall, then sorts them nearest to pos first. A lone wall gives four midpoints and
    /// four corners, eight points in all. The returned list is the shared buffer, which the next
    /// call clears and refills.
    /// </summary>
    public List<Vector3> GetNearestValidPosList(Vector3 pos)
    {
        _tmpValidPosList.Clear();
        // Must be set before Sort, so the comparer measures against this call's point.
        _compareTargetPt = pos;

        Vector3 validPos;

        SolroVel.NavPoly p = GetBlockPoly();
        if (!HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Top))
        {
            validPos = (p.TopLeft + p.TopRight) * 0.5f;
            _tmpValidPosList.Add(validPos);
        }
        if (!HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Left))
        {
            validPos = (p.TopLeft + p.BottomLeft) * 0.5f;
            _tmpValidPosList.Add(validPos);
        }
        if (!HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Bottom))
        {
            validPos = (p.BottomLeft + p.BottomRight) * 0.5f;
            _tmpValidPosList.Add(validPos);
        }
        if (!HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Right))
        {
            validPos = (p.TopRight + p.BottomRight) * 0.5f;
            _tmpValidPosList.Add(validPos);
        }

        if (GetNeighbourDiagonalWall(SolroVel.NavPoly.NeighbourType.Top) == null)
        {
            validPos = GetBlockPoly().TopRight;
            _tmpValidPosList.Add(validPos);
        }
        if (GetNeighbourDiagonalWall(SolroVel.NavPoly.NeighbourType.Right) == null)
        {
            validPos = GetBlockPoly().BottomRight;
            _tmpValidPosList.Add(validPos);
        }
        if (GetNeighbourDiagonalWall(SolroVel.NavPoly.NeighbourType.Bottom) == null)
        {
            validPos = GetBlockPoly().BottomLeft;
            _tmpValidPosList.Add(validPos);
        }
        if (GetNeighbourDiagonalWall(SolroVel.NavPoly.NeighbourType.Left) == null)
        {
            validPos = GetBlockPoly().TopLeft;
            _tmpValidPosList.Add(validPos);
        }

        _tmpValidPosList.Sort(ptCompareByDist);
        return _tmpValidPosList;
    }

    /// <summary>
    /// Starts from the closest point on the nearest free side, then lets any corner without a
    /// diagonal wall replace it when nearer. Returns true only when the best distance is above
    /// zero. A point lying exactly on the chosen spot, or a wall with no free side and no free
    /// corner, gives false.
    /// </summary>
    public bool GetNearestValidPos(Vector3 pos, out Vector3 validPos)
    {
        validPos = Vector3.zero;

        Vector3 p1, p2;
        float minDist = -1;

        if (GetNearestNoNeighbourEdge(pos, out p1, out p2))
        {
            validPos = LeMath.Line.GetClosestPtOnLine(p1, p2, pos);
            minDist = Vector3.Distance(validPos, pos);
        }

        if (GetNeighbourDiagonalWall(SolroVel.NavPoly.NeighbourType.Top) == null)
        {
            Vector3 corner = GetBlockPoly().TopRight;
            float d = Vector3.Distance(corner, pos);
            if (minDist < 0 || d < minDist)
            {
                minDist = d;
                validPos = corner;
            }
        }
        if (GetNeighbourDiagonalWall(SolroVel.NavPoly.NeighbourType.Right) == null)
        {
            Vector3 corner = GetBlockPoly().BottomRight;
            float d = Vector3.Distance(corner, pos);
            if (minDist < 0 || d < minDist)
            {
                minDist = d;
                validPos = corner;
            }
        }
        if (GetNeighbourDiagonalWall(SolroVel.NavPoly.NeighbourType.Bottom) == null)
        {
            Vector3 corner = GetBlockPoly().BottomLeft;
            float d = Vector3.Distance(corner, pos);
            if (minDist < 0 || d < minDist)
            {
                minDist = d;
                validPos = corner;
            }
        }
        if (GetNeighbourDiagonalWall(SolroVel.NavPoly.NeighbourType.Left) == null)
        {
            Vector3 corner = GetBlockPoly().TopLeft;
            float d = Vector3.Distance(corner, pos);
            if (minDist < 0 || d < minDist)
            {
                minDist = d;
                validPos = corner;
            }
        }

        return minDist > 0;
    }

    /// <summary>
    /// Picks the free side nearest to pos by distance along one axis only: z for Top and Bottom, x
    /// for Left and Right. Ties keep the earlier side in the order Top, Left, Bottom, Right.
    /// Example: block x 0..2, z 0..2, no neighbours, pos (0.5,0,2.8): Top scores 0.8 and Left 0.5,
    /// so the left side wins.
    /// </summary>
    public bool GetNearestNoNeighbourEdge(Vector3 pos, out Vector3 p1, out Vector3 p2)
    {
        SolroVel.NavPoly p = GetBlockPoly();
        p1 = pos;
        p2 = pos;
        float minDist = -1;
        if (!HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Top))
        {
            minDist = Mathf.Abs(pos.z - p.TopLeft.z);
            p1 = p.TopLeft;
            p2 = p.TopRight;
        }
        if (!HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Left))
        {
            float d = Mathf.Abs(pos.x - p.TopLeft.x);
            if (minDist < 0 || minDist > d)
            {
                minDist = d;
                p1 = p.TopLeft;
                p2 = p.BottomLeft;
            }
        }
        if (!HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Bottom))
        {
            float d = Mathf.Abs(pos.z - p.BottomLeft.z);
            if (minDist < 0 || minDist > d)
            {
                minDist = d;
                p1 = p.BottomLeft;
                p2 = p.BottomRight;
            }
        }
        if (!HasNeighbourWall(SolroVel.NavPoly.NeighbourType.Right))
        {
            float d = Mathf.Abs(pos.x - p.TopRight.x);
            if (minDist < 0 || minDist > d)
            {
                minDist = d;
                p1 = p.TopRight;
                p2 = p.BottomRight;
            }
        }

        // With all four sides taken, both points stay at pos and false is returned.
        return minDist >= 0;
    }

    /// <summary>
    /// Brings the stored links up to date; a destroyed wall detaches from every neighbour and
    /// stops. Otherwise the list is walked backwards so RemoveAt keeps the remaining indices valid.
    /// Destroyed neighbours are dropped. Neighbours that no longer touch are dropped and told to
    /// drop this wall. A neighbour whose side changed gets its type updated. needReset then either
    /// rescans all walls or only refreshes the look.
    /// </summary>
    void UpdateWallNeighbour(bool needReset = false)
    {
        if (IsDestroyed())
        {
            for (int i = _neighbourWalls.Count - 1; i >= 0; i--)
            {
                _neighbourWalls[i].RemoveNeighbour(this);
                _neighbourWalls.RemoveAt(i);
                _neighbourTypes.RemoveAt(i);
                _neighbourPolys.RemoveAt(i);
            }
            return;
        }

        SolroVel.NavPoly p = Tile.GetPoly();
        for (int i = _neighbourWalls.Count - 1; i >= 0; i--)
        {
            BuildingWall n = _neighbourWalls[i];
            if (_neighbourWalls[i].IsDestroyed())
            {
                // A destroyed neighbour is dropped here without being told.
                _neighbourWalls.RemoveAt(i);
                _neighbourTypes.RemoveAt(i);
                _neighbourPolys.RemoveAt(i);
            }
            else
            {
                SolroVel.NavPoly np = n.Tile.GetPoly();
                NavPoly.NeighbourType newNT = p.IsNeighbour(np);
                if (newNT == NavPoly.NeighbourType.Empty)
                {
                    // The wall that moved away is told to forget this one, so both sides stay in
                    // step.
                    n.RemoveNeighbour(this);
                    _neighbourWalls.RemoveAt(i);
                    _neighbourTypes.RemoveAt(i);
                    _neighbourPolys.RemoveAt(i);
                }
                else if (newNT != _neighbourTypes[i])
                {
                    // The neighbour recomputes its side for this wall through AddNeighbour, which
                    // updates an existing entry rather than adding a duplicate.
                    n.AddNeighbour(this);
                    _neighbourTypes[i] = newNT;
                }
            }
        }

        if (needReset)
        {
            // A full rescan also picks up walls that have newly become adjacent, which the loop
            // above cannot find.
            InitWallNeighbour();
        }
        else
        {
            UpdateWallType();
        }
    }

    /// <summary>
    /// Records wall as touching this one, with the side computed from this wall's tile. A wall
    /// already stored only gets its side refreshed, so repeated calls add no duplicates. The look
    /// is recomputed afterwards.
    /// </summary>
    void AddNeighbour(BuildingWall wall)
    {
        SolroVel.NavPoly p = Tile.GetPoly();
        SolroVel.NavPoly np = wall.Tile.GetPoly();
        SolroVel.NavPoly.NeighbourType nt = p.IsNeighbour(np);
        bool bFind = false;
        for (int j = _neighbourWalls.Count - 1; j >= 0; j--)
        {
            if (wall == _neighbourWalls[j])
            {
                bFind = true;
                _neighbourTypes[j] = nt;
            }
        }
        if (!bFind)
        {
            _neighbourTypes.Add(nt);
            _neighbourWalls.Add(wall);
            _neighbourPolys.Add(np);
        }
        UpdateWallType();
    }

    /// <summary>
    /// Removes every entry for wall from the three parallel lists and recomputes the look; for a
    /// wall not stored, only the recompute happens.
    /// </summary>
    void RemoveNeighbour(BuildingWall wall)
    {
        for (int j = _neighbourWalls.Count - 1; j >= 0; j--)
        {
            if (_neighbourWalls[j] == wall)
            {
                _neighbourWalls.RemoveAt(j);
                _neighbourTypes.RemoveAt(j);
                _neighbourPolys.RemoveAt(j);
            }
        }
        UpdateWallType();
    }

    /// <summary>
    /// Rebuilds the links from scratch by testing this wall's tile against every other live wall
    /// that has a tile. It registers this wall with each neighbour found, so both sides agree.
    /// </summary>
    void InitWallNeighbour()
    {
        _neighbourWalls.Clear();
        _neighbourTypes.Clear();
        _neighbourPolys.Clear();
        List<BuildingWall> buildingList = _role.wallList;
        SolroVel.NavPoly p = Tile.GetPoly();
        //BuildingList中 building的肯定是建造后的，不是waiting和moving的，所以无法根据这个建立waiting和moving的连接，
        //WallList中包含waiting和moving的，所以用walllist来检查连接，并且在建造完等状态后连接一次，保证连接到半成品等墙上
        foreach (BuildingWall b in buildingList)
        {
            if (b == this || b.IsDestroyed() || b.Tile == null)
            {
                continue;
            }
            SolroVel.NavPoly np = b.Tile.GetPoly();
            NavPoly.NeighbourType nt = p.IsNeighbour(np);
            if (nt != NavPoly.NeighbourType.Empty)
            {
                b.AddNeighbour(this);
                _neighbourTypes.Add(nt);
                _neighbourWalls.Add(b);
                _neighbourPolys.Add(np);
            }
        }
        UpdateWallType();
    }

    /// <summary>
    /// Chooses the clip suffix and shadow sprite from the set of occupied sides, encoded as one bit
    /// per direction; nothing happens without a tile map.
    /// </summary>
    void UpdateWallType()
    {
        if (_tileMap == null)
        {
            return;
        }
        if (_neighbourTypes.Count == 0)
        {
            PlayClip(BuidingAnimationState.Idle, WallOrientation._none);
            if (_actorShadowSprite)
            {
                _actorShadowSprite.Play("Wall_0");
            }
        }
        else
        {
            int flag = 0;
            foreach (var nt in _neighbourTypes)
            {
                // The & 31 keeps the shift count within an int's 32 bits.
                flag |= (1 << ((int)nt & 31));
            }
            // Bottom and Right together give _Both. Bottom alone gives _LeftEnd if Left is also
            // present or it is the only neighbour, else _Left; Bottom plus Top gives _Left. Right
            // without Bottom mirrors this with Top. Left only, Top only, or Left plus Top give
            // _none.
            if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Bottom)) > 0 && (flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Right)) > 0)
            {
                PlayClip(BuidingAnimationState.Idle, WallOrientation._Both);
            }
            else if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Bottom)) > 0)
            {
                if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Left)) > 0 || NeighbourNum == 1)
                {
                    PlayClip(BuidingAnimationState.Idle, WallOrientation._LeftEnd);
                }
                else
                {
                    PlayClip(BuidingAnimationState.Idle, WallOrientation._Left);
                }
            }
            else if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Right)) > 0)
            {
                if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Top)) > 0 || NeighbourNum == 1)
                {
                    PlayClip(BuidingAnimationState.Idle, WallOrientation._RightEnd);
                }
                else
                {
                    PlayClip(BuidingAnimationState.Idle, WallOrientation._Right);
                }
            }
            else
            {
                PlayClip(BuidingAnimationState.Idle, WallOrientation._none);
            }

            if (_actorShadowSprite)
            {
                // Shadow names list the occupied sides: one neighbour names its side, two name the
                // pair, and four or more use the all-sides sprite.
                if (NeighbourNum == 1)
                {
                    //"Wall_B", "Wall_T", "Wall_R", "Wall_L"
                    if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Bottom)) > 0)
                    {
                        _actorShadowSprite.Play("Wall_B");
                    }
                    else if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Top)) > 0)
                    {
                        _actorShadowSprite.Play("Wall_T");
                    }
                    else if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Right)) > 0)
                    {
                        _actorShadowSprite.Play("Wall_R");
                    }
                    else
                    {
                        _actorShadowSprite.Play("Wall_L");
                    }
                }
                else if (NeighbourNum == 2)
                {
                    //"Wall_BR", "Wall_BL", "Wall_TR", "Wall_TL", "Wall_TB", "Wall_LR"
                    if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Bottom)) > 0 && (flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Right)) > 0)
                    {
                        _actorShadowSprite.Play("Wall_BR");
                    }
                    else if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Bottom)) > 0 && (flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Left)) > 0)
                    {
                        _actorShadowSprite.Play("Wall_BL");
                    }
                    else if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Top)) > 0 && (flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Right)) > 0)
                    {
                        _actorShadowSprite.Play("Wall_TR");
                    }
                    else if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Top)) > 0 && (flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Left)) > 0)
                    {
                        _actorShadowSprite.Play("Wall_TL");
                    }
                    else if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Top)) > 0 && (flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Bottom)) > 0)
                    {
                        _actorShadowSprite.Play("Wall_TB");
                    }
                    else
                    {
                        _actorShadowSprite.Play("Wall_LR");
                    }
                }
                else if (NeighbourNum == 3)
                {
                    //"Wall_TBR", "Wall_TBL", "Wall_TLR", "Wall_BLR" 
                    if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Top)) > 0 && (flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Bottom)) > 0)
                    {
                        // Any three distinct sides include an opposite pair, so either Top and
                        // Bottom or Left and Right is present, and the third side picks the
                        // sprite.
                        if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Right)) > 0)
                        {
                            _actorShadowSprite.Play("Wall_TBR");
                        }
                        else
                        {
                            _actorShadowSprite.Play("Wall_TBL");
                        }
                    }
                    else if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Left)) > 0 && (flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Right)) > 0)
                    {
                        if ((flag & (1 << (int)SolroVel.NavPoly.NeighbourType.Bottom)) > 0)
                        {
                            _actorShadowSprite.Play("Wall_BLR");
                        }
                        else
                        {
                            _actorShadowSprite.Play("Wall_TLR");
                        }
                    }
                }
                else
                {
                    _actorShadowSprite.Play("Wall_TBLR");
                }
            }
        }
    }

    /// <summary>
    /// After a build, places the next wall in the first free direction where the nav mesh reports a
    /// valid building field. A found spot goes through BuildABuildingUnsafe. Otherwise
    /// BuildABuilding gets the last candidate tried, or this wall's own centre when every side is
    /// taken.
    /// </summary>
    void CreateWaitingWall()
    {
        SolroVel.NavPoly p = Tile.GetPoly();
        // Links are rescanned first, so the occupied sides read below are current.
        UpdateWallNeighbour(true);
        Vector3 pos = p.Center;
        bool bFind = false;
        SolroVel.NavMesh navMesh = Level.Instance.gameScene.GetNavMesh();
        // h and w are the tile's size in world units, the step to the next tile along each axis.
        float h = p.CellSize * p.Row;
        float w = p.CellSize * p.Col;
        //查看四个方向是否可以建造
        int validDirFlag = -1;
        // validDirFlag starts with all bits set, and each occupied side's bit is then cleared.
        if (_neighbourTypes.Count > 0)
        {
            foreach (SolroVel.NavPoly.NeighbourType nt in _neighbourTypes)
            {
                validDirFlag &= ~(1 << ((int)nt & 31));
            }
        }
        //测试方向的优先级
        int beginTestDir = (int)SolroVel.NavPoly.NeighbourType.Right;
        // The search starts on the side opposite a single neighbour, on Right when there are none,
        // and on Top when there are several.
        if (_neighbourTypes.Count > 0)
        {
            if (_neighbourTypes.Count == 1)
            {
                switch (_neighbourTypes[0])
                {
                    case SolroVel.NavPoly.NeighbourType.Left: beginTestDir = (int)SolroVel.NavPoly.NeighbourType.Right; break;
                    case SolroVel.NavPoly.NeighbourType.Right: beginTestDir = (int)SolroVel.NavPoly.NeighbourType.Left; break;
                    case SolroVel.NavPoly.NeighbourType.Top: beginTestDir = (int)SolroVel.NavPoly.NeighbourType.Bottom; break;
                    case SolroVel.NavPoly.NeighbourType.Bottom: beginTestDir = (int)SolroVel.NavPoly.NeighbourType.Top; break;
                }
            }
            else
            {
                beginTestDir = (int)SolroVel.NavPoly.NeighbourType.Top;
            }
        }
        // Each step advances one direction value, wrapping from Bottom back to Left. The loop ends
        // on the first valid spot, or after one full cycle back at the start.
        int curDir = beginTestDir;
        while (!bFind)
        {
            if ((validDirFlag & (1 << curDir)) > 0)
            {
                pos = GetContinuePosByNeighbour(p, (SolroVel.NavPoly.NeighbourType)curDir, w, h);
                bFind = navMesh.IsValidBuildingField(pos, p.Row, p.Col, Level.Instance.gameScene.BuildingFlag);
            }
            curDir++;
            if (curDir > (int)SolroVel.NavPoly.NeighbourType.Bottom)
            {
                curDir = (int)SolroVel.NavPoly.NeighbourType.Left;
            }
            if (curDir == beginTestDir)
            {
                break;
            }
        }

        if (bFind)
        {
            Level.Instance.gameScene.BuildABuildingUnsafe(BuildingType, pos);
        }
        else
        {
            Level.Instance.gameScene.BuildABuilding(BuildingType, pos);
        }
    }

    /// <summary>
    /// Offsets np's centre by one tile in direction nt, where Top is +z and Bottom is -z; any other
    /// value returns Vector3.zero.
    /// </summary>
    Vector3 GetContinuePosByNeighbour(SolroVel.NavPoly np, SolroVel.NavPoly.NeighbourType nt, float w, float h)
    {
        Vector3 pos = Vector3.zero;
        switch (nt)
        {
            case SolroVel.NavPoly.NeighbourType.Left: pos = np.Center + new Vector3(-w, 0, 0);  break;
            case SolroVel.NavPoly.NeighbourType.Right: pos = np.Center + new Vector3(w, 0, 0);  break;
            case SolroVel.NavPoly.NeighbourType.Top: pos = np.Center + new Vector3(0, 0, h);  break;
            case SolroVel.NavPoly.NeighbourType.Bottom: pos = np.Center + new Vector3(0, 0, -h);  break;
        }
        return pos;
    }

    /// <summary>
    /// Rebuilds the list of buildings this wall links to. Only a wall with one neighbour, or with
    /// two non-opposite neighbours (an end or a corner), takes part; an isolated wall, a straight
    /// middle wall or a junction leaves the list empty. Each link is stored on both sides.
    /// </summary>
    public void UpdateLinkedBuilding(NavAgent navAgent)
    {
        _linkedInfoList.Clear();
        if (_neighbourWalls.Count == 0 || _neighbourWalls.Count > 2)
        {
            return;
        }
        if (_neighbourWalls.Count == 2)
        {
            if ((_neighbourTypes[0] == SolroVel.NavPoly.NeighbourType.Left && _neighbourTypes[1] == SolroVel.NavPoly.NeighbourType.Right) ||
                (_neighbourTypes[0] == SolroVel.NavPoly.NeighbourType.Right && _neighbourTypes[1] == SolroVel.NavPoly.NeighbourType.Left) ||
                (_neighbourTypes[0] == SolroVel.NavPoly.NeighbourType.Top && _neighbourTypes[1] == SolroVel.NavPoly.NeighbourType.Bottom) ||
                (_neighbourTypes[0] == SolroVel.NavPoly.NeighbourType.Bottom && _neighbourTypes[1] == SolroVel.NavPoly.NeighbourType.Top))
            {
                return;
            }
        }

        List<BuildingBase> buildingList = _role.BuildingList;
        int unWalkFlag = Level.Instance.gameScene.GetFlagByName("wall");
        int canWalkFlag = Level.Instance.gameScene.WalkingFlag;
        SolroVel.NavPoly te;
        for (int i = buildingList.Count - 1; i >= 0; i--)
        {
            BuildingBase b = buildingList[i];
            // Skips other walls, destroyed buildings and ones with no block area; a level-0 alliance
            // center is left out as well.
            if (b.BuildingType == BuildingType || b.IsDestroyed() || b.BlockSize <= 0 || 
                (b.BuildingLevel == 0 && b.BuildingType == (int)AutoGenerate.Type.BuildingType.AllianceCenter))
            {
                continue;
            }
            // fromPt is the point of this wall's block area nearest the building's centre; the
            // distance runs from there to the building's position.
            Vector3 fromPt = GetBlockPoly().GetNearestPoint(b.GetBlockPoly().Center);
            Vector3 toPt = b.GetBlockPoly().Center;
            float dist = (b.Position - fromPt).sqrMagnitude;
            // Compares squared distance with 40 squared: a building 30 units away gives 900 and is
            // kept, one 45 away gives 2025 and is skipped.
            if (dist > 40 * 40)
            {
                continue;
            }
            // A link is made when no intersecting poly lies on the segment, with the wall flag
            // counted as blocking and the walking flag as open.
            if (!navAgent.FindIntersectPoly(fromPt, toPt, unWalkFlag, canWalkFlag, out te))
            {
                _linkedInfoList.Add(new LinkedInfo(b, fromPt, dist));
                b.AddLinkedWallInfo(this, fromPt, dist);
            }
        }
    }

    /// <summary>
    /// A favorite of -1 means any linked building counts; otherwise at least one linked building
    /// must match it.
    /// </summary>
    public bool HasLinkedBuilding(int favorite)
    {
        if (favorite == -1)
        {
            return _linkedInfoList.Count > 0;
        }
        for (int i = _linkedInfoList.Count - 1; i >= 0; i--)
        {
            if (_linkedInfoList[i].building.IsMatchFavorite(favorite))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the live list itself, the same one LinkedBuildings exposes; the next
    /// UpdateLinkedBuilding clears it.
    /// </summary>
    public List<LinkedInfo> GetLinkedInfo()
    {
        return _linkedInfoList;
    }

    /// <summary>
    /// Removes every entry for the building, not just the first.
    /// </summary>
    public void RemoveLinkedBuilding(BuildingBase building)
    {
        for (int i = _linkedInfoList.Count - 1; i >= 0; i--)
        {
            if (_linkedInfoList[i].building == building)
            {
                _linkedInfoList.RemoveAt(i);
            }
        }
    }

    public List<LinkedInfo> LinkedBuildings
    {
        get
        {
            return _linkedInfoList;
        }
    }

    /// <summary>
    /// Orders links by ascending squared distance, nearest first.
    /// </summary>
    static int BuildingDistCompare(LinkedInfo a, LinkedInfo b)
    {
        float distA = a.distSqr;
        float distB = b.distSqr;
        if (distA < distB)
        {
            return -1;
        }
        else if (distA > distB)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
