/*
 * Carries a PlayerId, an int Uid and three long time values in a message with the fixed type code
 * 164. WriteImpl writes the fields in declaration order, PlayerId, Uid, RemoveNowTime,
 * RemoveStartTime, RemoveEndTime, and ReadImpl reads them back in that same order. The widths
 * differ between fields, so the two methods must stay matched call by call.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
public class CgStartRemoveRecordSundry : AbstractNetMessage
{

    public CgStartRemoveRecordSundry()
    {
    }

    /// <summary>
    /// Stores each argument unchanged; the constructor does not check how the three times relate to
    /// each other.
    /// </summary>
    public CgStartRemoveRecordSundry(long PlayerId, int Uid, long RemoveNowTime, long RemoveStartTime, long RemoveEndTime)
    {
        this.PlayerId = PlayerId;
        this.Uid = Uid;
        this.RemoveNowTime = RemoveNowTime;
        this.RemoveStartTime = RemoveStartTime;
        this.RemoveEndTime = RemoveEndTime;
    }

    public long PlayerId{ get; set; }

    public int Uid{ get; set; }

    public long RemoveNowTime{ get; set; }

    public long RemoveStartTime{ get; set; }

    public long RemoveEndTime{ get; set; }

    public override short Type
    {
        get
        {
            return 164;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_START_REMOVE_RECORD_SUNDRY";
        }
    }

    /// <summary>
    /// Throws ArgumentException on every call, so this message resolves no local macro types.
    /// </summary>
    protected override AbstractMacro NewLocal(short type)
    {
        throw new System.ArgumentException("local " + type + "'s class does not exist");
    }

    /// <summary>
    /// Uid is an int and uses WriteInt32 between Int64 fields, so changing its type means changing
    /// this call and the ReadInt32 in ReadImpl together.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, PlayerId);
        MessageUtil.WriteInt32(buffer, Uid);
        MessageUtil.WriteInt64(buffer, RemoveNowTime);
        MessageUtil.WriteInt64(buffer, RemoveStartTime);
        MessageUtil.WriteInt64(buffer, RemoveEndTime);
    }

    /// <summary>
    /// Each read matches the write at the same position; a mismatched width at Uid would shift all
    /// three times.
    /// </summary>
    public override void ReadImpl(RudpBuffer buffer)
    {
        PlayerId = MessageUtil.ReadInt64(buffer);
        Uid = MessageUtil.ReadInt32(buffer);
        RemoveNowTime = MessageUtil.ReadInt64(buffer);
        RemoveStartTime = MessageUtil.ReadInt64(buffer);
        RemoveEndTime = MessageUtil.ReadInt64(buffer);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        CgStartRemoveRecordSundry that = obj as CgStartRemoveRecordSundry;
        if (that == null)
        {
            return false;
        }

        EqualsBuilder builder = new EqualsBuilder();

        return builder.IsEquals;
    }

    public override int GetHashCode()
    {
        HashCodeBuilder builder = new HashCodeBuilder();

        return builder.HashCode;
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("CgStartRemoveRecordSundry [");
        builder.Append("PlayerId = ");
        builder.Append(PlayerId);
        builder.Append(", ");
        builder.Append("Uid = ");
        builder.Append(Uid);
        builder.Append(", ");
        builder.Append("RemoveNowTime = ");
        builder.Append(RemoveNowTime);
        builder.Append(", ");
        builder.Append("RemoveStartTime = ");
        builder.Append(RemoveStartTime);
        builder.Append(", ");
        builder.Append("RemoveEndTime = ");
        builder.Append(RemoveEndTime);
        builder.Append("]");
        return builder.ToString();
    }
}

}
