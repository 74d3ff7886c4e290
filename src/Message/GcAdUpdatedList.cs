/*
 * Serializes a change set for ads: a count-prefixed array of AdMacro entries, then a
 * count-prefixed array of 32-bit integers. WriteImpl and ReadImpl walk the two blocks in the same
 * order, so the field order is part of the wire format. In each block a count of -1 stands for a
 * null array, and any count of 0 or more is followed by that many elements.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Rudp;

namespace Message
{
    public class GcAdUpdatedList :  AbstractNetMessage
    {
        
        public GcAdUpdatedList()
        {
        }

        /// <summary>
        /// Both arrays are kept by reference, so the caller and the message share them.
        /// </summary>
        public GcAdUpdatedList(AdMacro[] AddedOrUpdatedArray, int[] RemovedArray)
        {
            this.AddedOrUpdatedArray = AddedOrUpdatedArray;
            this.RemovedArray = RemovedArray;
        }
        
        public AdMacro[] AddedOrUpdatedArray {
            get;
            set;
        }

        public int[] RemovedArray {
            get;
            set;
        }

        /// <summary>
        /// Fixed type code for this message, paired with TypeName.
        /// </summary>
        public override short Type
        {
            get {
                return 902;
            }
        }

        public override string TypeName
        {
            get {
                return "GC_AD_UPDATED_LIST";
            }
        }

        /// <summary>
        /// Always throws ArgumentException that includes the requested type code.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            // Example: a two-element array writes 2 followed by two macros; a null array writes
            // only -1.
            if(null == AddedOrUpdatedArray)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, AddedOrUpdatedArray.Length);    
                foreach (AdMacro v in AddedOrUpdatedArray)
                {
                    MessageUtil.WriteMacro(buffer, v);
                }
            }
            // Integer elements go out through WriteInt32, the same call used for the count, so
            // each one occupies the same width as the count itself.
            if(null == RemovedArray)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, RemovedArray.Length);    
                foreach (int v in RemovedArray)
                {
                    MessageUtil.WriteInt32(buffer, v);
                }
            }
        }

        public override void ReadImpl(RudpBuffer buffer)
        {
            {
                // The first block must be read before the second because it comes first on the
                // wire; a negative count leaves AddedOrUpdatedArray as it was.
                int length = MessageUtil.ReadInt32(buffer);
                if(length >= 0)
                {
                    AddedOrUpdatedArray = new AdMacro[length];
                    for (int i=0;i<length;i++)
                    {
                        // The explicit cast throws InvalidCastException if the decoded macro is
                        // not an AdMacro.
                        AddedOrUpdatedArray[i] = (AdMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }
            {
                int length = MessageUtil.ReadInt32(buffer);
                // A negative count leaves RemovedArray unchanged and reads no elements.
                if(length >= 0)
                {
                    RemovedArray = new int[length];
                    for (int i=0;i<length;i++)
                    {
                        RemovedArray[i] = MessageUtil.ReadInt32(buffer);
                    }
                }
            }
        }

        public override bool Equals(Object obj)
        {
            // Returns false for null or for an object that is not a GcAdUpdatedList; otherwise the
            // result comes from EqualsBuilder.
            GcAdUpdatedList tObj = obj as GcAdUpdatedList;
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
            builder.Append("GcAdUpdatedList [");
            builder.Append("AddedOrUpdatedArray = ");
            // Appending an array writes its type name, not its elements; a null array appends
            // nothing.
            builder.Append(AddedOrUpdatedArray);
            builder.Append(", ");
            builder.Append("RemovedArray = ");
            builder.Append(RemovedArray);
            builder.Append("]");
            return builder.ToString();
        }
    }
}
