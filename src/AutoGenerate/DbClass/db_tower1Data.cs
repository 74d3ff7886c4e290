/*
 * Defines seven per-level tower tables and seven matching size tables, each paired with a manager
 * that owns one private list. A loader calls AddDbData once per row. Afterwards GetDataList
 * exposes the list itself, and GeDbByKey finds a row by Level with a linear scan. The tower rows
 * share upgrade and combat columns: db_tower2 to db_tower6 add Rate, and db_tower7 adds Rate and
 * PauseTime. Every size row carries the same eleven fields. No manager reads another manager's
 * list, so a tower row and its size row are fetched by two separate lookups.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    /// <summary>
    /// One level of the first tower table; unlike the later tower tables it has no Rate column.
    /// </summary>
    public class db_tower1 : db_base
    {
        /// <summary>
        /// Lookup key for db_tower1_manager. Nothing enforces uniqueness, so a second row with the
        /// same Level is shadowed by the first one added.
        /// </summary>
        public int Level;
        public int Hitpoints;
        public int UpgradingCostGold;
        public int UpgradingTime;
        public int MainBuildingLv;
        public TargetType TargetType;
        public DamageType DamageType;
        public int Dps;
        public int Range;
        public float Radius;
        public int AoeLimit;
        public int Exp;
        public float AttackPerSecond;
    } // class db_tower1          

    public class db_tower1_manager : db_manager_base
    {
        /// <summary>
        /// Keeps rows in insertion order, so GetDataList returns them in the order the loader added
        /// them. The readonly modifier fixes only the reference, not the contents.
        /// </summary>
        private readonly List<db_tower1> _db_tower1List = new List<db_tower1>();
        
        /// <summary>
        /// The as cast yields null instead of throwing when data is another db_base subtype, and
        /// that null is still appended.
        /// </summary>
        public override void AddDbData(db_base data)
        {
            _db_tower1List.Add(data as db_tower1);
        }

        /// <summary>
        /// Returns the live list rather than a copy, so adding, removing or sorting through it
        /// changes what GeDbByKey later searches.
        /// </summary>
        public List<db_tower1> GetDataList()
        {
            return _db_tower1List;
        }

        /// <summary>
        /// Scans from the front and returns the first row whose Level equals key.
        /// int.Equals(object) matches only a boxed int of equal value: key 3 finds Level 3, while
        /// 3L, 3.0f or "3" fall through to null. Any key on an empty list also returns null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower1List)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower1_manager

    /// <summary>
    /// Per-level scale, shadow and position values for the first tower; the layout is identical to
    /// every other size table here.
    /// </summary>
    public class db_tower1Size : db_base
    {
        /// <summary>
        /// Key for db_tower1Size_manager. This list is independent of db_tower1's, so a Level found
        /// there can still return null here.
        /// </summary>
        public int Level;
        public float ScaleX;
        public float ScaleY;
        public float ShadowScaleX;
        public float ShadowScaleY;
        public float ShadowPosX;
        public float ShadowPosY;
        public float ShadowPosZ;
        public float PosX;
        public float PosY;
        public float PosZ;
    } // class db_tower1Size          

    public class db_tower1Size_manager : db_manager_base
    {
        /// <summary>
        /// Separate from _db_tower1List, filled only by this manager's AddDbData.
        /// </summary>
        private readonly List<db_tower1Size> _db_tower1SizeList = new List<db_tower1Size>();
        
        /// <summary>
        /// Same as-cast append as the tower managers; a mismatched subtype adds null.
        /// </summary>
        public override void AddDbData(db_base data)
        {
            _db_tower1SizeList.Add(data as db_tower1Size);
        }

        /// <summary>
        /// Live list; callers share it with GeDbByKey.
        /// </summary>
        public List<db_tower1Size> GetDataList()
        {
            return _db_tower1SizeList;
        }

        /// <summary>
        /// First-match linear search on Level with a boxed int key; returns null on a miss or empty
        /// list.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower1SizeList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower1Size_manager

    /// <summary>
    /// Second tower table: the tower1 layout plus an int Rate column, which db_tower3 to db_tower6
    /// repeat.
    /// </summary>
    public class db_tower2 : db_base
    {
        public int Level;
        public int Hitpoints;
        public int UpgradingCostGold;
        public int UpgradingTime;
        public int MainBuildingLv;
        public TargetType TargetType;
        public DamageType DamageType;
        public int Dps;
        public int Range;
        /// <summary>
        /// Rate is stored beside the float AttackPerSecond; this class holds both values without
        /// relating them.
        /// </summary>
        public int Rate;
        public float Radius;
        public int AoeLimit;
        public int Exp;
        public float AttackPerSecond;
    } // class db_tower2          

    /// <summary>
    /// Manager for db_tower2 rows, built exactly like db_tower1_manager.
    /// </summary>
    public class db_tower2_manager : db_manager_base
    {
        private readonly List<db_tower2> _db_tower2List = new List<db_tower2>();
        
        public override void AddDbData(db_base data)
        {
            // A non-db_tower2 argument is appended as null through the as cast.
            _db_tower2List.Add(data as db_tower2);
        }

        public List<db_tower2> GetDataList()
        {
            // Returns the stored list itself, in insertion order.
            return _db_tower2List;
        }

        /// <summary>
        /// Returns the earliest row whose Level equals a boxed int key, else null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower2List)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower2_manager

    /// <summary>
    /// Size row for tower two, with the same eleven fields as db_tower1Size.
    /// </summary>
    public class db_tower2Size : db_base
    {
        public int Level;
        public float ScaleX;
        public float ScaleY;
        public float ShadowScaleX;
        public float ShadowScaleY;
        public float ShadowPosX;
        public float ShadowPosY;
        public float ShadowPosZ;
        public float PosX;
        public float PosY;
        public float PosZ;
    } // class db_tower2Size          

    /// <summary>
    /// Holds tower two size rows in its own insertion-ordered list.
    /// </summary>
    public class db_tower2Size_manager : db_manager_base
    {
        private readonly List<db_tower2Size> _db_tower2SizeList = new List<db_tower2Size>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower2SizeList.Add(data as db_tower2Size);
        }

        public List<db_tower2Size> GetDataList()
        {
            return _db_tower2SizeList;
        }

        /// <summary>
        /// Linear first-match by Level; keys of any type other than int never match.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower2SizeList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower2Size_manager

    /// <summary>
    /// Third tower table, laid out like db_tower2 including Rate.
    /// </summary>
    public class db_tower3 : db_base
    {
        public int Level;
        public int Hitpoints;
        public int UpgradingCostGold;
        public int UpgradingTime;
        public int MainBuildingLv;
        public TargetType TargetType;
        public DamageType DamageType;
        public int Dps;
        public int Range;
        public int Rate;
        public float Radius;
        public int AoeLimit;
        public int Exp;
        public float AttackPerSecond;
    } // class db_tower3          

    /// <summary>
    /// Manager for db_tower3 rows; lookup, storage and list exposure match db_tower2_manager.
    /// </summary>
    public class db_tower3_manager : db_manager_base
    {
        private readonly List<db_tower3> _db_tower3List = new List<db_tower3>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower3List.Add(data as db_tower3);
        }

        public List<db_tower3> GetDataList()
        {
            return _db_tower3List;
        }

        /// <summary>
        /// First row with matching Level wins; null when absent.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower3List)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower3_manager

    /// <summary>
    /// Size row for tower three, same fields as the other size tables.
    /// </summary>
    public class db_tower3Size : db_base
    {
        public int Level;
        public float ScaleX;
        public float ScaleY;
        public float ShadowScaleX;
        public float ShadowScaleY;
        public float ShadowPosX;
        public float ShadowPosY;
        public float ShadowPosZ;
        public float PosX;
        public float PosY;
        public float PosZ;
    } // class db_tower3Size          

    /// <summary>
    /// Keeps tower three size rows apart from the db_tower3 list.
    /// </summary>
    public class db_tower3Size_manager : db_manager_base
    {
        private readonly List<db_tower3Size> _db_tower3SizeList = new List<db_tower3Size>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower3SizeList.Add(data as db_tower3Size);
        }

        public List<db_tower3Size> GetDataList()
        {
            return _db_tower3SizeList;
        }

        /// <summary>
        /// Scans by Level with int.Equals(object); a miss returns null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower3SizeList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower3Size_manager

    /// <summary>
    /// Fourth tower table, same columns as db_tower2.
    /// </summary>
    public class db_tower4 : db_base
    {
        public int Level;
        public int Hitpoints;
        public int UpgradingCostGold;
        public int UpgradingTime;
        public int MainBuildingLv;
        public TargetType TargetType;
        public DamageType DamageType;
        public int Dps;
        public int Range;
        public int Rate;
        public float Radius;
        public int AoeLimit;
        public int Exp;
        public float AttackPerSecond;
    } // class db_tower4          

    /// <summary>
    /// Manager for db_tower4 rows; AddDbData appends and GeDbByKey scans the same list.
    /// </summary>
    public class db_tower4_manager : db_manager_base
    {
        private readonly List<db_tower4> _db_tower4List = new List<db_tower4>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower4List.Add(data as db_tower4);
        }

        public List<db_tower4> GetDataList()
        {
            return _db_tower4List;
        }

        /// <summary>
        /// Linear search by Level; earlier duplicates win.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower4List)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower4_manager

    /// <summary>
    /// Size row for tower four.
    /// </summary>
    public class db_tower4Size : db_base
    {
        public int Level;
        public float ScaleX;
        public float ScaleY;
        public float ShadowScaleX;
        public float ShadowScaleY;
        public float ShadowPosX;
        public float ShadowPosY;
        public float ShadowPosZ;
        public float PosX;
        public float PosY;
        public float PosZ;
    } // class db_tower4Size          

    /// <summary>
    /// Holds tower four size rows in insertion order.
    /// </summary>
    public class db_tower4Size_manager : db_manager_base
    {
        private readonly List<db_tower4Size> _db_tower4SizeList = new List<db_tower4Size>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower4SizeList.Add(data as db_tower4Size);
        }

        public List<db_tower4Size> GetDataList()
        {
            return _db_tower4SizeList;
        }

        /// <summary>
        /// First-match by Level, null otherwise.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower4SizeList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower4Size_manager

    /// <summary>
    /// Fifth tower table, same columns as db_tower2.
    /// </summary>
    public class db_tower5 : db_base
    {
        public int Level;
        public int Hitpoints;
        public int UpgradingCostGold;
        public int UpgradingTime;
        public int MainBuildingLv;
        public TargetType TargetType;
        public DamageType DamageType;
        public int Dps;
        public int Range;
        public int Rate;
        public float Radius;
        public int AoeLimit;
        public int Exp;
        public float AttackPerSecond;
    } // class db_tower5          

    /// <summary>
    /// Manager for db_tower5 rows, structured like the other tower managers.
    /// </summary>
    public class db_tower5_manager : db_manager_base
    {
        private readonly List<db_tower5> _db_tower5List = new List<db_tower5>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower5List.Add(data as db_tower5);
        }

        public List<db_tower5> GetDataList()
        {
            return _db_tower5List;
        }

        /// <summary>
        /// Returns the first row whose Level equals a boxed int key, else null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower5List)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower5_manager

    /// <summary>
    /// Size row for tower five.
    /// </summary>
    public class db_tower5Size : db_base
    {
        public int Level;
        public float ScaleX;
        public float ScaleY;
        public float ShadowScaleX;
        public float ShadowScaleY;
        public float ShadowPosX;
        public float ShadowPosY;
        public float ShadowPosZ;
        public float PosX;
        public float PosY;
        public float PosZ;
    } // class db_tower5Size          

    /// <summary>
    /// Holds tower five size rows.
    /// </summary>
    public class db_tower5Size_manager : db_manager_base
    {
        private readonly List<db_tower5Size> _db_tower5SizeList = new List<db_tower5Size>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower5SizeList.Add(data as db_tower5Size);
        }

        public List<db_tower5Size> GetDataList()
        {
            return _db_tower5SizeList;
        }

        /// <summary>
        /// First-match by Level on the size list only.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower5SizeList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower5Size_manager

    /// <summary>
    /// Sixth tower table, same columns as db_tower2.
    /// </summary>
    public class db_tower6 : db_base
    {
        public int Level;
        public int Hitpoints;
        public int UpgradingCostGold;
        public int UpgradingTime;
        public int MainBuildingLv;
        public TargetType TargetType;
        public DamageType DamageType;
        public int Dps;
        public int Range;
        public int Rate;
        public float Radius;
        public int AoeLimit;
        public int Exp;
        public float AttackPerSecond;
    } // class db_tower6          

    /// <summary>
    /// Manager for db_tower6 rows.
    /// </summary>
    public class db_tower6_manager : db_manager_base
    {
        private readonly List<db_tower6> _db_tower6List = new List<db_tower6>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower6List.Add(data as db_tower6);
        }

        public List<db_tower6> GetDataList()
        {
            return _db_tower6List;
        }

        /// <summary>
        /// Linear first-match by Level; null on a miss.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower6List)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower6_manager

    /// <summary>
    /// Size row for tower six.
    /// </summary>
    public class db_tower6Size : db_base
    {
        public int Level;
        public float ScaleX;
        public float ScaleY;
        public float ShadowScaleX;
        public float ShadowScaleY;
        public float ShadowPosX;
        public float ShadowPosY;
        public float ShadowPosZ;
        public float PosX;
        public float PosY;
        public float PosZ;
    } // class db_tower6Size          

    /// <summary>
    /// Holds tower six size rows.
    /// </summary>
    public class db_tower6Size_manager : db_manager_base
    {
        private readonly List<db_tower6Size> _db_tower6SizeList = new List<db_tower6Size>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower6SizeList.Add(data as db_tower6Size);
        }

        public List<db_tower6Size> GetDataList()
        {
            return _db_tower6SizeList;
        }

        /// <summary>
        /// First-match by Level; a non-int key returns null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower6SizeList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower6Size_manager

    /// <summary>
    /// Seventh tower table: the db_tower2 layout plus a trailing PauseTime float.
    /// </summary>
    public class db_tower7 : db_base
    {
        public int Level;
        public int Hitpoints;
        public int UpgradingCostGold;
        public int UpgradingTime;
        public int MainBuildingLv;
        public TargetType TargetType;
        public DamageType DamageType;
        public int Dps;
        public int Range;
        public int Rate;
        public float Radius;
        public int AoeLimit;
        public int Exp;
        public float AttackPerSecond;
        /// <summary>
        /// PauseTime appears only in this tower table; the other six tower rows have no such
        /// column.
        /// </summary>
        public float PauseTime;
    } // class db_tower7          

    /// <summary>
    /// Manager for db_tower7 rows; nothing here reads PauseTime, it is only stored.
    /// </summary>
    public class db_tower7_manager : db_manager_base
    {
        private readonly List<db_tower7> _db_tower7List = new List<db_tower7>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower7List.Add(data as db_tower7);
        }

        public List<db_tower7> GetDataList()
        {
            return _db_tower7List;
        }

        /// <summary>
        /// Returns the first row whose Level equals key, or null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower7List)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower7_manager

    /// <summary>
    /// Size row for tower seven.
    /// </summary>
    public class db_tower7Size : db_base
    {
        public int Level;
        public float ScaleX;
        public float ScaleY;
        public float ShadowScaleX;
        public float ShadowScaleY;
        public float ShadowPosX;
        public float ShadowPosY;
        public float ShadowPosZ;
        public float PosX;
        public float PosY;
        public float PosZ;
    } // class db_tower7Size          

    /// <summary>
    /// Holds tower seven size rows in insertion order.
    /// </summary>
    public class db_tower7Size_manager : db_manager_base
    {
        private readonly List<db_tower7Size> _db_tower7SizeList = new List<db_tower7Size>();
        
        public override void AddDbData(db_base data)
        {
            _db_tower7SizeList.Add(data as db_tower7Size);
        }

        public List<db_tower7Size> GetDataList()
        {
            return _db_tower7SizeList;
        }

        /// <summary>
        /// First-match by Level over the tower seven size list.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_tower7SizeList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_tower7Size_manager
} // namespace AutoGenerate.DbClass
