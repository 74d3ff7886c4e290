/*
 * Carries a PlayerId and a TitleId in a message with the fixed type code 178. WriteImpl writes the
 * long PlayerId and then the int TitleId, and ReadImpl reads them in that order.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
public class CgSetCurrentTitle : AbstractNetMessage
{

    public CgSetCurrentTitle()
    {
    }

    public CgSetCurrentTitle(long PlayerId, int TitleId)
    {
        this.PlayerId = PlayerId;
        this.TitleId = TitleId;
    }

    public long PlayerId{ get; set; }

    public int TitleId{ get; set; }

    public override short Type
    {
        get
        {
            return 178;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_SET_CURRENT_TITLE";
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
    /// TitleId is an int and goes through WriteInt32; changing its type means changing both this
    /// call and the ReadInt32 in ReadImpl.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, PlayerId);
        MessageUtil.WriteInt32(buffer, TitleId);
    }

    /// <summary>
    /// The reads follow WriteImpl's order: PlayerId, then TitleId.
    /// </summary>
    public override void ReadImpl(RudpBuffer buffer)
    {
        PlayerId = MessageUtil.ReadInt64(buffer);
        TitleId = MessageUtil.ReadInt32(buffer);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        CgSetCurrentTitle that = obj as CgSetCurrentTitle;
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
        builder.Append("CgSetCurrentTitle [");
        builder.Append("PlayerId = ");
        builder.Append(PlayerId);
        builder.Append(", ");
        builder.Append("TitleId = ");
        builder.Append(TitleId);
        builder.Append("]");
        return builder.ToString();
    }
}

}
