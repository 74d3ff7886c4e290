/*
 * Serializes a full list of ActivityBonusMacro entries as one count-prefixed array in a
 * RudpBuffer. WriteImpl writes -1 for a null array, or the length followed by each macro; ReadImpl
 * reverses this. The -1 marker keeps a null array apart from an empty one.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Rudp;

namespace Message
{
    public class GcAllActivityBonusList :  AbstractNetMessage
    {
        
        public GcAllActivityBonusList()
        {
        }

        /// <summary>
        /// The array is stored by reference, not copied.
        /// </summary>
        public GcAllActivityBonusList(ActivityBonusMacro[] BonusArray)
        {
            this.BonusArray = BonusArray;
        }
        
        public ActivityBonusMacro[] BonusArray {
            get;
            set;
        }

        /// <summary>
        /// Fixed type code for this message, matched by TypeName.
        /// </summary>
        public override short Type
        {
            get {
                return 854;
            }
        }

        public override string TypeName
        {
            get {
                return "GC_ALL_ACTIVITY_BONUS_LIST";
            }
        }

        /// <summary>
        /// Always throws ArgumentException carrying the requested type code.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            if(null == BonusArray)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                // Example: three bonuses write the count 3 and then three macros in index order.
                MessageUtil.WriteInt32(buffer, BonusArray.Length);    
                foreach (ActivityBonusMacro v in BonusArray)
                {
                    MessageUtil.WriteMacro(buffer, v);
                }
            }
        }

        public override void ReadImpl(RudpBuffer buffer)
        {
            {
                int length = MessageUtil.ReadInt32(buffer);
                // Any negative count, not only -1, leaves BonusArray unchanged and reads no
                // elements.
                if(length >= 0)
                {
                    BonusArray = new ActivityBonusMacro[length];
                    for (int i=0;i<length;i++)
                    {
                        // Throws InvalidCastException if the decoded macro has another type.
                        BonusArray[i] = (ActivityBonusMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }
        }

        public override bool Equals(Object obj)
        {
            // Returns false for null or for a non-GcAllActivityBonusList object; otherwise the
            // result comes from EqualsBuilder.
            GcAllActivityBonusList tObj = obj as GcAllActivityBonusList;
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
            builder.Append("GcAllActivityBonusList [");
            builder.Append("BonusArray = ");
            // Append(object) prints the array's type name rather than its entries, and nothing for
            // null.
            builder.Append(BonusArray);
            builder.Append("]");
            return builder.ToString();
        }
    }
}
