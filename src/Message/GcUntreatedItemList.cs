/*
 * Serializes a message holding an array of untreated item list macros. WriteImpl writes a 32-bit
 * element count and then each macro via MessageUtil.WriteMacro, with -1 as the count for a null
 * array. ReadImpl reads the count, allocates an array of that size and casts each macro from
 * MessageUtil.ReadMacro to UntreatedItemListMacro.
 */
using Rudp;
using System;
using System.Text;
using System.Net.Sockets;
using Common.Utils;

namespace Message
{
	public class GcUntreatedItemList : AbstractNetMessage
	{
		public GcUntreatedItemList() 
		{
		}
		
		public GcUntreatedItemList(UntreatedItemListMacro[] UntreateditemList) 
		{
			this.UntreateditemList = UntreateditemList;
		}
		
		/**
		 * 未处理物品      
		 */
		
		public UntreatedItemListMacro[] UntreateditemList {get; set;}
		
		public override short Type
		{
            get { return 1107; }
        }
		
		public override string TypeName
		{
            get { return "GC_UNTREATED_ITEM_LIST"; }
        }
		
		/// <summary>
		/// No nested local types are defined, so any id leads to ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(RudpBuffer buffer)
		{
			if (UntreateditemList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				// An empty array writes a count of 0 and no elements, which ReadImpl turns back
				// into an empty, non-null array.
				MessageUtil.WriteInt32(buffer, UntreateditemList.Length);
				foreach (var _i0 in UntreateditemList)
				{
					MessageUtil.WriteMacro(buffer, _i0);
				}
			}
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{
			int UntreateditemListLength = MessageUtil.ReadInt32(buffer);
			// Counts below zero skip the loop and leave UntreateditemList as it already was.
			if (UntreateditemListLength >= 0)
			{
				UntreateditemList = new UntreatedItemListMacro[UntreateditemListLength];
				for (var _i0 = 0; _i0 < UntreateditemListLength; ++_i0)
				{
					// The cast fails with InvalidCastException if the macro read here is not an
					// UntreatedItemListMacro.
					UntreateditemList[_i0] = (UntreatedItemListMacro)MessageUtil.ReadMacro(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			var other = obj as GcUntreatedItemList;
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
			builder.Append("GcUntreatedItemList");
			builder.Append(" [");
			builder.Append("UntreateditemList = ");
			builder.Append(UntreateditemList);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
