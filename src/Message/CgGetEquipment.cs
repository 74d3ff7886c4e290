/*
 * Asks for one equipment entry as message type 205. It sends a 64-bit PlayerId followed by a
 * 32-bit Uid. WriteImpl and ReadImpl use the Int64 and then the Int32 helpers in that order.
 * Changing either the order or the width breaks decoding on the other side.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetEquipment : AbstractNetMessage
	{
		/// <summary>
		/// Uid is an int here, while PlayerId is a long. Both sides of the exchange must keep these
		/// widths.
		/// </summary>
		public long PlayerId{ get; set; }
		public int Uid{ get; set; }
		
		public CgGetEquipment(long PlayerId, int Uid)
		{
			this.PlayerId = PlayerId;
			this.Uid = Uid;
		}
		
		public CgGetEquipment()
		{
		}

		public override short Type {
			get {
				return 205;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_EQUIPMENT";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException naming the type. There is no local AbstractMacro for
		/// this message.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, PlayerId);
			MessageUtil.WriteInt32(buffer, Uid);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			PlayerId = MessageUtil.ReadInt64(buffer);
			Uid = MessageUtil.ReadInt32(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGetEquipment o = obj as CgGetEquipment;
			if (o == null)
			{
				return false;
			}
			bool equals = new EqualsBuilder()
					.IsEquals;
			return equals;
		}

		public override int GetHashCode()
		{
			return new HashCodeBuilder()
					.HashCode;
		}
		
		/// <summary>
		/// With PlayerId 8 and Uid 15 this yields "CgGetEquipment [PlayerId = 8, Uid = 15]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetEquipment [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append(", ");
			builder.Append("Uid = ");
			builder.Append(Uid);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
