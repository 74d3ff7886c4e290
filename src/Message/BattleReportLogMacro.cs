/*
 * Holds one battle report log entry and moves it through a Rudp buffer. The entry carries the
 * attacker's details, a nested report and a nested equipment record. WriteImpl writes the eleven
 * properties in a fixed order and ReadImpl reads them in the same order, with BattleId and Group
 * as 16-bit integers and AttackTime as a 64-bit integer. The two nested macros go through
 * MessageUtil.WriteMacro and ReadMacro and are cast back to their declared types on reading.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    ///<summary>
    ///野战战报日志通知
    ///</summary>
    public class BattleReportLogMacro : AbstractMacro
    {
        public BattleReportLogMacro()
        {
        }
        
        /// <summary>
        /// Stores Report and HeroEquipment by reference, so changes made to those objects after
        /// construction are seen by WriteImpl.
        /// </summary>
        public BattleReportLogMacro(short BattleId, long AttackerId, string AttackerName, int AttackerLevel, int AttackerTitle, long AttackTime, BattleReportMacro Report, bool IsRead, bool HasOpData, RecordEquipmentInfoMacro HeroEquipment, short Group)
        {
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
            this.Group = Group;
        }
        /// <summary>
        /// BattleId is a short and is written with WriteInt16, so it holds values from -32768 to
        /// 32767.
        /// </summary>
        public short BattleId { get; set; }
        
        ///<summary>
        ///攻击方玩家Id
        ///</summary>
        public long AttackerId { get; set; }
        
        public string AttackerName { get; set; }
        
        public int AttackerLevel { get; set; }
        
        public int AttackerTitle { get; set; }
        
        ///<summary>
        ///攻击时间
        ///</summary>
        public long AttackTime { get; set; }
        
        ///<summary>
        ///战报
        ///</summary>
        public BattleReportMacro Report { get; set; }
        
        ///<summary>
        ///是否已读
        ///</summary>
        public bool IsRead { get; set; }
        
        ///<summary>
        ///是否有对方阵容
        ///</summary>
        public bool HasOpData { get; set; }
        
        ///<summary>
        ///战报发生时主角佩戴的装备
        ///</summary>
        public RecordEquipmentInfoMacro HeroEquipment { get; set; }
        
        ///<summary>
        ///玩家所在分组
        ///</summary>
        public short Group { get; set; }
        
        /// <summary>
        /// Fixed type code 116, distinct from the other macro codes in these files.
        /// </summary>
        public override short MacroType
		{
            get
            {
                return 116;
            }
        }
        
        /// <summary>
        /// No nested locals are used, because the two nested macros go through MessageUtil instead;
        /// any code here throws ArgumentException.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }
        
        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt16(buffer, this.BattleId);
            MessageUtil.WriteInt64(buffer, this.AttackerId);
            MessageUtil.WriteString(buffer, this.AttackerName);
            MessageUtil.WriteInt32(buffer, this.AttackerLevel);
            MessageUtil.WriteInt32(buffer, this.AttackerTitle);
            MessageUtil.WriteInt64(buffer, this.AttackTime);
            // Report is written in full in the middle of the record, so every field from IsRead
            // onward lines up only if ReadMacro consumes exactly what WriteMacro produced.
            MessageUtil.WriteMacro(buffer, this.Report);
            MessageUtil.WriteBool(buffer, this.IsRead);
            MessageUtil.WriteBool(buffer, this.HasOpData);
            MessageUtil.WriteMacro(buffer, this.HeroEquipment);
            MessageUtil.WriteInt16(buffer, this.Group);
        }
        
        public override void ReadImpl(RudpBuffer buffer)
        {
            this.BattleId = MessageUtil.ReadInt16(buffer);
            this.AttackerId = MessageUtil.ReadInt64(buffer);
            this.AttackerName = MessageUtil.ReadString(buffer);
            this.AttackerLevel = MessageUtil.ReadInt32(buffer);
            this.AttackerTitle = MessageUtil.ReadInt32(buffer);
            this.AttackTime = MessageUtil.ReadInt64(buffer);
            // The cast throws InvalidCastException if the decoded macro is not a
            // BattleReportMacro; the same holds for HeroEquipment below with
            // RecordEquipmentInfoMacro.
            this.Report = (BattleReportMacro)MessageUtil.ReadMacro(buffer);
            this.IsRead = MessageUtil.ReadBool(buffer);
            this.HasOpData = MessageUtil.ReadBool(buffer);
            this.HeroEquipment = (RecordEquipmentInfoMacro)MessageUtil.ReadMacro(buffer);
            // Group is read last as a 16-bit integer, matching the final WriteInt16.
            this.Group = MessageUtil.ReadInt16(buffer);
        }
        
        public override bool Equals(object obj)
        {
            BattleReportLogMacro tmp = obj as BattleReportLogMacro;
            if (tmp == null)
            {
            	return false;
            }
            bool isEquals = new EqualsBuilder().IsEquals;
            return isEquals;
        }
        
        public override int GetHashCode()
        {
            return new HashCodeBuilder().HashCode;
        }
        
        /// <summary>
        /// Formats as BattleReportLogMacro [BattleId = ..., ..., Group = ...], with Report and
        /// HeroEquipment shown through their own ToString.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("BattleReportLogMacro [");
            sb.Append("BattleId = ");
            sb.Append(this.BattleId);
            sb.Append(", ");
            sb.Append("AttackerId = ");
            sb.Append(this.AttackerId);
            sb.Append(", ");
            sb.Append("AttackerName = ");
            sb.Append(this.AttackerName);
            sb.Append(", ");
            sb.Append("AttackerLevel = ");
            sb.Append(this.AttackerLevel);
            sb.Append(", ");
            sb.Append("AttackerTitle = ");
            sb.Append(this.AttackerTitle);
            sb.Append(", ");
            sb.Append("AttackTime = ");
            sb.Append(this.AttackTime);
            sb.Append(", ");
            sb.Append("Report = ");
            sb.Append(this.Report);
            sb.Append(", ");
            sb.Append("IsRead = ");
            sb.Append(this.IsRead);
            sb.Append(", ");
            sb.Append("HasOpData = ");
            sb.Append(this.HasOpData);
            sb.Append(", ");
            sb.Append("HeroEquipment = ");
            sb.Append(this.HeroEquipment);
            sb.Append(", ");
            sb.Append("Group = ");
            sb.Append(this.Group);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
