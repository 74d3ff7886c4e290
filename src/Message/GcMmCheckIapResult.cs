/*
 * Carries a single byte error code, written and read as one byte by WriteImpl and ReadImpl. The
 * full constructor prepares an instance for sending; the parameterless one is for decoding, after
 * which ReadImpl sets ErrorCode. Type and TypeName identify the message, and ToString prints the
 * code.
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
    public class GcMmCheckIapResult : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcMmCheckIapResult() { }

        /// <summary>
        /// Stores the code as given; any value from 0 to 255 fits the byte property and is written
        /// unchanged.
        /// </summary>
        public GcMmCheckIapResult(byte ErrorCode)
        {
            this.ErrorCode = ErrorCode;
        }

        #region Field
        public byte ErrorCode { get; set;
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
                return 429;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_MM_CHECK_IAP_RESULT";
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
            // The whole body is this one byte, so ReadImpl consumes exactly one byte and nothing
            // more.
            MessageUtil.WriteByte(buffer, ErrorCode);

        }

        /// <summary>
        /// Reads the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void ReadImpl(RudpBuffer buffer)
        {
            // Mirrors WriteImpl by reading the single byte back into ErrorCode.
            ErrorCode = MessageUtil.ReadByte(buffer);

        }
        #endregion

        #region Override Method
        /// <summary>
        /// Null or an object of another type gives false; otherwise the result is IsEquals of a new
        /// EqualsBuilder.
        /// </summary>
        public override bool Equals(object obj)
        {
            GcMmCheckIapResult rhs = obj as GcMmCheckIapResult;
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
        /// Prints the byte as a decimal number, for example GcMmCheckIapResult [ErrorCode = 3].
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("GcMmCheckIapResult [");

            builder.Append("ErrorCode = ");
            builder.Append(ErrorCode);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
