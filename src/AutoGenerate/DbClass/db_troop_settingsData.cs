/*
 * Holds one configuration row per troop, keyed by the TroopName enum rather than a level. Rows are
 * appended by AddDbData, GetDataList exposes the live list, and GeDbByKey finds a row by a linear
 * scan.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_troop_settings : db_base
    {
        public TroopName TroopName;
        public int HousingSpace;
        public int TrainingTime;
        public int Speed;
        public float Range;
        public int BarracksLevelRequired;
        public TargetType TargetType;
        public DamageType DamageType;
        public Favorite Favorite;
        public BulletName BulletName;
        public int TargetValue;
        public TargetType TroopSelfType;
        public UnitScale TroopUnitScale;
        public float BeatBackRemove;
        public float BeatBackPauseTime;
        public float FavoriteAdvantage;
        public float SizeAdjust;
    } // class db_troop_settings          

    public class db_troop_settings_manager : db_manager_base
    {
        private readonly List<db_troop_settings> _db_troop_settingsList = new List<db_troop_settings>();
        
        public override void AddDbData(db_base data)
        {
            _db_troop_settingsList.Add(data as db_troop_settings);
        }

        public List<db_troop_settings> GetDataList()
        {
            return _db_troop_settingsList;
        }

        /// <summary>
        /// Enum.Equals(object) returns true only when key is a boxed TroopName of the same value. A
        /// boxed int with the matching underlying number does not match and yields null. The first
        /// row for a TroopName wins over later duplicates.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_troop_settingsList)
            {
                if (item.TroopName.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_troop_settings_manager
} // namespace AutoGenerate.DbClass
