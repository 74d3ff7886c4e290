/*
 * Carries a byte error code and a string named IapCallbackUrl. WriteImpl puts the byte first and
 * then the string, and ReadImpl takes them back in that order, so changing the order in only one
 * method would misread both values. The full constructor prepares an instance for sending; the
 * parameterless one is for decoding. Type and TypeName identify the message.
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
    public class GcQihooCheckIapResult : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcQihooCheckIapResult() { }

        /// <summary>
        /// Stores both arguments as given; the string is neither checked nor altered here.
        /// </summary>
        public GcQihooCheckIapResult(byte ErrorCode, string IapCallbackUrl)
        {
            this.ErrorCode = ErrorCode;
            this.IapCallbackUrl = IapCallbackUrl;
        }

        #region Field
        public byte ErrorCode { get; set;
        }

        public string IapCallbackUrl { get; set;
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
                return 419;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_QIHOO_CHECK_IAP_RESULT";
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
            // The byte goes first, so the string's encoding begins right after it.
            MessageUtil.WriteByte(buffer, ErrorCode);

            MessageUtil.WriteString(buffer, IapCallbackUrl);

        }

        /// <summary>
        /// Reads the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void ReadImpl(RudpBuffer buffer)
        {
            // Mirrors WriteImpl: the byte first, then the string.
            ErrorCode = MessageUtil.ReadByte(buffer);

            IapCallbackUrl = MessageUtil.ReadString(buffer);

        }
        #endregion

        #region Override Method
        /// <summary>
        /// Null or an object of another type gives false; otherwise the result is IsEquals of a new
        /// EqualsBuilder.
        /// </summary>
        public override bool Equals(object obj)
        {
            GcQihooCheckIapResult rhs = obj as GcQihooCheckIapResult;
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

        /// <summary>
        /// A null IapCallbackUrl appends nothing, so the text ends in "IapCallbackUrl = ]".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("GcQihooCheckIapResult [");

            builder.Append("ErrorCode = ");
            builder.Append(ErrorCode);
            builder.Append(", ");

            builder.Append("IapCallbackUrl = ");
            builder.Append(IapCallbackUrl);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
