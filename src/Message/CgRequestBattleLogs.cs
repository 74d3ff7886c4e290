/*
 * Carries one Uid in a message with the fixed type code 216. WriteImpl and ReadImpl move that
 * single long through MessageUtil with nothing else in the body.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
public class CgRequestBattleLogs : AbstractNetMessage
{

    public CgRequestBattleLogs()
    {
    }

    public CgRequestBattleLogs(long Uid)
    {
        this.Uid = Uid;
    }

    public long Uid{ get; set; }

    public override short Type
    {
        get
        {
            return 216;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_REQUEST_BATTLE_LOGS";
        }
    }

    /// <summary>
    /// Every call throws ArgumentException that names the requested type number.
    /// </summary>
    protected override AbstractMacro NewLocal(short type)
    {
        throw new System.ArgumentException("local " + type + "'s class does not exist");
    }

    /// <summary>
    /// The only field, Uid, is written as an Int64 and read back the same way in ReadImpl.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, Uid);
    }

    public override void ReadImpl(RudpBuffer buffer)
    {
        Uid = MessageUtil.ReadInt64(buffer);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        CgRequestBattleLogs that = obj as CgRequestBattleLogs;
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
        builder.Append("CgRequestBattleLogs [");
        builder.Append("Uid = ");
        builder.Append(Uid);
        builder.Append("]");
        return builder.ToString();
    }
}

}
