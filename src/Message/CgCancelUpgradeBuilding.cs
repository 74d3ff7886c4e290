/*
 * Carries a player id, a building uid and a cancel time as one network message with code 148.
 * WriteImpl writes PlayerId, Uid and CancelTime in that order, and ReadImpl reads them back in the
 * same order with the matching widths. A change to one method needs the mirror change in the
 * other, or every later field is read from the wrong place. Equals returns false for anything that
 * is not an instance of this class.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgCancelUpgradeBuilding : AbstractNetMessage
    {
        public CgCancelUpgradeBuilding()
        {
        }
        
        /// <summary>
        /// Fills all three properties. The parameterless constructor leaves them at zero until
        /// setters or ReadImpl assign them.
        /// </summary>
        public CgCancelUpgradeBuilding(long PlayerId,int Uid,long CancelTime)
        {
            
            this.PlayerId = PlayerId;
            this.Uid = Uid;
            this.CancelTime = CancelTime;
        }

        
        public long PlayerId { get; set; } 
        public int Uid { get; set; } 
        /// <summary>
        /// Written with WriteInt64 like PlayerId, while Uid between them goes through WriteInt32.
        /// </summary>
        public long CancelTime { get; set; } 

        public override short Type
        {
            get
            {
                return 148;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CANCEL_UPGRADE_BUILDING";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // No nested macro types exist for this message, so every call throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, Uid);
            // CancelTime goes last, after Uid. Moving it here without moving the read in ReadImpl
            // would swap how the buffer is split up.
            MessageUtil.WriteInt64(buffer, CancelTime);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            Uid = MessageUtil.ReadInt32(buffer);
            // Read last, matching its write position after Uid.
            CancelTime = MessageUtil.ReadInt64(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgCancelUpgradeBuilding o = obj as CgCancelUpgradeBuilding;
            // A null argument or a different class gives false here.
            if (o == null)
            {
                return false;
            }
            bool eq = new EqualsBuilder().IsEquals;
            return eq;
        }
        public override int GetHashCode()
        {
            return new HashCodeBuilder().
                HashCode;
        }
        public override string ToString()
        {
            // Fields are joined as "Name = value" pairs separated by ", " inside brackets. For
            // example, PlayerId 7, Uid 3 and CancelTime 100 give "CgCancelUpgradeBuilding
            // [PlayerId = 7, Uid = 3, CancelTime = 100]".
            StringBuilder sb = new StringBuilder();
            sb.Append("CgCancelUpgradeBuilding [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("Uid = ");
            sb.Append(Uid);
            sb.Append(", ");
            sb.Append("CancelTime = ");
            sb.Append(CancelTime);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
