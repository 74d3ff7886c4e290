/*
 * Carries a resource collection record, macro type code 146, as an Int32 Uid, an Int32
 * ResourceValue and an Int64 CollectTime. WriteImpl and ReadImpl move these three fields through a
 * RudpBuffer in the same order. Equals compares all three fields, and ToString formats them for
 * logs.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class CollectResourceMacro : AbstractMacro
	{
		public CollectResourceMacro ()
		{
		}
		
		public CollectResourceMacro (int Uid, int ResourceValue, long CollectTime)
		{
			this.Uid = Uid;
			this.ResourceValue = ResourceValue;
			this.CollectTime = CollectTime;
		}
		
		public int Uid { get; set; }
		public int ResourceValue { get; set; }
		public long CollectTime { get; set; }
		
		public override short MacroType {
			get {
				return 146;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// The field order Uid, ResourceValue, CollectTime must match ReadImpl exactly, or the
		/// reader assigns bytes to the wrong properties.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			MessageUtil.WriteInt32(buffer, ResourceValue);
			MessageUtil.WriteInt64(buffer, CollectTime);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			ResourceValue = MessageUtil.ReadInt32(buffer);
			CollectTime = MessageUtil.ReadInt64(buffer);
		}

		public override bool Equals(object obj)
		{
			CollectResourceMacro mCollectResourceMacro = obj as CollectResourceMacro;
			if(mCollectResourceMacro == null)
			{
				return false;
			}
			// The field checks are chained with && after the builder's IsEquals, so the first
			// mismatch ends the comparison; for example, equal Uid and ResourceValue with
			// CollectTime 10 versus 11 gives false.
			bool _is = new EqualsBuilder()
				.IsEquals
				&& Uid == mCollectResourceMacro.Uid
				&& ResourceValue == mCollectResourceMacro.ResourceValue
				&& CollectTime == mCollectResourceMacro.CollectTime;
			return _is;
		}

		public override int GetHashCode()
		{
			int _hc = new HashCodeBuilder()	
				.HashCode;
			return _hc;
		}
 
		/// <summary>
		/// Produces text such as "CollectResourceMacro [Uid = 3, ResourceValue = 50, CollectTime =
		/// 1000]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder mStringBuilder = new StringBuilder();
			mStringBuilder.Append("CollectResourceMacro [");
			mStringBuilder.Append("Uid = ");
			mStringBuilder.Append(Uid);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("ResourceValue = ");
			mStringBuilder.Append(ResourceValue);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("CollectTime = ");
			mStringBuilder.Append(CollectTime);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}
