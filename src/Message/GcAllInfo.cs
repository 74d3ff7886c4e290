/*
 * Serializes one large network message that holds a player snapshot: a nickname, shield timers,
 * single record macros, nine record arrays, uid counters and trailing counters. WriteImpl pushes
 * the 25 properties into a RudpBuffer through MessageUtil in one fixed order, and ReadImpl pulls
 * them back in exactly that order. The order itself is the wire format, so the two methods must be
 * changed together. Each array goes out as an Int32 count followed by its items, with -1 standing
 * for a null array. Single macros and scalars carry no prefix.
 */
using System;
using UnityEngine;
using Rudp;
using System.Text;
using Message;

namespace Message
{
    /// <summary>
    /// Overrides the message identity (Type, TypeName), the macro factory hook and both halves of
    /// serialization from AbstractNetMessage.
    /// </summary>
    public class GcAllInfo : AbstractNetMessage
    {

        /// <summary>
        /// Leaves every array and macro null and every number zero, which is the state ReadImpl
        /// fills in.
        /// </summary>
        public GcAllInfo() {
        }

        /// <summary>
        /// Stores each argument by reference. The arrays are not copied, so later changes to a
        /// caller's array show up in this message and in what WriteImpl sends.
        /// </summary>
        public GcAllInfo(string NickName, int ShieldLeftTime, int ShieldBuyCdLeftTime, RoleRecordMacro RoleRecord, RecordBuildingInfoMacro[] BuildingRecords, int BuildingMaxUid, RecordResourceProducingMacro[] ResourceProducingRecords, RecordTroopProducingMacro[] TroopProducingRecords, RecordTroopProducedMacro[] TroopProducedRecords, RecordTroopTechnologyMacro TroopTechnologyRecord, RecordSundryMacro[] SundryRecord, int SundryRefreshNum, int SundryMaxUid, AllianceTroopMacro[] AllianceTroop, EventMacro CurrentEvent, AchievementMacro[] AchievementRecords, AchievementDataMacro AchievementData, RecordAdorningMacro[] AdorningRecords, int AdorningMaxUid, RecordTrapInfoMacro[] TrapRecords, bool IsBuildingChanged, int ChallengeCount, long ChallengeCheckTime, int BattleSoul, int Group) {
            this.NickName = NickName;
            this.ShieldLeftTime = ShieldLeftTime;
            this.ShieldBuyCdLeftTime = ShieldBuyCdLeftTime;
            this.RoleRecord = RoleRecord;
            this.BuildingRecords = BuildingRecords;
            this.BuildingMaxUid = BuildingMaxUid;
            this.ResourceProducingRecords = ResourceProducingRecords;
            this.TroopProducingRecords = TroopProducingRecords;
            this.TroopProducedRecords = TroopProducedRecords;
            this.TroopTechnologyRecord = TroopTechnologyRecord;
            this.SundryRecord = SundryRecord;
            this.SundryRefreshNum = SundryRefreshNum;
            this.SundryMaxUid = SundryMaxUid;
            this.AllianceTroop = AllianceTroop;
            this.CurrentEvent = CurrentEvent;
            this.AchievementRecords = AchievementRecords;
            this.AchievementData = AchievementData;
            this.AdorningRecords = AdorningRecords;
            this.AdorningMaxUid = AdorningMaxUid;
            this.TrapRecords = TrapRecords;
            this.IsBuildingChanged = IsBuildingChanged;
            this.ChallengeCount = ChallengeCount;
            this.ChallengeCheckTime = ChallengeCheckTime;
            this.BattleSoul = BattleSoul;
            this.Group = Group;
          }

        /// <summary>
        /// Written and read first. Any field added before it shifts every later field on the wire.
        /// </summary>
        public string NickName { get; set; }
        public int ShieldLeftTime { get; set; }
        public int ShieldBuyCdLeftTime { get; set; }
        public RoleRecordMacro RoleRecord { get; set; }
        /// <summary>
        /// Null and empty are different on the wire. Null is sent as count -1, while an empty array
        /// is sent as count 0 and read back as an empty array.
        /// </summary>
        public RecordBuildingInfoMacro[] BuildingRecords { get; set; }
        public int BuildingMaxUid { get; set; }
        public RecordResourceProducingMacro[] ResourceProducingRecords { get; set; }
        public RecordTroopProducingMacro[] TroopProducingRecords { get; set; }
        public RecordTroopProducedMacro[] TroopProducedRecords { get; set; }
        public RecordTroopTechnologyMacro TroopTechnologyRecord { get; set; }
        public RecordSundryMacro[] SundryRecord { get; set; }
        public int SundryRefreshNum { get; set; }
        public int SundryMaxUid { get; set; }
        public AllianceTroopMacro[] AllianceTroop { get; set; }
        public EventMacro CurrentEvent { get; set; }
        public AchievementMacro[] AchievementRecords { get; set; }
        public AchievementDataMacro AchievementData { get; set; }
        public RecordAdorningMacro[] AdorningRecords { get; set; }
        public int AdorningMaxUid { get; set; }
        public RecordTrapInfoMacro[] TrapRecords { get; set; }
        public bool IsBuildingChanged { get; set; }
        public int ChallengeCount { get; set; }
        /// <summary>
        /// The only 64-bit field. It must be written with WriteInt64 and read with ReadInt64, or
        /// every field after it is misaligned by four bytes.
        /// </summary>
        public long ChallengeCheckTime { get; set; }
        public int BattleSoul { get; set; }
        public int Group { get; set; }


        /**
         * <summary>message type</summary>
         */
        public override short Type {
            // Constant for every instance of this class, whatever the field values.
            get { return 104; }
        }


        /**
         * <summary>message type name</summary>
         */
        public override string TypeName {
            get { return "GC_ALL_INFO"; }
        }

        /**
         * <summary>Create new local macro</summary>
         */
        protected override AbstractMacro NewLocal(short type) {
            // Every type code is rejected with ArgumentException, so this message supplies no
            // local macro classes of its own.
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        /**
         * <summary>Serialize data</summary>
         * 
         * <param name = "buffer">RudpBuffer</param>
         */
        public override void WriteImpl(RudpBuffer buffer) {
			// The field order here must match ReadImpl line for line. Moving, adding or removing
			// one field on only one side corrupts every field read after it.
			MessageUtil.WriteString(buffer, NickName);
			MessageUtil.WriteInt32(buffer, ShieldLeftTime);
			MessageUtil.WriteInt32(buffer, ShieldBuyCdLeftTime);
			// Single macros go straight to WriteMacro with no count prefix, so their null handling
			// is left to MessageUtil.
			MessageUtil.WriteMacro(buffer, RoleRecord);
			// A null array is marked by count -1 with no items following. ReadImpl sees the
			// negative count and skips the array.
			if (BuildingRecords == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				// Count first, then the items in index order. For example, two buildings produce
				// Int32 2 followed by two macros, and an empty array produces only Int32 0.
				MessageUtil.WriteInt32(buffer, BuildingRecords.Length);
				foreach (RecordBuildingInfoMacro item0 in BuildingRecords) {
					MessageUtil.WriteMacro(buffer, item0);
				}
			}
			// Written between two arrays, so it sits after the building items and before the
			// resource-producing count.
			MessageUtil.WriteInt32(buffer, BuildingMaxUid);
			if (ResourceProducingRecords == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, ResourceProducingRecords.Length);
				foreach (RecordResourceProducingMacro item1 in ResourceProducingRecords) {
					MessageUtil.WriteMacro(buffer, item1);
				}
			}
			if (TroopProducingRecords == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, TroopProducingRecords.Length);
				foreach (RecordTroopProducingMacro item2 in TroopProducingRecords) {
					MessageUtil.WriteMacro(buffer, item2);
				}
			}
			if (TroopProducedRecords == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, TroopProducedRecords.Length);
				foreach (RecordTroopProducedMacro item3 in TroopProducedRecords) {
					MessageUtil.WriteMacro(buffer, item3);
				}
			}
			// A lone macro placed between the troop arrays and the sundry array, with no count of
			// its own.
			MessageUtil.WriteMacro(buffer, TroopTechnologyRecord);
			if (SundryRecord == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, SundryRecord.Length);
				foreach (RecordSundryMacro item4 in SundryRecord) {
					MessageUtil.WriteMacro(buffer, item4);
				}
			}
			// These two counters follow the sundry items directly, in this order.
			MessageUtil.WriteInt32(buffer, SundryRefreshNum);
			MessageUtil.WriteInt32(buffer, SundryMaxUid);
			if (AllianceTroop == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, AllianceTroop.Length);
				foreach (AllianceTroopMacro item5 in AllianceTroop) {
					MessageUtil.WriteMacro(buffer, item5);
				}
			}
			// CurrentEvent and, below, AchievementData are single macros, each wedged between
			// array blocks.
			MessageUtil.WriteMacro(buffer, CurrentEvent);
			if (AchievementRecords == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, AchievementRecords.Length);
				foreach (AchievementMacro item6 in AchievementRecords) {
					MessageUtil.WriteMacro(buffer, item6);
				}
			}
			MessageUtil.WriteMacro(buffer, AchievementData);
			if (AdorningRecords == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, AdorningRecords.Length);
				foreach (RecordAdorningMacro item7 in AdorningRecords) {
					MessageUtil.WriteMacro(buffer, item7);
				}
			}
			MessageUtil.WriteInt32(buffer, AdorningMaxUid);
			if (TrapRecords == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, TrapRecords.Length);
				foreach (RecordTrapInfoMacro item8 in TrapRecords) {
					MessageUtil.WriteMacro(buffer, item8);
				}
			}
			// The trailing scalars come in this order: a bool, Int32, Int64, Int32, Int32.
			MessageUtil.WriteBool(buffer, IsBuildingChanged);
			MessageUtil.WriteInt32(buffer, ChallengeCount);
			// Eight bytes, matching the long property.
			MessageUtil.WriteInt64(buffer, ChallengeCheckTime);
			MessageUtil.WriteInt32(buffer, BattleSoul);
			MessageUtil.WriteInt32(buffer, Group);
        }



        /**
         * <summary>Deserialize data</summary>
         * 
         * <param name = "buffer">RudpBuffer</param>
         */
        public override void ReadImpl(RudpBuffer buffer) {
			// Mirrors WriteImpl step for step. Each read consumes exactly what the matching write
			// produced.
			NickName = MessageUtil.ReadString(buffer);
			ShieldLeftTime = MessageUtil.ReadInt32(buffer);
			ShieldBuyCdLeftTime = MessageUtil.ReadInt32(buffer);
			// The cast throws InvalidCastException if the buffer holds a macro of another class at
			// this position.
			RoleRecord = (RoleRecordMacro)MessageUtil.ReadMacro(buffer);
			// Any negative count, not only -1, fails the check below and leaves BuildingRecords
			// unassigned. On a fresh instance it stays null, but on a reused instance it keeps its
			// earlier array.
			int BuildingRecordsLength = MessageUtil.ReadInt32(buffer);
			if (BuildingRecordsLength >= 0) {
				// A count of 0 yields an empty array, not null, which preserves the distinction
				// WriteImpl made.
				BuildingRecords = new RecordBuildingInfoMacro[BuildingRecordsLength];
				for (int i0 = 0; i0 < BuildingRecordsLength; i0++) {
					// Items are filled in index order, so the array order matches the sender's.
					BuildingRecords[i0] = (RecordBuildingInfoMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			// Read only after all building items have been consumed, because WriteImpl put it
			// there.
			BuildingMaxUid = MessageUtil.ReadInt32(buffer);
			int ResourceProducingRecordsLength = MessageUtil.ReadInt32(buffer);
			if (ResourceProducingRecordsLength >= 0) {
				ResourceProducingRecords = new RecordResourceProducingMacro[ResourceProducingRecordsLength];
				for (int i1 = 0; i1 < ResourceProducingRecordsLength; i1++) {
					ResourceProducingRecords[i1] = (RecordResourceProducingMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			int TroopProducingRecordsLength = MessageUtil.ReadInt32(buffer);
			if (TroopProducingRecordsLength >= 0) {
				TroopProducingRecords = new RecordTroopProducingMacro[TroopProducingRecordsLength];
				for (int i2 = 0; i2 < TroopProducingRecordsLength; i2++) {
					TroopProducingRecords[i2] = (RecordTroopProducingMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			int TroopProducedRecordsLength = MessageUtil.ReadInt32(buffer);
			if (TroopProducedRecordsLength >= 0) {
				TroopProducedRecords = new RecordTroopProducedMacro[TroopProducedRecordsLength];
				for (int i3 = 0; i3 < TroopProducedRecordsLength; i3++) {
					TroopProducedRecords[i3] = (RecordTroopProducedMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			// A single macro, read with no count, at the same spot WriteImpl wrote it.
			TroopTechnologyRecord = (RecordTroopTechnologyMacro)MessageUtil.ReadMacro(buffer);
			int SundryRecordLength = MessageUtil.ReadInt32(buffer);
			if (SundryRecordLength >= 0) {
				SundryRecord = new RecordSundryMacro[SundryRecordLength];
				for (int i4 = 0; i4 < SundryRecordLength; i4++) {
					SundryRecord[i4] = (RecordSundryMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			// Both counters are read after the sundry items, in write order.
			SundryRefreshNum = MessageUtil.ReadInt32(buffer);
			SundryMaxUid = MessageUtil.ReadInt32(buffer);
			int AllianceTroopLength = MessageUtil.ReadInt32(buffer);
			if (AllianceTroopLength >= 0) {
				AllianceTroop = new AllianceTroopMacro[AllianceTroopLength];
				for (int i5 = 0; i5 < AllianceTroopLength; i5++) {
					AllianceTroop[i5] = (AllianceTroopMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			// Read between the alliance troops and the achievement count, as written.
			CurrentEvent = (EventMacro)MessageUtil.ReadMacro(buffer);
			int AchievementRecordsLength = MessageUtil.ReadInt32(buffer);
			if (AchievementRecordsLength >= 0) {
				AchievementRecords = new AchievementMacro[AchievementRecordsLength];
				for (int i6 = 0; i6 < AchievementRecordsLength; i6++) {
					AchievementRecords[i6] = (AchievementMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			// Single macro read after the achievement items.
			AchievementData = (AchievementDataMacro)MessageUtil.ReadMacro(buffer);
			int AdorningRecordsLength = MessageUtil.ReadInt32(buffer);
			if (AdorningRecordsLength >= 0) {
				AdorningRecords = new RecordAdorningMacro[AdorningRecordsLength];
				for (int i7 = 0; i7 < AdorningRecordsLength; i7++) {
					AdorningRecords[i7] = (RecordAdorningMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			// Follows the adorning items, as on the write side.
			AdorningMaxUid = MessageUtil.ReadInt32(buffer);
			int TrapRecordsLength = MessageUtil.ReadInt32(buffer);
			if (TrapRecordsLength >= 0) {
				TrapRecords = new RecordTrapInfoMacro[TrapRecordsLength];
				for (int i8 = 0; i8 < TrapRecordsLength; i8++) {
					TrapRecords[i8] = (RecordTrapInfoMacro)MessageUtil.ReadMacro(buffer);
				}
			}
			// The final five reads must keep the bool, Int32, Int64, Int32, Int32 order and widths
			// of WriteImpl.
			IsBuildingChanged = MessageUtil.ReadBool(buffer);
			ChallengeCount = MessageUtil.ReadInt32(buffer);
			ChallengeCheckTime = MessageUtil.ReadInt64(buffer);
			BattleSoul = MessageUtil.ReadInt32(buffer);
			Group = MessageUtil.ReadInt32(buffer);
        }



        /**
         * <summary>Check equals with another object</summary>
         * 
         * <param name = "obj">Another object</param>
         * <returns>Return true if equals another object</returns>
         */
    	public override bool Equals(object obj) 
    	{
    		// The as-cast gives null both for a null argument and for any other type, and both
    		// cases return false.
    		GcAllInfo that = obj as GcAllInfo;
    		if (that == null) {
    			return false;
    		}
    		
    		// The result is whatever IsEquals reports on a new builder. No property is passed to
    		// it here.
    		bool result = new EqualsBuilder()
                .IsEquals;
    		
    		return result;
    	}

    	public override int GetHashCode() 
    	{
    		// The hash is taken from a new HashCodeBuilder with no properties passed to it.
    		return new HashCodeBuilder()
                .HashCode;
    	}
    
    	public override string ToString() 
    	{	
    		// Builds a "GcAllInfo [Name = value, ...]" line with the fields in declaration order.
    		StringBuilder sb = new StringBuilder();
    		sb.Append("GcAllInfo [");
    		
    		sb.Append("NickName = ");
    		sb.Append(NickName);
    		sb.Append(", ");
    		sb.Append("ShieldLeftTime = ");
    		sb.Append(ShieldLeftTime);
    		sb.Append(", ");
    		sb.Append("ShieldBuyCdLeftTime = ");
    		sb.Append(ShieldBuyCdLeftTime);
    		sb.Append(", ");
    		sb.Append("RoleRecord = ");
    		// Macros are appended through their own ToString.
    		sb.Append(RoleRecord);
    		sb.Append(", ");
    		sb.Append("BuildingRecords = ");
    		// Arrays are appended through the array's ToString, which prints the array type name
    		// rather than its items. A null array appends nothing.
    		sb.Append(BuildingRecords);
    		sb.Append(", ");
    		sb.Append("BuildingMaxUid = ");
    		sb.Append(BuildingMaxUid);
    		sb.Append(", ");
    		sb.Append("ResourceProducingRecords = ");
    		sb.Append(ResourceProducingRecords);
    		sb.Append(", ");
    		sb.Append("TroopProducingRecords = ");
    		sb.Append(TroopProducingRecords);
    		sb.Append(", ");
    		sb.Append("TroopProducedRecords = ");
    		sb.Append(TroopProducedRecords);
    		sb.Append(", ");
    		sb.Append("TroopTechnologyRecord = ");
    		sb.Append(TroopTechnologyRecord);
    		sb.Append(", ");
    		sb.Append("SundryRecord = ");
    		sb.Append(SundryRecord);
    		sb.Append(", ");
    		sb.Append("SundryRefreshNum = ");
    		sb.Append(SundryRefreshNum);
    		sb.Append(", ");
    		sb.Append("SundryMaxUid = ");
    		sb.Append(SundryMaxUid);
    		sb.Append(", ");
    		sb.Append("AllianceTroop = ");
    		sb.Append(AllianceTroop);
    		sb.Append(", ");
    		sb.Append("CurrentEvent = ");
    		sb.Append(CurrentEvent);
    		sb.Append(", ");
    		sb.Append("AchievementRecords = ");
    		sb.Append(AchievementRecords);
    		sb.Append(", ");
    		sb.Append("AchievementData = ");
    		sb.Append(AchievementData);
    		sb.Append(", ");
    		sb.Append("AdorningRecords = ");
    		sb.Append(AdorningRecords);
    		sb.Append(", ");
    		sb.Append("AdorningMaxUid = ");
    		sb.Append(AdorningMaxUid);
    		sb.Append(", ");
    		sb.Append("TrapRecords = ");
    		sb.Append(TrapRecords);
    		sb.Append(", ");
    		sb.Append("IsBuildingChanged = ");
    		sb.Append(IsBuildingChanged);
    		sb.Append(", ");
    		sb.Append("ChallengeCount = ");
    		sb.Append(ChallengeCount);
    		sb.Append(", ");
    		sb.Append("ChallengeCheckTime = ");
    		sb.Append(ChallengeCheckTime);
    		sb.Append(", ");
    		sb.Append("BattleSoul = ");
    		sb.Append(BattleSoul);
    		sb.Append(", ");
    		sb.Append("Group = ");
    		// Last field, so no ", " separator follows before the closing bracket.
    		sb.Append(Group);
    		
    		sb.Append("]");
    		return sb.ToString();
    	}
    }
}
