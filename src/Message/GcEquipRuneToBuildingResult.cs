/*
 * Carries a building id, a rune id and a one-byte result code. They are written as two Int32
 * values followed by one byte, and ReadImpl reads them back in that same order.
 */
using System;
using System.Text;

using Rudp;

namespace Message
{
	public class GcEquipRuneToBuildingResult : AbstractNetMessage
	{
		public GcEquipRuneToBuildingResult ()
		{
		}

		public GcEquipRuneToBuildingResult ( int BuildingId, int RuneId, byte Result)
		{
			this.BuildingId = BuildingId;
			this.RuneId = RuneId;
			this.Result = Result;
		}
		
		public int BuildingId { get; set; }
		public int RuneId { get; set; }
		public byte Result { get; set; }

		/// <summary>
		/// Fixed id this class reports as its Type, paired with TypeName below.
		/// </summary>
		public override short Type {
			get {
				return 1210;
			}
		}
		
		public override string TypeName {
			get {
				return "GC_EQUIP_RUNE_TO_BUILDING_RESULT";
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

			MessageUtil.WriteInt32(buffer, BuildingId);

			MessageUtil.WriteInt32(buffer, RuneId);

			// Result goes out as a single byte, so its codes fit in the range 0 to 255.
			MessageUtil.WriteByte(buffer, Result);
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{

			BuildingId = MessageUtil.ReadInt32(buffer);

			RuneId = MessageUtil.ReadInt32(buffer);

			// Read last, matching WriteImpl; reordering either side would shift every later field.
			Result = MessageUtil.ReadByte(buffer);
		}

		public override bool Equals(object obj)
		{
			GcEquipRuneToBuildingResult o = obj as GcEquipRuneToBuildingResult;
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

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append ( "GcEquipRuneToBuildingResult [");
			builder.Append ( "BuildingId = ");
			builder.Append ( BuildingId );
			builder.Append ( ", ");
			builder.Append ( "RuneId = ");
			builder.Append ( RuneId );
			builder.Append ( ", ");
			builder.Append ( "Result = ");
			builder.Append ( Result );
			builder.Append ( "]");
			return builder.ToString();
		}
	}
}
