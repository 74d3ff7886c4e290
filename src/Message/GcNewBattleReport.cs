/*
 * Carries a ChallengeReportLogMacro together with an Int32 fame value. WriteImpl hands the macro
 * to MessageUtil.WriteMacro and then writes the Int32; ReadImpl reverses this and casts the
 * decoded macro back to its concrete type. The order of the two steps must match on both sides,
 * because CurFame is located only after the macro's encoding ends. The parameterless constructor
 * exists for decoding.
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
    public class GcNewBattleReport : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcNewBattleReport() { }

        /// <summary>
        /// Keeps the macro reference it is given rather than a copy.
        /// </summary>
        public GcNewBattleReport(ChallengeReportLogMacro ChallengeReport, int CurFame)
        {
            this.ChallengeReport = ChallengeReport;
            this.CurFame = CurFame;
        }

        #region Field
        public ChallengeReportLogMacro ChallengeReport { get; set;
        }

        public int CurFame { get; set;
        } // 玩家当前的声望

 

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
                return 243;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_NEW_BATTLE_REPORT";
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
            // The macro's encoding comes first; CurFame follows it and is reached only after the
            // whole macro has been written.
            MessageUtil.WriteMacro(buffer, ChallengeReport);

            MessageUtil.WriteInt32(buffer, CurFame);

        }

        /// <summary>
        /// Reads the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void ReadImpl(RudpBuffer buffer)
        {
            // The cast throws InvalidCastException if ReadMacro yields some other macro type; a
            // null result passes through the cast as null.
            ChallengeReport = (ChallengeReportLogMacro)MessageUtil.ReadMacro(buffer);

            CurFame = MessageUtil.ReadInt32(buffer);

        }
        #endregion

        #region Override Method
        /// <summary>
        /// Null or an object of another type gives false; otherwise the result is IsEquals of a new
        /// EqualsBuilder.
        /// </summary>
        public override bool Equals(object obj)
        {
            GcNewBattleReport rhs = obj as GcNewBattleReport;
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
        /// ChallengeReport is rendered by its own ToString, and a null report appends nothing.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("GcNewBattleReport [");

            builder.Append("ChallengeReport = ");
            builder.Append(ChallengeReport);
            builder.Append(", ");

            builder.Append("CurFame = ");
            builder.Append(CurFame);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
