/*
 * Keeps the list of obstacles (sundries) on the map and places new ones at random. CreateNewSundry
 * masks off the tile map, the protected range and, while an event runs, an 80 by 80 square at the
 * origin. It then collects 16 by 16 free blocks on a 4-cell grid and places random obstacle types
 * into randomly chosen blocks, dropping nearby blocks after each one. Records of new obstacles
 * wait in _newSundrys until SyncNewSundry2Server adds them to map data and queues one message.
 * LoadSundry rebuilds obstacles from saved records, and Update and UpdateAnim tick each one.
 */
using System;
using System.Collections.Generic;
using Message;
using AutoGenerate.Data;
using AutoGenerate.Type;
using SolroVel;
using UnityEngine;

/// <summary>
/// 用于管理地图上的障碍物.
/// </summary>
public class SundriesManager {
    /// <summary>
    /// Side length, in cells, of a candidate free block.
    /// </summary>
    private const int _blankSize = 16;

    /// <summary>
    /// _sundryList holds every live obstacle; _newSundrys holds records created since the last
    /// sync.
    /// </summary>
    readonly List<SundryBase> _sundryList = new List<SundryBase>();
    readonly List<RecordSundryMacro> _newSundrys = new List<RecordSundryMacro>();


    public SundriesManager() {
    }

    public void Clean() {
        _sundryList.Clear();
    }

    #region create sundry
    public void CreateNewSundry(int t, Role role, TileMap tileMap) {
        // Records left unsynced from an earlier call are discarded here.
        _newSundrys.Clear();

        int maxNum = 30;
        // The requested count is clamped to 30, and zero or a negative count places nothing.
        if (t > maxNum) {
            t = maxNum;
        }
        int num = t;
        if (num <= 0) {
            return;
        }

        NavMesh navmesh = Level.Instance.gameScene.GetNavMesh();
        int rows = navmesh.BuildRow;
        int cols = navmesh.BuildCol;

        

        //-----------------------
        // 生成可用的空白区域记录.
        List<NavPoly> navPolyList = new List<NavPoly>();
        tileMap.GetPolyList(navPolyList, true);
        // 必须把官方保护区内的格子屏蔽掉，不允许放置野草.
        Level.Instance.ProtectRangeTileMap.GetPolyList(navPolyList, false);

        if (EventManage.Instance.GetEventRun) {
            // While an event runs, the square from (-40, 0, 40) to (40, 0, -40) is also blocked.
            NavPoly poly = NavPoly.CreatePolyByRange(new Vector3(-40, 0, 40), new Vector3(40, 0, -40), navmesh.CellSize, 0);
            navPolyList.Add(poly);
        }

        // A nonzero mask byte marks a cell that cannot take an obstacle.
        byte[] mask = navmesh.GetCellsMasks(navPolyList);
        List<BlankInfo> blanks = new List<BlankInfo>();
        
        int r = 0;
        // Block origins advance 4 columns at a time. When c reaches cols - 16, the scan moves down
        // 4 rows, and it stops once r passes rows - 16, which keeps each block inside the grid.
        for (int c = 0; c < cols; c+=4) {
            if (c == cols - _blankSize) {
                r += 4;
                if (r > rows - _blankSize) {
                    break;
                }
                c = 0;
                continue;
            }
            int i = r * cols + c;
            // An occupied origin cell rules out the block without testing the rest of it.
            if (mask[i] > 0) {
                continue;
            }

            bool isContinue = true;
            int rr = 0;
            // Walks the block row by row. On reaching j == 16 it moves to the next row and starts
            // again at column 0, so every cell of the block is tested.
            for (int j = 0; j <= _blankSize; j++) {
                if (j == _blankSize) {
                    rr++;
                    if (rr == _blankSize) {
                        break;
                    }
                    j = -1;
                    continue;
                }
                int idx = (r + rr) * cols + c + j;
                if (mask[idx] > 0) {
                    isContinue = false;
                    break;
                }
            }

            // The block is recorded only if all 16 by 16 cells are free.
            if (isContinue) {
                blanks.Add(new BlankInfo(r, c));
                continue;
            }
        }

        //------------------------------
        // 生成障碍物.
        int sundryTypeNum = Enum.GetValues(typeof(ObstacleType)).Length;
        int count = Math.Min(num, blanks.Count);
        while (count > 0) {
            count--;

            int i = UnityEngine.Random.Range(0, blanks.Count);
            int row = blanks[i].row;
            int col = blanks[i].col;
            // If there is no cell, or CreateSundry returns null, the block is kept but the attempt
            // still uses up one of count.
            NavCell cell = navmesh.GetBuildingCell(row, col);
            if (cell != null) {
                int sundryType = UnityEngine.Random.Range(1, sundryTypeNum + 1);
                int obstacleSize = GetObstacleDefines(sundryType).ObstacleSize;
                Vector3 pos = Vector3.zero;
                // The position is offset by half the obstacle size from the cell's top-left x and
                // bottom-right z.
                pos.x = cell.TopLeft.x + obstacleSize * 0.5f;
                pos.z = cell.BottomRight.z + obstacleSize * 0.5f;

                SundryBase obstacle = CreateSundry(role, tileMap, pos, sundryType);
                if (obstacle == null) {
                    continue;
                }
                // The id is the current sundry UID, which is then marked as used.
                obstacle.id = UidTool.Instance.GetUIDInfo(UidTool.UIDType.sundry).cursundryUidUid;
                UidTool.Instance.GetUIDInfo(UidTool.UIDType.sundry).UseBuildingUid(obstacle.id);
                obstacle.PutOnNavMesh(navmesh);
                _newSundrys.Add(obstacle.GetSundryRecord());
                blanks.RemoveAt(i);

                // Blocks whose origin lies within obstacleSize rows and columns are removed. For
                // example, a size-4 obstacle at row 20, column 20 removes origins in rows and
                // columns 16 to 24.
                int r1 = row - obstacleSize;
                int c1 = col - obstacleSize;
                int r2 = row + obstacleSize;
                int c2 = col + obstacleSize;

                for (int j = 0; j < blanks.Count; j++) {
                    if (blanks[j].row < r1 || blanks[j].row > r2 || blanks[j].col < c1 || blanks[j].col > c2) {
                        continue;
                    }
                    blanks.RemoveAt(j);
                    // Stepping j back after RemoveAt makes the element shifted into slot j be
                    // checked too.
                    j--;
                }
            }

            // Placement stops early once no free block remains.
            if (blanks.Count == 0) {
                break;
            }
        }
    }

    
    /// <summary>
    /// 把本地刚创建的野草下发到服务器.
    /// 必须是野草加载完毕且起作用之后进行下发，否则会导致下发创建过程中，服务器说野草有问题.
    /// </summary>
    public bool SyncNewSundry2Server() {
        // Returns false when nothing is pending. Otherwise it adds every pending record to the
        // current map data, queues one message and clears the list.
        if (_newSundrys.Count <= 0) {
            return false;
        }

        for (int i = 0; i < _newSundrys.Count; i++) {
            RecordManager.Instance().CurrentMapData.sundryRecords.Add(_newSundrys[i]);
        }

        CgAddRecordSundry msg = new CgAddRecordSundry(MapDataCollection.PlayerId, _newSundrys.ToArray());
        // The message is queued with AddMessage, not sent immediately.
        NetMessageCenter.Instance.AddMessage(msg);
        _newSundrys.Clear();
        return true;
    }
    #endregion

    public SundryBase CreateSundry(Role role, TileMap tileMap, Vector3 pos, int sundryType) {
        // Positions inside tileMap are rejected with null; any other sundry is initialised and
        // added to _sundryList.
        if (tileMap.IsContained(pos, false)) {
            return null;
        }
        SundryBase sundry;
        sundry = new SundryBase(role, tileMap, pos, sundryType, GetObstacleDefines(sundryType).ObstacleSize, GetObstacleDefines(sundryType).BlockSize);
        sundry.Init();
        _sundryList.Add(sundry);
        return sundry;
    }

    public void LoadSundry(Role role, TileMap tileMap, List<RecordSundryMacro> recordSundries) {
        NavMesh navmesh = Level.Instance.gameScene.GetNavMesh();
        // Records whose position CreateSundry rejects are skipped; the others are restored from
        // the record and put on the nav mesh.
        foreach (RecordSundryMacro recordSundry in recordSundries) {
            Vector3 pos = Vector3.zero;
            pos.x = recordSundry.Position_x;
            pos.z = recordSundry.Position_z;
            SundryBase sundry = CreateSundry(role, tileMap, pos, recordSundry.SundryType);
            if (sundry == null) {
                continue;
            }
            sundry.LoadFromRecord(recordSundry);
            sundry.PutOnNavMesh(navmesh);
        }
    }

    public void RemoveSundry(SundryBase sundry) {
        // Only drops the sundry from the list; nothing here removes it from the nav mesh.
        _sundryList.Remove(sundry);
    }


    //-------------------- public
    public List<SundryBase> SundryList {
        get {
            return _sundryList;
        }
    }

    public SundryBase GetSundry(int uid) {
        // Linear search by id that returns the first match, or null.
        for (int i = 0; i < _sundryList.Count; i++) {
            if (_sundryList[i].id != uid) {
                continue;
            }
            return _sundryList[i];
        }
        return null;
    }

    public ObstacleDefines GetObstacleDefines(int sundryType) {
        // The int type is cast to ObstacleType to key the obstacle definition table.
        return CharacterDefineData.Instance.Manager.ObstacleDefinesData.GetPropertyByKeyName((ObstacleType)sundryType);
    }

    public void Update() {
        for (int i = 0; i < _sundryList.Count; i++) {
            _sundryList[i].Run();
        }
    }

    public void UpdateAnim() {
        for (int i = 0; i < _sundryList.Count; i++) {
            _sundryList[i].UpdateAnim();
        }
    }

    //---------- private
    private class BlankInfo {
        public readonly int row;
        public readonly int col;
        public BlankInfo(int row, int col) {
            this.row = row;
            this.col = col;
        }
    }
}
