/*
 * Carries a source player's id and name, a list of alliance-troop macros and a long time value,
 * and moves them through an Rudp buffer. WriteImpl and ReadImpl share the order id, name, troop
 * list, time. The trailing MsgTimeInServer is read correctly only when the list before it has been
 * decoded in full.
 */
using System.Text;
using System;
using UnityEngine;

namespace Message
{
    public class GcBeDonated : AbstractNetMessage
    {
	/// 来源玩家id
	    public long  SourcePlayerId{ get; set;}
	/// 来源玩家名字
	    public string  SourcePlayerName{ get; set;}
	/// 数量
	    public AllianceTroopMacro[]  TroopTypeList{ get; set;}
	    /// <summary>
	    /// Written and read as the last Int64 in the message, after the troop list.
	    /// </summary>
	    public long  MsgTimeInServer{ get; set;}
        
		public GcBeDonated()
		{
		}

		/// <summary>
		/// Stores the troop array by reference along with the scalar values.
		/// </summary>
		public GcBeDonated(
    		    long SourcePlayerId,
    		    string SourcePlayerName,
    		    AllianceTroopMacro[] TroopTypeList,
    		    long MsgTimeInServer		)
		{
    		    this.SourcePlayerId= SourcePlayerId;
    		    this.SourcePlayerName= SourcePlayerName;
    		    this.TroopTypeList= TroopTypeList;
    		    this.MsgTimeInServer= MsgTimeInServer;
		}

		public override short Type
		{
			// Constant id for this message kind, returned by every instance.
			get { return 319; }
		}
		
        public override string TypeName
        {
            get { return "GC_BE_DONATED"; }
        }

		/// <summary>
		/// No local macros exist for this message, so any type id passed here throws an
		/// ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, SourcePlayerId);
			MessageUtil.WriteString(buffer, SourcePlayerName);
			// A null list writes -1, which the reader can tell apart from an empty list that
			// writes 0.
			if (TroopTypeList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, TroopTypeList.Length);
				foreach (AllianceTroopMacro _item in TroopTypeList)
				{	
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
			MessageUtil.WriteInt64(buffer, MsgTimeInServer);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			SourcePlayerId = MessageUtil.ReadInt64(buffer);
			SourcePlayerName = MessageUtil.ReadString(buffer);
			{ int length= MessageUtil.ReadInt32(buffer);
			// A negative count leaves TroopTypeList as it was; each element read is cast to
			// AllianceTroopMacro, and a macro of a different type throws.
			if (length >=0)
			{
				TroopTypeList = new AllianceTroopMacro[length];
				for (int _item=0;_item<length; ++_item)
				{
					TroopTypeList[_item] = (AllianceTroopMacro)MessageUtil.ReadMacro(buffer);
				}
			}}
			// Read only after the whole troop list, matching its place in WriteImpl.
			MsgTimeInServer = MessageUtil.ReadInt64(buffer);
		}
		
		public override bool Equals(object obj)
		{
			// Returns false for null or another type; otherwise it returns the builder's result.
			GcBeDonated o = obj as GcBeDonated ;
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
		    builder.Append("GcBeDonated [");
            
		        builder.Append("SourcePlayerId");
		        builder.Append(" = ");
		        builder.Append(SourcePlayerId);
		        builder.Append(", ");
		        builder.Append("SourcePlayerName");
		        builder.Append(" = ");
		        builder.Append(SourcePlayerName);
		        builder.Append(", ");
		        builder.Append("TroopTypeList");
		        builder.Append(" = ");
		        builder.Append(TroopTypeList);
		        builder.Append(", ");
		        builder.Append("MsgTimeInServer");
		        builder.Append(" = ");
		        builder.Append(MsgTimeInServer);
		        
			builder.Append("]");
			return builder.ToString();
		}
	}
}
