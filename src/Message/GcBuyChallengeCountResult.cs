/*
 * Carries a purchase outcome with the remaining challenge count, a long time modulus and a crystal
 * count. They are serialized as Bool, Int32, Int64 and Int32 in declaration order and read back in
 * that same order.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    public class GcBuyChallengeCountResult : AbstractNetMessage
    {
	/// true表示有效
	    public bool  Result{ get; set;}
	/// 剩余挑战次数
	    public int  ChallengeCount{ get; set;}
	/// 计算下次挑战时间使用的模数
	    public long  CheckTime{ get; set;}
	/// 玩家当前水晶数
	    public int  Crystal{ get; set;}
        
		public GcBuyChallengeCountResult()
		{
		}

		/// <summary>
		/// Copies the four values as given; no range checks are made on the counts.
		/// </summary>
		public GcBuyChallengeCountResult(
    		    bool Result,
    		    int ChallengeCount,
    		    long CheckTime,
    		    int Crystal		)
		{
    		    this.Result= Result;
    		    this.ChallengeCount= ChallengeCount;
    		    this.CheckTime= CheckTime;
    		    this.Crystal= Crystal;
		}

		public override short Type
		{
			// Constant id for this message kind, returned by every instance.
			get { return 237; }
		}
		
        public override string TypeName
        {
            get { return "GC_BUY_CHALLENGE_COUNT_RESULT"; }
        }

		protected override AbstractMacro NewLocal(short type)
		{
			// No local macros belong here, so any type id passed in throws.
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// Widths must match ReadImpl; CheckTime is the only Int64, so reading it with another
			// width would misplace Crystal.
			MessageUtil.WriteBool(buffer, Result);
			MessageUtil.WriteInt32(buffer, ChallengeCount);
			MessageUtil.WriteInt64(buffer, CheckTime);
			MessageUtil.WriteInt32(buffer, Crystal);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			// Reads the fields in write order: the bool, the count, the long and then the crystal
			// count.
			Result = MessageUtil.ReadBool(buffer);
			ChallengeCount = MessageUtil.ReadInt32(buffer);
			CheckTime = MessageUtil.ReadInt64(buffer);
			Crystal = MessageUtil.ReadInt32(buffer);
		}
		
		public override bool Equals(object obj)
		{
			// Returns false for null or another type; otherwise it returns the builder's result.
			GcBuyChallengeCountResult o = obj as GcBuyChallengeCountResult ;
			if (o == null)
			{
				return false;	
			}
			var builder = new EqualsBuilder();
		    
    		var IsEquals = builder.IsEquals;
    		return IsEquals;
		}

		public override int GetHashCode()
		{
			return new HashCodeBuilder().HashCode;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
		    builder.Append("GcBuyChallengeCountResult [");
            
		        builder.Append("Result");
		        builder.Append(" = ");
		        builder.Append(Result);
		        builder.Append(", ");
		        builder.Append("ChallengeCount");
		        builder.Append(" = ");
		        builder.Append(ChallengeCount);
		        builder.Append(", ");
		        builder.Append("CheckTime");
		        builder.Append(" = ");
		        builder.Append(CheckTime);
		        builder.Append(", ");
		        builder.Append("Crystal");
		        builder.Append(" = ");
		        builder.Append(Crystal);
		        
			builder.Append("]");
			return builder.ToString();
		}
	}
}
