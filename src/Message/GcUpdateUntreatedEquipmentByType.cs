/*
 * Serializes a batch of untreated equipment together with a byte that tells how it was obtained.
 * WriteImpl writes EquipGetType as one byte, then a 32-bit count and each UntreatedEquipMacro,
 * using -1 as the count for a null array. ReadImpl reads the byte first and then rebuilds the
 * array from the count.
 */
using Rudp;
using System;
using System.Text;
using System.Net.Sockets;
using Common.Utils;

namespace Message
{
	public class GcUpdateUntreatedEquipmentByType : AbstractNetMessage
	{
		public GcUpdateUntreatedEquipmentByType() 
		{
		}
		
		/// <summary>
		/// EquipGetType is stored as given; nothing here limits it to the values named on the
		/// property.
		/// </summary>
		public GcUpdateUntreatedEquipmentByType(byte EquipGetType, UntreatedEquipMacro[] UntreatedEquipment) 
		{
			this.EquipGetType = EquipGetType;
			this.UntreatedEquipment = UntreatedEquipment;
		}
		
		/**
		 * 装备获得类型,0:BOSS;1:挖矿
		 */
		
		public byte EquipGetType {get; set;}
		
		/**
		 * 宝箱中装备奖励
		 */
		
		public UntreatedEquipMacro[] UntreatedEquipment {get; set;}
		
		public override short Type
		{
            get { return 167; }
        }
		
		public override string TypeName
		{
            get { return "GC_UPDATE_UNTREATED_EQUIPMENT_BY_TYPE"; }
        }
		
		/// <summary>
		/// Throws ArgumentException for any id, since no local nested types exist for this message.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}
		
		/// <summary>
		/// For EquipGetType 1 and two items the buffer receives byte 1, count 2, then the two
		/// macros in order.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteByte(buffer, EquipGetType);
			if (UntreatedEquipment == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, UntreatedEquipment.Length);
				foreach (var _i0 in UntreatedEquipment)
				{
					MessageUtil.WriteMacro(buffer, _i0);
				}
			}
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{
			EquipGetType = MessageUtil.ReadByte(buffer);
			int UntreatedEquipmentLength = MessageUtil.ReadInt32(buffer);
			// A negative count leaves UntreatedEquipment unchanged, while 0 yields an empty array.
			if (UntreatedEquipmentLength >= 0)
			{
				UntreatedEquipment = new UntreatedEquipMacro[UntreatedEquipmentLength];
				for (var _i0 = 0; _i0 < UntreatedEquipmentLength; ++_i0)
				{
					// The cast throws InvalidCastException if the macro in this position is of
					// another type.
					UntreatedEquipment[_i0] = (UntreatedEquipMacro)MessageUtil.ReadMacro(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			var other = obj as GcUpdateUntreatedEquipmentByType;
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
			builder.Append("GcUpdateUntreatedEquipmentByType");
			builder.Append(" [");
			builder.Append("EquipGetType = ");
			builder.Append(EquipGetType);
			builder.Append(", ");
			builder.Append("UntreatedEquipment = ");
			builder.Append(UntreatedEquipment);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
