/*
 * Handles the network message that reports a shield purchase: it ends the loading animation and,
 * on success, passes the shield cooldown and remaining time to MapDataCollection. A lazily created
 * singleton does this once RegisterListener has been called.
 */
using System;
using Message;
using UnityEngine;
using LeLocalization;

public class PlayerStatusManager
{
    /// <summary>
    /// The volatile field and the lock in Instance give double-checked creation: the second null
    /// check inside the lock stops two threads from both constructing an instance.
    /// </summary>
    private static volatile PlayerStatusManager _instance;
    private static readonly object Lock;

    private PlayerStatusManager()
    {
    }

    /// <summary>
    /// Creates the lock object before any access to Instance can use it.
    /// </summary>
    static PlayerStatusManager()
    {
        Lock = new object();
    }

    public static PlayerStatusManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new PlayerStatusManager();
                    }
                }
            }
            return _instance;
        }
    }

    public void RegisterListener()
    {
        MsgCenter.NetworkCenter.AddListener(OnNetMessage, MsgInternalDefine.Network);
    }

    public void UnRegisterListener()
    {
        MsgCenter.NetworkCenter.RemoveListener(OnNetMessage, MsgInternalDefine.Network);
    }

    private void OnNetMessage(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }

        AbstractNetMessage netMessage = msg.msgBody as AbstractNetMessage;
        if (netMessage == null)
        {
            return;
        }

        // The loading animation stops for any result, but only a true Result updates the shield
        // times.
        if (netMessage.Type == 161)
        {
            LoadManager.Instance.StopLoadingAnim();
            var gcAddShieldMsg = netMessage as GcBuyShieldResult;
            if (gcAddShieldMsg.Result)
            {
                MapDataCollection.UpdateShieldTime(gcAddShieldMsg.ShieldBuyCdLeftTime,
                    gcAddShieldMsg.ShieldLeftTime);
            }
        }
    }
}
