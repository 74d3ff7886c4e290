/*
 * Carries two lists, buff macros that were added or updated and int ids that were removed, and
 * moves them through an Rudp buffer. Each list is written as an Int32 count followed by its items,
 * with -1 meaning null. ReadImpl reads the macro list first and the int list second.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    public class GcBuffUpdatedList : AbstractNetMessage
    {
	/// buff数组
	    public BuffMacro[]  AddedOrUpdatedArray{ get; set;}
	/// 已移除的buff数组
	    public int[]  RemovedArray{ get; set;}
        
		public GcBuffUpdatedList()
		{
		}

		public GcBuffUpdatedList(
    		    BuffMacro[] AddedOrUpdatedArray,
    		    int[] RemovedArray		)
		{
    		    this.AddedOrUpdatedArray= AddedOrUpdatedArray;
    		    this.RemovedArray= RemovedArray;
		}

		public override short Type
		{
			// Constant id for this message kind, returned by every instance.
			get { return 1002; }
		}
		
        public override string TypeName
        {
            get { return "GC_BUFF_UPDATED_LIST"; }
        }

		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// An empty array and a null array differ in the buffer: the count is 0 for one and -1
			// for the other.
			if (AddedOrUpdatedArray == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, AddedOrUpdatedArray.Length);
				foreach (BuffMacro _item in AddedOrUpdatedArray)
				{	
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
			if (RemovedArray == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, RemovedArray.Length);
				// Removed entries are plain Int32 values, not macros; for example, the array [7,
				// 9] writes 2, then 7, then 9.
				foreach (int _item in RemovedArray)
				{	
					MessageUtil.WriteInt32(buffer, _item);
				}
			}
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			{ int length= MessageUtil.ReadInt32(buffer);
			// A negative count leaves AddedOrUpdatedArray unchanged; otherwise each item is cast
			// to BuffMacro, and a different macro type throws.
			if (length >=0)
			{
				AddedOrUpdatedArray = new BuffMacro[length];
				for (int _item=0;_item<length; ++_item)
				{
					AddedOrUpdatedArray[_item] = (BuffMacro)MessageUtil.ReadMacro(buffer);
				}
			}}
			{ int length= MessageUtil.ReadInt32(buffer);
			// The same negative-count rule applies to RemovedArray, whose elements are read as raw
			// Int32 values.
			if (length >=0)
			{
				RemovedArray = new int[length];
				for (int _item=0;_item<length; ++_item)
				{
					RemovedArray[_item] = MessageUtil.ReadInt32(buffer);
				}
			}}
		}
		
		public override bool Equals(object obj)
		{
			GcBuffUpdatedList o = obj as GcBuffUpdatedList ;
			if (o == null)
			{
				return false;	
			}
			var builder = new EqualsBuilder();
		    
    		var IsEquals = builder.IsEquals;
    		return IsEquals;
		}

		public override int GetHashCode()
		{
			return new HashCodeBuilder().HashCode;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
		    builder.Append("GcBuffUpdatedList [");
            
		        builder.Append("AddedOrUpdatedArray");
		        builder.Append(" = ");
		        // Both arrays are appended through the array's own ToString rather than item by
		        // item.
		        builder.Append(AddedOrUpdatedArray);
		        builder.Append(", ");
		        builder.Append("RemovedArray");
		        builder.Append(" = ");
		        builder.Append(RemovedArray);
		        
			builder.Append("]");
			return builder.ToString();
		}
	}
}
