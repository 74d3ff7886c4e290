/*
 * Serializes one page of player ranking entries for an activity, plus the receiving player's own
 * entry, as a network message. WriteImpl writes ActivityId, PageNum, a count-prefixed Rankings
 * array and then SelfInfo into a RudpBuffer. ReadImpl reads the same fields back in exactly that
 * order, so any change to one method must be mirrored in the other. A null array travels as a
 * count of -1 and an empty array as 0.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Rudp;

namespace Message
{
    public class GcActivityPlayerRankings :  AbstractNetMessage
    {
        
        /// <summary>
        /// Leaves ActivityId and PageNum at 0 and both macro fields null until setters or ReadImpl
        /// fill them.
        /// </summary>
        public GcActivityPlayerRankings()
        {
        }

        /// <summary>
        /// Keeps a reference to the caller's Rankings array rather than a copy, so later edits to
        /// that array show up in the message.
        /// </summary>
        public GcActivityPlayerRankings(int ActivityId, int PageNum, ActivityPlayerRankingsMacro[] Rankings, ActivityPlayerRankingsMacro SelfInfo)
        {
            this.ActivityId = ActivityId;
            this.PageNum = PageNum;
            this.Rankings = Rankings;
            this.SelfInfo = SelfInfo;
        }
        
        public int ActivityId {
            get;
            set;
        }

        public int PageNum {
            get;
            set;
        }

        public ActivityPlayerRankingsMacro[] Rankings {
            get;
            set;
        }

        public ActivityPlayerRankingsMacro SelfInfo {
            get;
            set;
        }

        /// <summary>
        /// Fixed type code for this message, paired with TypeName; it differs from the code of
        /// every other message in this set.
        /// </summary>
        public override short Type
        {
            get {
                return 174;
            }
        }

        public override string TypeName
        {
            get {
                return "GC_ACTIVITY_PLAYER_RANKINGS";
            }
        }

        /// <summary>
        /// Always throws ArgumentException with the requested type code in its text, so no local
        /// macro type is resolved here.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt32(buffer, ActivityId);
            MessageUtil.WriteInt32(buffer, PageNum);
            // A count of -1 marks a null array, which keeps it distinct from an empty array: a
            // zero-length array writes 0 and reads back as a zero-length array.
            if(null == Rankings)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, Rankings.Length);    
                foreach (ActivityPlayerRankingsMacro v in Rankings)
                {
                    MessageUtil.WriteMacro(buffer, v);
                }
            }
            // SelfInfo follows the Rankings elements with no count prefix, so ReadImpl must read
            // it last.
            MessageUtil.WriteMacro(buffer, SelfInfo);
        }

        public override void ReadImpl(RudpBuffer buffer)
        {
            ActivityId = MessageUtil.ReadInt32(buffer);
            PageNum = MessageUtil.ReadInt32(buffer);
            {
                // Any negative count skips the loop and leaves Rankings as it was rather than
                // setting it to null; for example, -1 reads no elements.
                int length = MessageUtil.ReadInt32(buffer);
                if(length >= 0)
                {
                    Rankings = new ActivityPlayerRankingsMacro[length];
                    for (int i=0;i<length;i++)
                    {
                        // The explicit cast throws InvalidCastException if the decoded macro is of
                        // another type.
                        Rankings[i] = (ActivityPlayerRankingsMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }
            SelfInfo = (ActivityPlayerRankingsMacro)MessageUtil.ReadMacro(buffer);
        }

        public override bool Equals(Object obj)
        {
            GcActivityPlayerRankings tObj = obj as GcActivityPlayerRankings;
            // Returns false for null or for any object that is not a GcActivityPlayerRankings;
            // otherwise the result comes from EqualsBuilder.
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
            builder.Append("GcActivityPlayerRankings [");
            builder.Append("ActivityId = ");
            builder.Append(ActivityId);
            builder.Append(", ");
            builder.Append("PageNum = ");
            builder.Append(PageNum);
            builder.Append(", ");
            builder.Append("Rankings = ");
            // Append(object) writes an array's type name, not its elements, and appends nothing
            // when the field is null.
            builder.Append(Rankings);
            builder.Append(", ");
            builder.Append("SelfInfo = ");
            builder.Append(SelfInfo);
            builder.Append("]");
            return builder.ToString();
        }
    }
}
