/*
 * Network message with code 127 pairing a player id with a nickname string. WriteImpl writes the
 * id and then the string through MessageUtil.WriteString, and ReadImpl reads them back in that
 * order. Equals compares both fields after the EqualsBuilder check.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgChangeNickName : AbstractNetMessage
    {
        public CgChangeNickName()
        {
        }
        
        public CgChangeNickName(long PlayerId,String NickName)
        {
            
            this.PlayerId = PlayerId;
            this.NickName = NickName;
        }

        
        public long PlayerId { get; set; } 
        /// <summary>
        /// Equals and ToString both accept a null value here.
        /// </summary>
        public String NickName { get; set; } 

        public override short Type
        {
            get
            {
                return 127;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CHANGE_NICK_NAME";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // This message has no nested macro types, so every call throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, PlayerId);
            // The string follows the id. ReadImpl must read it in this same second position.
            MessageUtil.WriteString(buffer, NickName);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            // Read after PlayerId, mirroring WriteImpl.
            NickName = MessageUtil.ReadString(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgChangeNickName o = obj as CgChangeNickName;
            if (o == null)
            {
                return false;
            }
            // The static String.Equals compares ordinally and treats two nulls as equal. So "Ann"
            // and "ann" differ, while null and null match.
            bool eq = new EqualsBuilder().IsEquals && PlayerId == o.PlayerId && String.Equals(NickName, o.NickName);
            return eq;
        }
        public override int GetHashCode()
        {
            return new HashCodeBuilder().
                HashCode;
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CgChangeNickName [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("NickName = ");
            // A null NickName appends nothing, leaving "NickName = ]" at the end.
            sb.Append(NickName);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
