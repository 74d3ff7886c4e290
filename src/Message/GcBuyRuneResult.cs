/*
 * Carries a byte result code and a list of untreated-item macros and moves them through an Rudp
 * buffer. WriteImpl sends the byte, then the list as an Int32 count and its items, with -1 for
 * null. ReadImpl reads them back in the same order.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    public class GcBuyRuneResult : AbstractNetMessage
    {
	/// 1 成功 2 余额不足 3 不存在该符文 4 此符文和当前符文相同 5 此符文种类的背包格子个数已达到最大值 6 水晶不足 10 未知错误
	    public byte  Result{ get; set;}
	/// 成功时的未修理的物品列表 结构见 [NetMacro] UntreatedItemList
	    public UntreatedItemListMacro[]  UntreatedItemList{ get; set;}
        
		public GcBuyRuneResult()
		{
		}

		public GcBuyRuneResult(
    		    byte Result,
    		    UntreatedItemListMacro[] UntreatedItemList		)
		{
    		    // The list is kept by reference, so changes to the caller's array before sending
    		    // are picked up.
    		    this.Result= Result;
    		    this.UntreatedItemList= UntreatedItemList;
		}

		public override short Type
		{
			// Constant id for this message kind, returned by every instance.
			get { return 1215; }
		}
		
        public override string TypeName
        {
            get { return "GC_BUY_RUNE_RESULT"; }
        }

		protected override AbstractMacro NewLocal(short type)
		{
			// No local macros belong here, so any type id passed in throws.
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			// Result is a single byte, so any code has to fit in the range 0 to 255.
			MessageUtil.WriteByte(buffer, Result);
			// A null list writes -1 and an empty list writes 0, so the reader can tell the two
			// apart.
			if (UntreatedItemList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, UntreatedItemList.Length);
				foreach (UntreatedItemListMacro _item in UntreatedItemList)
				{	
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Result = MessageUtil.ReadByte(buffer);
			{ int length= MessageUtil.ReadInt32(buffer);
			// A negative count leaves UntreatedItemList unchanged; otherwise each item is cast to
			// UntreatedItemListMacro, and a different macro type throws.
			if (length >=0)
			{
				UntreatedItemList = new UntreatedItemListMacro[length];
				for (int _item=0;_item<length; ++_item)
				{
					UntreatedItemList[_item] = (UntreatedItemListMacro)MessageUtil.ReadMacro(buffer);
				}
			}}
		}
		
		public override bool Equals(object obj)
		{
			GcBuyRuneResult o = obj as GcBuyRuneResult ;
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
		    builder.Append("GcBuyRuneResult [");
            
		        builder.Append("Result");
		        builder.Append(" = ");
		        builder.Append(Result);
		        builder.Append(", ");
		        builder.Append("UntreatedItemList");
		        builder.Append(" = ");
		        // The list is appended through the array's own ToString, not item by item.
		        builder.Append(UntreatedItemList);
		        
			builder.Append("]");
			return builder.ToString();
		}
	}
}
