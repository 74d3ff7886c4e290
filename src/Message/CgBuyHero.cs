/*
 * Sends a player id, a cost and a nested RecordHeroInfoMacro as message type 108. WriteImpl writes
 * the long, then the int, then hands the macro to MessageUtil.WriteMacro. ReadImpl mirrors that
 * order and casts the macro it reads back to RecordHeroInfoMacro.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBuyHero : AbstractNetMessage
	{
		public CgBuyHero(){}
		public CgBuyHero(long PlayerId,int CostValue,RecordHeroInfoMacro HeroInfo)
		{
			this.PlayerId = PlayerId;
			this.CostValue = CostValue;
			this.HeroInfo = HeroInfo;
		}
					public long PlayerId { get; set; }
			public int CostValue { get; set; }
			public RecordHeroInfoMacro HeroInfo { get; set; }
					public override short Type
			{
				get{return 108;}
			}

			public override string TypeName
			{
				get{ return "CG_BUY_HERO";}
			}

			/// <summary>
			/// The nested hero macro is handled by MessageUtil, not here, so any local type
			/// requested throws an ArgumentException that names it.
			/// </summary>
			protected override AbstractMacro NewLocal (short type)
			{
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
			public override void WriteImpl (RudpBuffer buffer)
			{
				MessageUtil.WriteInt64(buffer,PlayerId);
				MessageUtil.WriteInt32(buffer,CostValue);
				MessageUtil.WriteMacro(buffer,this.HeroInfo);
			}
			/// <summary>
			/// The cast throws InvalidCastException if ReadMacro returns a different macro type; a
			/// null result passes through as null.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				CostValue = MessageUtil.ReadInt32(buffer);
				this.HeroInfo = (RecordHeroInfoMacro) MessageUtil.ReadMacro(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgBuyHero)){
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
			/// StringBuilder.Append adds nothing for a null object, so a missing HeroInfo shows as
			/// "HeroInfo = ]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBuyHero [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("CostValue = ");
				builder.Append(CostValue);
					builder.Append(", ");
					builder.Append("HeroInfo = ");
				builder.Append(this.HeroInfo);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
