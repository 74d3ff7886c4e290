/*
 * Carries a result made of a bool flag, a byte error code with a detail string, an Int64 player
 * id, an Int32 session id, a bool and string pair for the passport binding, an Int32 array of
 * platform codes and two Int64 time values. The parameterless constructor serves decoding, after
 * which ReadImpl fills every property from a RudpBuffer; the full constructor prepares an instance
 * for WriteImpl. Both methods walk the ten properties in one fixed order with fixed kinds, so they
 * must change together or every later field is read from the wrong bytes. Type and TypeName
 * identify the message, and ToString gives a one-line text dump.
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
    public class GcLoginResult : AbstractNetMessage
    {
        /// <summary>
        /// NOTE : Do not use this function by our self.
        /// </summary>
        public GcLoginResult() { }

        /// <summary>
        /// Assigns each argument to the property of the same name without copying;
        /// PlatformTypeArray keeps the caller's array reference, so later edits to that array show
        /// up when the message is written.
        /// </summary>
        public GcLoginResult(bool Result, byte ErrorCode, string ErrorDetail, long PlayerId, int SessionId, bool IsBindEvlevexPassport, string EvlevexPassport, int[] PlatformTypeArray, long LastOpTime, long ServerCurTime)
        {
            this.Result = Result;
            this.ErrorCode = ErrorCode;
            this.ErrorDetail = ErrorDetail;
            this.PlayerId = PlayerId;
            this.SessionId = SessionId;
            this.IsBindEvlevexPassport = IsBindEvlevexPassport;
            this.EvlevexPassport = EvlevexPassport;
            this.PlatformTypeArray = PlatformTypeArray;
            this.LastOpTime = LastOpTime;
            this.ServerCurTime = ServerCurTime;
        }

        #region Field
        public bool Result { get; set;
        }

        public byte ErrorCode { get; set;
        }

        public string ErrorDetail { get; set;
        }

        public long PlayerId { get; set;
        }

        public int SessionId { get; set;
        }

        public bool IsBindEvlevexPassport { get; set;
        }

        public string EvlevexPassport { get; set;
        }

        /// <summary>
        /// May be null: WriteImpl marks that case with a count of -1, which ReadImpl keeps apart
        /// from an empty array.
        /// </summary>
        public int[] PlatformTypeArray { get; set;
        } //  绑定过的平台列表

        public long LastOpTime { get; set;
        } //   上一次操作的时间

        public long ServerCurTime { get; set;
        } //  服务器当前时间
 

        #endregion
 

        #region Property
        /// <summary>
        /// Fixed type code paired with the TypeName text below; each message class in this document
        /// returns a different value.
        /// </summary>
        public override short Type
        {
            get
            {
                return 102;
            }
        }

        public override string TypeName
        {
            get
            {
                return "GC_LOGIN_RESULT";
            }
        }
        #endregion

        #region Macro Method
        /// <summary>
        /// Throws ArgumentException naming the requested code for every input, so no nested macro
        /// type is created from this message.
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
            // Fields go out in declaration order: bool, byte, string, Int64, Int32, bool, string,
            // counted Int32 array, Int64, Int64; ReadImpl must consume exactly this sequence.
            MessageUtil.WriteBool(buffer, Result);

            MessageUtil.WriteByte(buffer, ErrorCode);

            MessageUtil.WriteString(buffer, ErrorDetail);

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteInt32(buffer, SessionId);

            MessageUtil.WriteBool(buffer, IsBindEvlevexPassport);

            MessageUtil.WriteString(buffer, EvlevexPassport);

            // A null array is written as a single count of -1 with no elements; otherwise the
            // count precedes the elements, so {3, 7} becomes the Int32 values 2, 3, 7 and an empty
            // array becomes just 0.
            if (null == PlatformTypeArray)
                MessageUtil.WriteInt32(buffer, -1);
            else
            {
                MessageUtil.WriteInt32(buffer, PlatformTypeArray.Length);
                foreach (int _sub_PlatformTypeArray in PlatformTypeArray)
                {
                    MessageUtil.WriteInt32(buffer, _sub_PlatformTypeArray);
                }
            }

            MessageUtil.WriteInt64(buffer, LastOpTime);

            MessageUtil.WriteInt64(buffer, ServerCurTime);

        }

        /// <summary>
        /// Reads the implementation.
        /// </summary>
        /// <param name='buffer'>
        /// Buffer.
        /// </param>
        public override void ReadImpl(RudpBuffer buffer)
        {
            // Reads in the same order WriteImpl wrote, so each field starts where the previous one
            // ended in the buffer.
            Result = MessageUtil.ReadBool(buffer);

            ErrorCode = MessageUtil.ReadByte(buffer);

            ErrorDetail = MessageUtil.ReadString(buffer);

            PlayerId = MessageUtil.ReadInt64(buffer);

            SessionId = MessageUtil.ReadInt32(buffer);

            IsBindEvlevexPassport = MessageUtil.ReadBool(buffer);

            EvlevexPassport = MessageUtil.ReadString(buffer);

            {
                // Any negative count leaves PlatformTypeArray untouched, which is null on an
                // instance built with the parameterless constructor; 0 yields an empty array, and
                // 2 reads two more Int32 values.
                int length = MessageUtil.ReadInt32(buffer);
                if (length >= 0)
                {
                    PlatformTypeArray = new int[length];
                    for (int i = 0; i < length; i++){
                        PlatformTypeArray[i] = MessageUtil.ReadInt32(buffer);
                    }
                }
            }

            // Read only after the array, so a wrong element count would shift both time values.
            LastOpTime = MessageUtil.ReadInt64(buffer);

            ServerCurTime = MessageUtil.ReadInt64(buffer);

        }
        #endregion

        #region Override Method
        /// <summary>
        /// Null or an object that is not a GcLoginResult gives false; otherwise the answer is the
        /// IsEquals value of a new EqualsBuilder.
        /// </summary>
        public override bool Equals(object obj)
        {
            GcLoginResult rhs = obj as GcLoginResult;
            if (rhs == null)
                return false;

            return new EqualsBuilder()
                .IsEquals;
        }

        /// <summary>
        /// Takes the HashCode of a new HashCodeBuilder, built in the same style as the builder in
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return new HashCodeBuilder()
                .HashCode;
        }

        /// <summary>
        /// Produces text of the form GcLoginResult [Result = True, ErrorCode = 0, ...]; bools print
        /// as True or False through StringBuilder.Append, and a null string appends nothing.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.Append("GcLoginResult [");

            builder.Append("Result = ");
            builder.Append(Result);
            builder.Append(", ");

            builder.Append("ErrorCode = ");
            builder.Append(ErrorCode);
            builder.Append(", ");

            builder.Append("ErrorDetail = ");
            builder.Append(ErrorDetail);
            builder.Append(", ");

            builder.Append("PlayerId = ");
            builder.Append(PlayerId);
            builder.Append(", ");

            builder.Append("SessionId = ");
            builder.Append(SessionId);
            builder.Append(", ");

            builder.Append("IsBindEvlevexPassport = ");
            builder.Append(IsBindEvlevexPassport);
            builder.Append(", ");

            builder.Append("EvlevexPassport = ");
            builder.Append(EvlevexPassport);
            builder.Append(", ");

            builder.Append("PlatformTypeArray = ");
            // StringBuilder.Append(object) calls the array's ToString, so this shows the type name
            // System.Int32[] rather than the elements; a null array appends nothing.
            builder.Append(PlatformTypeArray);
            builder.Append(", ");

            builder.Append("LastOpTime = ");
            builder.Append(LastOpTime);
            builder.Append(", ");

            builder.Append("ServerCurTime = ");
            builder.Append(ServerCurTime);
            builder.Append("]");

            return builder.ToString();
        }
        #endregion    
    }

}
