/*
 * Holds one logged challenge: a short battle id; the attacker's id, name, level, title and time;
 * the nested ChallengeReportMacro result; read and op-data flags; the hero's equipment as a nested
 * RecordEquipmentInfoMacro; and the four Fame_ values, Group and DefFame. WriteImpl sends these in
 * declaration order and ReadImpl reads them back in the same order. The bytes of each nested
 * object therefore sit between the surrounding fields in the stream. Equals compares all sixteen
 * properties, and ToString lists them for logs.
 */
namespace Message {

	using Rudp;

	public class ChallengeReportLogMacro : AbstractMacro {
		
		/** 默认构造函数 。 */
		public ChallengeReportLogMacro() {
		}
		
		/** 带所有参数的构造函数 ，避免频繁调用设置函数。 */
		public ChallengeReportLogMacro(short BattleId, long AttackerId, string AttackerName, int AttackerLevel, int AttackerTitle, long AttackTime, ChallengeReportMacro Report, bool IsRead, bool HasOpData, RecordEquipmentInfoMacro HeroEquipment, short Fame_atk_win, short Fame_def_win, short Fame_atk_lose, short Fame_def_lost, short Group, short DefFame) {
			// Report and HeroEquipment are stored by reference, so the log shares those objects
			// with the caller.
			this.BattleId = BattleId;
			this.AttackerId = AttackerId;
			this.AttackerName = AttackerName;
			this.AttackerLevel = AttackerLevel;
			this.AttackerTitle = AttackerTitle;
			this.AttackTime = AttackTime;
			this.Report = Report;
			this.IsRead = IsRead;
			this.HasOpData = HasOpData;
			this.HeroEquipment = HeroEquipment;
			this.Fame_atk_win = Fame_atk_win;
			this.Fame_def_win = Fame_def_win;
			this.Fame_atk_lose = Fame_atk_lose;
			this.Fame_def_lost = Fame_def_lost;
			this.Group = Group;
			this.DefFame = DefFame;
		}

		

		/** 获得本消息的类型值。 */
		public override short MacroType {
			// Type value 159, next to the 158 of ChallengeReportMacro, which this class nests in
			// Report.
			get { return 159; }
		}

		/// <summary>
		/// BattleId is a short and travels as Int16, so it cannot exceed 32767.
		/// </summary>
		public short BattleId { get; set; }

		public long AttackerId { get; set; }

		public string AttackerName { get; set; }

		public int AttackerLevel { get; set; }

		public int AttackerTitle { get; set; }

		public long AttackTime { get; set; }

		public ChallengeReportMacro Report { get; set; }

		public bool IsRead { get; set; }

		public bool HasOpData { get; set; }

		public RecordEquipmentInfoMacro HeroEquipment { get; set; }

		public short Fame_atk_win { get; set; }

		public short Fame_def_win { get; set; }

		public short Fame_atk_lose { get; set; }

		public short Fame_def_lost { get; set; }

		public short Group { get; set; }

		public short DefFame { get; set; }
		
		protected override AbstractMacro NewLocal(short type) {
			throw new System.ArgumentException("local " + type + "'s class does not exist");
		}
		
		/**
			写消息到缓冲区中。 
			@param buffer
					数据输出缓冲区。
		*/
		public override void WriteImpl(RudpBuffer buffer) {
			// The field order here is the wire contract. Inserting a field anywhere requires the
			// same insertion at the same point in ReadImpl.
			MessageUtil.WriteInt16(buffer, BattleId);
			
			MessageUtil.WriteInt64(buffer, AttackerId);
			
			// AttackerName goes through WriteString, and how a null name is encoded is left to
			// MessageUtil.
			MessageUtil.WriteString(buffer, AttackerName);
			
			MessageUtil.WriteInt32(buffer, AttackerLevel);
			
			MessageUtil.WriteInt32(buffer, AttackerTitle);
			
			MessageUtil.WriteInt64(buffer, AttackTime);
			
			// Report is embedded as a nested macro between AttackTime and IsRead, and
			// HeroEquipment follows the same way after HasOpData.
			MessageUtil.WriteMacro(buffer, Report);
			
			MessageUtil.WriteBool(buffer, IsRead);
			
			MessageUtil.WriteBool(buffer, HasOpData);
			
			MessageUtil.WriteMacro(buffer, HeroEquipment);
			
			// The six trailing values are all Int16 of the same width, so swapping two of them in
			// only one method would not break decoding but would silently exchange their meanings.
			MessageUtil.WriteInt16(buffer, Fame_atk_win);
			
			MessageUtil.WriteInt16(buffer, Fame_def_win);
			
			MessageUtil.WriteInt16(buffer, Fame_atk_lose);
			
			MessageUtil.WriteInt16(buffer, Fame_def_lost);
			
			MessageUtil.WriteInt16(buffer, Group);
			
			MessageUtil.WriteInt16(buffer, DefFame);
		}
		
		/**
			从缓冲区中读消息。 
			@param buffer
					数据来源缓冲区。
		*/
		public override void ReadImpl(RudpBuffer buffer) {
			// This mirrors WriteImpl field for field. Reading a wrong width at any step misaligns
			// everything after it, including the nested macros.
			BattleId = MessageUtil.ReadInt16(buffer);
			
			AttackerId = MessageUtil.ReadInt64(buffer);
			
			AttackerName = MessageUtil.ReadString(buffer);
			
			AttackerLevel = MessageUtil.ReadInt32(buffer);
			
			AttackerTitle = MessageUtil.ReadInt32(buffer);
			
			AttackTime = MessageUtil.ReadInt64(buffer);
			// The cast assumes the nested macro is a ChallengeReportMacro and throws
			// InvalidCastException otherwise.
			Report = (ChallengeReportMacro) MessageUtil.ReadMacro(buffer);
			
			IsRead = MessageUtil.ReadBool(buffer);
			
			HasOpData = MessageUtil.ReadBool(buffer);
			// Likewise, this nested macro must be a RecordEquipmentInfoMacro, or the cast throws.
			HeroEquipment = (RecordEquipmentInfoMacro) MessageUtil.ReadMacro(buffer);
			
			Fame_atk_win = MessageUtil.ReadInt16(buffer);
			
			Fame_def_win = MessageUtil.ReadInt16(buffer);
			
			Fame_atk_lose = MessageUtil.ReadInt16(buffer);
			
			Fame_def_lost = MessageUtil.ReadInt16(buffer);
			
			Group = MessageUtil.ReadInt16(buffer);
			
			DefFame = MessageUtil.ReadInt16(buffer);
		}
		
		/** 如果传入的参数与本身相等，返回true，否则返回false。 */
		public override bool Equals(object obj) {
			ChallengeReportLogMacro rhs = obj as ChallengeReportLogMacro; 

			if (rhs == null) {
				return false;
			}
			// AttackerName uses string ==, an ordinal value comparison under which two nulls are
			// equal. Report and HeroEquipment rely on their own Equals through object.Equals.
			bool result = (new EqualsBuilder())
				.IsEquals
				&& BattleId == rhs.BattleId
				&& AttackerId == rhs.AttackerId
				&& AttackerName == rhs.AttackerName
				&& AttackerLevel == rhs.AttackerLevel
				&& AttackerTitle == rhs.AttackerTitle
				&& AttackTime == rhs.AttackTime
				&& object.Equals(Report, rhs.Report)
				&& IsRead == rhs.IsRead
				&& HasOpData == rhs.HasOpData
				&& object.Equals(HeroEquipment, rhs.HeroEquipment)
				&& Fame_atk_win == rhs.Fame_atk_win
				&& Fame_def_win == rhs.Fame_def_win
				&& Fame_atk_lose == rhs.Fame_atk_lose
				&& Fame_def_lost == rhs.Fame_def_lost
				&& Group == rhs.Group
				&& DefFame == rhs.DefFame;
			return result;
		}

		/** 得到一个全局相对唯一的hash值。 */
		public override int GetHashCode() {
			return (new HashCodeBuilder())
				.HashCode;
		}
		
		public override string ToString() {
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			str.Append("ChallengeReportLogMacro [");
			
			str.Append("BattleId = ");
			str.Append(BattleId);
			str.Append(", ");
			str.Append("AttackerId = ");
			str.Append(AttackerId);
			str.Append(", ");
			str.Append("AttackerName = ");
			str.Append(AttackerName);
			str.Append(", ");
			str.Append("AttackerLevel = ");
			str.Append(AttackerLevel);
			str.Append(", ");
			str.Append("AttackerTitle = ");
			str.Append(AttackerTitle);
			str.Append(", ");
			str.Append("AttackTime = ");
			str.Append(AttackTime);
			str.Append(", ");
			str.Append("Report = ");
			// Report and HeroEquipment print through their own ToString. A null one adds nothing
			// after "= ".
			str.Append(Report);
			str.Append(", ");
			str.Append("IsRead = ");
			str.Append(IsRead);
			str.Append(", ");
			str.Append("HasOpData = ");
			str.Append(HasOpData);
			str.Append(", ");
			str.Append("HeroEquipment = ");
			str.Append(HeroEquipment);
			str.Append(", ");
			str.Append("Fame_atk_win = ");
			str.Append(Fame_atk_win);
			str.Append(", ");
			str.Append("Fame_def_win = ");
			str.Append(Fame_def_win);
			str.Append(", ");
			str.Append("Fame_atk_lose = ");
			str.Append(Fame_atk_lose);
			str.Append(", ");
			str.Append("Fame_def_lost = ");
			str.Append(Fame_def_lost);
			str.Append(", ");
			str.Append("Group = ");
			str.Append(Group);
			str.Append(", ");
			str.Append("DefFame = ");
			str.Append(DefFame);
			str.Append("]");
			return str.ToString();
		}



	}
}
