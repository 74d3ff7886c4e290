/*
 * Carries one array of player info records. It is written as a 32-bit count followed by each
 * record through WriteMacro, and read back into a new array of that size.
 */
using System;
using System.Text;

using Rudp;

namespace Message
{
	public class GcFindPlayerInfos : AbstractNetMessage
	{
		public GcFindPlayerInfos ()
		{
		}

		public GcFindPlayerInfos ( PlayerInfoMacro[] PlayerInfoList)
		{
			this.PlayerInfoList = PlayerInfoList;
		}
		
		public PlayerInfoMacro[] PlayerInfoList { get; set; }

		public override short Type {
			get {
				return 213;
			}
		}
		
		public override string TypeName {
			get {
				return "GC_FIND_PLAYER_INFOS";
			}
		}
		
		/// <summary>
		/// Throws ArgumentException for every type number, so this message builds no local macro.
		/// </summary>
		protected override AbstractMacro NewLocal(short type)
		{
			throw new ArgumentException("local " + type + "'s class does not exist");
		}

		public override void WriteImpl(RudpBuffer buffer)
		{

			// Null goes out as the prefix -1 with no records, while an empty array sends 0, so a
			// reader can keep the two cases apart.
			if (PlayerInfoList == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				MessageUtil.WriteInt32(buffer, PlayerInfoList.Length);
				foreach (PlayerInfoMacro s1 in PlayerInfoList) {
					MessageUtil.WriteMacro(buffer, s1);
				}
			}
		}
		
		public override void ReadImpl(RudpBuffer buffer)
		{

			int lenSpacePlayerInfoList = MessageUtil.ReadInt32(buffer);
			// For prefix 3, a three-slot array is filled by three ReadMacro calls, each cast to
			// PlayerInfoMacro. A negative prefix leaves the property unchanged.
			if (lenSpacePlayerInfoList >= 0)
			{
				PlayerInfoList = new PlayerInfoMacro[lenSpacePlayerInfoList];
				for (int i = 0; i < lenSpacePlayerInfoList; ++i)
				{
					PlayerInfoList[i] = (PlayerInfoMacro)MessageUtil.ReadMacro(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			GcFindPlayerInfos o = obj as GcFindPlayerInfos;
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
			builder.Append ( "GcFindPlayerInfos [");
			builder.Append ( "PlayerInfoList = ");
			builder.Append ( PlayerInfoList );
			builder.Append ( "]");
			return builder.ToString();
		}
	}
}
