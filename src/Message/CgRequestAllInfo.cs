/*
 * Carries one PlayerId in a message with the fixed type code 103. WriteImpl and ReadImpl move that
 * single long through MessageUtil, so the body holds nothing else.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
public class CgRequestAllInfo : AbstractNetMessage
{

    public CgRequestAllInfo()
    {
    }

    public CgRequestAllInfo(long PlayerId)
    {
        this.PlayerId = PlayerId;
    }

    public long PlayerId{ get; set; }

    public override short Type
    {
        get
        {
            return 103;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_REQUEST_ALL_INFO";
        }
    }

    /// <summary>
    /// Throws ArgumentException on every call, so no local macro types are resolved.
    /// </summary>
    protected override AbstractMacro NewLocal(short type)
    {
        throw new System.ArgumentException("local " + type + "'s class does not exist");
    }

    /// <summary>
    /// The body is just PlayerId; ReadImpl reads exactly this one value back.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, PlayerId);
    }

    public override void ReadImpl(RudpBuffer buffer)
    {
        PlayerId = MessageUtil.ReadInt64(buffer);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        CgRequestAllInfo that = obj as CgRequestAllInfo;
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
        builder.Append("CgRequestAllInfo [");
        builder.Append("PlayerId = ");
        builder.Append(PlayerId);
        builder.Append("]");
        return builder.ToString();
    }
}

}
