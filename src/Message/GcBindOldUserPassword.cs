/*
 * Carries a bool result and an error-code string and copies them to and from an Rudp buffer, with
 * the bool first and the string second.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    public class GcBindOldUserPassword : AbstractNetMessage
    {
	    /// <summary>
	    /// Written before Errorcode; ReadImpl depends on that order.
	    /// </summary>
	    public bool  Result{ get; set;}
	    public string  Errorcode{ get; set;}
        
		public GcBindOldUserPassword()
		{
		}

		public GcBindOldUserPassword(
    		    bool Result,
    		    string Errorcode		)
		{
    		    this.Result= Result;
    		    this.Errorcode= Errorcode;
		}

		public override short Type
		{
			// Constant id for this message; GcBindUserPassword has the same field layout under a
			// different id.
			get { return 137; }
		}
		
        public override string TypeName
        {
            get { return "GC_BIND_OLD_USER_PASSWORD"; }
        }

		protected override AbstractMacro NewLocal(short type)
		{
			// No local macros belong here, so any type id passed in throws.
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteBool(buffer, Result);
			// Errorcode is passed to WriteString as it stands, including when it is null; its
			// encoding is left to MessageUtil.
			MessageUtil.WriteString(buffer, Errorcode);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Result = MessageUtil.ReadBool(buffer);
			Errorcode = MessageUtil.ReadString(buffer);
		}
		
		public override bool Equals(object obj)
		{
			// Returns false for null or another type; otherwise it returns the builder's result.
			GcBindOldUserPassword o = obj as GcBindOldUserPassword ;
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
		    builder.Append("GcBindOldUserPassword [");
            
		        builder.Append("Result");
		        builder.Append(" = ");
		        builder.Append(Result);
		        builder.Append(", ");
		        builder.Append("Errorcode");
		        builder.Append(" = ");
		        builder.Append(Errorcode);
		        
			builder.Append("]");
			return builder.ToString();
		}
	}
}
