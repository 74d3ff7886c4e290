/*
 * Serializes the outcome of a rune upgrade as three fields. BaseRuneId and ResultRuneId go as
 * 32-bit integers, followed by Result as a single byte. The write order and the read order must
 * match exactly, because the stream carries no field markers.
 */
using Rudp;
using System;
using System.Text;
using System.Net.Sockets;
using Common.Utils;

namespace Message
{
	public class GcUpgradeRuneResult : AbstractNetMessage
	{
		public GcUpgradeRuneResult() 
		{
		}
		
		/// <summary>
		/// Result is a byte, so callers must narrow any wider status value to 0 through 255.
		/// </summary>
		public GcUpgradeRuneResult(int BaseRuneId, int ResultRuneId, byte Result) 
		{
			this.BaseRuneId = BaseRuneId;
			this.ResultRuneId = ResultRuneId;
			this.Result = Result;
		}
		
		public int BaseRuneId {get; set;}
		
		public int ResultRuneId {get; set;}
		
		public byte Result {get; set;}
		
		public override short Type
		{
            get { return 1202; }
        }
		
		public override string TypeName
		{
            get { return "GC_UPGRADE_RUNE_RESULT"; }
        }
		
		/// <summary>
		/// This message defines no nested local types, so each call throws ArgumentException naming
		/// the id.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}
		
		/// <summary>
		/// For BaseRuneId 100, ResultRuneId 101 and Result 0 the buffer receives 100, 101, then
		/// byte 0.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, BaseRuneId);
			MessageUtil.WriteInt32(buffer, ResultRuneId);
			MessageUtil.WriteByte(buffer, Result);
		}
		
		/// <summary>
		/// Swapping the two integer reads would silently exchange the ids, because both fields have
		/// the same width.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer)
		{
			BaseRuneId = MessageUtil.ReadInt32(buffer);
			ResultRuneId = MessageUtil.ReadInt32(buffer);
			Result = MessageUtil.ReadByte(buffer);
		}

		/// <summary>
		/// Gives false for null or for objects that are not this class before any comparison is
		/// made.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as GcUpgradeRuneResult;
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
			builder.Append("GcUpgradeRuneResult");
			builder.Append(" [");
			builder.Append("BaseRuneId = ");
			builder.Append(BaseRuneId);
			builder.Append(", ");
			builder.Append("ResultRuneId = ");
			builder.Append(ResultRuneId);
			builder.Append(", ");
			builder.Append("Result = ");
			builder.Append(Result);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
