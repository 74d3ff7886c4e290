/*
 * Serializes a message holding an array of troop-produced record macros. WriteImpl writes a 32-bit
 * count and then each element through MessageUtil.WriteMacro, using -1 as the count for a null
 * array. ReadImpl reverses this by reading the count and then casting each macro returned by
 * MessageUtil.ReadMacro to RecordTroopProducedMacro.
 */
using Rudp;
using System;
using System.Text;
using System.Net.Sockets;
using Common.Utils;

namespace Message
{
	public class GcTroopInfo : AbstractNetMessage
	{
		public GcTroopInfo() 
		{
		}
		
		public GcTroopInfo(RecordTroopProducedMacro[] TroopProducedRecords) 
		{
			this.TroopProducedRecords = TroopProducedRecords;
		}
		
		public RecordTroopProducedMacro[] TroopProducedRecords {get; set;}
		
		public override short Type
		{
            get { return 129; }
        }
		
		public override string TypeName
		{
            get { return "GC_TROOP_INFO"; }
        }
		
		/// <summary>
		/// Has no nested local types; any type id asked for throws ArgumentException naming that
		/// id.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(RudpBuffer buffer)
		{
			if (TroopProducedRecords == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				// The count must come before the elements because ReadImpl sizes the array from it
				// before reading any macro.
				MessageUtil.WriteInt32(buffer, TroopProducedRecords.Length);
				foreach (var _i0 in TroopProducedRecords)
				{
					MessageUtil.WriteMacro(buffer, _i0);
				}
			}
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{
			int TroopProducedRecordsLength = MessageUtil.ReadInt32(buffer);
			// A negative count, such as the -1 written for null, skips allocation and leaves the
			// property unchanged.
			if (TroopProducedRecordsLength >= 0)
			{
				TroopProducedRecords = new RecordTroopProducedMacro[TroopProducedRecordsLength];
				for (var _i0 = 0; _i0 < TroopProducedRecordsLength; ++_i0)
				{
					// The explicit cast throws InvalidCastException if the macro read at this
					// position is some other macro type.
					TroopProducedRecords[_i0] = (RecordTroopProducedMacro)MessageUtil.ReadMacro(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			var other = obj as GcTroopInfo;
			if (other == null) {
				return false;
			}

			var builder = new global::Common.Utils.EqualsBuilder();
			return builder.IsEquals;
		}

		public override int GetHashCode()
		{
			var builder = new global::Common.Utils.HashCodeBuilder();
			return builder.HashCode;
		}

		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.Append("GcTroopInfo");
			builder.Append(" [");
			builder.Append("TroopProducedRecords = ");
			builder.Append(TroopProducedRecords);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
