/*
 * Asks for an item to be created for a player as message type 1108. It carries a long PlayerId and
 * then an int ItemId. WriteImpl writes them in that order and ReadImpl reads them back the same
 * way. Nothing in this class checks ItemId.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGmCreateItem : AbstractNetMessage
	{
		/** 玩家ID */
		public long PlayerId{ get; set; }
		/** 物品ID */
		public int ItemId{ get; set; }
		
		public CgGmCreateItem(long PlayerId, int ItemId)
		{
			this.PlayerId = PlayerId;
			this.ItemId = ItemId;
		}
		
		/// <summary>
		/// Leaves both fields at 0 so the receiver can fill them through ReadImpl.
		/// </summary>
		public CgGmCreateItem()
		{
		}

		public override short Type {
			get {
				return 1108;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GM_CREATE_ITEM";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException naming the type. This message yields no local
		/// AbstractMacro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, PlayerId);
			MessageUtil.WriteInt32(buffer, ItemId);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			PlayerId = MessageUtil.ReadInt64(buffer);
			ItemId = MessageUtil.ReadInt32(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGmCreateItem o = obj as CgGmCreateItem;
			if (o == null)
			{
				return false;
			}
			bool equals = new EqualsBuilder()
					.IsEquals;
			return equals;
		}

		public override int GetHashCode()
		{
			return new HashCodeBuilder()
					.HashCode;
		}
		
		/// <summary>
		/// With PlayerId 10 and ItemId 2001 this yields "CgGmCreateItem [PlayerId = 10, ItemId =
		/// 2001]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGmCreateItem [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append(", ");
			builder.Append("ItemId = ");
			builder.Append(ItemId);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
