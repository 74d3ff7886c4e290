/*
 * Holds five Int32 values, macro type code 124: FristPlayGame, EventID, ActionID, FinishEvent and
 * RenameCount. WriteImpl writes all five to a RudpBuffer, and ReadImpl reads them back in the same
 * order. ToString lists all five values.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class EventMacro : AbstractMacro
	{
		public EventMacro ()
		{
		}
		
		/// <summary>
		/// The arguments are stored unchanged, and their names match the properties exactly,
		/// including FristPlayGame.
		/// </summary>
		public EventMacro (int FristPlayGame, int EventID, int ActionID, int FinishEvent, int RenameCount)
		{
			this.FristPlayGame = FristPlayGame;
			this.EventID = EventID;
			this.ActionID = ActionID;
			this.FinishEvent = FinishEvent;
			this.RenameCount = RenameCount;
		}
		
		public int FristPlayGame { get; set; }
		public int EventID { get; set; }
		public int ActionID { get; set; }
		public int FinishEvent { get; set; }
		public int RenameCount { get; set; }
		
		public override short MacroType {
			get {
				return 124;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// Makes five WriteInt32 calls in a fixed order that ReadImpl must follow; swapping EventID
		/// and ActionID here alone would make the reader swap those two values.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, FristPlayGame);
			MessageUtil.WriteInt32(buffer, EventID);
			MessageUtil.WriteInt32(buffer, ActionID);
			MessageUtil.WriteInt32(buffer, FinishEvent);
			MessageUtil.WriteInt32(buffer, RenameCount);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			FristPlayGame = MessageUtil.ReadInt32(buffer);
			EventID = MessageUtil.ReadInt32(buffer);
			ActionID = MessageUtil.ReadInt32(buffer);
			FinishEvent = MessageUtil.ReadInt32(buffer);
			RenameCount = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj)
		{
			EventMacro mEventMacro = obj as EventMacro;
			if(mEventMacro == null)
			{
				return false;
			}
			// For an EventMacro argument the result is IsEquals of a new EqualsBuilder, which
			// receives none of the five values.
			bool _is = new EqualsBuilder()
				.IsEquals;
			return _is;
		}

		/// <summary>
		/// No values are passed to HashCodeBuilder, so the hash does not depend on any of the five
		/// properties.
		/// </summary>
		public override int GetHashCode()
		{
			int _hc = new HashCodeBuilder()	
				.HashCode;
			return _hc;
		}
 
		public override string ToString()
		{
			StringBuilder mStringBuilder = new StringBuilder();
			mStringBuilder.Append("EventMacro [");
			mStringBuilder.Append("FristPlayGame = ");
			mStringBuilder.Append(FristPlayGame);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("EventID = ");
			mStringBuilder.Append(EventID);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("ActionID = ");
			mStringBuilder.Append(ActionID);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("FinishEvent = ");
			mStringBuilder.Append(FinishEvent);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("RenameCount = ");
			mStringBuilder.Append(RenameCount);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}
