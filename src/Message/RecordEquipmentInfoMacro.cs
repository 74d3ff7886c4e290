/*
 * Serializes an equipment record: an id, an int name field and a list of nested
 * EquipmentPropertyMacro entries. The list is written as a count and then each entry through
 * MessageUtil.WriteMacro, with -1 standing for null. ReadImpl reverses this with ReadMacro and a
 * cast. Equals compares both ints and then the lists element by element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rudp;

namespace Message
{
	public class RecordEquipmentInfoMacro: AbstractMacro
	{
		public RecordEquipmentInfoMacro()
		{
		}

		public RecordEquipmentInfoMacro(int EquipId, int EquipName, EquipmentPropertyMacro[] PropertyList)
		{
			this.EquipId = EquipId;
			this.EquipName = EquipName;
			this.PropertyList = PropertyList;
		}

		/// /id
		public int EquipId {get; set;}

		/// /装备名称
		public int EquipName {get; set;}

		/// /装备配置
		public EquipmentPropertyMacro[] PropertyList {get; set;}

		public override short MacroType {
			// Fixed type code for this class.
			get { return 103; }
		}

		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, EquipId);
			MessageUtil.WriteInt32(buffer, EquipName);
			// -1 marks a null list and 0 an empty one. Example: two properties write EquipId,
			// EquipName, 2, and then both nested macros.
			if (PropertyList == null) {
				MessageUtil.WriteInt32(buffer, -1);
			} else {
				MessageUtil.WriteInt32(buffer, PropertyList.Length);
				foreach (EquipmentPropertyMacro _item in PropertyList) {
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			EquipId = MessageUtil.ReadInt32(buffer);
			EquipName = MessageUtil.ReadInt32(buffer);
			int PropertyListNumber = MessageUtil.ReadInt32(buffer);
			// A negative count leaves PropertyList at its prior value instead of setting it to
			// null.
			if (PropertyListNumber >= 0) {
				List<EquipmentPropertyMacro> PropertyListItems = new List<EquipmentPropertyMacro>();
				for (int PropertyList_index = 0; PropertyList_index < PropertyListNumber; PropertyList_index++) {
					// The explicit cast throws InvalidCastException if the nested macro read back
					// is of another class.
					PropertyListItems.Add((EquipmentPropertyMacro)MessageUtil.ReadMacro(buffer));
				}
				PropertyList = PropertyListItems.ToArray();
			}
		}

		public override bool Equals(Object obj)
		{
			RecordEquipmentInfoMacro obj1 = obj as RecordEquipmentInfoMacro;
			if (obj1 == null) {
				return false;
			}
			EqualsBuilder equalsBuilder = new EqualsBuilder();
			// The same reference, including both null, counts as equal. Otherwise both lists must
			// be non-null, and SequenceEqual compares their lengths and each element in order
			// using its Equals.
			return equalsBuilder.IsEquals && EquipId == obj1.EquipId && EquipName == obj1.EquipName
				&& (PropertyList == obj1.PropertyList || (PropertyList != null && obj1.PropertyList != null && PropertyList.SequenceEqual(obj1.PropertyList)));
		}

		public override int GetHashCode()
		{
			HashCodeBuilder hashCodeBuilder = new HashCodeBuilder();
			return hashCodeBuilder.HashCode;
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("RecordEquipmentInfoMacro [");
			builder.Append("EquipId = ");
			builder.Append(EquipId);
			builder.Append(", ");
			builder.Append("EquipName = ");
			builder.Append(EquipName);
			builder.Append(", ");
			builder.Append("PropertyList = ");
			// Appending the array prints its type name, not the properties.
			builder.Append(PropertyList);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
