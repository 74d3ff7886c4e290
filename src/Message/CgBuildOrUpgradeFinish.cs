/*
 * Moves five values as message type 149: a player id, a finish type, a crystal cost, a uid and an
 * end time. WriteImpl writes them into a RudpBuffer in the order long, byte, int, int, long, and
 * ReadImpl reads them back with the matching sizes in that same order. A mismatch in order or
 * width would shift every later value.
 */
using Rudp;
using System.Text;
using System;
namespace Message
{
	public class CgBuildOrUpgradeFinish : AbstractNetMessage
	{
		public CgBuildOrUpgradeFinish(){}
		public CgBuildOrUpgradeFinish(long PlayerId,byte FinishType,int CrystalCosted,int Uid,long EndTime)
		{
			this.PlayerId = PlayerId;
			this.FinishType = FinishType;
			this.CrystalCosted = CrystalCosted;
			this.Uid = Uid;
			this.EndTime = EndTime;
		}
					public long PlayerId { get; set; }
			/// <summary>
			/// Held as a byte, so it can only take values from 0 to 255.
			/// </summary>
			public byte FinishType { get; set; }
			public int CrystalCosted { get; set; }
			public int Uid { get; set; }
			public long EndTime { get; set; }
					public override short Type
			{
				get{return 149;}
			}

			public override string TypeName
			{
				get{ return "CG_BUILD_OR_UPGRADE_FINISH";}
			}

			/// <summary>
			/// This message holds no nested macro, so any type requested here throws an
			/// ArgumentException that names it.
			/// </summary>
			protected override AbstractMacro NewLocal (short type)
			{
				throw new ArgumentException("local " + type + "'s class does not exist");
			}
			/// <summary>
			/// The order here is the wire layout; adding a field means adding it at the same
			/// position in ReadImpl.
			/// </summary>
			public override void WriteImpl (RudpBuffer buffer)
			{
				MessageUtil.WriteInt64(buffer,PlayerId);
				MessageUtil.WriteByte(buffer,FinishType);
				MessageUtil.WriteInt32(buffer,CrystalCosted);
				MessageUtil.WriteInt32(buffer,Uid);
				MessageUtil.WriteInt64(buffer,EndTime);
			}
			/// <summary>
			/// Each read width must equal the write width at that position; reading FinishType as
			/// an int would consume three bytes of CrystalCosted.
			/// </summary>
			public override void ReadImpl (RudpBuffer buffer)
			{
				PlayerId = MessageUtil.ReadInt64(buffer);
				FinishType = MessageUtil.ReadByte(buffer);
				CrystalCosted = MessageUtil.ReadInt32(buffer);
				Uid = MessageUtil.ReadInt32(buffer);
				EndTime = MessageUtil.ReadInt64(buffer);
			}
			public override bool Equals(object obj)
			{
				if(!(obj is CgBuildOrUpgradeFinish)){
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
			/// With values 1, 2, 30, 4, 500 in constructor order, this yields
			/// "CgBuildOrUpgradeFinish [PlayerId = 1, FinishType = 2, CrystalCosted = 30, Uid = 4,
			/// EndTime = 500]".
			/// </summary>
			public override string ToString()
			{
				var builder = new StringBuilder();
				builder.Append("CgBuildOrUpgradeFinish [");
					builder.Append("PlayerId = ");
				builder.Append(PlayerId);
					builder.Append(", ");
					builder.Append("FinishType = ");
				builder.Append(FinishType);
					builder.Append(", ");
					builder.Append("CrystalCosted = ");
				builder.Append(CrystalCosted);
					builder.Append(", ");
					builder.Append("Uid = ");
				builder.Append(Uid);
					builder.Append(", ");
					builder.Append("EndTime = ");
				builder.Append(EndTime);
					builder.Append("]");
				return builder.ToString();
			}
	}
}
