/*
 * Carries a success flag, a one-byte error code and a nickname string. They are written as bool,
 * byte and string, and read back in that same order.
 */
using System;
using System.Text;

using Rudp;

namespace Message
{
	public class GcGetNickNameNotLogin : AbstractNetMessage
	{
		public GcGetNickNameNotLogin ()
		{
		}

		public GcGetNickNameNotLogin ( bool Result, byte ErrorCode, string NickName)
		{
			this.Result = Result;
			this.ErrorCode = ErrorCode;
			this.NickName = NickName;
		}
		
		public bool Result { get; set; }
		public byte ErrorCode { get; set; }
		public string NickName { get; set; }

		public override short Type {
			get {
				return 154;
			}
		}
		
		public override string TypeName {
			get {
				return "GC_GET_NICK_NAME_NOT_LOGIN";
			}
		}
		
		/// <summary>
		/// Throws ArgumentException for every type number, with the number in the message, so no
		/// local macro is built here.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{

			MessageUtil.WriteBool(buffer, Result);

			// ErrorCode is written whatever Result holds, so the bool and the byte are always
			// present ahead of the string.
			MessageUtil.WriteByte(buffer, ErrorCode);

			MessageUtil.WriteString(buffer, NickName);
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{

			Result = MessageUtil.ReadBool(buffer);

			ErrorCode = MessageUtil.ReadByte(buffer);

			// Read last, after the bool and the byte, mirroring the order in WriteImpl.
			NickName = MessageUtil.ReadString(buffer);
		}

		public override bool Equals(object obj)
		{
			GcGetNickNameNotLogin o = obj as GcGetNickNameNotLogin;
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
			builder.Append ( "GcGetNickNameNotLogin [");
			builder.Append ( "Result = ");
			builder.Append ( Result );
			builder.Append ( ", ");
			builder.Append ( "ErrorCode = ");
			builder.Append ( ErrorCode );
			builder.Append ( ", ");
			builder.Append ( "NickName = ");
			builder.Append ( NickName );
			builder.Append ( "]");
			return builder.ToString();
		}
	}
}
