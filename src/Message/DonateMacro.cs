/*
 * Describes a donation target, macro type code 122: the target player's Int64 id, name, level and
 * title, an Int64 donate time, and the current and maximum donate counts. WriteImpl writes these
 * seven fields to a RudpBuffer, and ReadImpl reads them back in the same order, so both methods
 * must change together. ToString lists every field, while Equals checks only the runtime type
 * before deferring to a new EqualsBuilder.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class DonateMacro : AbstractMacro
	{
		public DonateMacro ()
		{
		}
		
		/// <summary>
		/// Assigns every argument unchanged; no check ties CurrentDonateCount to MaxDonateCount, so
		/// the current count may exceed the maximum.
		/// </summary>
		public DonateMacro (long TargetPlayerId, string TargetPlayerName, int TargetPlayerLevel, int TargetPlayerTitle, long TargetDonateTime, int CurrentDonateCount, int MaxDonateCount)
		{
			this.TargetPlayerId = TargetPlayerId;
			this.TargetPlayerName = TargetPlayerName;
			this.TargetPlayerLevel = TargetPlayerLevel;
			this.TargetPlayerTitle = TargetPlayerTitle;
			this.TargetDonateTime = TargetDonateTime;
			this.CurrentDonateCount = CurrentDonateCount;
			this.MaxDonateCount = MaxDonateCount;
		}
		
		public long TargetPlayerId { get; set; }
		public string TargetPlayerName { get; set; }
		public int TargetPlayerLevel { get; set; }
		public int TargetPlayerTitle { get; set; }
		public long TargetDonateTime { get; set; }
		public int CurrentDonateCount { get; set; }
		public int MaxDonateCount { get; set; }
		
		/// <summary>
		/// Every instance returns the constant type code 122.
		/// </summary>
		public override short MacroType {
			get {
				return 122;
			}
		}

		/// <summary>
		/// Always throws ArgumentException with the requested code in its message; for example, 3
		/// gives "local 3's class does not exist".
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// The sequence is Int64, string, Int32, Int32, Int64, Int32, Int32, and ReadImpl reads the
		/// same sequence; any mismatch misplaces every later field.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, TargetPlayerId);
			MessageUtil.WriteString(buffer, TargetPlayerName);
			MessageUtil.WriteInt32(buffer, TargetPlayerLevel);
			MessageUtil.WriteInt32(buffer, TargetPlayerTitle);
			MessageUtil.WriteInt64(buffer, TargetDonateTime);
			MessageUtil.WriteInt32(buffer, CurrentDonateCount);
			MessageUtil.WriteInt32(buffer, MaxDonateCount);
		}

		/// <summary>
		/// Every property is assigned from the buffer, so all earlier values of this instance are
		/// overwritten.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer)
		{
			TargetPlayerId = MessageUtil.ReadInt64(buffer);
			TargetPlayerName = MessageUtil.ReadString(buffer);
			TargetPlayerLevel = MessageUtil.ReadInt32(buffer);
			TargetPlayerTitle = MessageUtil.ReadInt32(buffer);
			TargetDonateTime = MessageUtil.ReadInt64(buffer);
			CurrentDonateCount = MessageUtil.ReadInt32(buffer);
			MaxDonateCount = MessageUtil.ReadInt32(buffer);
		}

		/// <summary>
		/// Null or another type gives false; for a DonateMacro the result is IsEquals of a fresh
		/// EqualsBuilder, and no properties are passed into it.
		/// </summary>
		public override bool Equals(object obj)
		{
			DonateMacro mDonateMacro = obj as DonateMacro;
			if(mDonateMacro == null)
			{
				return false;
			}
			bool _is = new EqualsBuilder()
				.IsEquals;
			return _is;
		}

		public override int GetHashCode()
		{
			int _hc = new HashCodeBuilder()	
				.HashCode;
			return _hc;
		}
 
		/// <summary>
		/// The output looks like "DonateMacro [TargetPlayerId = 9, TargetPlayerName = abc, ...]"; a
		/// null name appends nothing after "= ".
		/// </summary>
		public override string ToString()
		{
			StringBuilder mStringBuilder = new StringBuilder();
			mStringBuilder.Append("DonateMacro [");
			mStringBuilder.Append("TargetPlayerId = ");
			mStringBuilder.Append(TargetPlayerId);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("TargetPlayerName = ");
			mStringBuilder.Append(TargetPlayerName);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("TargetPlayerLevel = ");
			mStringBuilder.Append(TargetPlayerLevel);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("TargetPlayerTitle = ");
			mStringBuilder.Append(TargetPlayerTitle);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("TargetDonateTime = ");
			mStringBuilder.Append(TargetDonateTime);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("CurrentDonateCount = ");
			mStringBuilder.Append(CurrentDonateCount);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("MaxDonateCount = ");
			mStringBuilder.Append(MaxDonateCount);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}
