/*
 * Carries one PlayerSelfInfoMacro. WriteImpl passes it to MessageUtil.WriteMacro, and ReadImpl
 * reads it back with MessageUtil.ReadMacro and casts it to PlayerSelfInfoMacro. The parameterless
 * constructor is for decoding; the other prepares an instance for sending. Type and TypeName
 * identify the message.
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
    public class GcNoticePlayerExp : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcNoticePlayerExp() { }

        /// <summary>
        /// Holds the given reference; the macro is not copied.
        /// </summary>
        public GcNoticePlayerExp(PlayerSelfInfoMacro SelfInfo)
        {
            this.SelfInfo = SelfInfo;
        }

        #region Field
        public PlayerSelfInfoMacro SelfInfo { get; set;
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
                return 150;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_NOTICE_PLAYER_EXP";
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
            // The body consists only of the macro's encoding.
            MessageUtil.WriteMacro(buffer, SelfInfo);

        }

        /// <summary>
        /// Reads the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void ReadImpl(RudpBuffer buffer)
        {
            // The cast throws InvalidCastException if a different macro type is decoded; a null
            // result passes through as null.
            SelfInfo = (PlayerSelfInfoMacro)MessageUtil.ReadMacro(buffer);

        }
        #endregion

        #region Override Method
        /// <summary>
        /// Null or an object of another type gives false; otherwise the result is IsEquals of a new
        /// EqualsBuilder.
        /// </summary>
        public override bool Equals(object obj)
        {
            GcNoticePlayerExp rhs = obj as GcNoticePlayerExp;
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
        /// SelfInfo appears through its own ToString, and null appends nothing.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("GcNoticePlayerExp [");

            builder.Append("SelfInfo = ");
            builder.Append(SelfInfo);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
