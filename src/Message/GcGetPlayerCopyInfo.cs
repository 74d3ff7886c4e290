/*
 * Carries a snapshot of a player: a 64-bit id, name, level, title, fame, group, alliance id,
 * alliance name and alliance icon byte. Three record arrays follow, for buildings, sundries and
 * adornings. WriteImpl sends the nine scalar fields in declaration order and then each array
 * behind a 32-bit count, with -1 for null. ReadImpl reads in exactly the same order, so any field
 * added, removed or moved must change in both methods together, or every later field is read from
 * the wrong bytes.
 */
using System;
using System.Text;

using Rudp;

namespace Message
{
	public class GcGetPlayerCopyInfo : AbstractNetMessage
	{
		public GcGetPlayerCopyInfo ()
		{
		}

		/// <summary>
		/// Assigns all twelve properties in wire order. The arrays are stored by reference, so
		/// later changes to a caller's array show up in this message.
		/// </summary>
		public GcGetPlayerCopyInfo ( long Uid, string PlayerName, int PlayerLevel, int PlayerTitle, int PlayerFame, int Group, long AllianceId, string AllianceName, byte AllianceIconType, RecordBuildingInfoMacro[] BuildingRecords, RecordSundryMacro[] SundryRecord, RecordAdorningMacro[] AdorningRecords)
		{
			this.Uid = Uid;
			this.PlayerName = PlayerName;
			this.PlayerLevel = PlayerLevel;
			this.PlayerTitle = PlayerTitle;
			this.PlayerFame = PlayerFame;
			this.Group = Group;
			this.AllianceId = AllianceId;
			this.AllianceName = AllianceName;
			this.AllianceIconType = AllianceIconType;
			this.BuildingRecords = BuildingRecords;
			this.SundryRecord = SundryRecord;
			this.AdorningRecords = AdorningRecords;
		}
		
		public long Uid { get; set; }
		public string PlayerName { get; set; }
		public int PlayerLevel { get; set; }
		public int PlayerTitle { get; set; }
		public int PlayerFame { get; set; }
		public int Group { get; set; }
		public long AllianceId { get; set; }
		public string AllianceName { get; set; }
		public byte AllianceIconType { get; set; }
		public RecordBuildingInfoMacro[] BuildingRecords { get; set; }
		public RecordSundryMacro[] SundryRecord { get; set; }
		public RecordAdorningMacro[] AdorningRecords { get; set; }

		public override short Type {
			get {
				return 241;
			}
		}
		
		public override string TypeName {
			get {
				return "GC_GET_PLAYER_COPY_INFO";
			}
		}
		
		/// <summary>
		/// Throws ArgumentException for every type number, so this message builds no local macro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{

			// Uid and AllianceId are 64-bit, while level, title, fame and group are 32-bit. The
			// write method chosen for each field must match its read in ReadImpl.
			MessageUtil.WriteInt64(buffer, Uid);

			MessageUtil.WriteString(buffer, PlayerName);

			MessageUtil.WriteInt32(buffer, PlayerLevel);

			MessageUtil.WriteInt32(buffer, PlayerTitle);

			MessageUtil.WriteInt32(buffer, PlayerFame);

			MessageUtil.WriteInt32(buffer, Group);

			MessageUtil.WriteInt64(buffer, AllianceId);

			MessageUtil.WriteString(buffer, AllianceName);

			MessageUtil.WriteByte(buffer, AllianceIconType);

			// All three arrays follow the same pattern: -1 for null, otherwise the length and then
			// one WriteMacro call per element.
			if (BuildingRecords == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, BuildingRecords.Length);
				foreach (RecordBuildingInfoMacro s1 in BuildingRecords) {
					MessageUtil.WriteMacro(buffer, s1);
				}
			}

			if (SundryRecord == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, SundryRecord.Length);
				foreach (RecordSundryMacro s2 in SundryRecord) {
					MessageUtil.WriteMacro(buffer, s2);
				}
			}

			if (AdorningRecords == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, AdorningRecords.Length);
				foreach (RecordAdorningMacro s3 in AdorningRecords) {
					MessageUtil.WriteMacro(buffer, s3);
				}
			}
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{

			Uid = MessageUtil.ReadInt64(buffer);

			PlayerName = MessageUtil.ReadString(buffer);

			PlayerLevel = MessageUtil.ReadInt32(buffer);

			PlayerTitle = MessageUtil.ReadInt32(buffer);

			PlayerFame = MessageUtil.ReadInt32(buffer);

			Group = MessageUtil.ReadInt32(buffer);

			AllianceId = MessageUtil.ReadInt64(buffer);

			AllianceName = MessageUtil.ReadString(buffer);

			AllianceIconType = MessageUtil.ReadByte(buffer);

			// Each count read here decides how many macros follow. For example, counts 2, -1 and 0
			// give a two-slot BuildingRecords, leave SundryRecord as it was, and set
			// AdorningRecords to an empty array.
			int lenSpaceBuildingRecords = MessageUtil.ReadInt32(buffer);
			if (lenSpaceBuildingRecords >= 0)
			{
				BuildingRecords = new RecordBuildingInfoMacro[lenSpaceBuildingRecords];
				for (int i = 0; i < lenSpaceBuildingRecords; ++i)
				{
					// The cast expects a building record at this position; a different macro type
					// throws InvalidCastException.
					BuildingRecords[i] = (RecordBuildingInfoMacro)MessageUtil.ReadMacro(buffer);
				}
			}

			int lenSpaceSundryRecord = MessageUtil.ReadInt32(buffer);
			if (lenSpaceSundryRecord >= 0)
			{
				SundryRecord = new RecordSundryMacro[lenSpaceSundryRecord];
				for (int i = 0; i < lenSpaceSundryRecord; ++i)
				{
					SundryRecord[i] = (RecordSundryMacro)MessageUtil.ReadMacro(buffer);
				}
			}

			// This is the last block read, matching the final block WriteImpl writes.
			int lenSpaceAdorningRecords = MessageUtil.ReadInt32(buffer);
			if (lenSpaceAdorningRecords >= 0)
			{
				AdorningRecords = new RecordAdorningMacro[lenSpaceAdorningRecords];
				for (int i = 0; i < lenSpaceAdorningRecords; ++i)
				{
					AdorningRecords[i] = (RecordAdorningMacro)MessageUtil.ReadMacro(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			GcGetPlayerCopyInfo o = obj as GcGetPlayerCopyInfo;
			if (o == null)
			{
				return false;
			}
			bool result = new EqualsBuilder()
				.IsEquals;
			return result;
		}

		public override int GetHashCode()
		{
			return new HashCodeBuilder()
				.HashCode;
		}

		/// <summary>
		/// Lists every field in declaration order inside brackets. Each array is passed to
		/// StringBuilder.Append(object), which writes that array's ToString result.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append ( "GcGetPlayerCopyInfo [");
			builder.Append ( "Uid = ");
			builder.Append ( Uid );
			builder.Append ( ", ");
			builder.Append ( "PlayerName = ");
			builder.Append ( PlayerName );
			builder.Append ( ", ");
			builder.Append ( "PlayerLevel = ");
			builder.Append ( PlayerLevel );
			builder.Append ( ", ");
			builder.Append ( "PlayerTitle = ");
			builder.Append ( PlayerTitle );
			builder.Append ( ", ");
			builder.Append ( "PlayerFame = ");
			builder.Append ( PlayerFame );
			builder.Append ( ", ");
			builder.Append ( "Group = ");
			builder.Append ( Group );
			builder.Append ( ", ");
			builder.Append ( "AllianceId = ");
			builder.Append ( AllianceId );
			builder.Append ( ", ");
			builder.Append ( "AllianceName = ");
			builder.Append ( AllianceName );
			builder.Append ( ", ");
			builder.Append ( "AllianceIconType = ");
			builder.Append ( AllianceIconType );
			builder.Append ( ", ");
			builder.Append ( "BuildingRecords = ");
			builder.Append ( BuildingRecords );
			builder.Append ( ", ");
			builder.Append ( "SundryRecord = ");
			builder.Append ( SundryRecord );
			builder.Append ( ", ");
			builder.Append ( "AdorningRecords = ");
			builder.Append ( AdorningRecords );
			builder.Append ( "]");
			return builder.ToString();
		}
	}
}
