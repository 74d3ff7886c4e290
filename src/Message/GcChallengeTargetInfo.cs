/*
 * Describes a challenge target as one network message: scalar details about the defender and the
 * battle, four arrays of record macros, and alliance data. WriteImpl and ReadImpl walk the fields
 * in the same fixed order. Each scalar goes through the MessageUtil helper of matching width, and
 * each array is written as an int length prefix followed by its elements via WriteMacro and
 * ReadMacro. The stream carries no field tags, so the byte layout depends entirely on this order
 * and both methods must change together. The full constructor lets a sender build the message
 * directly, and the parameterless one gives a receiver an instance for ReadImpl to fill.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcChallengeTargetInfo : AbstractNetMessage
	{
		public GcChallengeTargetInfo()
		{
		}

		/// <summary>
		/// Assigns each argument straight to its property with no validation. The arrays are kept
		/// as the caller's references, and a null array is stored as null and later sent as length
		/// -1.
		/// </summary>
		public GcChallengeTargetInfo(short BattleId, long DefenderUid, string TargetName, int TargetLevel, int TargetTitle, short Fame_atk_win, short Fame_def_win, short Fame_atk_lose, short Fame_def_lost, RecordBuildingInfoMacro[] RecordBuildingInfoList, RecordSundryMacro[] SundryRecord, RecordAdorningMacro[] AdorningRecords, RecordTrapInfoMacro[] TrapRecords, int ChallengeTime, int WinBattleSoul, int LoseBattleSoul, short Group, int ChallengeCount, long ChallengeCheckTime, long AllianceId, string AllianceName, byte AllianceIconType)
		{
			this.BattleId = BattleId;
			this.DefenderUid = DefenderUid;
			this.TargetName = TargetName;
			this.TargetLevel = TargetLevel;
			this.TargetTitle = TargetTitle;
			this.Fame_atk_win = Fame_atk_win;
			this.Fame_def_win = Fame_def_win;
			this.Fame_atk_lose = Fame_atk_lose;
			this.Fame_def_lost = Fame_def_lost;
			this.RecordBuildingInfoList = RecordBuildingInfoList;
			this.SundryRecord = SundryRecord;
			this.AdorningRecords = AdorningRecords;
			this.TrapRecords = TrapRecords;
			this.ChallengeTime = ChallengeTime;
			this.WinBattleSoul = WinBattleSoul;
			this.LoseBattleSoul = LoseBattleSoul;
			this.Group = Group;
			this.ChallengeCount = ChallengeCount;
			this.ChallengeCheckTime = ChallengeCheckTime;
			this.AllianceId = AllianceId;
			this.AllianceName = AllianceName;
			this.AllianceIconType = AllianceIconType;
		}

		public short BattleId
		{
			get;
			set;
		}

		public long DefenderUid
		{
			get;
			set;
		}

		public string TargetName
		{
			get;
			set;
		}

		public int TargetLevel
		{
			get;
			set;
		}

		public int TargetTitle
		{
			get;
			set;
		}

		/// <summary>
		/// Stored as short, so each of the four fame values must fit in -32768 to 32767. WriteInt16
		/// and ReadInt16 carry them on the wire.
		/// </summary>
		public short Fame_atk_win
		{
			get;
			set;
		}

		public short Fame_def_win
		{
			get;
			set;
		}

		public short Fame_atk_lose
		{
			get;
			set;
		}

		public short Fame_def_lost
		{
			get;
			set;
		}

		/// <summary>
		/// Each of the four record arrays may be null, empty or filled. On a freshly constructed
		/// receiver, a write/read round trip keeps these three states distinct.
		/// </summary>
		public RecordBuildingInfoMacro[] RecordBuildingInfoList
		{
			get;
			set;
		}

		public RecordSundryMacro[] SundryRecord
		{
			get;
			set;
		}

		public RecordAdorningMacro[] AdorningRecords
		{
			get;
			set;
		}

		public RecordTrapInfoMacro[] TrapRecords
		{
			get;
			set;
		}

		public int ChallengeTime
		{
			get;
			set;
		}

		public int WinBattleSoul
		{
			get;
			set;
		}

		public int LoseBattleSoul
		{
			get;
			set;
		}

		/// <summary>
		/// Group is 16 bits on the wire, unlike the int counters around it.
		/// </summary>
		public short Group
		{
			get;
			set;
		}

		public int ChallengeCount
		{
			get;
			set;
		}

		public long ChallengeCheckTime
		{
			get;
			set;
		}

		public long AllianceId
		{
			get;
			set;
		}

		public string AllianceName
		{
			get;
			set;
		}

		/// <summary>
		/// Sent as a single byte, so only values 0 to 255 can be carried.
		/// </summary>
		public byte AllianceIconType
		{
			get;
			set;
		}

		public override short Type
		{
			get
			{
				return 231;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CHALLENGE_TARGET_INFO";
			}
		}
		/// <summary>
		/// No nested macro types are handled here, so every type code reaches the default branch
		/// and throws ArgumentException with the code in its message.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			switch ( type)
			{
				default: throw new System.ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			// The nine leading scalars precede the arrays and must stay in this order, which
			// ReadImpl mirrors read for read.
			MessageUtil.WriteInt16(buffer,this.BattleId);
			MessageUtil.WriteInt64(buffer,this.DefenderUid);
			MessageUtil.WriteString(buffer,this.TargetName);
			MessageUtil.WriteInt32(buffer,this.TargetLevel);
			MessageUtil.WriteInt32(buffer,this.TargetTitle);
			MessageUtil.WriteInt16(buffer,this.Fame_atk_win);
			MessageUtil.WriteInt16(buffer,this.Fame_def_win);
			MessageUtil.WriteInt16(buffer,this.Fame_atk_lose);
			MessageUtil.WriteInt16(buffer,this.Fame_def_lost);
			// Each array is prefixed with its length, or with -1 when it is null. A two-building
			// list, for example, puts 2 in the stream followed by two macro encodings. ReadImpl
			// uses that count to know how many macros to read before the next array.
			if (this.RecordBuildingInfoList == null)
			{
				MessageUtil.WriteInt32(buffer,-1);
			} else 
			{
				MessageUtil.WriteInt32(buffer,this.RecordBuildingInfoList.Length);
				foreach (RecordBuildingInfoMacro item in this.RecordBuildingInfoList)
				{
					MessageUtil.WriteMacro(buffer,item);
				}
			}
			if (this.SundryRecord == null)
			{
				MessageUtil.WriteInt32(buffer,-1);
			} else 
			{
				MessageUtil.WriteInt32(buffer,this.SundryRecord.Length);
				foreach (RecordSundryMacro item in this.SundryRecord)
				{
					MessageUtil.WriteMacro(buffer,item);
				}
			}
			if (this.AdorningRecords == null)
			{
				MessageUtil.WriteInt32(buffer,-1);
			} else 
			{
				MessageUtil.WriteInt32(buffer,this.AdorningRecords.Length);
				foreach (RecordAdorningMacro item in this.AdorningRecords)
				{
					MessageUtil.WriteMacro(buffer,item);
				}
			}
			if (this.TrapRecords == null)
			{
				MessageUtil.WriteInt32(buffer,-1);
			} else 
			{
				MessageUtil.WriteInt32(buffer,this.TrapRecords.Length);
				foreach (RecordTrapInfoMacro item in this.TrapRecords)
				{
					MessageUtil.WriteMacro(buffer,item);
				}
			}
			// The trailing scalars come after all four arrays, so a reader reaches them only after
			// consuming every array element.
			MessageUtil.WriteInt32(buffer,this.ChallengeTime);
			MessageUtil.WriteInt32(buffer,this.WinBattleSoul);
			MessageUtil.WriteInt32(buffer,this.LoseBattleSoul);
			MessageUtil.WriteInt16(buffer,this.Group);
			MessageUtil.WriteInt32(buffer,this.ChallengeCount);
			MessageUtil.WriteInt64(buffer,this.ChallengeCheckTime);
			MessageUtil.WriteInt64(buffer,this.AllianceId);
			MessageUtil.WriteString(buffer,this.AllianceName);
			MessageUtil.WriteByte(buffer,this.AllianceIconType);
		}

		/// <summary>
		/// Reads the buffer in exactly WriteImpl's order and widths. A mismatch in any one read
		/// misaligns every field after it.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer)
		{
			BattleId = MessageUtil.ReadInt16(buffer);
			DefenderUid = MessageUtil.ReadInt64(buffer);
			TargetName = MessageUtil.ReadString(buffer);
			TargetLevel = MessageUtil.ReadInt32(buffer);
			TargetTitle = MessageUtil.ReadInt32(buffer);
			Fame_atk_win = MessageUtil.ReadInt16(buffer);
			Fame_def_win = MessageUtil.ReadInt16(buffer);
			Fame_atk_lose = MessageUtil.ReadInt16(buffer);
			Fame_def_lost = MessageUtil.ReadInt16(buffer);
			// A negative count leaves RecordBuildingInfoList untouched and a count of zero yields
			// an empty array. Otherwise each element is read as a macro and cast to the expected
			// record type, and the cast throws InvalidCastException if a different macro type sits
			// at that position.
			int RecordBuildingInfoList_length = MessageUtil.ReadInt32(buffer);
			if (RecordBuildingInfoList_length >= 0)
			{
				RecordBuildingInfoList = new RecordBuildingInfoMacro [RecordBuildingInfoList_length];
				for ( int i = 0; i < RecordBuildingInfoList_length; i++)
				{
					RecordBuildingInfoList[i] = (RecordBuildingInfoMacro) MessageUtil.ReadMacro(buffer);
				}
			}
			// The same length-then-elements pattern repeats for the sundry, adorning and trap
			// records, in the order WriteImpl wrote them.
			int SundryRecord_length = MessageUtil.ReadInt32(buffer);
			if (SundryRecord_length >= 0)
			{
				SundryRecord = new RecordSundryMacro [SundryRecord_length];
				for ( int i = 0; i < SundryRecord_length; i++)
				{
					SundryRecord[i] = (RecordSundryMacro) MessageUtil.ReadMacro(buffer);
				}
			}
			int AdorningRecords_length = MessageUtil.ReadInt32(buffer);
			if (AdorningRecords_length >= 0)
			{
				AdorningRecords = new RecordAdorningMacro [AdorningRecords_length];
				for ( int i = 0; i < AdorningRecords_length; i++)
				{
					AdorningRecords[i] = (RecordAdorningMacro) MessageUtil.ReadMacro(buffer);
				}
			}
			int TrapRecords_length = MessageUtil.ReadInt32(buffer);
			if (TrapRecords_length >= 0)
			{
				TrapRecords = new RecordTrapInfoMacro [TrapRecords_length];
				for ( int i = 0; i < TrapRecords_length; i++)
				{
					TrapRecords[i] = (RecordTrapInfoMacro) MessageUtil.ReadMacro(buffer);
				}
			}
			// These reads must match the widths WriteImpl used: ChallengeTime, WinBattleSoul,
			// LoseBattleSoul and ChallengeCount as Int32, Group as Int16, and ChallengeCheckTime
			// and AllianceId as Int64.
			ChallengeTime = MessageUtil.ReadInt32(buffer);
			WinBattleSoul = MessageUtil.ReadInt32(buffer);
			LoseBattleSoul = MessageUtil.ReadInt32(buffer);
			Group = MessageUtil.ReadInt16(buffer);
			ChallengeCount = MessageUtil.ReadInt32(buffer);
			ChallengeCheckTime = MessageUtil.ReadInt64(buffer);
			AllianceId = MessageUtil.ReadInt64(buffer);
			AllianceName = MessageUtil.ReadString(buffer);
			AllianceIconType = MessageUtil.ReadByte(buffer);
		}

		public override bool Equals(object obj)
		{
			GcChallengeTargetInfo mObj = obj as GcChallengeTargetInfo;
			if ( mObj == null ) {
				return false;
			}
			bool eq;
			eq = new EqualsBuilder()
				.IsEquals;
			return eq;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder builder = new HashCodeBuilder();
			return builder.HashCode;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("GcChallengeTargetInfo [");
			sb.Append( "BattleId = ");
			sb.Append( this.BattleId);
			sb.Append( ", ");
			sb.Append( "DefenderUid = ");
			sb.Append( this.DefenderUid);
			sb.Append( ", ");
			sb.Append( "TargetName = ");
			sb.Append( this.TargetName);
			sb.Append( ", ");
			sb.Append( "TargetLevel = ");
			sb.Append( this.TargetLevel);
			sb.Append( ", ");
			sb.Append( "TargetTitle = ");
			sb.Append( this.TargetTitle);
			sb.Append( ", ");
			sb.Append( "Fame_atk_win = ");
			sb.Append( this.Fame_atk_win);
			sb.Append( ", ");
			sb.Append( "Fame_def_win = ");
			sb.Append( this.Fame_def_win);
			sb.Append( ", ");
			sb.Append( "Fame_atk_lose = ");
			sb.Append( this.Fame_atk_lose);
			sb.Append( ", ");
			sb.Append( "Fame_def_lost = ");
			sb.Append( this.Fame_def_lost);
			sb.Append( ", ");
			sb.Append( "RecordBuildingInfoList = ");
			sb.Append( this.RecordBuildingInfoList);
			sb.Append( ", ");
			sb.Append( "SundryRecord = ");
			sb.Append( this.SundryRecord);
			sb.Append( ", ");
			sb.Append( "AdorningRecords = ");
			sb.Append( this.AdorningRecords);
			sb.Append( ", ");
			sb.Append( "TrapRecords = ");
			sb.Append( this.TrapRecords);
			sb.Append( ", ");
			sb.Append( "ChallengeTime = ");
			sb.Append( this.ChallengeTime);
			sb.Append( ", ");
			sb.Append( "WinBattleSoul = ");
			sb.Append( this.WinBattleSoul);
			sb.Append( ", ");
			sb.Append( "LoseBattleSoul = ");
			sb.Append( this.LoseBattleSoul);
			sb.Append( ", ");
			sb.Append( "Group = ");
			sb.Append( this.Group);
			sb.Append( ", ");
			sb.Append( "ChallengeCount = ");
			sb.Append( this.ChallengeCount);
			sb.Append( ", ");
			sb.Append( "ChallengeCheckTime = ");
			sb.Append( this.ChallengeCheckTime);
			sb.Append( ", ");
			sb.Append( "AllianceId = ");
			sb.Append( this.AllianceId);
			sb.Append( ", ");
			sb.Append( "AllianceName = ");
			sb.Append( this.AllianceName);
			sb.Append( ", ");
			sb.Append( "AllianceIconType = ");
			sb.Append( this.AllianceIconType);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
