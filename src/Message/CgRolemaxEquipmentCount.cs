/*
 * Carries one PlayerId in a message with the fixed type code 131. WriteImpl and ReadImpl move that
 * single long through MessageUtil, and nothing else is in the body.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
public class CgRolemaxEquipmentCount : AbstractNetMessage
{

    public CgRolemaxEquipmentCount()
    {
    }

    public CgRolemaxEquipmentCount(long PlayerId)
    {
        this.PlayerId = PlayerId;
    }

    public long PlayerId{ get; set; }

    public override short Type
    {
        get
        {
            return 131;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_ROLEMAX_EQUIPMENT_COUNT";
        }
    }

    /// <summary>
    /// Every call throws ArgumentException with the requested type number in its text.
    /// </summary>
    protected override AbstractMacro NewLocal(short type)
    {
        throw new System.ArgumentException("local " + type + "'s class does not exist");
    }

    /// <summary>
    /// The body is only PlayerId as an Int64; ReadImpl reads that same value back.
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

        CgRolemaxEquipmentCount that = obj as CgRolemaxEquipmentCount;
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
        builder.Append("CgRolemaxEquipmentCount [");
        builder.Append("PlayerId = ");
        builder.Append(PlayerId);
        builder.Append("]");
        return builder.ToString();
    }
}

}
