/*
 * Sends one 64-bit PlayerId as message code 235. WriteImpl and ReadImpl each handle that single
 * value and nothing else, so the payload holds only the id.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgLayoutChanged : AbstractNetMessage
    {       
        public CgLayoutChanged()
        {           
        }
        /// <summary>
        /// Fills PlayerId directly; the parameterless constructor instead leaves it at 0 until
        /// ReadImpl assigns it.
        /// </summary>
        public CgLayoutChanged(long PlayerId)
        {    
            this.PlayerId = PlayerId;
        }
        
        //Getter&Setters
        public long PlayerId { get; set; }
        
        public override short Type
        {
            get
            {
                return 235;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_LAYOUT_CHANGED";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			// The message has no nested macro types, so any type number here raises an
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
            CgLayoutChanged other = obj as CgLayoutChanged;
            // Null, or any object that is not a CgLayoutChanged, returns false before the
            // EqualsBuilder is made.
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
            
            // Yields text such as "CgLayoutChanged [PlayerId = 12]".
            str.Append("CgLayoutChanged [");

            str.Append("PlayerId = ");

            str.Append(PlayerId);

            str.Append("]");

			return str.ToString();
        }
    }
}
