/*
 * Carries a remaining-time integer, an array of donation records and an array of 64-bit values,
 * written and read in that order. Both arrays use a 32-bit length prefix in which -1 marks null,
 * so ReadImpl must read the same sequence that WriteImpl writes.
 */
using System;
using System.Text;

using Rudp;

namespace Message
{
	public class GcDonateState : AbstractNetMessage
	{
		public GcDonateState ()
		{
		}

		public GcDonateState ( int RemainTime, DonateMacro[] Donate, long[] DeleteList)
		{
			this.RemainTime = RemainTime;
			this.Donate = Donate;
			this.DeleteList = DeleteList;
		}
		
		public int RemainTime { get; set; }
		public DonateMacro[] Donate { get; set; }
		public long[] DeleteList { get; set; }

		public override short Type {
			get {
				return 305;
			}
		}
		
		public override string TypeName {
			get {
				return "GC_DONATE_STATE";
			}
		}
		
		/// <summary>
		/// Throws ArgumentException for every type number, so this message creates no local macros.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{

			MessageUtil.WriteInt32(buffer, RemainTime);

			// A null Donate becomes the -1 prefix with no elements, while an empty array writes 0.
			if (Donate == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, Donate.Length);
				foreach (DonateMacro s1 in Donate) {
					MessageUtil.WriteMacro(buffer, s1);
				}
			}

			// DeleteList entries are plain Int64 values rather than macros, so n entries follow
			// the prefix as n WriteInt64 calls.
			if (DeleteList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, DeleteList.Length);
				foreach (long s2 in DeleteList) {
					MessageUtil.WriteInt64(buffer, s2);
				}
			}
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{

			RemainTime = MessageUtil.ReadInt32(buffer);

			int lenSpaceDonate = MessageUtil.ReadInt32(buffer);
			if (lenSpaceDonate >= 0)
			{
				Donate = new DonateMacro[lenSpaceDonate];
				for (int i = 0; i < lenSpaceDonate; ++i)
				{
					Donate[i] = (DonateMacro)MessageUtil.ReadMacro(buffer);
				}
			}

			int lenSpaceDeleteList = MessageUtil.ReadInt32(buffer);
			// A negative prefix leaves DeleteList as it was. For example, prefix 2 reads two Int64
			// values into a new two-slot array.
			if (lenSpaceDeleteList >= 0)
			{
				DeleteList = new long[lenSpaceDeleteList];
				for (int i = 0; i < lenSpaceDeleteList; ++i)
				{
					DeleteList[i] = MessageUtil.ReadInt64(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			GcDonateState o = obj as GcDonateState;
			if (o == null)
			{
				return false;
			}
			bool result = new EqualsBuilder()
				.IsEquals;
			return result;
		}

		public override int GetHashCode()
		{
			return new HashCodeBuilder()
				.HashCode;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append ( "GcDonateState [");
			builder.Append ( "RemainTime = ");
			builder.Append ( RemainTime );
			builder.Append ( ", ");
			builder.Append ( "Donate = ");
			builder.Append ( Donate );
			builder.Append ( ", ");
			builder.Append ( "DeleteList = ");
			builder.Append ( DeleteList );
			builder.Append ( "]");
			return builder.ToString();
		}
	}
}
