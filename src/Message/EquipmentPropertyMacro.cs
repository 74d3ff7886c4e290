/*
 * Pairs an equipment property id with a float value, macro type code 133, and moves the pair
 * through a RudpBuffer. WriteImpl writes the Int32 id and then the float, and ReadImpl reads them
 * in that order. Equals compares both fields.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class EquipmentPropertyMacro : AbstractMacro
	{
		public EquipmentPropertyMacro ()
		{
		}
		
		public EquipmentPropertyMacro (int PropertyId, float PropertyValue)
		{
			this.PropertyId = PropertyId;
			this.PropertyValue = PropertyValue;
		}
		
		public int PropertyId { get; set; }
		public float PropertyValue { get; set; }
		
		public override short MacroType {
			get {
				return 133;
			}
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, PropertyId);
			MessageUtil.WriteFloat(buffer, PropertyValue);
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			PropertyId = MessageUtil.ReadInt32(buffer);
			PropertyValue = MessageUtil.ReadFloat(buffer);
		}

		public override bool Equals(object obj)
		{
			EquipmentPropertyMacro mEquipmentPropertyMacro = obj as EquipmentPropertyMacro;
			if(mEquipmentPropertyMacro == null)
			{
				return false;
			}
			// PropertyValue uses float.Equals, so NaN equals NaN here, unlike with ==; otherwise
			// values must match exactly, so 0.1f and 0.1000001f differ.
			bool _is = new EqualsBuilder()
				.IsEquals
				&& PropertyId == mEquipmentPropertyMacro.PropertyId
				&& PropertyValue.Equals(mEquipmentPropertyMacro.PropertyValue);
			return _is;
		}

		public override int GetHashCode()
		{
			int _hc = new HashCodeBuilder()	
				.HashCode;
			return _hc;
		}
 
		/// <summary>
		/// Produces text like "EquipmentPropertyMacro [PropertyId = 4, PropertyValue = 1.5]"; the
		/// float is formatted with the current culture, so the decimal separator may be a comma.
		/// </summary>
		public override string ToString()
		{
			StringBuilder mStringBuilder = new StringBuilder();
			mStringBuilder.Append("EquipmentPropertyMacro [");
			mStringBuilder.Append("PropertyId = ");
			mStringBuilder.Append(PropertyId);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("PropertyValue = ");
			mStringBuilder.Append(PropertyValue);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}
