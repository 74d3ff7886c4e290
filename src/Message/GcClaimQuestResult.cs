/*
 * Reports a quest claim result as a network message with type code 605. It carries an int QuestId,
 * a success flag and an int error code. WriteImpl writes them as Int32, Bool, Int32, and ReadImpl
 * reads them back in the same sequence.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcClaimQuestResult : AbstractNetMessage
	{
		public GcClaimQuestResult()
		{
		}

		/// <summary>
		/// Sets the three values directly. A message built with the parameterless constructor
		/// starts with QuestId and ErrorCode at 0 and Succ false.
		/// </summary>
		public GcClaimQuestResult(int QuestId, bool Succ, int ErrorCode)
		{
			this.QuestId = QuestId;
			this.Succ = Succ;
			this.ErrorCode = ErrorCode;
		}

		public int QuestId
		{
			get;
			set;
		}

		public bool Succ
		{
			get;
			set;
		}

		public int ErrorCode
		{
			get;
			set;
		}

		public override short Type
		{
			get
			{
				return 605;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CLAIM_QUEST_RESULT";
			}
		}
		protected override AbstractMacro NewLocal(short type)
		{
			switch ( type)
			{
				default: throw new System.ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer,this.QuestId);
			MessageUtil.WriteBool(buffer,this.Succ);
			MessageUtil.WriteInt32(buffer,this.ErrorCode);
		}

		/// <summary>
		/// The assignments follow the wire order because each MessageUtil read takes the next value
		/// from the buffer.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer)
		{
			QuestId = MessageUtil.ReadInt32(buffer);
			Succ = MessageUtil.ReadBool(buffer);
			ErrorCode = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj)
		{
			GcClaimQuestResult mObj = obj as GcClaimQuestResult;
			if ( mObj == null ) {
				return false;
			}
			bool eq;
			eq = new EqualsBuilder()
				.IsEquals;
			return eq;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder builder = new HashCodeBuilder();
			return builder.HashCode;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("GcClaimQuestResult [");
			sb.Append( "QuestId = ");
			sb.Append( this.QuestId);
			sb.Append( ", ");
			sb.Append( "Succ = ");
			sb.Append( this.Succ);
			sb.Append( ", ");
			sb.Append( "ErrorCode = ");
			sb.Append( this.ErrorCode);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
