/*
 * Carries a rune id, an Int32 named HeroName, a slot byte and a result byte, written and read in
 * that order. The payload is therefore two Int32 values followed by two bytes.
 */
using System;
using System.Text;

using Rudp;

namespace Message
{
	public class GcEuiptRuneToHeroResult : AbstractNetMessage
	{
		public GcEuiptRuneToHeroResult ()
		{
		}

		public GcEuiptRuneToHeroResult ( int RuneId, int HeroName, byte SlotId, byte Result)
		{
			this.RuneId = RuneId;
			this.HeroName = HeroName;
			this.SlotId = SlotId;
			this.Result = Result;
		}
		
		public int RuneId { get; set; }
		public int HeroName { get; set; }
		public byte SlotId { get; set; }
		public byte Result { get; set; }

		public override short Type {
			get {
				return 1206;
			}
		}
		
		public override string TypeName {
			get {
				return "GC_EUIPT_RUNE_TO_HERO_RESULT";
			}
		}
		
		/// <summary>
		/// Throws ArgumentException for every type number, naming the number, so no local macro is
		/// created by this message.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{

			MessageUtil.WriteInt32(buffer, RuneId);

			// HeroName is an int, so it is written with WriteInt32 like RuneId, not as a string.
			MessageUtil.WriteInt32(buffer, HeroName);

			MessageUtil.WriteByte(buffer, SlotId);

			MessageUtil.WriteByte(buffer, Result);
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{

			RuneId = MessageUtil.ReadInt32(buffer);

			HeroName = MessageUtil.ReadInt32(buffer);

			// The two byte fields are read in the order they were written, SlotId before Result.
			// Swapping them on one side would silently swap their values, since both are single
			// bytes.
			SlotId = MessageUtil.ReadByte(buffer);

			Result = MessageUtil.ReadByte(buffer);
		}

		public override bool Equals(object obj)
		{
			GcEuiptRuneToHeroResult o = obj as GcEuiptRuneToHeroResult;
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
			builder.Append ( "GcEuiptRuneToHeroResult [");
			builder.Append ( "RuneId = ");
			builder.Append ( RuneId );
			builder.Append ( ", ");
			builder.Append ( "HeroName = ");
			builder.Append ( HeroName );
			builder.Append ( ", ");
			builder.Append ( "SlotId = ");
			builder.Append ( SlotId );
			builder.Append ( ", ");
			builder.Append ( "Result = ");
			builder.Append ( Result );
			builder.Append ( "]");
			return builder.ToString();
		}
	}
}
