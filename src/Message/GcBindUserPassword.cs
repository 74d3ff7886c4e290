/*
 * Carries a bool result and an error-code string and copies them to and from an Rudp buffer, with
 * the bool first and the string second.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    public class GcBindUserPassword : AbstractNetMessage
    {
	    /// <summary>
	    /// Written before Errorcode, and ReadImpl reads it first.
	    /// </summary>
	    public bool  Result{ get; set;}
	    public string  Errorcode{ get; set;}
        
		public GcBindUserPassword()
		{
		}

		public GcBindUserPassword(
    		    bool Result,
    		    string Errorcode		)
		{
    		    this.Result= Result;
    		    this.Errorcode= Errorcode;
		}

		public override short Type
		{
			// The id and TypeName are what separate this message from GcBindOldUserPassword, whose
			// fields and layout are the same.
			get { return 135; }
		}
		
        public override string TypeName
        {
            get { return "GC_BIND_USER_PASSWORD"; }
        }

		protected override AbstractMacro NewLocal(short type)
		{
			// No local macros belong here, so any type id passed in throws an ArgumentException.
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteBool(buffer, Result);
			// The string follows the bool directly, with no length or marker written by this
			// method.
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
			GcBindUserPassword o = obj as GcBindUserPassword ;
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
		    builder.Append("GcBindUserPassword [");
            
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
