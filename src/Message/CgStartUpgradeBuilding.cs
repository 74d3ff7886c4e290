/*
 * Carries a PlayerId, an int Uid and three long upgrade times in a message with the fixed type
 * code 147. WriteImpl writes PlayerId, Uid, UpgradeNowTime, UpgradeStartTime and UpgradeEndTime in
 * that order, and ReadImpl reads them back in the same order with the same widths. Its layout
 * matches the remove-record message's field for field and differs only in the type code and names.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
public class CgStartUpgradeBuilding : AbstractNetMessage
{

    public CgStartUpgradeBuilding()
    {
    }

    /// <summary>
    /// Stores the arguments unchanged; nothing here checks that the start time comes before the end
    /// time.
    /// </summary>
    public CgStartUpgradeBuilding(long PlayerId, int Uid, long UpgradeNowTime, long UpgradeStartTime, long UpgradeEndTime)
    {
        this.PlayerId = PlayerId;
        this.Uid = Uid;
        this.UpgradeNowTime = UpgradeNowTime;
        this.UpgradeStartTime = UpgradeStartTime;
        this.UpgradeEndTime = UpgradeEndTime;
    }

    public long PlayerId{ get; set; }

    public int Uid{ get; set; }

    public long UpgradeNowTime{ get; set; }

    public long UpgradeStartTime{ get; set; }

    public long UpgradeEndTime{ get; set; }

    public override short Type
    {
        get
        {
            return 147;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_START_UPGRADE_BUILDING";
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
    /// Uid is an int and is written with WriteInt32 between Int64 values; ReadImpl must use
    /// ReadInt32 at the same position.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, PlayerId);
        MessageUtil.WriteInt32(buffer, Uid);
        MessageUtil.WriteInt64(buffer, UpgradeNowTime);
        MessageUtil.WriteInt64(buffer, UpgradeStartTime);
        MessageUtil.WriteInt64(buffer, UpgradeEndTime);
    }

    /// <summary>
    /// The reads follow WriteImpl's order, so all three upgrade times land in their matching
    /// properties.
    /// </summary>
    public override void ReadImpl(RudpBuffer buffer)
    {
        PlayerId = MessageUtil.ReadInt64(buffer);
        Uid = MessageUtil.ReadInt32(buffer);
        UpgradeNowTime = MessageUtil.ReadInt64(buffer);
        UpgradeStartTime = MessageUtil.ReadInt64(buffer);
        UpgradeEndTime = MessageUtil.ReadInt64(buffer);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        CgStartUpgradeBuilding that = obj as CgStartUpgradeBuilding;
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
        builder.Append("CgStartUpgradeBuilding [");
        builder.Append("PlayerId = ");
        builder.Append(PlayerId);
        builder.Append(", ");
        builder.Append("Uid = ");
        builder.Append(Uid);
        builder.Append(", ");
        builder.Append("UpgradeNowTime = ");
        builder.Append(UpgradeNowTime);
        builder.Append(", ");
        builder.Append("UpgradeStartTime = ");
        builder.Append(UpgradeStartTime);
        builder.Append(", ");
        builder.Append("UpgradeEndTime = ");
        builder.Append(UpgradeEndTime);
        builder.Append("]");
        return builder.ToString();
    }
}

}
