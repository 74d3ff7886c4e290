/*
 * Exercises the navigation mesh and its path query, building meshes the way the scenes build them.
 * Helpers make a 192 by 192 mesh with four named flags and lay a square tile of one flag. Each
 * tile's cut is processed at once. Another helper runs the full path steps over ground and
 * building polys: snap the start, locate the end, search, and produce points. The tests cover
 * detours around a block, enclosed targets, straight corridors, freeing a removed tile, free-field
 * search and the node pool past 255 entries.
 */
using System.Collections.Generic;
using SolroVel;
using SolroVel.Detour;
using UnityEngine;
using Xunit;

public class NavMeshTests
{
    // SceneMapConfig: 192 x 192 cells of 1, building cells of 4.
    const int MapCells = 192, CellSize = 1, BuildCellSize = 4;

    // The scene's map as SceneBase.Init makes it, with the flags the scenes define.
    static NavMesh MakeMesh()
    {
        var defines = new[]
        {
            new FieldFlagInfo { name = "ground" }, new FieldFlagInfo { name = "building" },
            new FieldFlagInfo { name = "wall" }, new FieldFlagInfo { name = "block" },
        };
        var navMesh = new NavMesh();
        // The last argument is building cells per map cell: 4 / 1 = 4 here.
        navMesh.Init(Vector3.zero, MapCells, MapCells, CellSize, defines, BuildCellSize / CellSize);
        return navMesh;
    }

    // A tile's poly as Tile makes it, laid on the mesh as SceneBase.PutingTileOnNavMesh does.
    static NavPoly PutTile(NavMesh navMesh, Vector3 pos, int row, int col, string flagName)
    {
        var poly = NavPoly.CreateNavPoly();
        poly.InitWithStartPos(pos, row, col, CellSize);
        poly.SetFlag(navMesh.GetFlagByName(flagName), false);
        navMesh.SeparationPolyByFlagPloy(poly);
        // SeparationPolyByFlagPloy only queues the cut; this call applies it, as
        // RemovedBuildingFreesItsCells shows.
        navMesh.ProcessCurrentSeparationList(true);
        return poly;
    }

    static int WalkingFlag(NavMesh navMesh)
    {
        // Flags are OR-ed into a mask, so paths may cross ground and building polys. Wall and
        // block bits are not in it.
        return navMesh.GetFlagByName("ground") | navMesh.GetFlagByName("building");
    }

    // The steps of NavAgent.FindPath: start snapped to the mesh, end inside a poly, search, points.
    static List<Vector3> FindPath(NavMesh navMesh, Vector3 start, Vector3 end)
    {
        var flag = WalkingFlag(navMesh);
        var query = new DtNavMeshQuery(navMesh);
        var filter = new DtQueryFilter(flag, 0);
        NavPoly startPoly, endPoly;
        // The start is moved onto the nearest walkable poly, while the end must lie inside one. A
        // missing poly or a failed search returns null, which TargetInsideWallsHasNoPath relies
        // on.
        query.FindNearestPoly(start, flag, true, out start, out startPoly);
        query.FindPoly(end, flag, out end, out endPoly);
        var path = new List<NavPoly>();
        if (startPoly == null || endPoly == null || !query.FindPath(startPoly, endPoly, start, end, filter, path))
        {
            return null;
        }

        var pts = new List<Vector3>();
        // The int list is an output this helper does not read.
        query.GetPathPoints(start, end, path, pts, new List<int>(), filter);
        return pts;
    }

    static float Length(List<Vector3> pts)
    {
        var len = 0f;
        // Sums segment lengths; zero or one point gives 0.
        for (var i = 0; i + 1 < pts.Count; ++i)
        {
            len += (pts[i + 1] - pts[i]).magnitude;
        }

        return len;
    }

    [Fact]
    public void PathAcrossTheMapGoesAroundABuilding()
    {
        var navMesh = MakeMesh();
        PutTile(navMesh, Vector3.zero, 12, 12, "building");
        // The 12x12 building stays walkable. Only the 8x8 block laid over its center must be
        // avoided.
        var block = PutTile(navMesh, Vector3.zero, 8, 8, "block");

        var pts = FindPath(navMesh, new Vector3(-90, 0, 0), new Vector3(90, 0, 0));

        Assert.NotNull(pts);
        for (var i = 0; i + 1 < pts.Count; ++i)
        {
            // Samples each segment at steps of 0.05, so a segment cutting through the block is
            // caught even if its end points are outside.
            for (var t = 0f; t <= 1f; t += 0.05f)
            {
                Assert.False(block.IsInPoly(Vector3.Lerp(pts[i], pts[i + 1], t), -0.01f));
            }
        }

        // Around the 8x8 block: no shorter than the taut line past its corners, and close to it.
        var taut = 2 * Mathf.Sqrt(86 * 86 + 4 * 4) + 8;
        // Worked number: 2 * sqrt(86*86 + 4*4) + 8 = 2 * 86.093 + 8 = about 180.19. That is from x
        // = -90 to the corner at x = -4, z = 4, along the 8-long side, then on to x = 90.
        Assert.InRange(Length(pts), taut - 0.01f, taut + 0.5f);
    }

    [Fact]
    public void TargetInsideWallsHasNoPath()
    {
        var navMesh = MakeMesh();
        // x runs -20, -16, ..., 20, which is 11 steps of 4x4 wall tiles on each of the four sides
        // of a square ring around the origin.
        for (var x = -20; x <= 20; x += 4)
        {
            PutTile(navMesh, new Vector3(x, 0, 20), 4, 4, "wall");
            PutTile(navMesh, new Vector3(x, 0, -20), 4, 4, "wall");
            PutTile(navMesh, new Vector3(-20, 0, x), 4, 4, "wall");
            PutTile(navMesh, new Vector3(20, 0, x), 4, 4, "wall");
        }

        // The origin is shut in by the ring, so no path exists. z = 40 lies outside the ring and
        // stays reachable.
        Assert.Null(FindPath(navMesh, new Vector3(-90, 0, 0), Vector3.zero));
        Assert.NotNull(FindPath(navMesh, new Vector3(-90, 0, 0), new Vector3(0, 0, 40)));
    }

    [Fact]
    public void CorridorPathIsStraight()
    {
        var navMesh = MakeMesh();
        // Walls span z 2 to 4 and -4 to -2 along x -40 to 40, leaving a walkable corridor from z =
        // -2 to 2.
        navMesh.SeparationPolyByFlagPloy(NavPoly.CreatePolyByRange(new Vector3(-40, 0, 4), new Vector3(40, 0, 2), 1, navMesh.GetFlagByName("wall")));
        navMesh.SeparationPolyByFlagPloy(NavPoly.CreatePolyByRange(new Vector3(-40, 0, -2), new Vector3(40, 0, -4), 1, navMesh.GetFlagByName("wall")));
        // Building floor in two stretches splits the corridor into several polys.
        navMesh.SeparationPolyByFlagPloy(NavPoly.CreatePolyByRange(new Vector3(-20, 0, 2), new Vector3(0, 0, -2), 1, navMesh.GetFlagByName("building")));
        navMesh.SeparationPolyByFlagPloy(NavPoly.CreatePolyByRange(new Vector3(20, 0, 2), new Vector3(40, 0, -2), 1, navMesh.GetFlagByName("building")));
        navMesh.ProcessCurrentSeparationList(true);
        // Start and end sit on opposite sides of the corridor, each 1.5 from its center line, so
        // the straight line between them stays inside.
        var start = new Vector3(-35, 0, 1.5f);
        var end = new Vector3(35, 0, -1.5f);

        var pts = FindPath(navMesh, start, end);

        Assert.True(pts.Count > 3);
        // The path has several points, yet its length equals the straight distance sqrt(70*70 +
        // 3*3), about 70.06, to three decimals. Splitting the corridor into polys must add no
        // bends.
        Assert.Equal((end - start).magnitude, Length(pts), 3);
    }

    [Fact]
    public void RemovedBuildingFreesItsCells()
    {
        var navMesh = MakeMesh();
        var building = PutTile(navMesh, Vector3.zero, 12, 12, "block");
        // Copied before freeing, so every old poly can be checked for destruction afterwards.
        var oldPolys = new List<NavPoly>(navMesh.NavPolys);
        Assert.False(navMesh.IsValidBuildingField(Vector3.zero, 12, 12, navMesh.GetFlagByName("block")));

        // SceneBase.RemoveTileOnNavMesh: a flag-0 copy gives the ground back.
        var freed = NavPoly.CreatePolyByPoly(building);
        freed.SetFlag(0, true);
        navMesh.SeparationPolyByFlagPloy(freed);
        // Only queued so far: the separation stays incomplete until it is processed.
        Assert.False(navMesh.IsSeparationPolyComplete());
        navMesh.ProcessCurrentSeparationList(false);

        Assert.True(navMesh.IsSeparationPolyComplete());
        Assert.True(oldPolys.TrueForAll(p => p.IsDestroyed()));
        // With the tile gone the ground merges back into one poly, and the crossing from -90 to 90
        // is a straight 180.
        Assert.Equal(1, navMesh.GetPolyListCount());
        Assert.Equal(180f, Length(FindPath(navMesh, new Vector3(-90, 0, 0), new Vector3(90, 0, 0))), 3);
    }

    [Fact]
    public void FreeFieldSearchSkipsOccupiedCells()
    {
        var navMesh = MakeMesh();
        var flag = navMesh.GetFlagByName("building");
        PutTile(navMesh, new Vector3(2, 0, -2), 12, 12, "building");
        Vector3 center;

        Assert.False(navMesh.CanPutdown(new Vector3(2, 0, -2), null, 12, 12, flag));
        Assert.True(navMesh.GetNearestFreeBuildingFieldCenter(new Vector3(2, 0, -2), null, 12, 12, out center, flag));

        Assert.True(navMesh.IsValidBuildingField(center, 12, 12, flag));
        // The found center lies 12, one tile width, from (2, -2) on its farther axis, so the free
        // field sits right beside the occupied one.
        Assert.Equal(12f, Mathf.Max(Mathf.Abs(center.x - 2), Mathf.Abs(center.z + 2)), 3);
    }

    // A search past 255 nodes, in the pool DtNavMeshQuery makes: every claimed node is found again.
    [Fact]
    public void NodePoolFindsNodesPastIndex255()
    {
        // 300 polys each claim a node, more than 256, so the lookups must still work once indices
        // pass 255.
        var pool = new DtNodePool(1024, 256);
        var polys = new List<NavPoly>();
        for (var i = 0; i < 300; ++i)
        {
            polys.Add(NavPoly.CreateNavPoly());
            pool.GetNode(polys[i]);
        }

        foreach (var poly in polys)
        {
            Assert.NotNull(pool.FindNode(poly));
        }
    }
}
