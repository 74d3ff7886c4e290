/*
 * Carries an AttackerId, a DefenceId and a BattleId in a message with the fixed type code 218.
 * WriteImpl writes the two longs and then the short, and ReadImpl reads them back in that order,
 * so the two methods have to change together.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
public class CgRevenge : AbstractNetMessage
{

    public CgRevenge()
    {
    }

    public CgRevenge(long AttackerId, long DefenceId, short BattleId)
    {
        this.AttackerId = AttackerId;
        this.DefenceId = DefenceId;
        this.BattleId = BattleId;
    }

    public long AttackerId{ get; set; }

    public long DefenceId{ get; set; }

    public short BattleId{ get; set; }

    public override short Type
    {
        get
        {
            return 218;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_REVENGE";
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
    /// BattleId is a short and goes through WriteInt16 after the two Int64 ids; the read side uses
    /// ReadInt16 at the same position.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, AttackerId);
        MessageUtil.WriteInt64(buffer, DefenceId);
        MessageUtil.WriteInt16(buffer, BattleId);
    }

    /// <summary>
    /// The reads mirror WriteImpl's order, so swapping AttackerId and DefenceId on one side only
    /// would swap the values on arrival.
    /// </summary>
    public override void ReadImpl(RudpBuffer buffer)
    {
        AttackerId = MessageUtil.ReadInt64(buffer);
        DefenceId = MessageUtil.ReadInt64(buffer);
        BattleId = MessageUtil.ReadInt16(buffer);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        CgRevenge that = obj as CgRevenge;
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
        builder.Append("CgRevenge [");
        builder.Append("AttackerId = ");
        builder.Append(AttackerId);
        builder.Append(", ");
        builder.Append("DefenceId = ");
        builder.Append(DefenceId);
        builder.Append(", ");
        builder.Append("BattleId = ");
        builder.Append(BattleId);
        builder.Append("]");
        return builder.ToString();
    }
}

}
