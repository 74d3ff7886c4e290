/*
 * Carries a success flag, an array of produced-troop records, a server timestamp and an int-to-int
 * troop map across a Rudp connection. WriteImpl and ReadImpl encode and decode these four fields
 * in the same fixed order. Each collection sits behind a length prefix in which -1 stands for
 * null. The array prefix is 32 bits wide and the map prefix is 16 bits, so both methods must
 * change together.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Rudp;

namespace Message
{
	public class GcDonateResult : AbstractNetMessage
	{
		public GcDonateResult ()
		{
		}

		public GcDonateResult ( bool Result, RecordTroopProducedMacro[] TroopTypeList, long MsgTimeInServer, Dictionary<int, int> TroopList)
		{
			this.Result = Result;
			this.TroopTypeList = TroopTypeList;
			this.MsgTimeInServer = MsgTimeInServer;
			this.TroopList = TroopList;
		}
		
		public bool Result { get; set; }
		public RecordTroopProducedMacro[] TroopTypeList { get; set; }
		public long MsgTimeInServer { get; set; }
		public Dictionary<int, int> TroopList { get; set; }

		public override short Type {
			get {
				return 307;
			}
		}
		
		public override string TypeName {
			get {
				return "GC_DONATE_RESULT";
			}
		}
		
		/// <summary>
		/// Throws ArgumentException for any type it is given, with the type number in the message,
		/// so this message builds no nested local macro of its own.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{

			MessageUtil.WriteBool(buffer, Result);

			// A null array is written as the prefix -1 alone with no elements, so the reader can
			// tell null apart from an empty array, which writes 0.
			if (TroopTypeList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, TroopTypeList.Length);
				foreach (RecordTroopProducedMacro s1 in TroopTypeList) {
					MessageUtil.WriteMacro(buffer, s1);
				}
			}

			MessageUtil.WriteInt64(buffer, MsgTimeInServer);

			if (TroopList == null) 
			{
				MessageUtil.WriteInt16(buffer, -1);
			}
			else 
			{
				// The map count is narrowed to a 16-bit short, unlike the 32-bit array prefix
				// above, and ReadImpl reads it back with ReadInt16 to match.
				MessageUtil.WriteInt16(buffer, (short)TroopList.Count);
				foreach (KeyValuePair<int,int> kv in TroopList)
				{
					MessageUtil.WriteInt32(buffer, kv.Key);
					MessageUtil.WriteInt32(buffer, kv.Value);
				}
			}
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{

			Result = MessageUtil.ReadBool(buffer);

			int lenSpaceTroopTypeList = MessageUtil.ReadInt32(buffer);
			// A negative prefix skips the block and leaves TroopTypeList as it was, so a fresh
			// instance keeps null.
			if (lenSpaceTroopTypeList >= 0)
			{
				TroopTypeList = new RecordTroopProducedMacro[lenSpaceTroopTypeList];
				for (int i = 0; i < lenSpaceTroopTypeList; ++i)
				{
					TroopTypeList[i] = (RecordTroopProducedMacro)MessageUtil.ReadMacro(buffer);
				}
			}

			MsgTimeInServer = MessageUtil.ReadInt64(buffer);

			short lenSpaceTroopList = MessageUtil.ReadInt16(buffer);
			if (lenSpaceTroopList >= 0)
			{
				TroopList = new Dictionary<int, int>();
				for (int i = 0; i < lenSpaceTroopList; ++i)
				{
					// C# evaluates the key read before the value read, which matches the
					// key-then-value order of WriteImpl. A repeated key keeps the last value read.
					TroopList[MessageUtil.ReadInt32(buffer)] = MessageUtil.ReadInt32(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			GcDonateResult o = obj as GcDonateResult;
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
			builder.Append ( "GcDonateResult [");
			builder.Append ( "Result = ");
			builder.Append ( Result );
			builder.Append ( ", ");
			builder.Append ( "TroopTypeList = ");
			builder.Append ( TroopTypeList );
			builder.Append ( ", ");
			builder.Append ( "MsgTimeInServer = ");
			builder.Append ( MsgTimeInServer );
			builder.Append ( ", ");
			builder.Append ( "TroopList = ");
			builder.Append ( TroopList );
			builder.Append ( "]");
			return builder.ToString();
		}
	}
}
