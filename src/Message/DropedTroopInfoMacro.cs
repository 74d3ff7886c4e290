/*
 * Describes a dropped troop group, macro type code 113, with a byte type, a 16-bit number and a
 * byte level. WriteImpl sends these fields through a RudpBuffer, and ReadImpl reads them back in
 * the same order.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class DropedTroopInfoMacro : AbstractMacro
	{
		public DropedTroopInfoMacro ()
		{
		}
		
		/// <summary>
		/// Number is a short, so counts must stay within -32768 to 32767; a larger int needs an
		/// explicit cast, which wraps around.
		/// </summary>
		public DropedTroopInfoMacro (byte Type, short Number, byte Level)
		{
			this.Type = Type;
			this.Number = Number;
			this.Level = Level;
		}
		
		public byte Type { get; set; }
		public short Number { get; set; }
		public byte Level { get; set; }
		
		public override short MacroType {
			get {
				return 113;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// Each field has its own width (byte, Int16, byte), so ReadImpl must use the matching read
		/// calls in the same order, or later bytes shift.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteByte(buffer, Type);
			MessageUtil.WriteInt16(buffer, Number);
			MessageUtil.WriteByte(buffer, Level);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Type = MessageUtil.ReadByte(buffer);
			Number = MessageUtil.ReadInt16(buffer);
			Level = MessageUtil.ReadByte(buffer);
		}

		public override bool Equals(object obj)
		{
			DropedTroopInfoMacro mDropedTroopInfoMacro = obj as DropedTroopInfoMacro;
			if(mDropedTroopInfoMacro == null)
			{
				return false;
			}
			// All three fields are compared after the builder's IsEquals; for example, Type 2 with
			// Number 10 against Type 2 with Number 11 gives false.
			bool _is = new EqualsBuilder()
				.IsEquals
				&& Type == mDropedTroopInfoMacro.Type
				&& Number == mDropedTroopInfoMacro.Number
				&& Level == mDropedTroopInfoMacro.Level;
			return _is;
		}

		public override int GetHashCode()
		{
			int _hc = new HashCodeBuilder()	
				.HashCode;
			return _hc;
		}
 
		public override string ToString()
		{
			StringBuilder mStringBuilder = new StringBuilder();
			mStringBuilder.Append("DropedTroopInfoMacro [");
			mStringBuilder.Append("Type = ");
			mStringBuilder.Append(Type);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("Number = ");
			mStringBuilder.Append(Number);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("Level = ");
			mStringBuilder.Append(Level);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}
