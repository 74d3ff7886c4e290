using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Message;
using UnityEngine;

/// <summary>
/// Queues the messages for the game server and sends them as one HTTP POST to
/// ConfigManager.ServerUrl (body: NetMessageBatch). One request is in flight at a time; messages
/// flushed meanwhile go with the next one. The messages of each reply are dispatched in order,
/// on the main thread in Update, through MsgRetransmission. Outlives scene loads.
/// </summary>
public class NetMessageCenter : MonoBehaviour
{
    public static bool EnableLog = false;

    private static readonly HttpClient _httpClient = new HttpClient() { Timeout = TimeSpan.FromSeconds(30) };

    private static NetMessageCenter _instance;

    public static NetMessageCenter Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject obj = new GameObject("__NetMessageCenter");
                DontDestroyOnLoad(obj);
                _instance = obj.AddComponent<NetMessageCenter>();
            }
            return _instance;
        }
    }

    //队列中的消息，前 _flushedCount 个已经Flush，等着发出去。
    private List<AbstractNetMessage> _messages = new List<AbstractNetMessage>();
    private int _flushedCount = 0;
    //发出去还没有回应的请求。
    private Task<byte[]> _request;
    //收到的回应中还没有分发的消息。
    private List<AbstractNetMessage> _received = new List<AbstractNetMessage>();
    private int _receivedIndex = 0;
    private bool _isOK = true;
    private long _severTime = 0;
    private MsgRetransmission _retransmission = new MsgRetransmission();

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void AddMessage(AbstractNetMessage msg)
    {
        if (msg == null)
        {
            return;
        }
        _messages.Add(msg);
    }

    public void Flush()
    {
        _flushedCount = _messages.Count;
        TrySend();
    }

    public void SendMessageImmediately(AbstractNetMessage msg)
    {
        AddMessage(msg);
        Flush();
    }

    /// <summary>
    /// False once a request failed (HTTP error, timeout, unreadable reply) until Restart or
    /// CleanAndRestartNetwork.
    /// </summary>
    public bool IsOK()
    {
        return _isOK;
    }

    /// <summary>
    /// True when every flushed message has been sent and every message of their replies has been
    /// dispatched. Messages added but not flushed do not count.
    /// </summary>
    public bool IsAllMsgReceived()
    {
        return _flushedCount == 0 && _request == null && _receivedIndex >= _received.Count;
    }

    public void Restart()
    {
        CleanAndRestartNetwork();
        MapDataCollection.SessionId = 0;
    }

    /// <summary>
    /// Drops the queue, the request in flight and the undispatched messages, and clears the error.
    /// </summary>
    public void CleanAndRestartNetwork()
    {
        _messages.Clear();
        _flushedCount = 0;
        _request = null;
        _received = new List<AbstractNetMessage>();
        _receivedIndex = 0;
        _isOK = true;
    }

    public void RecodeFailedMessage(GcSimpleMessage msg)
    {
        Debug.LogWarning("failed message, cg: " + msg.CgMessageId + " errorcode: " + msg.Erroecode);
    }

    public void RecordCurrentSeverTime()
    {
        _severTime = TimerManager.GetMillisecondFromNow();
        if (EnableLog)
        {
            Debug.Log("server time: " + _severTime);
        }
    }

    public void DebugDeleteAllMessage()
    {
        _messages.Clear();
        _flushedCount = 0;
    }

    void Update()
    {
        DispatchReceived();
        if (_request != null && _request.IsCompleted)
        {
            Task<byte[]> request = _request;
            _request = null;
            OnResponse(request);
            DispatchReceived();
        }
        TrySend();
    }

    /// <summary>
    /// A handler may send, or restart the network, which replaces _received.
    /// </summary>
    private void DispatchReceived()
    {
        while (_receivedIndex < _received.Count)
        {
            AbstractNetMessage msg = _received[_receivedIndex];
            _receivedIndex++;
            _retransmission.SendMsg(msg.Type, msg);
        }
    }

    private void OnResponse(Task<byte[]> request)
    {
        if (request.IsFaulted || request.IsCanceled)
        {
            _isOK = false;
            Debug.LogWarning("network error: " + (request.Exception != null ? request.Exception.GetBaseException().Message : "timeout"));
            return;
        }
        try
        {
            int sessionId;
            _received = NetMessageBatch.Read(request.Result, out sessionId);
            _receivedIndex = 0;
        }
        catch (Exception e)
        {
            _isOK = false;
            Debug.LogWarning("bad reply: " + e.Message);
        }
    }

    private void TrySend()
    {
        if (!_isOK || _request != null || _flushedCount == 0)
        {
            return;
        }
        List<AbstractNetMessage> sending = _messages.GetRange(0, _flushedCount);
        _messages.RemoveRange(0, _flushedCount);
        _flushedCount = 0;
        if (EnableLog)
        {
            Debug.Log("send " + sending.Count + " messages");
        }
        byte[] body = NetMessageBatch.Write(MapDataCollection.SessionId, sending);
        PlayerNetStateManager.RecordToServerHeartBeatTime();
        _request = Post(ConfigManager.Instance.ServerUrl, body);
    }

    private static async Task<byte[]> Post(string url, byte[] body)
    {
        ByteArrayContent content = new ByteArrayContent(body);
        content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
        using (HttpResponseMessage response = await _httpClient.PostAsync(url, content).ConfigureAwait(false))
        {
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
        }
    }
}
