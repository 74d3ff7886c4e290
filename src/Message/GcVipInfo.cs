/*
 * Serializes VIP state as five numeric fields in fixed order: VipType, Level and MtPoint as 32-bit
 * integers, RemainingTime as a 64-bit integer, and ReturnCrystal as a 32-bit integer. WriteImpl
 * and ReadImpl must keep this sequence and these widths. Each field is read from the position
 * where the previous one ended, so one wrong width misaligns every field after it.
 */
using Rudp;
using System;
using System.Text;
using System.Net.Sockets;
using Common.Utils;

namespace Message
{
	public class GcVipInfo : AbstractNetMessage
	{
		public GcVipInfo() 
		{
		}
		
		/// <summary>
		/// Copies each argument into its property unchanged; no ranges are checked.
		/// </summary>
		public GcVipInfo(int VipType, int Level, int MtPoint, long RemainingTime, int ReturnCrystal) 
		{
			this.VipType = VipType;
			this.Level = Level;
			this.MtPoint = MtPoint;
			this.RemainingTime = RemainingTime;
			this.ReturnCrystal = ReturnCrystal;
		}
		
		/**
		 * vip类型
		 */
		
		public int VipType {get; set;}
		
		/**
		 * vip等级
		 */
		
		public int Level {get; set;}
		
		/**
		 * vip经验
		 */
		
		public int MtPoint {get; set;}
		
		/**
		 * 剩余时间  用毫秒数表示
		 */
		
		public long RemainingTime {get; set;}
		
		/**
		 * 折扣钻石
		 */
		
		public int ReturnCrystal {get; set;}
		
		public override short Type
		{
            get { return 175; }
        }
		
		public override string TypeName
		{
            get { return "GC_VIP_INFO"; }
        }
		
		/// <summary>
		/// No local nested types exist, so any requested type id raises ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, VipType);
			MessageUtil.WriteInt32(buffer, Level);
			MessageUtil.WriteInt32(buffer, MtPoint);
			// RemainingTime is the only 64-bit field, placed fourth, so the reader has to switch
			// to ReadInt64 at exactly this point.
			MessageUtil.WriteInt64(buffer, RemainingTime);
			MessageUtil.WriteInt32(buffer, ReturnCrystal);
		}
		
		/// <summary>
		/// For VipType 1, Level 3, MtPoint 250, RemainingTime 86400000 and ReturnCrystal 20, the
		/// values are read back in that same order.
		/// </summary>
		public override void ReadImpl(RudpBuffer buffer)
		{
			VipType = MessageUtil.ReadInt32(buffer);
			Level = MessageUtil.ReadInt32(buffer);
			MtPoint = MessageUtil.ReadInt32(buffer);
			RemainingTime = MessageUtil.ReadInt64(buffer);
			ReturnCrystal = MessageUtil.ReadInt32(buffer);
		}

		public override bool Equals(object obj)
		{
			var other = obj as GcVipInfo;
			if (other == null) {
				return false;
			}

			var builder = new global::Common.Utils.EqualsBuilder();
			return builder.IsEquals;
		}

		public override int GetHashCode()
		{
			var builder = new global::Common.Utils.HashCodeBuilder();
			return builder.HashCode;
		}

		/// <summary>
		/// Lists all five fields in wire order, which helps when comparing a logged message against
		/// the buffer layout.
		/// </summary>
		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.Append("GcVipInfo");
			builder.Append(" [");
			builder.Append("VipType = ");
			builder.Append(VipType);
			builder.Append(", ");
			builder.Append("Level = ");
			builder.Append(Level);
			builder.Append(", ");
			builder.Append("MtPoint = ");
			builder.Append(MtPoint);
			builder.Append(", ");
			builder.Append("RemainingTime = ");
			builder.Append(RemainingTime);
			builder.Append(", ");
			builder.Append("ReturnCrystal = ");
			builder.Append(ReturnCrystal);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
