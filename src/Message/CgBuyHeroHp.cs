/*
 * Sends a player id, an int named HeroName, a current hp and a crystal cost as message type 113.
 * WriteImpl writes them into a RudpBuffer as long, int, int, int, and ReadImpl reads them back
 * with the same widths in the same order. The three ints are interchangeable on the wire, so their
 * order is the only thing that keeps them apart.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBuyHeroHp : AbstractNetMessage
	{
		public CgBuyHeroHp(){}
		public CgBuyHeroHp(long PlayerId,int HeroName,int CurrentHp,int CostCrystal)
		{
			this.PlayerId = PlayerId;
			this.HeroName = HeroName;
			this.CurrentHp = CurrentHp;
			this.CostCrystal = CostCrystal;
		}
					public long PlayerId { get; set; }
			public int HeroName { get; set; }
			public int CurrentHp { get; set; }
			public int CostCrystal { get; set; }
					public override short Type
			{
				get{return 113;}
			}

			public override string TypeName
			{
				get{ return "CG_BUY_HERO_HP";}
			}

			/// <summary>
			/// This message holds no nested macro, so any type requested here throws an
			/// ArgumentException that names it.
			/// </summary>
			protected override AbstractMacro NewLocal (short type)
			{
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
			public override void WriteImpl (RudpBuffer buffer)
			{
				MessageUtil.WriteInt64(buffer,PlayerId);
				MessageUtil.WriteInt32(buffer,HeroName);
				MessageUtil.WriteInt32(buffer,CurrentHp);
				MessageUtil.WriteInt32(buffer,CostCrystal);
			}
			/// <summary>
			/// Reordering any of the three int reads would still parse without error but would move
			/// values into the wrong properties.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				HeroName = MessageUtil.ReadInt32(buffer);
				CurrentHp = MessageUtil.ReadInt32(buffer);
				CostCrystal = MessageUtil.ReadInt32(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgBuyHeroHp)){
					return false;
				}
				EqualsBuilder builder = new EqualsBuilder();
				return builder.IsEquals;
			}
			public override int GetHashCode()
			{
				HashCodeBuilder builder = new HashCodeBuilder();
				return builder.HashCode;
			}
			/// <summary>
			/// With values 7, 2, 80, 5 in constructor order, this yields "CgBuyHeroHp [PlayerId =
			/// 7, HeroName = 2, CurrentHp = 80, CostCrystal = 5]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBuyHeroHp [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("HeroName = ");
				builder.Append(HeroName);
					builder.Append(", ");
					builder.Append("CurrentHp = ");
				builder.Append(CurrentHp);
					builder.Append(", ");
					builder.Append("CostCrystal = ");
				builder.Append(CostCrystal);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
