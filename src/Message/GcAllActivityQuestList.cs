/*
 * Serializes a full list of ActivityQuestMacro entries as one count-prefixed array in a
 * RudpBuffer. WriteImpl writes the length, or -1 when the array is null, then each macro in index
 * order. ReadImpl reads the count and, when it is not negative, allocates and fills a new array.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Rudp;

namespace Message
{
    public class GcAllActivityQuestList :  AbstractNetMessage
    {
        
        public GcAllActivityQuestList()
        {
        }

        /// <summary>
        /// The array is kept by reference; edits made by the caller afterward are visible in the
        /// message.
        /// </summary>
        public GcAllActivityQuestList(ActivityQuestMacro[] QuestList)
        {
            this.QuestList = QuestList;
        }
        
        public ActivityQuestMacro[] QuestList {
            get;
            set;
        }

        /// <summary>
        /// Fixed type code for this message, matched by TypeName.
        /// </summary>
        public override short Type
        {
            get {
                return 651;
            }
        }

        public override string TypeName
        {
            get {
                return "GC_ALL_ACTIVITY_QUEST_LIST";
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
            if(null == QuestList)
            {
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                // Example: an empty array writes only 0 and is read back as a zero-length array,
                // not as null.
                MessageUtil.WriteInt32(buffer, QuestList.Length);    
                foreach (ActivityQuestMacro v in QuestList)
                {
                    MessageUtil.WriteMacro(buffer, v);
                }
            }
        }

        public override void ReadImpl(RudpBuffer buffer)
        {
            {
                int length = MessageUtil.ReadInt32(buffer);
                // Negative counts leave QuestList as it was and consume no further data.
                if(length >= 0)
                {
                    QuestList = new ActivityQuestMacro[length];
                    for (int i=0;i<length;i++)
                    {
                        // The explicit cast throws InvalidCastException on a macro of another
                        // type.
                        QuestList[i] = (ActivityQuestMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }
        }

        public override bool Equals(Object obj)
        {
            // Returns false for null or for any other type; otherwise the result comes from
            // EqualsBuilder.
            GcAllActivityQuestList tObj = obj as GcAllActivityQuestList;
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
            builder.Append("GcAllActivityQuestList [");
            builder.Append("QuestList = ");
            // Prints the array's type name, not its quests; prints nothing for null.
            builder.Append(QuestList);
            builder.Append("]");
            return builder.ToString();
        }
    }
}
