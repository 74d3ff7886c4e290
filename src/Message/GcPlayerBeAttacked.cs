/*
 * Carries one Int32, BattleTime, written and read as a single Int32 by WriteImpl and ReadImpl. The
 * full constructor prepares an instance for sending; the parameterless one is for decoding. Type
 * and TypeName identify the message, and ToString prints the value.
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
    public class GcPlayerBeAttacked : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcPlayerBeAttacked() { }

        /// <summary>
        /// Stores the value unchanged; negative numbers are not rejected here.
        /// </summary>
        public GcPlayerBeAttacked(int BattleTime)
        {
            this.BattleTime = BattleTime;
        }

        #region Field
        public int BattleTime { get; set;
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
                return 124;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_PLAYER_BE_ATTACKED";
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
            // The body is exactly one Int32 written by MessageUtil.WriteInt32.
            MessageUtil.WriteInt32(buffer, BattleTime);

        }

        /// <summary>
        /// Reads the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void ReadImpl(RudpBuffer buffer)
        {
            // Reads the single Int32 back; nothing follows it in the body.
            BattleTime = MessageUtil.ReadInt32(buffer);

        }
        #endregion

        #region Override Method
        /// <summary>
        /// Null or an object of another type gives false; otherwise the result is IsEquals of a new
        /// EqualsBuilder.
        /// </summary>
        public override bool Equals(object obj)
        {
            GcPlayerBeAttacked rhs = obj as GcPlayerBeAttacked;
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
        /// Prints the number in decimal, such as GcPlayerBeAttacked [BattleTime = 30].
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("GcPlayerBeAttacked [");

            builder.Append("BattleTime = ");
            builder.Append(BattleTime);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
