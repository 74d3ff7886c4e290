/*
 * Carries a clan message event as a macro with type code 134. It holds ten scalar fields about a
 * source player and a target player, plus an optional array of AllianceTroopMacro items. WriteImpl
 * writes the fields into a RudpBuffer through MessageUtil in a fixed order, and ReadImpl reads
 * them back in that same order, so the two methods must change together. The troop array is sent
 * with a count in front, and -1 stands for null. Equals, GetHashCode and ToString serve comparison
 * and logging.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class ClanMessageEventMacro : AbstractMacro
	{
		public ClanMessageEventMacro ()
		{
		}
		
		/// <summary>
		/// Stores each argument as given; TroopTypeList keeps the caller's array reference, so
		/// later edits to that array are visible through this instance.
		/// </summary>
		public ClanMessageEventMacro (long SourcePlayerId, string SourcePlayerName, int SourcePlayerLevel, int SourcePlayerTitle, byte OpertionType, int CurCount, int MaxCount, long MsgTimeInServer, long TargetPlayerId, string TargetPlayerName, AllianceTroopMacro[] TroopTypeList)
		{
			this.SourcePlayerId = SourcePlayerId;
			this.SourcePlayerName = SourcePlayerName;
			this.SourcePlayerLevel = SourcePlayerLevel;
			this.SourcePlayerTitle = SourcePlayerTitle;
			this.OpertionType = OpertionType;
			this.CurCount = CurCount;
			this.MaxCount = MaxCount;
			this.MsgTimeInServer = MsgTimeInServer;
			this.TargetPlayerId = TargetPlayerId;
			this.TargetPlayerName = TargetPlayerName;
			this.TroopTypeList = TroopTypeList;
		}
		
		public long SourcePlayerId { get; set; }
		public string SourcePlayerName { get; set; }
		public int SourcePlayerLevel { get; set; }
		public int SourcePlayerTitle { get; set; }
		public byte OpertionType { get; set; }
		public int CurCount { get; set; }
		public int MaxCount { get; set; }
		public long MsgTimeInServer { get; set; }
		public long TargetPlayerId { get; set; }
		public string TargetPlayerName { get; set; }
		public AllianceTroopMacro[] TroopTypeList { get; set; }
		
		/// <summary>
		/// The constant code 134 identifies this macro kind, and every instance returns it.
		/// </summary>
		public override short MacroType {
			get {
				return 134;
			}
		}

		/// <summary>
		/// Every call throws ArgumentException with the requested code in its message; for example,
		/// type 7 gives "local 7's class does not exist".
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		/// <summary>
		/// Writes the fields in this sequence: Int64, string, two Int32, byte, two Int32, two
		/// Int64, string, then the troop list. ReadImpl reads the exact same sequence, so
		/// reordering or inserting a field here without the same change there shifts every later
		/// value.
		/// </summary>
		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt64(buffer, SourcePlayerId);
			MessageUtil.WriteString(buffer, SourcePlayerName);
			MessageUtil.WriteInt32(buffer, SourcePlayerLevel);
			MessageUtil.WriteInt32(buffer, SourcePlayerTitle);
			MessageUtil.WriteByte(buffer, OpertionType);
			MessageUtil.WriteInt32(buffer, CurCount);
			MessageUtil.WriteInt32(buffer, MaxCount);
			MessageUtil.WriteInt64(buffer, MsgTimeInServer);
			MessageUtil.WriteInt64(buffer, TargetPlayerId);
			MessageUtil.WriteString(buffer, TargetPlayerName);
			// Null is sent as count -1 so the reader can tell it apart from an empty array, which
			// is sent as count 0 with no items; for example, two troops write 2 followed by two
			// nested macros.
			if(TroopTypeList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, TroopTypeList.Length);
				foreach(AllianceTroopMacro _item in TroopTypeList)
				{
					MessageUtil.WriteMacro(buffer, _item);
				}
			}
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			SourcePlayerId = MessageUtil.ReadInt64(buffer);
			SourcePlayerName = MessageUtil.ReadString(buffer);
			SourcePlayerLevel = MessageUtil.ReadInt32(buffer);
			SourcePlayerTitle = MessageUtil.ReadInt32(buffer);
			OpertionType = MessageUtil.ReadByte(buffer);
			CurCount = MessageUtil.ReadInt32(buffer);
			MaxCount = MessageUtil.ReadInt32(buffer);
			MsgTimeInServer = MessageUtil.ReadInt64(buffer);
			TargetPlayerId = MessageUtil.ReadInt64(buffer);
			TargetPlayerName = MessageUtil.ReadString(buffer);
			// A negative count skips allocation and leaves TroopTypeList unchanged (null on a
			// freshly constructed instance), while a count of 0 gives an empty array.
			int TroopTypeListCount = MessageUtil.ReadInt32(buffer);
			if (TroopTypeListCount >= 0) {
				TroopTypeList = new AllianceTroopMacro[TroopTypeListCount];
			for(int i = 0; i < TroopTypeListCount; i++)
			{
					// Each item is read as a whole macro and then cast; if the nested macro is of
					// another kind, the cast throws InvalidCastException.
					TroopTypeList[i] = (AllianceTroopMacro)MessageUtil.ReadMacro(buffer);
				}
			}
		}

		/// <summary>
		/// Returns false for null or for a different type; otherwise the result is IsEquals of a
		/// new EqualsBuilder, and no property is passed into that builder.
		/// </summary>
		public override bool Equals(object obj)
		{
			ClanMessageEventMacro mClanMessageEventMacro = obj as ClanMessageEventMacro;
			if(mClanMessageEventMacro == null)
			{
				return false;
			}
			bool _is = new EqualsBuilder()
				.IsEquals;
			return _is;
		}

		public override int GetHashCode()
		{
			int _hc = new HashCodeBuilder()	
				.HashCode;
			return _hc;
		}
 
		public override string ToString()
		{
			StringBuilder mStringBuilder = new StringBuilder();
			mStringBuilder.Append("ClanMessageEventMacro [");
			mStringBuilder.Append("SourcePlayerId = ");
			mStringBuilder.Append(SourcePlayerId);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("SourcePlayerName = ");
			mStringBuilder.Append(SourcePlayerName);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("SourcePlayerLevel = ");
			mStringBuilder.Append(SourcePlayerLevel);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("SourcePlayerTitle = ");
			mStringBuilder.Append(SourcePlayerTitle);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("OpertionType = ");
			mStringBuilder.Append(OpertionType);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("CurCount = ");
			mStringBuilder.Append(CurCount);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("MaxCount = ");
			mStringBuilder.Append(MaxCount);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("MsgTimeInServer = ");
			mStringBuilder.Append(MsgTimeInServer);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("TargetPlayerId = ");
			mStringBuilder.Append(TargetPlayerId);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("TargetPlayerName = ");
			mStringBuilder.Append(TargetPlayerName);
			mStringBuilder.Append(", ");
			mStringBuilder.Append("TroopTypeList = ");
			// The array goes through Append(object), so the text shows the array's type name
			// rather than its items.
			mStringBuilder.Append(TroopTypeList);
			mStringBuilder.Append("]");
			return mStringBuilder.ToString();
		}
	}
}
