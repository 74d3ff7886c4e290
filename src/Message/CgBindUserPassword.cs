/*
 * Carries three strings (an id, a user and a password) as message type 134. WriteImpl writes them
 * into a RudpBuffer in the order PgId, User, Password, and ReadImpl reads them back in that same
 * order. Its layout matches the type 136 message, and only Type and TypeName tell the two apart.
 * Strings stay null after the parameterless constructor until set or read.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBindUserPassword : AbstractNetMessage
	{
		public CgBindUserPassword(){}
		public CgBindUserPassword(string PgId,string User,string Password)
		{
			this.PgId = PgId;
			this.User = User;
			this.Password = Password;
		}
					public string PgId { get; set; }
			public string User { get; set; }
			public string Password { get; set; }
					public override short Type
			{
				get{return 134;}
			}

			public override string TypeName
			{
				get{ return "CG_BIND_USER_PASSWORD";}
			}

			/// <summary>
			/// This message holds no nested macro, so any type requested here throws an
			/// ArgumentException that names it.
			/// </summary>
			protected override AbstractMacro NewLocal (short type)
			{
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
			public override void WriteImpl (RudpBuffer buffer)
			{
				MessageUtil.WriteString(buffer,PgId);
				MessageUtil.WriteString(buffer,User);
				MessageUtil.WriteString(buffer,Password);
			}
			/// <summary>
			/// Reads must mirror the write order in WriteImpl; reading User before PgId would swap
			/// their values.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PgId = MessageUtil.ReadString(buffer);
				User = MessageUtil.ReadString(buffer);
				Password = MessageUtil.ReadString(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgBindUserPassword)){
					return false;
				}
				EqualsBuilder builder = new EqualsBuilder();
				return builder.IsEquals;
			}
			public override int GetHashCode()
			{
				HashCodeBuilder builder = new HashCodeBuilder();
				return builder.HashCode;
			}
			/// <summary>
			/// With PgId "p", User "u" and Password "x", the result is "CgBindUserPassword [PgId =
			/// p, User = u, Password = x]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBindUserPassword [");
					builder.Append("PgId = ");
				builder.Append(PgId);
					builder.Append(", ");
					builder.Append("User = ");
				builder.Append(User);
					builder.Append(", ");
					builder.Append("Password = ");
				builder.Append(Password);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
