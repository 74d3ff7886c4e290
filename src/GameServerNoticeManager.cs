using System.Collections.Generic;
using Message;

/// <summary>
/// Keeps the notices the game server pushes (GcSimpleNotification 502) until the player is back
/// in the village, then shows each in a server notice box.
/// </summary>
public class GameServerNoticeManager
{
    private static GameServerNoticeManager _instance;

    public static GameServerNoticeManager Instance
    {
        get { return _instance ?? (_instance = new GameServerNoticeManager()); }
    }

    private readonly Queue<string> _notifies = new Queue<string>();

    private GameServerNoticeManager() { }

    /// <summary>
    /// Listens once; Level calls this on every scene load.
    /// </summary>
    public void Init()
    {
        MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
        MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    public void ShowAllQueueNotify()
    {
        while (_notifies.Count > 0)
        {
            MessageBoxManager.Instance.OpenMessageBoxServerNotice(_notifies.Dequeue());
        }
    }

    private void OnNetworkMessage(MsgBase msg)
    {
        GcSimpleNotification notification = msg.msgBody as GcSimpleNotification;
        if (notification != null && !string.IsNullOrEmpty(notification.Notification))
        {
            _notifies.Enqueue(notification.Notification);
        }
    }
}
