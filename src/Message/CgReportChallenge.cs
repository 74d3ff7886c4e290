/*
 * Packs a challenge report into a network message, using the same layout as the battle report but
 * without BattleType and RevengeBattleId. WriteImpl writes the two uids, BattleId, the Report
 * macro, OpData as a length prefix plus bytes (-1 when null), and then BattleTime. ReadImpl reads
 * these back in the same order. Type returns the fixed code 202.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rudp;

namespace Message
{
public class CgReportChallenge : AbstractNetMessage
{

    public CgReportChallenge()
    {
    }

    /// <summary>
    /// Assigns the arguments directly; OpData stays the caller's array rather than a copy.
    /// </summary>
    public CgReportChallenge(long AttackerUid, long DefenderUid, short BattleId, ChallengeReportMacro Report, byte[] OpData, long BattleTime)
    {
        this.AttackerUid = AttackerUid;
        this.DefenderUid = DefenderUid;
        this.BattleId = BattleId;
        this.Report = Report;
        this.OpData = OpData;
        this.BattleTime = BattleTime;
    }

    public long AttackerUid{ get; set; }

    public long DefenderUid{ get; set; }

    public short BattleId{ get; set; }

    public ChallengeReportMacro Report{ get; set; }

    public byte[] OpData{ get; set; }

    public long BattleTime{ get; set; }

    public override short Type
    {
        get
        {
            return 202;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_REPORT_CHALLENGE";
        }
    }

    /// <summary>
    /// Every call throws ArgumentException, so this message resolves no local macro types.
    /// </summary>
    protected override AbstractMacro NewLocal(short type)
    {
        throw new System.ArgumentException("local " + type + "'s class does not exist");
    }

    /// <summary>
    /// The order is AttackerUid, DefenderUid, BattleId, Report, OpData, BattleTime; ReadImpl
    /// depends on that exact sequence.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, AttackerUid);
        MessageUtil.WriteInt64(buffer, DefenderUid);
        MessageUtil.WriteInt16(buffer, BattleId);
        MessageUtil.WriteMacro(buffer, Report);
        // -1 marks null, and any other value is the byte count; for example {5} is written as 1
        // followed by 5.
        if (OpData == null)
        { 
            MessageUtil.WriteInt32(buffer, -1);
        }
        else
        {
            MessageUtil.WriteInt32(buffer, OpData.Length);
            foreach (byte v in OpData)
            {
                MessageUtil.WriteByte(buffer, v);
            }
        }
        MessageUtil.WriteInt64(buffer, BattleTime);
    }

    public override void ReadImpl(RudpBuffer buffer)
    {
        AttackerUid = MessageUtil.ReadInt64(buffer);
        DefenderUid = MessageUtil.ReadInt64(buffer);
        BattleId = MessageUtil.ReadInt16(buffer);
        // A non-null macro that is not a ChallengeReportMacro makes this cast throw
        // InvalidCastException.
        Report = (ChallengeReportMacro)(MessageUtil.ReadMacro(buffer));
        int OpData_size = MessageUtil.ReadInt32(buffer);
        // Negative sizes leave OpData untouched, so a blank instance keeps null; 0 gives an empty
        // array.
        if(OpData_size >= 0)
        {
            List<byte> OpData_list = new List<byte>();
            for (int OpDatai=0; OpDatai<OpData_size ;OpDatai++ )
            {
                OpData_list.Add(MessageUtil.ReadByte(buffer));
            }
            OpData = OpData_list.ToArray();
        }
        BattleTime = MessageUtil.ReadInt64(buffer);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        CgReportChallenge that = obj as CgReportChallenge;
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
        builder.Append("CgReportChallenge [");
        builder.Append("AttackerUid = ");
        builder.Append(AttackerUid);
        builder.Append(", ");
        builder.Append("DefenderUid = ");
        builder.Append(DefenderUid);
        builder.Append(", ");
        builder.Append("BattleId = ");
        builder.Append(BattleId);
        builder.Append(", ");
        builder.Append("Report = ");
        builder.Append(Report);
        builder.Append(", ");
        builder.Append("OpData = ");
        builder.Append(OpData);
        builder.Append(", ");
        builder.Append("BattleTime = ");
        builder.Append(BattleTime);
        builder.Append("]");
        return builder.ToString();
    }
}

}
