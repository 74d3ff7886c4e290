/*
 * Requests one page of player rankings as message type 155. It sends the requester's PlayerId as a
 * long and then PageNum as an int. ReadImpl reads them back in the same order and widths. No page
 * range is enforced here, so zero or negative values pass through unchanged.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGetPlayerRankings : AbstractNetMessage
	{
		/** 请求者的ID */
		public long PlayerId{ get; set; }
		/** 请求的页数 */
		public int PageNum{ get; set; }
		
		public CgGetPlayerRankings(long PlayerId, int PageNum)
		{
			this.PlayerId = PlayerId;
			this.PageNum = PageNum;
		}
		
		/// <summary>
		/// Leaves PlayerId and PageNum at 0 until ReadImpl fills them.
		/// </summary>
		public CgGetPlayerRankings()
		{
		}

		public override short Type {
			get {
				return 155;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GET_PLAYER_RANKINGS";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException with the type in its text, so this message returns no
		/// local AbstractMacro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, PlayerId);
			MessageUtil.WriteInt32(buffer, PageNum);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			PlayerId = MessageUtil.ReadInt64(buffer);
			PageNum = MessageUtil.ReadInt32(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGetPlayerRankings o = obj as CgGetPlayerRankings;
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
		/// With PlayerId 2 and PageNum 3 this yields "CgGetPlayerRankings [PlayerId = 2, PageNum =
		/// 3]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGetPlayerRankings [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append(", ");
			builder.Append("PageNum = ");
			builder.Append(PageNum);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
