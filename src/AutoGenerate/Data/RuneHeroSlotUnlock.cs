/*
 * Holds the unlock rule for one hero rune slot: the slot id, the hero level it requires and its
 * cost. It is copied from a rune_hero_slot_unlock record and written or read as three ints in that
 * order.
 */
using System.IO;
using AutoGenerate.DbClass;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class RuneHeroSlotUnlock : PropertyBase
	{
		/// <summary>
		/// 【int】英雄卡槽
		/// </summary>
		public int HeroRuneSlotId;		
		/// <summary>
		/// 【int】英雄解锁等级
		/// </summary>
		public int UnlockLevel;		
		/// <summary>
		/// 【int】花费石
		/// </summary>
		public int UnlockCoseSoul;		
		public RuneHeroSlotUnlock()
		{
		}
		public void FillByDb(db_base data)
		{
			// A db_base of another type makes the as cast yield null, and the next line throws.
			rune_hero_slot_unlock dbInfo = data as rune_hero_slot_unlock;
			this.HeroRuneSlotId = dbInfo.HeroRuneSlotId;
			this.UnlockLevel = dbInfo.UnlockLevel;
			this.UnlockCoseSoul = dbInfo.UnlockCoseSoul;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.HeroRuneSlotId);
			RecordHelper.WriteInt(stream,this.UnlockLevel);
			RecordHelper.WriteInt(stream,this.UnlockCoseSoul);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.HeroRuneSlotId = RecordHelper.ReadInt(stream);
			this.UnlockLevel = RecordHelper.ReadInt(stream);
			this.UnlockCoseSoul = RecordHelper.ReadInt(stream);
		}
	}
}
