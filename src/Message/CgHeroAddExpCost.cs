/*
 * Asks for experience to be added to one hero as message type 157. It carries a long PlayerId and
 * then two ints, HeroUid and AddExp. WriteImpl and ReadImpl handle them in the same order. Because
 * both ints share a width, swapping them on one side would decode cleanly but apply the hero ID as
 * experience.
 */
namespace Message
{
	using System;
	using System.Text;
	
	/** * 英雄增加经验并扣除相应资源 **/
	public class CgHeroAddExpCost : AbstractNetMessage
	{
		/** 玩家Id */
		public long PlayerId{ get; set; }
		/** 英雄Uid */
		public int HeroUid{ get; set; }
		/** 增加的经验 */
		public int AddExp{ get; set; }
		
		/// <summary>
		/// Stores the values unchanged. A zero or negative AddExp is not rejected here.
		/// </summary>
		public CgHeroAddExpCost(long PlayerId, int HeroUid, int AddExp)
		{
			this.PlayerId = PlayerId;
			this.HeroUid = HeroUid;
			this.AddExp = AddExp;
		}
		
		public CgHeroAddExpCost()
		{
		}

		public override short Type {
			get {
				return 157;
			}
		}
		
		public override string TypeName {
			get {
				return "CG_HERO_ADD_EXP_COST";
			}
		}
		
		/// <summary>
		/// Always throws ArgumentException naming the type. This message has no local
		/// AbstractMacro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		/// <summary>
		/// The order is PlayerId, then HeroUid, then AddExp, and ReadImpl must read the same order.
		/// </summary>
		public override void WriteImpl(Rudp.RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, PlayerId);
			MessageUtil.WriteInt32(buffer, HeroUid);
			MessageUtil.WriteInt32(buffer, AddExp);
		}
		
		public override void ReadImpl(Rudp.RudpBuffer buffer)
		{
			PlayerId = MessageUtil.ReadInt64(buffer);
			HeroUid = MessageUtil.ReadInt32(buffer);
			AddExp = MessageUtil.ReadInt32(buffer);
		}
		
		public override bool Equals(object obj)
		{
			CgHeroAddExpCost o = obj as CgHeroAddExpCost;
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
		/// With PlayerId 3, HeroUid 12 and AddExp 500 this yields "CgHeroAddExpCost [PlayerId = 3,
		/// HeroUid = 12, AddExp = 500]".
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("CgHeroAddExpCost [");
			builder.Append("PlayerId = ");
			builder.Append(PlayerId);
			builder.Append(", ");
			builder.Append("HeroUid = ");
			builder.Append(HeroUid);
			builder.Append(", ");
			builder.Append("AddExp = ");
			builder.Append(AddExp);
			builder.Append("]");
			return builder.ToString();
		}
	}
} 
