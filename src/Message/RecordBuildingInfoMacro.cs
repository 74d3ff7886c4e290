/*
 * Serializes one building record: uid, type, level, x/z position, hit points, two upgrade
 * timestamps and an equipped rune id. The fields go out in a fixed order with mixed widths: int,
 * byte, short, two floats, int, two longs, int. There is no length prefix, so WriteImpl and
 * ReadImpl have to stay in step field for field. Equals checks all nine fields, and ToString lists
 * them in wire order.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordBuildingInfoMacro: AbstractMacro
	{
		public RecordBuildingInfoMacro()
		{
		}

		/// <summary>
		/// Parameters come in wire order and are positional; swapping the two longs or the two
		/// floats compiles but exchanges their values.
		/// </summary>
		public RecordBuildingInfoMacro(int Uid, byte BuildingType, short Level, float Position_x, float Position_z, int Hp, long UpgradeStartTime, long UpgradeEndTime, int RuneIdEquiped)
		{
			this.Uid = Uid;
			this.BuildingType = BuildingType;
			this.Level = Level;
			this.Position_x = Position_x;
			this.Position_z = Position_z;
			this.Hp = Hp;
			this.UpgradeStartTime = UpgradeStartTime;
			this.UpgradeEndTime = UpgradeEndTime;
			this.RuneIdEquiped = RuneIdEquiped;
		}

		public int Uid {get; set;}

		/// <summary>
		/// A byte, so the value is limited to 0 to 255 both in memory and on the wire.
		/// </summary>
		public byte BuildingType {get; set;}

		/// <summary>
		/// A short, limited to -32768 to 32767; it is written with WriteInt16 to keep that width.
		/// </summary>
		public short Level {get; set;}

		public float Position_x {get; set;}

		public float Position_z {get; set;}

		public int Hp {get; set;}

		public long UpgradeStartTime {get; set;}

		public long UpgradeEndTime {get; set;}

		///  当前建筑物装备中的符文
		public int RuneIdEquiped {get; set;}

		/// <summary>
		/// Fixed type code for this class.
		/// </summary>
		public override short MacroType {
			get { return 105; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// Each write must match the width of its property. Writing Level with WriteInt32 instead
		/// of WriteInt16, for example, would shift every later field for the reader.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteByte(buffer, BuildingType);
			MessageUtil.WriteInt16(buffer, Level);
			MessageUtil.WriteFloat(buffer, Position_x);
			MessageUtil.WriteFloat(buffer, Position_z);
			MessageUtil.WriteInt32(buffer, Hp);
			MessageUtil.WriteInt64(buffer, UpgradeStartTime);
			MessageUtil.WriteInt64(buffer, UpgradeEndTime);
			MessageUtil.WriteInt32(buffer, RuneIdEquiped);
		}

		/// <summary>
		/// Mirrors WriteImpl; reading in any other order or width assigns every following field
		/// from the wrong bytes.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			BuildingType = MessageUtil.ReadByte(buffer);
			Level = MessageUtil.ReadInt16(buffer);
			Position_x = MessageUtil.ReadFloat(buffer);
			Position_z = MessageUtil.ReadFloat(buffer);
			Hp = MessageUtil.ReadInt32(buffer);
			UpgradeStartTime = MessageUtil.ReadInt64(buffer);
			UpgradeEndTime = MessageUtil.ReadInt64(buffer);
			RuneIdEquiped = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(Object obj)
		{
			RecordBuildingInfoMacro obj1 = obj as RecordBuildingInfoMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			// The positions use float.Equals, so NaN matches NaN; every other field compares by
			// value.
			return equalsBuilder.IsEquals
				&& Uid == obj1.Uid
				&& BuildingType == obj1.BuildingType
				&& Level == obj1.Level
				&& Position_x.Equals(obj1.Position_x)
				&& Position_z.Equals(obj1.Position_z)
				&& Hp == obj1.Hp
				&& UpgradeStartTime == obj1.UpgradeStartTime
				&& UpgradeEndTime == obj1.UpgradeEndTime
				&& RuneIdEquiped == obj1.RuneIdEquiped;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordBuildingInfoMacro [");
			builder.Append("Uid = ");
			builder.Append(Uid);
			builder.Append(", ");
			builder.Append("BuildingType = ");
			builder.Append(BuildingType);
			builder.Append(", ");
			builder.Append("Level = ");
			builder.Append(Level);
			builder.Append(", ");
			builder.Append("Position_x = ");
			builder.Append(Position_x);
			builder.Append(", ");
			builder.Append("Position_z = ");
			builder.Append(Position_z);
			builder.Append(", ");
			builder.Append("Hp = ");
			builder.Append(Hp);
			builder.Append(", ");
			builder.Append("UpgradeStartTime = ");
			builder.Append(UpgradeStartTime);
			builder.Append(", ");
			builder.Append("UpgradeEndTime = ");
			builder.Append(UpgradeEndTime);
			builder.Append(", ");
			builder.Append("RuneIdEquiped = ");
			builder.Append(RuneIdEquiped);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
