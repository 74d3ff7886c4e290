/*
 * Runs one request through NetMessageCenter against a local HTTP listener, whose address is given
 * through GAME_SERVER. A queued message and an immediate one reach the server in one request. The
 * three messages in the reply must reach the Network listener in reply order. None may be
 * dispatched while IsAllMsgReceived is still false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Message;
using UnityEngine;
using Xunit;

public class NetMessageCenterTests
{
    // Each test starts from no objects, as a new start of the player does.
    public NetMessageCenterTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    [Fact]
    public async Task ReplyIsDispatchedInOrderBeforeAllReceived()
    {
        // Binding port 0 lets the system pick a free port, which is read and then released for the
        // HTTP listener.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
        List<short> requestTypes = new List<short>();
        Task serve = Task.Run(() =>
        {
            HttpListenerContext context = server.GetContext();
            MemoryStream body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            int sessionId;
            // Records the type ids of the one request the server takes, to show both messages
            // arrived together.
            requestTypes.AddRange(NetMessageBatch.Read(body.ToArray(), out sessionId).ConvertAll(m => m.Type));
            byte[] reply = NetMessageBatch.Write(5, new List<AbstractNetMessage> {
                new GcSimpleNotification("一"), new GcVipInfo(), new GcSimpleNotification("三") });
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        });
        List<short> dispatched = new List<short>();
        OnMsgDelegate listener = msg => dispatched.Add(((AbstractNetMessage)msg.msgBody).Type);
        MsgCenter.NetworkCenter.AddListener(listener, MsgInternalDefine.Network);

        NetMessageCenter.Instance.AddMessage(new CgRequestAllInfo());
        NetMessageCenter.Instance.SendMessageImmediately(new CgHeartbeat());
        // Runs frames until every answer is in, at most 300, pausing 10 ms so the server task can
        // reply.
        for (int frame = 0; frame < 300 && !NetMessageCenter.Instance.IsAllMsgReceived(); frame++)
        {
            // Checked on each frame: nothing reaches listeners before all replies are in.
            Assert.Empty(dispatched);
            PlayerLoop.RunFrame();
            await Task.Delay(10);
        }
        await serve;
        server.Stop();
        MsgCenter.NetworkCenter.RemoveListener(listener, MsgInternalDefine.Network);

        Assert.True(NetMessageCenter.Instance.IsOK());
        Assert.Equal(new short[] { 103, 132 }, requestTypes.ToArray());
        // Duplicate ids are kept, so two notifications around one other message give three
        // entries.
        Assert.Equal(new short[] { 502, 175, 502 }, dispatched.ToArray());
    }
}
