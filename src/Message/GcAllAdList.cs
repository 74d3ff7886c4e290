/*
 * Serializes a full list of AdMacro entries as one count-prefixed array in a RudpBuffer. WriteImpl
 * and ReadImpl use the same layout: a 32-bit count, where -1 means null, followed by that many
 * macros.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Rudp;

namespace Message
{
    public class GcAllAdList :  AbstractNetMessage
    {
        
        public GcAllAdList()
        {
        }

        /// <summary>
        /// Stores the array by reference.
        /// </summary>
        public GcAllAdList(AdMacro[] AdArray)
        {
            this.AdArray = AdArray;
        }
        
        public AdMacro[] AdArray {
            get;
            set;
        }

        /// <summary>
        /// Fixed type code for this message, paired with TypeName.
        /// </summary>
        public override short Type
        {
            get {
                return 901;
            }
        }

        public override string TypeName
        {
            get {
                return "GC_ALL_AD_LIST";
            }
        }

        /// <summary>
        /// Always throws ArgumentException containing the requested type code.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            if(null == AdArray)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                // The count precedes the elements so that ReadImpl can size the array before
                // reading; for example, 4 ads write 4 and then four macros.
                MessageUtil.WriteInt32(buffer, AdArray.Length);    
                foreach (AdMacro v in AdArray)
                {
                    MessageUtil.WriteMacro(buffer, v);
                }
            }
        }

        public override void ReadImpl(RudpBuffer buffer)
        {
            {
                int length = MessageUtil.ReadInt32(buffer);
                // A negative count leaves AdArray unchanged.
                if(length >= 0)
                {
                    AdArray = new AdMacro[length];
                    for (int i=0;i<length;i++)
                    {
                        // Throws InvalidCastException if the decoded macro is not an AdMacro.
                        AdArray[i] = (AdMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }
        }

        public override bool Equals(Object obj)
        {
            // Returns false for null or a non-GcAllAdList object; otherwise the result comes from
            // EqualsBuilder.
            GcAllAdList tObj = obj as GcAllAdList;
            if (tObj == null)
            {
                return false;
            }
            bool isEquals = new EqualsBuilder()
            .IsEquals;
            return isEquals;
        }

        public override int GetHashCode()
        {
            return new HashCodeBuilder()
                .HashCode;
        }

        public override string ToString() 
        {
            StringBuilder builder = new StringBuilder();    
            builder.Append("GcAllAdList [");
            builder.Append("AdArray = ");
            // Append(object) writes the array's type name, not its ads, and nothing for null.
            builder.Append(AdArray);
            builder.Append("]");
            return builder.ToString();
        }
    }
}
