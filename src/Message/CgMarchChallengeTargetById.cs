/*
 * Sends one 64-bit PlayerId as message code 230. WriteImpl and ReadImpl both handle only this
 * value, through MessageUtil.WriteInt64 and ReadInt64.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgMarchChallengeTargetById : AbstractNetMessage
    {       
        public CgMarchChallengeTargetById()
        {           
        }
        /// <summary>
        /// Sets PlayerId; the parameterless constructor leaves it at 0 until ReadImpl or the setter
        /// assigns it.
        /// </summary>
        public CgMarchChallengeTargetById(long PlayerId)
        {    
            this.PlayerId = PlayerId;
        }
        
        //Getter&Setters
        public long PlayerId { get; set; }
        
        public override short Type
        {
            get
            {
                // This is the message code for the class; TypeName returns the matching
                // "CG_MARCH_CHALLENGE_TARGET_BY_ID".
                return 230;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_MARCH_CHALLENGE_TARGET_BY_ID";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			// No nested macro types belong to this message, so any type number raises an
			// ArgumentException.
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteInt64(buffer, PlayerId);
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			PlayerId = MessageUtil.ReadInt64(buffer);
        }

        public override bool Equals(System.Object obj)
        {
            // Null or a non-matching object fails the cast and returns false immediately.
            CgMarchChallengeTargetById other = obj as CgMarchChallengeTargetById;
            if (other == null)
                return false;

            EqualsBuilder builder = new EqualsBuilder();
            return builder.IsEquals;
        }

        public override int GetHashCode()
        {
            HashCodeBuilder builder = new HashCodeBuilder();
            return builder.HashCode;
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            
            // Yields text such as "CgMarchChallengeTargetById [PlayerId = 8]".
            str.Append("CgMarchChallengeTargetById [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append("]");

			return str.ToString();
        }
    }
}
