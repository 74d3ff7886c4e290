/*
 * Carries one int Count as a network message with type code 414. WriteImpl writes it and ReadImpl
 * reads it back using MessageUtil's 32-bit helpers.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcChargeCount : AbstractNetMessage
	{
		public GcChargeCount()
		{
		}

		/// <summary>
		/// Count keeps the full signed int range, and nothing here limits it to positive values.
		/// </summary>
		public GcChargeCount(int Count)
		{
			this.Count = Count;
		}

		public int Count
		{
			get;
			set;
		}

		public override short Type
		{
			get
			{
				return 414;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CHARGE_COUNT";
			}
		}
		/// <summary>
		/// Every type code falls to the default case and throws ArgumentException, because this
		/// message nests no macros.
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
			MessageUtil.WriteInt32(buffer,this.Count);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Count = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj)
		{
			GcChargeCount mObj = obj as GcChargeCount;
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
			sb.Append("GcChargeCount [");
			sb.Append( "Count = ");
			sb.Append( this.Count);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
