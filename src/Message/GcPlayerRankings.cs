/*
 * Carries a page number, an array of PlayerRankingsMacro entries and one more PlayerRankingsMacro
 * named SelfInfo. WriteImpl sends the Int32 page number, then the array as a count and elements
 * with -1 for null, then SelfInfo; ReadImpl consumes the same sequence. SelfInfo is found only
 * after the whole array, so a mismatch in the array count would misplace it. The parameterless
 * constructor is for decoding.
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
    public class GcPlayerRankings : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcPlayerRankings() { }

        /// <summary>
        /// Stores all three arguments as given; the array and macro references are not copied.
        /// </summary>
        public GcPlayerRankings(int PageNum, PlayerRankingsMacro[] Rankings, PlayerRankingsMacro SelfInfo)
        {
            this.PageNum = PageNum;
            this.Rankings = Rankings;
            this.SelfInfo = SelfInfo;
        }

        #region Field
        public int PageNum { get; set;
        }

        public PlayerRankingsMacro[] Rankings { get; set;
        }

        public PlayerRankingsMacro SelfInfo { get; set;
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
                return 156;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_PLAYER_RANKINGS";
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
            // PageNum is written first as a plain Int32 and is not checked against the array's
            // length.
            MessageUtil.WriteInt32(buffer, PageNum);

            // Null is sent as -1 with no elements; ten entries send 10 followed by ten macro
            // encodings.
            if (null == Rankings)
                MessageUtil.WriteInt32(buffer, -1);
            else
            {
                MessageUtil.WriteInt32(buffer, Rankings.Length);
                foreach (PlayerRankingsMacro _sub_Rankings in Rankings)
                {
                    MessageUtil.WriteMacro(buffer, _sub_Rankings);
                }
            }

            // Written after the array, so ReadImpl reaches it only once all counted entries have
            // been consumed.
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
            PageNum = MessageUtil.ReadInt32(buffer);

            {
                // A negative count leaves Rankings as it was, null on a fresh instance; 0 gives an
                // empty array.
                int length = MessageUtil.ReadInt32(buffer);
                if (length >= 0)
                {
                    Rankings = new PlayerRankingsMacro[length];
                    for (int i = 0; i < length; i++){
                        // The cast throws InvalidCastException if ReadMacro yields another macro
                        // type.
                        Rankings[i] = (PlayerRankingsMacro)MessageUtil.ReadMacro(buffer);
                    }
                }
            }

            // Same cast rule as the entries: another decoded macro type throws
            // InvalidCastException, and null passes through.
            SelfInfo = (PlayerRankingsMacro)MessageUtil.ReadMacro(buffer);

        }
        #endregion

        #region Override Method
        /// <summary>
        /// Null or an object of another type gives false; otherwise the result is IsEquals of a new
        /// EqualsBuilder.
        /// </summary>
        public override bool Equals(object obj)
        {
            GcPlayerRankings rhs = obj as GcPlayerRankings;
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

            builder.Append("GcPlayerRankings [");

            builder.Append("PageNum = ");
            builder.Append(PageNum);
            builder.Append(", ");

            builder.Append("Rankings = ");
            // Printed through the array's ToString, which shows its type name rather than the
            // rankings.
            builder.Append(Rankings);
            builder.Append(", ");

            builder.Append("SelfInfo = ");
            builder.Append(SelfInfo);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
