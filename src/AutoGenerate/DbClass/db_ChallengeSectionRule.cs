/*
 * Holds one challenge section row; the manager keys these by SectionType rather than OrderId.
 */
using System;

namespace AutoGenerate.DbClass
{
	public class db_ChallengeSectionRule : db_base
	{
		public int OrderId;
		public AutoGenerate.Type.ChallengeSectionType SectionType;
		public int LimitFameFloor;
		public int LimitFameCeiling;
		public int BonusSoulLose;
		public int BonusSoulWin;
        
        public db_ChallengeSectionRule()
        {
        }
	} 
}
