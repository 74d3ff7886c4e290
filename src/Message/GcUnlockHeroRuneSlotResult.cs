/*
 * Serializes the outcome of unlocking a rune slot as three fields in fixed order. HeroName goes as
 * a 32-bit integer, then SlotId and Result as single bytes. ReadImpl must read in exactly the
 * order WriteImpl writes, or every later field is misaligned.
 */
using Rudp;
using System;
using System.Text;
using System.Net.Sockets;
using Common.Utils;

namespace Message
{
	public class GcUnlockHeroRuneSlotResult : AbstractNetMessage
	{
		public GcUnlockHeroRuneSlotResult() 
		{
		}
		
		/// <summary>
		/// Byte parameters limit SlotId and Result to 0 through 255; wider values must be narrowed
		/// by the caller before construction.
		/// </summary>
		public GcUnlockHeroRuneSlotResult(int HeroName, byte SlotId, byte Result) 
		{
			this.HeroName = HeroName;
			this.SlotId = SlotId;
			this.Result = Result;
		}
		
		public int HeroName {get; set;}
		
		public byte SlotId {get; set;}
		
		public byte Result {get; set;}
		
		public override short Type
		{
            get { return 1204; }
        }
		
		public override string TypeName
		{
            get { return "GC_UNLOCK_HERO_RUNE_SLOT_RESULT"; }
        }
		
		/// <summary>
		/// Throws ArgumentException for any type id, since this message defines no local nested
		/// types.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}
		
		/// <summary>
		/// For HeroName 12, SlotId 3 and Result 0 the buffer receives 12 as an int, then byte 3,
		/// then byte 0.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, HeroName);
			MessageUtil.WriteByte(buffer, SlotId);
			MessageUtil.WriteByte(buffer, Result);
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{
			HeroName = MessageUtil.ReadInt32(buffer);
			SlotId = MessageUtil.ReadByte(buffer);
			Result = MessageUtil.ReadByte(buffer);
		}

		public override bool Equals(object obj)
		{
			var other = obj as GcUnlockHeroRuneSlotResult;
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

		/// <summary>
		/// Produces a readable dump in declared field order, for example
		/// "GcUnlockHeroRuneSlotResult [HeroName = 12, SlotId = 3, Result = 0]".
		/// </summary>
		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.Append("GcUnlockHeroRuneSlotResult");
			builder.Append(" [");
			builder.Append("HeroName = ");
			builder.Append(HeroName);
			builder.Append(", ");
			builder.Append("SlotId = ");
			builder.Append(SlotId);
			builder.Append(", ");
			builder.Append("Result = ");
			builder.Append(Result);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
