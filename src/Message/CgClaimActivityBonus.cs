/*
 * Network message with code 856 holding a player id and an int Id. WriteImpl sends PlayerId and
 * then Id, and ReadImpl reads them in that order. Equals requires the EqualsBuilder result and
 * both fields to be equal.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgClaimActivityBonus : AbstractNetMessage
    {
        public CgClaimActivityBonus()
        {
        }
        
        public CgClaimActivityBonus(long PlayerId,int Id)
        {
            
            this.PlayerId = PlayerId;
            this.Id = Id;
        }

        
        public long PlayerId { get; set; } 
        /// <summary>
        /// Sent with WriteInt32, while PlayerId uses WriteInt64. Swapping their order in only one
        /// method changes how the bytes are split between them.
        /// </summary>
        public int Id { get; set; } 

        public override short Type
        {
            get
            {
                return 856;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_CLAIM_ACTIVITY_BONUS";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            // This message declares no nested macro types, so every call throws.
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, PlayerId);
            MessageUtil.WriteInt32(buffer, Id);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            // Read second, mirroring WriteImpl.
            Id = MessageUtil.ReadInt32(buffer);
        }
        public override bool Equals(Object obj)
        {
            CgClaimActivityBonus o = obj as CgClaimActivityBonus;
            if (o == null)
            {
                return false;
            }
            // Because && short-circuits, PlayerId and Id are checked only after IsEquals. Pairs
            // (1, 10) and (1, 11) compare unequal.
            bool eq = new EqualsBuilder().IsEquals && PlayerId == o.PlayerId && Id == o.Id;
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
            // PlayerId 1 and Id 10 render as "CgClaimActivityBonus [PlayerId = 1, Id = 10]".
            sb.Append("CgClaimActivityBonus [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("Id = ");
            sb.Append(Id);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
