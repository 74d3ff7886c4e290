/*
 * Serves HTTP on a loopback port and points GAME_SERVER at it until disposed, when the earlier
 * value is restored. A background task reads each request body as a message batch with its session
 * and passes the messages to the caller's answer function. It then writes back a batch under the
 * same session, holding that answer or nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Message;

/// <summary>
/// The game server's endpoint on this machine, answering each batch with one message, or with none
/// where the answer is null; while it is up, GAME_SERVER points the client at it.
/// </summary>
public sealed class RecordingServer : IDisposable
{
    private readonly HttpListener _listener = new HttpListener();
    /// <summary>
    /// Read before the constructor overwrites GAME_SERVER, so Dispose can restore it; a null here
    /// removes the variable again.
    /// </summary>
    private readonly string _oldServer = Environment.GetEnvironmentVariable("GAME_SERVER");

    public RecordingServer(Func<List<AbstractNetMessage>, AbstractNetMessage> answer)
    {
        // Port 0 lets the system choose a free port, which is released for the HttpListener to
        // take.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        _listener.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
        Task.Run(() =>
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose stops the listener, which ends this task.
                try { context = _listener.GetContext(); } catch (HttpListenerException) { return; }
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                int session;
                List<AbstractNetMessage> request = NetMessageBatch.Read(body.ToArray(), out session);
                AbstractNetMessage answered = answer(request);
                List<AbstractNetMessage> messages = new List<AbstractNetMessage>();
                if (answered != null)
                {
                    messages.Add(answered);
                }
                // A null answer still gets a reply, as an empty batch under the request's session.
                byte[] reply = NetMessageBatch.Write(session, messages);
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        });
    }

    public void Dispose()
    {
        _listener.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER", _oldServer);
    }
}
