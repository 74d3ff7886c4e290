/*
 * Describes a dropped entity, macro type code 160, as three Int32 values: a building id, a drop
 * type and a drop id. WriteImpl and ReadImpl move these values through a RudpBuffer in the same
 * order, and ToString prints them for logs.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class DropEntityMacro : AbstractMacro
	{
		public DropEntityMacro ()
		{
		}
		
		public DropEntityMacro (int BuildingId, int DropType, int DropId)
		{
			this.BuildingId = BuildingId;
			this.DropType = DropType;
			this.DropId = DropId;
		}
		
		public int BuildingId { get; set; }
		public int DropType { get; set; }
		public int DropId { get; set; }
		
		public override short MacroType {
			get {
				return 160;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// Each field is one WriteInt32 call, in the order ReadImpl reads them: BuildingId,
		/// DropType, DropId.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, BuildingId);
			MessageUtil.WriteInt32(buffer, DropType);
			MessageUtil.WriteInt32(buffer, DropId);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			BuildingId = MessageUtil.ReadInt32(buffer);
			DropType = MessageUtil.ReadInt32(buffer);
			DropId = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj)
		{
			DropEntityMacro mDropEntityMacro = obj as DropEntityMacro;
			if(mDropEntityMacro == null)
			{
				return false;
			}
			// For any DropEntityMacro the result is IsEquals of a fresh EqualsBuilder; none of the
			// three ids is passed into it.
			bool _is = new EqualsBuilder()
				.IsEquals;
			return _is;
		}

		/// <summary>
		/// HashCodeBuilder receives no input, so the hash does not vary with the ids.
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
			mStringBuilder.Append("DropEntityMacro [");
			mStringBuilder.Append("BuildingId = ");
			mStringBuilder.Append(BuildingId);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("DropType = ");
			mStringBuilder.Append(DropType);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("DropId = ");
			mStringBuilder.Append(DropId);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}
