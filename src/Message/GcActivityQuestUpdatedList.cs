/*
 * Serializes a change set for activity quests: a count-prefixed array of ActivityQuestMacro
 * entries followed by a count-prefixed array of 64-bit values. WriteImpl emits the two blocks in
 * that order, and ReadImpl consumes them in the same order, so the blocks cannot be reordered on
 * one side alone. Each block uses -1 as its count when the array is null, so a null array and an
 * empty array stay distinct on the wire.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Rudp;

namespace Message
{
    public class GcActivityQuestUpdatedList :  AbstractNetMessage
    {
        
        public GcActivityQuestUpdatedList()
        {
        }

        /// <summary>
        /// Stores both arrays by reference; neither array is copied.
        /// </summary>
        public GcActivityQuestUpdatedList(ActivityQuestMacro[] AddedOrUpdatedList, long[] RemovedList)
        {
            this.AddedOrUpdatedList = AddedOrUpdatedList;
            this.RemovedList = RemovedList;
        }
        
        public ActivityQuestMacro[] AddedOrUpdatedList {
            get;
            set;
        }

        public long[] RemovedList {
            get;
            set;
        }

        /// <summary>
        /// Fixed type code for this message, returned alongside the TypeName string.
        /// </summary>
        public override short Type
        {
            get {
                return 652;
            }
        }

        public override string TypeName
        {
            get {
                return "GC_ACTIVITY_QUEST_UPDATED_LIST";
            }
        }

        /// <summary>
        /// Always throws ArgumentException naming the type code it was given.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            // Writes -1 for a null array; otherwise writes the length and then each macro in index
            // order.
            if(null == AddedOrUpdatedList)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, AddedOrUpdatedList.Length);    
                foreach (ActivityQuestMacro v in AddedOrUpdatedList)
                {
                    MessageUtil.WriteMacro(buffer, v);
                }
            }
            // The second block begins immediately after the last macro of the first. Its values
            // are written as Int64, so each one takes the width of a long rather than an int.
            if(null == RemovedList)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, RemovedList.Length);    
                foreach (long v in RemovedList)
                {
                    MessageUtil.WriteInt64(buffer, v);
                }
            }
        }

        public override void ReadImpl(RudpBuffer buffer)
        {
            {
                // A negative count leaves AddedOrUpdatedList untouched instead of nulling it, so
                // reading into a reused instance keeps any earlier array.
                int length = MessageUtil.ReadInt32(buffer);
                if(length >= 0)
                {
                    AddedOrUpdatedList = new ActivityQuestMacro[length];
                    for (int i=0;i<length;i++)
                    {
                        // The cast fails with InvalidCastException if ReadMacro yields a macro of
                        // a different type.
                        AddedOrUpdatedList[i] = (ActivityQuestMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }
            {
                int length = MessageUtil.ReadInt32(buffer);
                if(length >= 0)
                {
                    // Example: a count of 2 allocates a two-element array and reads two Int64
                    // values into it; a count of 0 yields an empty array.
                    RemovedList = new long[length];
                    for (int i=0;i<length;i++)
                    {
                        RemovedList[i] = MessageUtil.ReadInt64(buffer);
                    }
                }
            }
        }

        public override bool Equals(Object obj)
        {
            // Returns false when obj is null or of another type; otherwise the result comes from
            // EqualsBuilder.
            GcActivityQuestUpdatedList tObj = obj as GcActivityQuestUpdatedList;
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
            builder.Append("GcActivityQuestUpdatedList [");
            builder.Append("AddedOrUpdatedList = ");
            // StringBuilder.Append prints the arrays' type names rather than their contents, and
            // prints nothing for null.
            builder.Append(AddedOrUpdatedList);
            builder.Append(", ");
            builder.Append("RemovedList = ");
            builder.Append(RemovedList);
            builder.Append("]");
            return builder.ToString();
        }
    }
}
