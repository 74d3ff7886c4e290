/*
 * Serializes a full list of ActivityNoticeMacro entries as a single count-prefixed array in a
 * RudpBuffer. WriteImpl emits the length (or -1 for null) followed by each macro, and ReadImpl
 * reads the count and then exactly that many macros. A zero count round-trips as an empty array
 * and -1 as no assignment.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Rudp;

namespace Message
{
    public class GcAllActivityNoticeList :  AbstractNetMessage
    {
        
        public GcAllActivityNoticeList()
        {
        }

        /// <summary>
        /// Holds the caller's array by reference.
        /// </summary>
        public GcAllActivityNoticeList(ActivityNoticeMacro[] NoticeArray)
        {
            this.NoticeArray = NoticeArray;
        }
        
        public ActivityNoticeMacro[] NoticeArray {
            get;
            set;
        }

        /// <summary>
        /// Fixed type code for this message, paired with TypeName.
        /// </summary>
        public override short Type
        {
            get {
                return 801;
            }
        }

        public override string TypeName
        {
            get {
                return "GC_ALL_ACTIVITY_NOTICE_LIST";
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
            // A null array is sent as the count -1 with no elements after it.
            if(null == NoticeArray)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, NoticeArray.Length);    
                foreach (ActivityNoticeMacro v in NoticeArray)
                {
                    MessageUtil.WriteMacro(buffer, v);
                }
            }
        }

        public override void ReadImpl(RudpBuffer buffer)
        {
            {
                int length = MessageUtil.ReadInt32(buffer);
                // A negative count skips allocation, so NoticeArray keeps its previous value.
                if(length >= 0)
                {
                    NoticeArray = new ActivityNoticeMacro[length];
                    for (int i=0;i<length;i++)
                    {
                        // The cast throws InvalidCastException if the macro read is not an
                        // ActivityNoticeMacro.
                        NoticeArray[i] = (ActivityNoticeMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }
        }

        public override bool Equals(Object obj)
        {
            // Returns false when obj is null or not a GcAllActivityNoticeList; otherwise the
            // result comes from EqualsBuilder.
            GcAllActivityNoticeList tObj = obj as GcAllActivityNoticeList;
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
            builder.Append("GcAllActivityNoticeList [");
            builder.Append("NoticeArray = ");
            // Appending the array writes its type name, not the notices, and nothing if it is
            // null.
            builder.Append(NoticeArray);
            builder.Append("]");
            return builder.ToString();
        }
    }
}
