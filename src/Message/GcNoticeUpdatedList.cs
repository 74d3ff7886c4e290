/*
 * Carries two lists: NoticeMacro entries in AddedOrUpdatedArray and Int32 values in RemovedArray.
 * WriteImpl sends each as an Int32 count followed by its elements, with -1 standing for a null
 * array, and ReadImpl rebuilds them in the same order. Because the second count is found only
 * after every element of the first array is consumed, both methods must keep the arrays in this
 * order. The parameterless constructor is for decoding; the other prepares an instance for
 * sending.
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
    public class GcNoticeUpdatedList : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcNoticeUpdatedList() { }

        /// <summary>
        /// Stores both array references as given; either may be null, and neither is copied.
        /// </summary>
        public GcNoticeUpdatedList(NoticeMacro[] AddedOrUpdatedArray, int[] RemovedArray)
        {
            this.AddedOrUpdatedArray = AddedOrUpdatedArray;
            this.RemovedArray = RemovedArray;
        }

        #region Field
        public NoticeMacro[] AddedOrUpdatedArray { get; set;
        }

        public int[] RemovedArray { get; set;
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
                return 702;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_NOTICE_UPDATED_LIST";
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
            // Null gives a lone -1; otherwise the count precedes the macros, so two notices write
            // 2 and then two macro encodings.
            if (null == AddedOrUpdatedArray)
                MessageUtil.WriteInt32(buffer, -1);
            else
            {
                MessageUtil.WriteInt32(buffer, AddedOrUpdatedArray.Length);
                foreach (NoticeMacro _sub_AddedOrUpdatedArray in AddedOrUpdatedArray)
                {
                    MessageUtil.WriteMacro(buffer, _sub_AddedOrUpdatedArray);
                }
            }

            // Written after every notice macro; {5, 9} becomes the Int32 values 2, 5, 9, and an
            // empty array becomes just 0.
            if (null == RemovedArray)
                MessageUtil.WriteInt32(buffer, -1);
            else
            {
                MessageUtil.WriteInt32(buffer, RemovedArray.Length);
                foreach (int _sub_RemovedArray in RemovedArray)
                {
                    MessageUtil.WriteInt32(buffer, _sub_RemovedArray);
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
                // A negative count leaves AddedOrUpdatedArray unchanged, null on a fresh instance,
                // and reading moves on to the second count.
                int length = MessageUtil.ReadInt32(buffer);
                if (length >= 0)
                {
                    AddedOrUpdatedArray = new NoticeMacro[length];
                    for (int i = 0; i < length; i++){
                        // The cast throws InvalidCastException if ReadMacro yields another macro
                        // type.
                        AddedOrUpdatedArray[i] = (NoticeMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }

            {
                // Its own block lets the name length be reused; the same rules apply: a negative
                // count skips allocation and 0 gives an empty array.
                int length = MessageUtil.ReadInt32(buffer);
                if (length >= 0)
                {
                    RemovedArray = new int[length];
                    for (int i = 0; i < length; i++){
                        RemovedArray[i] = MessageUtil.ReadInt32(buffer);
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
            GcNoticeUpdatedList rhs = obj as GcNoticeUpdatedList;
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

            builder.Append("GcNoticeUpdatedList [");

            builder.Append("AddedOrUpdatedArray = ");
            // Both arrays print as their type names through object.ToString, not as their
            // contents.
            builder.Append(AddedOrUpdatedArray);
            builder.Append(", ");

            builder.Append("RemovedArray = ");
            builder.Append(RemovedArray);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
