/*
 * Packs four small fields — a byte, a short and two bytes — into a Rudp.RudpBuffer and reads them
 * back in the same order. ToString lists all four.
 */
using System;
using System.Text;


namespace Message{
	public class TroopInfoMacro  : AbstractMacro 
	{
		public TroopInfoMacro() {
		}
	
		public TroopInfoMacro(
		byte Type
		, short Number
		, byte Level
		, byte TroopType
		) {
			this.Type = Type;
			this.Number = Number;
			this.Level = Level;
			this.TroopType = TroopType;
		}
	

		public byte Type
		{
			get;
			set;
		}


		public short Number
		{
			get;
			set;
		}


		public byte Level
		{
			get;
			set;
		}


		public byte TroopType
		{
			get;
			set;
		}


		public override short MacroType
		{
			get
			{
				return 147;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// Number is a short, so it holds -32768 to 32767. Type, Level and TroopType are bytes
			// limited to 0 to 255.
			MessageUtil.WriteByte(buffer, Type);
			MessageUtil.WriteInt16(buffer, Number);
			MessageUtil.WriteByte(buffer, this.Level);
			MessageUtil.WriteByte(buffer, TroopType);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Type = MessageUtil.ReadByte(buffer);
			Number = MessageUtil.ReadInt16(buffer);
			// The read order must match the write order above. Level and TroopType are both bytes,
			// so swapping them would go unnoticed by the types.
			this.Level = MessageUtil.ReadByte(buffer);
			TroopType = MessageUtil.ReadByte(buffer);
		}
		

		public override bool Equals(object obj)
		{
			TroopInfoMacro temp = obj as TroopInfoMacro;
			if (temp == null) {
				return  false;
			}
			bool isEquals = new EqualsBuilder()
					.IsEquals;
			
			return isEquals;
		}
		
		public override int GetHashCode()
		{
			int hashCode = new HashCodeBuilder()
					.HashCode;
			return hashCode;
		}
		
		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("TroopInfoMacro [");
			builder.Append("Type = ");
			builder.Append(Type);
			builder.Append(", ");
			builder.Append("Number = ");
			builder.Append(Number);
			builder.Append(", ");
			builder.Append("Level = ");
			builder.Append(this.Level);
			builder.Append(", ");
			builder.Append("TroopType = ");
			builder.Append(TroopType);
			builder.Append("]");
			return builder.ToString();
		}
		
	}
}
