/*
 * Collects rune_make_rule rows into db_manager, rebuilds RuneMakeRuleList from them, and looks
 * rules up by BaseRuneLevel. Serialize writes a short count and then each rule; DeSerialize reads
 * them back in that same order into a new list, leaving db_manager untouched.
 */
namespace AutoGenerate.DataParserHelper
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    using AutoGenerate.Data;
    using AutoGenerate.DbClass;
    [Serializable]
    public class RuneMakeRuleData : DataBase
    {      
        public rune_make_rule_manager db_manager = new rune_make_rule_manager();      
        public List<RuneMakeRule> RuneMakeRuleList = new List<RuneMakeRule>();

        public RuneMakeRuleData()
        {
        }
        public RuneMakeRuleData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // The typed loop variable makes C# cast each db_base; a wrong-typed element throws
            // InvalidCastException after earlier rows were already added.
            foreach (rune_make_rule dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            // Clear then refill, so repeated calls reflect db_manager's current contents rather
            // than piling up entries.
            RuneMakeRuleList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                RuneMakeRule tmpData = new RuneMakeRule();
                tmpData.FillByDb(dbData);
                RuneMakeRuleList.Add(tmpData);
            }           
        }

        public RuneMakeRule GetPropertyByKeyName(int key)
        {
            // Only the first rule with the given BaseRuneLevel is returned; others sharing that
            // level are unreachable through this method.
            var property = RuneMakeRuleList.Find((tmp) =>
            {
                return tmp.BaseRuneLevel == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            RecordHelper.WriteShort(stream, (short)RuneMakeRuleList.Count);
            foreach (RuneMakeRule sub in RuneMakeRuleList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            // A negative count read here makes the loop run zero times, leaving an empty list.
            int count = (int)RecordHelper.ReadShort(stream);
            RuneMakeRuleList = new List<RuneMakeRule>();
            for (int i = 0; i < count; ++i)
            {
                RuneMakeRule sub = new RuneMakeRule();
                sub.DeSerialize(stream);
                RuneMakeRuleList.Add(sub);
            }            
        }       

    }
}
