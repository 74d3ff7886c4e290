/*
 * Serializes an activity update as four fields in fixed order. OverTime goes as a 64-bit integer,
 * CanPopup and CanClaim as booleans, and Description as a string. WriteImpl and ReadImpl must use
 * the same sequence and widths, because each read starts where the previous one stopped.
 */
using Rudp;
using System;
using System.Text;
using System.Net.Sockets;
using Common.Utils;

namespace Message
{
	public class GcUpdateSpecialActivity1 : AbstractNetMessage
	{
		public GcUpdateSpecialActivity1() 
		{
		}
		
		/// <summary>
		/// The parameters map one to one onto the properties, with no checks on the time value or
		/// the string.
		/// </summary>
		public GcUpdateSpecialActivity1(long OverTime, bool CanPopup, bool CanClaim, string Description) 
		{
			this.OverTime = OverTime;
			this.CanPopup = CanPopup;
			this.CanClaim = CanClaim;
			this.Description = Description;
		}
		
		/**
		 * 活动结束时间
		 */
		
		public long OverTime {get; set;}
		
		/**
		 * 是否弹出红点设置
		 */
		
		public bool CanPopup {get; set;}
		
		/**
		 * 是否领取设置
		 */
		
		public bool CanClaim {get; set;}
		
		/**
		 * 活动描述
		 */
		
		public string Description {get; set;}
		
		public override short Type
		{
            get { return 859; }
        }
		
		public override string TypeName
		{
            get { return "GC_UPDATE_SPECIAL_ACTIVITY1"; }
        }
		
		/// <summary>
		/// There are no local nested types, so every requested id throws ArgumentException.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}
		
		public override void WriteImpl(RudpBuffer buffer)
		{
			// OverTime must be written with the 64-bit helper; writing it as 32 bits would shift
			// both flags and the string on the reading side.
			MessageUtil.WriteInt64(buffer, OverTime);
			MessageUtil.WriteBool(buffer, CanPopup);
			MessageUtil.WriteBool(buffer, CanClaim);
			MessageUtil.WriteString(buffer, Description);
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{
			OverTime = MessageUtil.ReadInt64(buffer);
			CanPopup = MessageUtil.ReadBool(buffer);
			CanClaim = MessageUtil.ReadBool(buffer);
			// Description is read last, so any change to the earlier field widths corrupts it
			// first.
			Description = MessageUtil.ReadString(buffer);
		}

		public override bool Equals(object obj)
		{
			var other = obj as GcUpdateSpecialActivity1;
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
		/// StringBuilder.Append writes the flags as True or False and the time as its plain decimal
		/// value.
		/// </summary>
		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.Append("GcUpdateSpecialActivity1");
			builder.Append(" [");
			builder.Append("OverTime = ");
			builder.Append(OverTime);
			builder.Append(", ");
			builder.Append("CanPopup = ");
			builder.Append(CanPopup);
			builder.Append(", ");
			builder.Append("CanClaim = ");
			builder.Append(CanClaim);
			builder.Append(", ");
			builder.Append("Description = ");
			builder.Append(Description);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
