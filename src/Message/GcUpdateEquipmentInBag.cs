/*
 * Serializes a message holding an array of equipment record macros for the bag. WriteImpl writes a
 * 32-bit count and then each macro, using -1 as the count when EquipList is null. ReadImpl reads
 * that count and rebuilds the array one macro at a time, casting each macro to
 * RecordEquipmentInfoMacro.
 */
using Rudp;
using System;
using System.Text;
using System.Net.Sockets;
using Common.Utils;

namespace Message
{
	public class GcUpdateEquipmentInBag : AbstractNetMessage
	{
		public GcUpdateEquipmentInBag() 
		{
		}
		
		public GcUpdateEquipmentInBag(RecordEquipmentInfoMacro[] EquipList) 
		{
			this.EquipList = EquipList;
		}
		
		/**
		 * 装备列表
		 */
		
		public RecordEquipmentInfoMacro[] EquipList {get; set;}
		
		public override short Type
		{
            get { return 171; }
        }
		
		public override string TypeName
		{
            get { return "GC_UPDATE_EQUIPMENT_IN_BAG"; }
        }
		
		/// <summary>
		/// The message defines no local nested types, so any type id throws ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(RudpBuffer buffer)
		{
			if (EquipList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				// With three equipment entries the buffer holds 3 followed by the three macros in
				// array order.
				MessageUtil.WriteInt32(buffer, EquipList.Length);
				foreach (var _i0 in EquipList)
				{
					MessageUtil.WriteMacro(buffer, _i0);
				}
			}
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{
			int EquipListLength = MessageUtil.ReadInt32(buffer);
			// A negative count leaves EquipList untouched; only 0 or more allocates a new array.
			if (EquipListLength >= 0)
			{
				EquipList = new RecordEquipmentInfoMacro[EquipListLength];
				for (var _i0 = 0; _i0 < EquipListLength; ++_i0)
				{
					// The explicit cast throws InvalidCastException when ReadMacro yields a
					// different macro type.
					EquipList[_i0] = (RecordEquipmentInfoMacro)MessageUtil.ReadMacro(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			var other = obj as GcUpdateEquipmentInBag;
			if (other == null) {
				return false;
			}

			var builder = new global::Common.Utils.EqualsBuilder();
			return builder.IsEquals;
		}

		public override int GetHashCode()
		{
			var builder = new global::Common.Utils.HashCodeBuilder();
			return builder.HashCode;
		}

		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.Append("GcUpdateEquipmentInBag");
			builder.Append(" [");
			builder.Append("EquipList = ");
			builder.Append(EquipList);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
