/*
 * Carries a PlayerId, a LeftTime, a LastCheckedTime and an UpgradingTroopType in a message with
 * the fixed type code 139. WriteImpl writes them in that order with alternating widths (Int64,
 * Int32, Int64, Int32), and ReadImpl reads them back with the same widths in the same order.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
public class CgStartReseach : AbstractNetMessage
{

    public CgStartReseach()
    {
    }

    /// <summary>
    /// Assigns each argument unchanged, with no range checks on LeftTime or UpgradingTroopType.
    /// </summary>
    public CgStartReseach(long PlayerId, int LeftTime, long LastCheckedTime, int UpgradingTroopType)
    {
        this.PlayerId = PlayerId;
        this.LeftTime = LeftTime;
        this.LastCheckedTime = LastCheckedTime;
        this.UpgradingTroopType = UpgradingTroopType;
    }

    public long PlayerId{ get; set; }

    public int LeftTime{ get; set; }

    public long LastCheckedTime{ get; set; }

    public int UpgradingTroopType{ get; set; }

    public override short Type
    {
        get
        {
            return 139;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_START_RESEACH";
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
    /// LeftTime and UpgradingTroopType are ints and LastCheckedTime is a long; each call's width
    /// must match the read at the same position in ReadImpl.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, PlayerId);
        MessageUtil.WriteInt32(buffer, LeftTime);
        MessageUtil.WriteInt64(buffer, LastCheckedTime);
        MessageUtil.WriteInt32(buffer, UpgradingTroopType);
    }

    /// <summary>
    /// The reads mirror WriteImpl exactly; reading LeftTime as Int64 instead would shift
    /// LastCheckedTime and UpgradingTroopType.
    /// </summary>
    public override void ReadImpl(RudpBuffer buffer)
    {
        PlayerId = MessageUtil.ReadInt64(buffer);
        LeftTime = MessageUtil.ReadInt32(buffer);
        LastCheckedTime = MessageUtil.ReadInt64(buffer);
        UpgradingTroopType = MessageUtil.ReadInt32(buffer);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        CgStartReseach that = obj as CgStartReseach;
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
        builder.Append("CgStartReseach [");
        builder.Append("PlayerId = ");
        builder.Append(PlayerId);
        builder.Append(", ");
        builder.Append("LeftTime = ");
        builder.Append(LeftTime);
        builder.Append(", ");
        builder.Append("LastCheckedTime = ");
        builder.Append(LastCheckedTime);
        builder.Append(", ");
        builder.Append("UpgradingTroopType = ");
        builder.Append(UpgradingTroopType);
        builder.Append("]");
        return builder.ToString();
    }
}

}
