/*
 * Carries an int uid and a byte array and moves them through an Rudp buffer. The uid goes first,
 * then the array as an Int32 count followed by one WriteByte per element, with -1 marking a null
 * array.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    public class GcBattleReplay : AbstractNetMessage
    {
	/// 操作uid
	    public int  Uid{ get; set;}
	/// 战斗序列数据
	    public byte[]  OpData{ get; set;}
        
		public GcBattleReplay()
		{
		}

		public GcBattleReplay(
    		    int Uid,
    		    byte[] OpData		)
		{
    		    // OpData is stored by reference; changing the caller's array afterwards changes
    		    // what WriteImpl sends.
    		    this.Uid= Uid;
    		    this.OpData= OpData;
		}

		public override short Type
		{
			get { return 209; }
		}
		
        public override string TypeName
        {
            get { return "GC_BATTLE_REPLAY"; }
        }

		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, Uid);
			// Null is sent as -1 so it reads back as null rather than as an empty array; an array
			// of four bytes sends count 4 and then the four values.
			if (OpData == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, OpData.Length);
				foreach (byte _item in OpData)
				{	
					MessageUtil.WriteByte(buffer, _item);
				}
			}
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			{ int length= MessageUtil.ReadInt32(buffer);
			// A negative count leaves OpData unchanged; otherwise exactly length bytes are read,
			// one call per byte.
			if (length >=0)
			{
				OpData = new byte[length];
				for (int _item=0;_item<length; ++_item)
				{
					OpData[_item] = MessageUtil.ReadByte(buffer);
				}
			}}
		}
		
		public override bool Equals(object obj)
		{
			GcBattleReplay o = obj as GcBattleReplay ;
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
		    builder.Append("GcBattleReplay [");
            
		        builder.Append("Uid");
		        builder.Append(" = ");
		        builder.Append(Uid);
		        builder.Append(", ");
		        builder.Append("OpData");
		        builder.Append(" = ");
		        // OpData is appended through the array's own ToString, not as its contents.
		        builder.Append(OpData);
		        
			builder.Append("]");
			return builder.ToString();
		}
	}
}
