/*
 * Carries two lists: QuestMacro entries in AddedOrUpdatedList and Int32 values in RemovedList.
 * WriteImpl sends each as an Int32 count followed by its elements, with -1 standing for a null
 * array, and ReadImpl rebuilds them in the same order. The second count is found only after every
 * quest macro has been consumed, so both methods must keep the two arrays in this order. The
 * parameterless constructor is for decoding; the other prepares an instance for sending.
 */
using System;
using System.Text;

using Rudp;

using Message;

namespace Message
{
    /// <summary>
    /// AUTO GENERATED
    /// NEVER MODIFY
    /// </summary>
    public class GcQuestUpdatedList : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcQuestUpdatedList() { }

        /// <summary>
        /// Stores both array references as given; either may be null, and neither is copied.
        /// </summary>
        public GcQuestUpdatedList(QuestMacro[] AddedOrUpdatedList, int[] RemovedList)
        {
            this.AddedOrUpdatedList = AddedOrUpdatedList;
            this.RemovedList = RemovedList;
        }

        #region Field
        public QuestMacro[] AddedOrUpdatedList { get; set;
        }

        public int[] RemovedList { get; set;
        }

 

        #endregion
 

        #region Property
        /// <summary>
        /// Fixed type code paired with the TypeName text; each message class in this document
        /// returns a different one.
        /// </summary>
        public override short Type
        {
            get
            {
                return 602;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_QUEST_UPDATED_LIST";
            }
        }
        #endregion

        #region Macro Method
        /// <summary>
        /// Throws ArgumentException naming the requested code for every input, so no nested macro
        /// type is created here.
        /// </summary>
        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }
        #endregion

        #region WriteRead Method
        /// <summary>
        /// Writes the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void WriteImpl(RudpBuffer buffer)
        {
            // Null gives a lone -1; otherwise the count precedes the macros, so three quests write
            // 3 and then three macro encodings.
            if (null == AddedOrUpdatedList)
                MessageUtil.WriteInt32(buffer, -1);
            else
            {
                MessageUtil.WriteInt32(buffer, AddedOrUpdatedList.Length);
                foreach (QuestMacro _sub_AddedOrUpdatedList in AddedOrUpdatedList)
                {
                    MessageUtil.WriteMacro(buffer, _sub_AddedOrUpdatedList);
                }
            }

            // Written after every quest macro; {4, 8} becomes the Int32 values 2, 4, 8, and an
            // empty array becomes just 0.
            if (null == RemovedList)
                MessageUtil.WriteInt32(buffer, -1);
            else
            {
                MessageUtil.WriteInt32(buffer, RemovedList.Length);
                foreach (int _sub_RemovedList in RemovedList)
                {
                    MessageUtil.WriteInt32(buffer, _sub_RemovedList);
                }
            }

        }

        /// <summary>
        /// Reads the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void ReadImpl(RudpBuffer buffer)
        {
            {
                // A negative count leaves AddedOrUpdatedList unchanged, null on a fresh instance,
                // and reading moves on to the second count.
                int length = MessageUtil.ReadInt32(buffer);
                if (length >= 0)
                {
                    AddedOrUpdatedList = new QuestMacro[length];
                    for (int i = 0; i < length; i++){
                        // The cast throws InvalidCastException if ReadMacro yields another macro
                        // type.
                        AddedOrUpdatedList[i] = (QuestMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }

            {
                // Its own block lets the name length be reused; the same rules apply: a negative
                // count skips allocation and 0 gives an empty array.
                int length = MessageUtil.ReadInt32(buffer);
                if (length >= 0)
                {
                    RemovedList = new int[length];
                    for (int i = 0; i < length; i++){
                        RemovedList[i] = MessageUtil.ReadInt32(buffer);
                    }
                }
            }

        }
        #endregion

        #region Override Method
        /// <summary>
        /// Null or an object of another type gives false; otherwise the result is IsEquals of a new
        /// EqualsBuilder.
        /// </summary>
        public override bool Equals(object obj)
        {
            GcQuestUpdatedList rhs = obj as GcQuestUpdatedList;
            if (rhs == null)
                return false;

            return new EqualsBuilder()
                .IsEquals;
        }

        public override int GetHashCode()
        {
            return new HashCodeBuilder()
                .HashCode;
        }

        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("GcQuestUpdatedList [");

            builder.Append("AddedOrUpdatedList = ");
            // Both arrays print as their type names through object.ToString, not as their
            // contents.
            builder.Append(AddedOrUpdatedList);
            builder.Append(", ");

            builder.Append("RemovedList = ");
            builder.Append(RemovedList);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
