/*
 * Publish-subscribe hub for in-game messages, keyed on the integer MsgBase.type. Listeners
 * register per type. SendMsg calls them at once on the caller's thread, while SendDelayMsg queues
 * the message under a lock and Update drains the queue on Unity's next frame. The static Instance
 * lazily builds one hidden GameObject holding one MsgCenter component per CenterType, and the
 * named static properties pick components from that array by enum index. OnEnable keeps that
 * GameObject across scene loads and removes MsgCenter components added to any other object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class MsgCenter : MonoBehaviour {

  public string CenterName;
  /// <summary>
  /// The order of the members fixes each center's index in Instance; Count is last, so it equals
  /// the number of centers and sizes the array.
  /// </summary>
  enum CenterType {
    NetworkCenter,   //做服务器消息转发。
    GUICenter,       //界面消息
    GamePlayCenter,  //游戏过程消息
    DebugCenter,     //暂时没用，测试消息用
    Count
  }
  /// <summary>
  /// Maps a type to its listener list. A key exists only while its list is non-empty, because
  /// RemoveListener drops emptied keys.
  /// </summary>
  private readonly Dictionary<int, ArrayList> listenerMap = new Dictionary<int, ArrayList>();
  /// <summary>
  /// Queue shared between SendDelayMsg, which may run on another thread, and Update; both touch it
  /// only while holding thisLock.
  /// </summary>
  private readonly List<MsgBase> delayedMsgs = new List<MsgBase>();
  readonly object thisLock = new object();
  public void AddListener(OnMsgDelegate newListenerDelegate, int type) {
    if (!this.listenerMap.ContainsKey(type)) {
      this.listenerMap[type] = new ArrayList();
    }

    // Adding the same delegate twice for one type is ignored, so it is still called once per
    // message.
    if (!this.listenerMap[type].Contains(newListenerDelegate)) {
      this.listenerMap[type].Add(newListenerDelegate);
    }
    DebugLog.LogFilter(DebugFilter.msg, this.CenterName + "addListener :" + type);
  }
  public void AddListener(OnMsgDelegate newListenerDelegate, MsgInternalDefine type) {
    int msgType = (int)type;
    this.AddListener(newListenerDelegate, msgType);
  }


  public void RemoveListener(OnMsgDelegate listenerDelegate, int type) {
    if (!this.listenerMap.ContainsKey(type)) {
      return;
    }

    if (this.listenerMap[type].Contains(listenerDelegate)) {
      this.listenerMap[type].Remove(listenerDelegate);
    }
    // Dropping the emptied key lets InternalSendMsg return early for types with no listeners.
    if (this.listenerMap[type].Count == 0) {
      this.listenerMap.Remove(type);
    }
    DebugLog.LogFilter(DebugFilter.msg, this.CenterName + "removeListener :" + type);
  }

  public void RemoveListener(OnMsgDelegate listenerDelegate, MsgInternalDefine type) {
    int msgType = (int)type;
    this.RemoveListener(listenerDelegate, msgType);
  }

  public void ClearListener() {
    this.listenerMap.Clear();
  }

  /// <summary>
  /// Listeners run synchronously inside this call, before it returns.
  /// </summary>
  public void SendMsg(MsgBase msg) {
    this.InternalSendMsg(msg);
  }

  public void SendDelayMsg(MsgBase msg) {
    lock (thisLock) {
      DebugLog.LogFilter(DebugFilter.msg, "Add delay msg :" + msg);
      delayedMsgs.Add(msg);
    }
  }

  void Update()
	
  {
    // The lock is re-entrant for this thread, so a listener calling SendDelayMsg during the drain
    // does not deadlock; its message is added after the snapshot and waits for the next frame.
    lock (thisLock) {


      if (delayedMsgs.Count > 0) {
        // Snapshot the queue so messages added while draining are not dispatched in this pass.
        MsgBase[] msgs = new MsgBase[delayedMsgs.Count];

        this.delayedMsgs.CopyTo(msgs);



        foreach (MsgBase msg in msgs) {
          this.delayedMsgs.Remove(msg);
          this.InternalSendMsg(msg);
        }
      }
    }
  }


  private void InternalSendMsg(MsgBase msg) {
    int msgType = msg.type;

    if (!this.listenerMap.ContainsKey(msgType)) {
      return;
    }
    DebugLog.LogFilter(DebugFilter.msg, this.CenterName + " send msg :" + msg);
    // Copy the listeners first, so a listener can add or remove listeners for this type during
    // dispatch without disturbing the loop.
    object[] copyListeners = this.listenerMap[msgType].ToArray();

    foreach (OnMsgDelegate listener in copyListeners)
      listener(msg);


  }

  //游戏过程消息中心。
  public static MsgCenter GamePlayCenter { get { return Instance[(int)CenterType.GamePlayCenter]; } }
  //普通的消息转发中心。
  public static MsgCenter NetworkCenter { get { return Instance[(int)CenterType.NetworkCenter]; } }
	//界面消息中心。
	public static MsgCenter GUICenter { get { return Instance[(int)CenterType.GUICenter]; } }
  //Debug了类消息、暂未使用。
  public static MsgCenter DebugCenter { get { return Instance[(int)CenterType.DebugCenter]; } }


  private static MsgCenter[] instance = null;
  /// <summary>
  /// First access creates the GameObject and four components, one per CenterType before Count, each
  /// named after its enum member; for example, index 1 gets GUICenter.
  /// </summary>
  public static MsgCenter[] Instance {
    get {
      if (instance == null) {
        var _instObj = new GameObject("__MsgCenter");
        instance = new MsgCenter[(int)CenterType.Count];
        for (int i = 0; i < instance.Length; i++) {
          instance[i] = _instObj.AddComponent<MsgCenter>();
          instance[i].CenterName = Enum.GetName(typeof(CenterType), i);
        }
      }

      return instance;
    }
	}
	static GameObject s_object;


  /// <summary>
  /// Records the first GameObject seen; later calls succeed only for that same object. All
  /// components built by Instance share one object, so each of them passes.
  /// </summary>
  private static bool SetInstance(GameObject instObj) {
    if (s_object != null && s_object != instObj) {
      return false;
    }
    s_object = instObj;
    return true;
  }


  void OnEnable() {
    if (!SetInstance(this.gameObject)) {
      // A MsgCenter on any other object removes itself at once.
      DestroyImmediate(this);
      return;
    }
    DontDestroyOnLoad(this.gameObject);
  }

  /// <summary>
  /// Reading Instance here builds the centers up front rather than at first use.
  /// </summary>
  public static void Init() {
    if (Instance == null) {
      DebugLog.Log("WTF!");
    }
  }

  public static void ClearAllListener() {
    // Returns without creating the centers if none exist yet.
    if (instance == null) { return; }
    for (int i = 0; i < Instance.Length; ++i) {
      // The network center keeps its listeners; the other centers lose their listeners and their
      // queued messages.
      if (i == (int)CenterType.NetworkCenter) {
        continue;
      }
      if (Instance[i] != null) {
        Instance[i].ClearListener();
        Instance[i].delayedMsgs.Clear();
      }
    }
    UnityEngine.Debug.Log("MsgCenter.ClearAllListener------------------->>");
  }
}
