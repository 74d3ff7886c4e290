/*
 * Round-trips message batches: Write packs a session id and a list of messages into bytes, and
 * Read returns the id and the rebuilt messages. One test sends a large nested login payload, a
 * simple message and a client login. It checks non-ASCII text, large longs, negative floats, nulls
 * and empty arrays, then requires that writing the read list gives the same bytes. The other test
 * feeds a hand-built batch with an unknown type id and expects an ArgumentException.
 */
using System;
using System.Collections.Generic;
using Message;
using Xunit;

public class NetMessageBatchTests
{
    [Fact]
    public void BatchOfRealMessagesReadsBackAsSent()
    {
        RoleRecordMacro role = new RoleRecordMacro(7, 500, 12, 30, 3, 1.5f, 0.25f, 2, 40,
            null, new RecordEquipmentInfoMacro[0], null, null);
        GcAllInfo allInfo = new GcAllInfo("村长Ä", 60, 0, role,
            new RecordBuildingInfoMacro[] {
                new RecordBuildingInfoMacro { Uid = 1, BuildingType = 19, Level = 2, Position_x = 10.5f, Position_z = -3f, Hp = 900, UpgradeEndTime = 1L << 40 },
                new RecordBuildingInfoMacro { Uid = 2, BuildingType = 11, Level = 1 } },
            2, null, new RecordTroopProducingMacro[0], null, null, null, 0, 0,
            new AllianceTroopMacro[] { new AllianceTroopMacro(3, 25, 1) }, null, null, null, null, 0, null,
            true, 5, 123456789012L, 0, 1);
        List<AbstractNetMessage> sent = new List<AbstractNetMessage> {
            allInfo,
            new GcSimpleMessage(1, MessageType.CG_MARCH_ATTACK_TARGET_BY_ID),
            new CgLoginByToken("tok", "42", null, "2.2.2.0", 0) };

        byte[] bytes = NetMessageBatch.Write(99, sent);
        int sessionId;
        List<AbstractNetMessage> read = NetMessageBatch.Read(bytes, out sessionId);

        Assert.Equal(99, sessionId);
        // One type id per message, in the order sent.
        Assert.Equal(new short[] { 104, 121, 101 }, read.ConvertAll(m => m.Type).ToArray());
        GcAllInfo back = (GcAllInfo)read[0];
        Assert.Equal("村长Ä", back.NickName);
        Assert.Equal(1.5f, back.RoleRecord.GoldAdditionProduction);
        // A null array and an empty array stay distinct after the round trip.
        Assert.Null(back.RoleRecord.HeroInfoList);
        Assert.Empty(back.RoleRecord.EquipmentInfoList);
        Assert.Equal(1L << 40, back.BuildingRecords[0].UpgradeEndTime);
        Assert.Equal(-3f, back.BuildingRecords[0].Position_z);
        Assert.Equal(25, back.AllianceTroop[0].Num);
        Assert.Null(back.TroopTechnologyRecord);
        Assert.Null(back.CurrentEvent);
        Assert.Null(back.SundryRecord);
        Assert.Null(((CgLoginByToken)read[2]).Name);
        // Re-encoding what was read must give identical bytes, so no field is lost or altered on
        // the way.
        Assert.Equal(bytes, NetMessageBatch.Write(99, read));
    }

    [Fact]
    public void UnknownTypeIdIsRefused()
    {
        // session id 0, then type 217 (no such message) with an empty body
        byte[] bytes = { 0, 0, 0, 0, 0, 217, 0, 0, 0, 0 };
        int sessionId;
        ArgumentException e = Assert.Throws<ArgumentException>(() => NetMessageBatch.Read(bytes, out sessionId));
        // The message names the unknown id in brackets.
        Assert.Equal("message[217] does not exist", e.Message);
    }
}
