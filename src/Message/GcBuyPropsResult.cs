/*
 * Carries a success flag and an int props type, written as Bool then Int32 and read back in that
 * order.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    public class GcBuyPropsResult : AbstractNetMessage
    {
	/// 成功为true
	    public bool  Result{ get; set;}
	/// 购买的道具
	    public int  PropsType{ get; set;}
        
		public GcBuyPropsResult()
		{
		}

		public GcBuyPropsResult(
    		    bool Result,
    		    int PropsType		)
		{
    		    // Stores both values as given.
    		    this.Result= Result;
    		    this.PropsType= PropsType;
		}

		public override short Type
		{
			// Constant id for this message kind, returned by every instance.
			get { return 1004; }
		}
		
        public override string TypeName
        {
            get { return "GC_BUY_PROPS_RESULT"; }
        }

		protected override AbstractMacro NewLocal(short type)
		{
			// No local macros belong here, so any type id passed in throws an ArgumentException.
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// The flag is written before the props type; ReadImpl must read them in the same
			// order.
			MessageUtil.WriteBool(buffer, Result);
			MessageUtil.WriteInt32(buffer, PropsType);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Result = MessageUtil.ReadBool(buffer);
			PropsType = MessageUtil.ReadInt32(buffer);
		}
		
		public override bool Equals(object obj)
		{
			// Returns false for null or another type; otherwise it returns the builder's result.
			GcBuyPropsResult o = obj as GcBuyPropsResult ;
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
		    builder.Append("GcBuyPropsResult [");
            
		        builder.Append("Result");
		        builder.Append(" = ");
		        builder.Append(Result);
		        builder.Append(", ");
		        builder.Append("PropsType");
		        builder.Append(" = ");
		        builder.Append(PropsType);
		        
			builder.Append("]");
			return builder.ToString();
		}
	}
}
