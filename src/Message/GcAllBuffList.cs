/*
 * Serializes a full list of BuffMacro entries as one count-prefixed array in a RudpBuffer.
 * WriteImpl sends -1 for a null array, or the length followed by each macro; ReadImpl reads the
 * count and then that many macros. An empty array round-trips as empty, while a null array leaves
 * the field unassigned on read.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Rudp;

namespace Message
{
    public class GcAllBuffList :  AbstractNetMessage
    {
        
        public GcAllBuffList()
        {
        }

        /// <summary>
        /// Keeps the caller's array by reference.
        /// </summary>
        public GcAllBuffList(BuffMacro[] BuffArray)
        {
            this.BuffArray = BuffArray;
        }
        
        public BuffMacro[] BuffArray {
            get;
            set;
        }

        /// <summary>
        /// Fixed type code for this message, matched by TypeName.
        /// </summary>
        public override short Type
        {
            get {
                return 1001;
            }
        }

        public override string TypeName
        {
            get {
                return "GC_ALL_BUFF_LIST";
            }
        }

        /// <summary>
        /// Always throws ArgumentException including the requested type code.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            if(null == BuffArray)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                // Example: two buffs write 2, then the first and second macros in that order.
                MessageUtil.WriteInt32(buffer, BuffArray.Length);    
                foreach (BuffMacro v in BuffArray)
                {
                    MessageUtil.WriteMacro(buffer, v);
                }
            }
        }

        public override void ReadImpl(RudpBuffer buffer)
        {
            {
                int length = MessageUtil.ReadInt32(buffer);
                // Any negative count skips allocation and leaves BuffArray with its previous
                // value.
                if(length >= 0)
                {
                    BuffArray = new BuffMacro[length];
                    for (int i=0;i<length;i++)
                    {
                        // The cast throws InvalidCastException if the decoded macro is not a
                        // BuffMacro.
                        BuffArray[i] = (BuffMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }
        }

        public override bool Equals(Object obj)
        {
            // Returns false for null or any type other than GcAllBuffList; otherwise the result
            // comes from EqualsBuilder.
            GcAllBuffList tObj = obj as GcAllBuffList;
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
            builder.Append("GcAllBuffList [");
            builder.Append("BuffArray = ");
            // Appending the array prints its type name, not the buffs, and nothing when it is
            // null.
            builder.Append(BuffArray);
            builder.Append("]");
            return builder.ToString();
        }
    }
}
