/*
 * Serializes a message holding the current title id and the list of all obtained title ids to and
 * from a RudpBuffer. WriteImpl and ReadImpl must keep the same field order. CurrentTitle goes
 * first as a 32-bit integer, then a 32-bit count and that many integers, with -1 as the count for
 * a null list.
 */
using Rudp;
using System;
using System.Text;
using System.Net.Sockets;
using Common.Utils;

namespace Message
{
	public class GcTitleInfo : AbstractNetMessage
	{
		public GcTitleInfo() 
		{
		}
		
		/// <summary>
		/// Keeps the caller's array reference rather than a copy, so later edits to that array
		/// change what WriteImpl sends.
		/// </summary>
		public GcTitleInfo(int CurrentTitle, int[] TitleList) 
		{
			this.CurrentTitle = CurrentTitle;
			this.TitleList = TitleList;
		}
		
		/**
		 * 当前使用头衔
		 */
		
		public int CurrentTitle {get; set;}
		
		/**
		 * 所有已获得头衔编号
		 */
		
		public int[] TitleList {get; set;}
		
		public override short Type
		{
            get { return 177; }
        }
		
		public override string TypeName
		{
            get { return "GC_TITLE_INFO"; }
        }
		
		/// <summary>
		/// This message has no nested local types, so any requested type id throws
		/// ArgumentException with the id in its text.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}
		
		/// <summary>
		/// For CurrentTitle 5 and TitleList {3, 7} the buffer receives 5, 2, 3, 7; an empty array
		/// gives 5, 0.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer, CurrentTitle);
			if (TitleList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, TitleList.Length);
				foreach (var _i0 in TitleList)
				{
					MessageUtil.WriteInt32(buffer, _i0);
				}
			}
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{
			CurrentTitle = MessageUtil.ReadInt32(buffer);
			int TitleListLength = MessageUtil.ReadInt32(buffer);
			// A negative count skips allocation and leaves TitleList as it was, so a null written
			// as -1 reads back as null only on a fresh instance.
			if (TitleListLength >= 0)
			{
				TitleList = new int[TitleListLength];
				for (var _i0 = 0; _i0 < TitleListLength; ++_i0)
				{
					TitleList[_i0] = MessageUtil.ReadInt32(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			var other = obj as GcTitleInfo;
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

		public override string ToString()
		{
			var builder = new StringBuilder();
			builder.Append("GcTitleInfo");
			builder.Append(" [");
			builder.Append("CurrentTitle = ");
			builder.Append(CurrentTitle);
			builder.Append(", ");
			builder.Append("TitleList = ");
			builder.Append(TitleList);
			builder.Append("]");
			return builder.ToString();
		}
	}
}
