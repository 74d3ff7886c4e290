/*
 * Carries a rank type number and a rank name, written as an Int32 followed by a string and read
 * back in that order.
 */
using System;
using System.Text;

using Rudp;

namespace Message
{
	public class GcDynamicRankInfo : AbstractNetMessage
	{
		public GcDynamicRankInfo ()
		{
		}

		public GcDynamicRankInfo ( int RankType, string RankName)
		{
			this.RankType = RankType;
			this.RankName = RankName;
		}
		
		public int RankType { get; set; }
		public string RankName { get; set; }

		/// <summary>
		/// 858 is the id this message reports as Type, paired with the TypeName below.
		/// </summary>
		public override short Type {
			get {
				return 858;
			}
		}
		
		public override string TypeName {
			get {
				return "GC_DYNAMIC_RANK_INFO";
			}
		}
		
		/// <summary>
		/// Throws ArgumentException for any type, with the number in the message, so no local macro
		/// is built here.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{

			MessageUtil.WriteInt32(buffer, RankType);

			// The string is written after the integer and ReadImpl reads it second, so the two
			// orders must stay matched.
			MessageUtil.WriteString(buffer, RankName);
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{

			RankType = MessageUtil.ReadInt32(buffer);

			RankName = MessageUtil.ReadString(buffer);
		}

		public override bool Equals(object obj)
		{
			GcDynamicRankInfo o = obj as GcDynamicRankInfo;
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
			builder.Append ( "GcDynamicRankInfo [");
			builder.Append ( "RankType = ");
			builder.Append ( RankType );
			builder.Append ( ", ");
			builder.Append ( "RankName = ");
			builder.Append ( RankName );
			builder.Append ( "]");
			return builder.ToString();
		}
	}
}
