/*
 * Carries one string, AccessToken, written by WriteImpl and read back by ReadImpl through
 * MessageUtil's string helpers. The full constructor prepares an instance for sending; the
 * parameterless one is for decoding. Type and TypeName identify the message, and ToString prints
 * the string.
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
    public class GcQihooRefreshAccessToken : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcQihooRefreshAccessToken() { }

        /// <summary>
        /// Stores the token string as given, with no check on its content.
        /// </summary>
        public GcQihooRefreshAccessToken(string AccessToken)
        {
            this.AccessToken = AccessToken;
        }

        #region Field
        public string AccessToken { get; set;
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
                return 421;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_QIHOO_REFRESH_ACCESS_TOKEN";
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
            // The body is just this one string.
            MessageUtil.WriteString(buffer, AccessToken);

        }

        /// <summary>
        /// Reads the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void ReadImpl(RudpBuffer buffer)
        {
            // Reads the single string back; nothing follows it in the body.
            AccessToken = MessageUtil.ReadString(buffer);

        }
        #endregion

        #region Override Method
        /// <summary>
        /// Null or an object of another type gives false; otherwise the result is IsEquals of a new
        /// EqualsBuilder.
        /// </summary>
        public override bool Equals(object obj)
        {
            GcQihooRefreshAccessToken rhs = obj as GcQihooRefreshAccessToken;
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
        /// The token text appears verbatim in the output, and a null token appends nothing.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("GcQihooRefreshAccessToken [");

            builder.Append("AccessToken = ");
            builder.Append(AccessToken);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
