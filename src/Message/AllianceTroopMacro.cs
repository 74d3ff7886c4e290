/*
 * Describes a troop entry by type, count and level, and serializes it as a byte, a 32-bit integer
 * and a byte, in that order for both writing and reading.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    ///<summary>
    ///城池军队
    ///</summary>
    public class AllianceTroopMacro : AbstractMacro
    {
        public AllianceTroopMacro()
        {
        }
        
        /// <summary>
        /// Type and Level are bytes, so only values from 0 to 255 can be passed; Num takes any int.
        /// </summary>
        public AllianceTroopMacro(byte Type, int Num, byte Level)
        {
            this.Type = Type;
            this.Num = Num;
            this.Level = Level;
        }
        ///<summary>
        ///类型
        ///</summary>
        public byte Type { get; set; }
        
        ///<summary>
        ///数量
        ///</summary>
        public int Num { get; set; }
        
        ///<summary>
        ///等级
        ///</summary>
        public byte Level { get; set; }
        
        /// <summary>
        /// Fixed type code 132, distinct from the other macro codes in these files.
        /// </summary>
        public override short MacroType
		{
            get
            {
                return 132;
            }
        }
        
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }
        
        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteByte(buffer, this.Type);
            MessageUtil.WriteInt32(buffer, this.Num);
            MessageUtil.WriteByte(buffer, this.Level);
        }
        
        /// <summary>
        /// Num sits between the two single-byte fields, so reading Level before Num would decode
        /// from the wrong bytes.
        /// </summary>
        public override void ReadImpl(RudpBuffer buffer)
        {
            this.Type = MessageUtil.ReadByte(buffer);
            this.Num = MessageUtil.ReadInt32(buffer);
            this.Level = MessageUtil.ReadByte(buffer);
        }
        
        public override bool Equals(object obj)
        {
            AllianceTroopMacro tmp = obj as AllianceTroopMacro;
            if (tmp == null)
            {
            	return false;
            }
            // After the builder result, each of Type, Num and Level must be equal; all three are
            // value types, so == compares their values.
            bool isEquals = new EqualsBuilder().IsEquals
                && Type == tmp.Type
                && Num == tmp.Num
                && Level == tmp.Level;
            return isEquals;
        }
        
        public override int GetHashCode()
        {
            return new HashCodeBuilder().HashCode;
        }
        
        /// <summary>
        /// Formats as AllianceTroopMacro [Type = ..., Num = ..., Level = ...].
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("AllianceTroopMacro [");
            sb.Append("Type = ");
            sb.Append(this.Type);
            sb.Append(", ");
            sb.Append("Num = ");
            sb.Append(this.Num);
            sb.Append(", ");
            sb.Append("Level = ");
            sb.Append(this.Level);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
