/*
 * Carries a string Title and a byte array Content. WriteImpl writes the title string, then an
 * Int32 count and one byte per element, with -1 for a null array; ReadImpl reads them back in that
 * order. The parameterless constructor is for decoding; the other prepares an instance for
 * sending. Type and TypeName identify the message.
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
    public class GcPopupNotice : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcPopupNotice() { }

        /// <summary>
        /// Stores the title and the byte array reference as given; the array is not copied.
        /// </summary>
        public GcPopupNotice(string Title, byte[] Content)
        {
            this.Title = Title;
            this.Content = Content;
        }

        #region Field
        public string Title { get; set;
        }

        public byte[] Content { get; set;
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
                return 704;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_POPUP_NOTICE";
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
            // The title comes first, so the content count is read only after the whole string has
            // been consumed.
            MessageUtil.WriteString(buffer, Title);

            // Null gives a lone -1; {10, 20, 30} gives the count 3 followed by three separate
            // WriteByte calls, and an empty array gives just 0.
            if (null == Content)
                MessageUtil.WriteInt32(buffer, -1);
            else
            {
                MessageUtil.WriteInt32(buffer, Content.Length);
                foreach (byte _sub_Content in Content)
                {
                    MessageUtil.WriteByte(buffer, _sub_Content);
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
            Title = MessageUtil.ReadString(buffer);

            {
                // A negative count leaves Content as it was, null on a fresh instance; 0 yields an
                // empty byte array, and elements are read back one byte at a time.
                int length = MessageUtil.ReadInt32(buffer);
                if (length >= 0)
                {
                    Content = new byte[length];
                    for (int i = 0; i < length; i++){
                        Content[i] = MessageUtil.ReadByte(buffer);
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
            GcPopupNotice rhs = obj as GcPopupNotice;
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

            builder.Append("GcPopupNotice [");

            builder.Append("Title = ");
            builder.Append(Title);
            builder.Append(", ");

            builder.Append("Content = ");
            // A byte array prints as its type name, System.Byte[], not as the bytes; null appends
            // nothing.
            builder.Append(Content);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
