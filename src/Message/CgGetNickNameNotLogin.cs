/*
 * Sends one string, Pgid, as message type 153. It carries no player ID at all. WriteImpl writes
 * the string with WriteString and ReadImpl reads it back with ReadString.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetNickNameNotLogin : AbstractNetMessage
	{
		/** 渠道ID */
		public string Pgid{ get; set; }
		
		public CgGetNickNameNotLogin(string Pgid)
		{
			this.Pgid = Pgid;
		}
		
		/// <summary>
		/// Leaves Pgid null until ReadImpl assigns it.
		/// </summary>
		public CgGetNickNameNotLogin()
		{
		}

		public override short Type {
			get {
				return 153;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_NICK_NAME_NOT_LOGIN";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException naming the type. This message returns no local
		/// AbstractMacro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteString(buffer, Pgid);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Pgid = MessageUtil.ReadString(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGetNickNameNotLogin o = obj as CgGetNickNameNotLogin;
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
		/// A null Pgid appends nothing, so ToString then gives "CgGetNickNameNotLogin [Pgid = ]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetNickNameNotLogin [");
			builder.Append("Pgid = ");
			builder.Append(Pgid);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
