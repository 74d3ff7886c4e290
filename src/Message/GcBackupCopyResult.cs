/*
 * Carries a single bool result and moves it through an Rudp buffer with one WriteBool and one
 * matching ReadBool.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    public class GcBackupCopyResult : AbstractNetMessage
    {
	/// False表示失败
	    public bool  Result{ get; set;}
        
		public GcBackupCopyResult()
		{
		}

		public GcBackupCopyResult(bool Result)
		{
    		    this.Result= Result;
		}

		public override short Type
		{
			// Constant id for this message kind, the same for every instance.
			get { return 229; }
		}
		
        public override string TypeName
        {
            get { return "GC_BACKUP_COPY_RESULT"; }
        }

		/// <summary>
		/// No local macros belong to this message, so any type id passed here throws an
		/// ArgumentException that names it.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// The bool is the whole payload, so ReadImpl must read exactly one bool.
			MessageUtil.WriteBool(buffer, Result);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Result = MessageUtil.ReadBool(buffer);
		}
		
		public override bool Equals(object obj)
		{
			// Returns false for null or another type; otherwise it returns the builder's result.
			GcBackupCopyResult o = obj as GcBackupCopyResult ;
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
		    builder.Append("GcBackupCopyResult [");
            
		        builder.Append("Result");
		        builder.Append(" = ");
		        builder.Append(Result);
		        
			builder.Append("]");
			return builder.ToString();
		}
	}
}
