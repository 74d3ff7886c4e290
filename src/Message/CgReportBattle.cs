/*
 * Packs a battle report into a network message: the constructor or the setters fill the fields,
 * WriteImpl serializes them into a RudpBuffer in a fixed order, and ReadImpl fills a blank
 * instance by reading the same fields back in that same order. OpData goes on the wire as a signed
 * length prefix followed by its bytes, and -1 marks a null array. Report goes through
 * MessageUtil's macro routines and is cast back to BattleReportMacro when read. Type and TypeName
 * give the fixed code 201 and the name that identify this message class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rudp;

namespace Message
{
public class CgReportBattle : AbstractNetMessage
{

    public CgReportBattle()
    {
    }

    /// <summary>
    /// Stores each argument as given; OpData keeps the caller's array reference rather than a copy,
    /// so later changes to that array show up when the message is written.
    /// </summary>
    public CgReportBattle(long AttackerUid, long DefenderUid, short BattleId, byte BattleType, short RevengeBattleId, BattleReportMacro Report, byte[] OpData, long BattleTime)
    {
        this.AttackerUid = AttackerUid;
        this.DefenderUid = DefenderUid;
        this.BattleId = BattleId;
        this.BattleType = BattleType;
        this.RevengeBattleId = RevengeBattleId;
        this.Report = Report;
        this.OpData = OpData;
        this.BattleTime = BattleTime;
    }

    public long AttackerUid{ get; set; }

    public long DefenderUid{ get; set; }

    public short BattleId{ get; set; }

    public byte BattleType{ get; set; }

    public short RevengeBattleId{ get; set; }

    public BattleReportMacro Report{ get; set; }

    public byte[] OpData{ get; set; }

    public long BattleTime{ get; set; }

    /// <summary>
    /// A fixed code for this class; each message class shown returns its own value, for example 202
    /// for the challenge report.
    /// </summary>
    public override short Type
    {
        get
        {
            return 201;
        }
    }

    public override string TypeName
    {
        get
        {
            return "CG_REPORT_BATTLE";
        }
    }

    /// <summary>
    /// Resolves no local macro types: every call throws ArgumentException with the requested type
    /// number in its text.
    /// </summary>
    protected override AbstractMacro NewLocal(short type)
    {
        throw new System.ArgumentException("local " + type + "'s class does not exist");
    }

    /// <summary>
    /// The field order here is the wire format, and ReadImpl must consume exactly the same
    /// sequence, or every later field is read from the wrong position.
    /// </summary>
    public override void WriteImpl(RudpBuffer buffer)
    {
        MessageUtil.WriteInt64(buffer, AttackerUid);
        MessageUtil.WriteInt64(buffer, DefenderUid);
        MessageUtil.WriteInt16(buffer, BattleId);
        MessageUtil.WriteByte(buffer, BattleType);
        MessageUtil.WriteInt16(buffer, RevengeBattleId);
        MessageUtil.WriteMacro(buffer, Report);
        // Writing -1 for a null array lets the reader tell null apart from empty: {7, 9} is
        // written as 2, 7, 9, and an empty array as 0 with no bytes after it.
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
        BattleType = MessageUtil.ReadByte(buffer);
        RevengeBattleId = MessageUtil.ReadInt16(buffer);
        // The cast assumes the macro read here is a BattleReportMacro; a non-null macro of any
        // other type makes it throw InvalidCastException.
        Report = (BattleReportMacro)(MessageUtil.ReadMacro(buffer));
        int OpData_size = MessageUtil.ReadInt32(buffer);
        // A negative size, the -1 written for null, skips the block and leaves OpData as it was,
        // which is null on a freshly built instance; a size of 0 yields an empty array.
        if(OpData_size >= 0)
        {
            // Bytes are read one at a time in the order they were written, so a size of 3 consumes
            // exactly three bytes before BattleTime.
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

        CgReportBattle that = obj as CgReportBattle;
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
        builder.Append("CgReportBattle [");
        builder.Append("AttackerUid = ");
        builder.Append(AttackerUid);
        builder.Append(", ");
        builder.Append("DefenderUid = ");
        builder.Append(DefenderUid);
        builder.Append(", ");
        builder.Append("BattleId = ");
        builder.Append(BattleId);
        builder.Append(", ");
        builder.Append("BattleType = ");
        builder.Append(BattleType);
        builder.Append(", ");
        builder.Append("RevengeBattleId = ");
        builder.Append(RevengeBattleId);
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
