/*
 * Sends a Google Play purchase for verification as message type 434. It carries the player ID, the
 * order ID and the product token. WriteImpl writes a long and then two strings, and ReadImpl must
 * read them in exactly that order. Since OrderId and ProductToken are both strings, reversing them
 * on one side would decode without error but swap the two values.
 */
namespace Message
{
	using System;
	using System.Text;
	
	public class CgGoogleIapVerify : AbstractNetMessage
	{
		/** 玩家Id */
		public long PlayerId{ get; set; }
		/** 运营商生成的订单号 */
		public string OrderId{ get; set; }
		/** GooglePlay返回的ProductToken */
		public string ProductToken{ get; set; }
		
		/// <summary>
		/// Stores the three values as given. Empty or null strings are not rejected here.
		/// </summary>
		public CgGoogleIapVerify(long PlayerId, string OrderId, string ProductToken)
		{
			this.PlayerId = PlayerId;
			this.OrderId = OrderId;
			this.ProductToken = ProductToken;
		}
		
		public CgGoogleIapVerify()
		{
		}

		public override short Type {
			get {
				return 434;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_GOOGLE_IAP_VERIFY";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException for any type, so no local AbstractMacro exists for this
		/// message.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		/// <summary>
		/// The wire layout is PlayerId, then OrderId, then ProductToken, and the reader must follow
		/// this order.
		/// </summary>
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, PlayerId);
			MessageUtil.WriteString(buffer, OrderId);
			MessageUtil.WriteString(buffer, ProductToken);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			PlayerId = MessageUtil.ReadInt64(buffer);
			OrderId = MessageUtil.ReadString(buffer);
			ProductToken = MessageUtil.ReadString(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgGoogleIapVerify o = obj as CgGoogleIapVerify;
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
		/// With PlayerId 5, OrderId "a" and ProductToken "b" this yields "CgGoogleIapVerify
		/// [PlayerId = 5, OrderId = a, ProductToken = b]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgGoogleIapVerify [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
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
