/*
 * Sends a Google Play purchase for verification on behalf of another in-game player, as message
 * type 436. It extends the plain verification message with OtherPlayerId, placed right after
 * PlayerId. WriteImpl writes two longs and then two strings, and ReadImpl reads them back in the
 * same sequence. Both pairs share a type, so a reordering would swap values silently rather than
 * fail.
 */
namespace Message
{
	using System;
	using System.Text;
	
	/** * 验证其他玩家的订单 **/
	public class CgGoogleIapVerifyOtherPlayer : AbstractNetMessage
	{
		/** 玩家Id */
		public long PlayerId{ get; set; }
		/** 帐号对应实际游戏内PlayerId */
		public long OtherPlayerId{ get; set; }
		/** 运营商生成的订单号 */
		public string OrderId{ get; set; }
		/** GooglePlay返回的ProductToken */
		public string ProductToken{ get; set; }
		
		/// <summary>
		/// Arguments follow the wire order: PlayerId, OtherPlayerId, OrderId, ProductToken. Nothing
		/// here checks that the two player IDs differ.
		/// </summary>
		public CgGoogleIapVerifyOtherPlayer(long PlayerId, long OtherPlayerId, string OrderId, string ProductToken)
		{
			this.PlayerId = PlayerId;
			this.OtherPlayerId = OtherPlayerId;
			this.OrderId = OrderId;
			this.ProductToken = ProductToken;
		}
		
		public CgGoogleIapVerifyOtherPlayer()
		{
		}

		public override short Type {
			get {
				return 436;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GOOGLE_IAP_VERIFY_OTHER_PLAYER";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException naming the type. This message defines no local
		/// AbstractMacro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		/// <summary>
		/// OtherPlayerId sits between PlayerId and OrderId. The reader must expect the second long
		/// before any string.
		/// </summary>
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, PlayerId);
			MessageUtil.WriteInt64(buffer, OtherPlayerId);
			MessageUtil.WriteString(buffer, OrderId);
			MessageUtil.WriteString(buffer, ProductToken);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			PlayerId = MessageUtil.ReadInt64(buffer);
			OtherPlayerId = MessageUtil.ReadInt64(buffer);
			OrderId = MessageUtil.ReadString(buffer);
			ProductToken = MessageUtil.ReadString(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGoogleIapVerifyOtherPlayer o = obj as CgGoogleIapVerifyOtherPlayer;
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
		/// With IDs 1 and 2 and strings "a" and "b" this yields "CgGoogleIapVerifyOtherPlayer
		/// [PlayerId = 1, OtherPlayerId = 2, OrderId = a, ProductToken = b]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGoogleIapVerifyOtherPlayer [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append(", ");
			builder.Append("OtherPlayerId = ");
			builder.Append(OtherPlayerId);
			builder.Append(", ");
			builder.Append("OrderId = ");
			builder.Append(OrderId);
			builder.Append(", ");
			builder.Append("ProductToken = ");
			builder.Append(ProductToken);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
