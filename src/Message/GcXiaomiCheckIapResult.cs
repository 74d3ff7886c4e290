/*
 * Carries one error-code byte as the result of a purchase check. WriteImpl writes just that byte
 * and ReadImpl reads just that byte, so nothing else is serialized.
 */
using Rudp;
using System;
using System.Text;
using System.Net.Sockets;
using Common.Utils;

namespace Message
{
	public class GcXiaomiCheckIapResult : AbstractNetMessage
	{
		public GcXiaomiCheckIapResult() 
		{
		}
		
		/// <summary>
		/// ErrorCode is a byte, so any result code must fit in 0 through 255.
		/// </summary>
		public GcXiaomiCheckIapResult(byte ErrorCode) 
		{
			this.ErrorCode = ErrorCode;
		}
		
		/**
		 * 返回结果
		 */
		
		public byte ErrorCode {get; set;}
		
		public override short Type
		{
            get { return 423; }
        }
		
		public override string TypeName
		{
            get { return "GC_XIAOMI_CHECK_IAP_RESULT"; }
        }
		
		/// <summary>
		/// There are no nested local types, so every id throws ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteByte(buffer, ErrorCode);
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{
			ErrorCode = MessageUtil.ReadByte(buffer);
		}

		/// <summary>
		/// Returns false for null or for any object that fails the as-cast to this class, before
		/// the builder is consulted.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as GcXiaomiCheckIapResult;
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
			builder.Append("GcXiaomiCheckIapResult");
			builder.Append(" [");
			builder.Append("ErrorCode = ");
			builder.Append(ErrorCode);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
