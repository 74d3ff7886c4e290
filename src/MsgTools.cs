/*
 * Sends one network request at a time and waits for its reply, keeping a callback, an awaited
 * response type and an optional parser as shared state. SendMsgAndWaitResponse stores these, sends
 * the request through NetMessageCenter and starts the WaitResponse coroutine. The receiving side
 * must pass each response to ChechWaitResponse, which ends the wait and calls back with the parsed
 * result when the type matches. If no match arrives, the coroutine ends the wait once the network
 * fails or every pending message has been answered, and calls back with -1 or 0. Either path stops
 * the loading animation.
 */
using UnityEngine;
using System.Collections;




//-----------------------------------------------------------------------
//这个工具类专门用来向服务器发一些请求，同时显示个
//loading进度动画，收到服务器的回复后，调用回调函数，实现诸如进队，结束
//游戏的快捷命令。
//在这里可以实现自己的流程，在发送Msg并等待Response的过程中加入一段自己的
//动画效果，这样就不会有两个Loading连续出现。或者自己加两段动画。
//-----------------------------------------------------------------------
public class MsgTools : MonoBehaviour
{
  //Response回调定义
  public delegate void DelOnMsgResponse(int result);
  //收到Response后，对消息进行的解析。
  public delegate int DelOnParseMsgResponse(Message.IInGameMessage msg);

  //等待的结果：1 收到了等待的回复（没有解析函数时也是1），0 全部回复都到了却没有它。
  public enum WaitReturnState
  {
    WRS_Nothing = 0,
    WRS_Successful = 1,
  }
  /// <summary>
  /// Named forms of the result codes: 1 for the awaited reply, 0 when it never came.
  /// </summary>
  public const int TRUE = (int)WaitReturnState.WRS_Successful;
  public const int FALSE = (int)WaitReturnState.WRS_Nothing;


  private MsgTools()
  {
  }

  //防止多线程乱入的标志
  static volatile MsgTools _instance;
  static readonly object Lock = new object();

  /// <summary>
  /// Looks for an existing MsgTools in the scene before creating a hidden one; the second null
  /// check inside the lock lets only one thread create it.
  /// </summary>
  public static MsgTools Instance
  {
    get
    {
      if (_instance == null)
      {
        lock (Lock)
        {
          if (_instance == null)
          {
            MsgTools instance = FindObjectOfType(typeof(MsgTools)) as MsgTools;
            if (instance == null)
            {
              GameObject obj = new GameObject("__MsgTools");
              // AddComponent runs Awake at once, while _instance is still null, so the new
              // component is not destroyed there.
              instance = obj.AddComponent<MsgTools>();
            }

            _instance = instance;
          }
        }
      }
      return _instance;
    }
  }

  //决定出响返回值后的回调函数
  DelOnMsgResponse _delOnResponse;
  //是否在等服务器的Response。
  bool _bWaitResponse = false;
  //等待的消息类型。
  int _waitType;
  //解析的回调函数
  DelOnParseMsgResponse _delParseResponse;
  
  //-----------------------------------------------------------------------
  //创建时初始化一些标志位。
  //-----------------------------------------------------------------------
  public void Awake()
  {
    // A second MsgTools destroys its whole GameObject and keeps the registered one.
    if (_instance != null)
    {
      Destroy(this.gameObject);
      return;
    }

    _bWaitResponse = false;
  }

  //-----------------------------------------------------------------------
  //销毁东西。
  //-----------------------------------------------------------------------
  void OnDestroy()
  {
    _delOnResponse = null;
      StopAllCoroutines();
      // Clearing the field makes the next Instance access find or create a new component.
      _instance = null;
  }


  //-----------------------------------------------------------------------
  //这玩意才是核心！
  //在这里发送消息。
  //可以理解为发消息后，服务器有个回应，而后完成blablabla。
  //这个回应可以理解为Response复杂。
  //其中成功后调用的回调函数（同时也是核心）是sucessDel。
  //waitType 是响应的类型id。
  //delParseResponse 是解析这个Response的结果。
  //-----------------------------------------------------------------------
  public void SendMsgAndWaitResponse(Message.AbstractNetMessage msg, DelOnMsgResponse sucessDel = null, int waitType = -1, DelOnParseMsgResponse delParseResponse = null)
  {
    // Only one request can be pending. A second call while waiting is dropped with a warning, and
    // its callback is never called.
    if (_bWaitResponse)
    {
      DebugLog.LogWarning("wait response. can't send msg!!!");
      return;
    }

    _delOnResponse = sucessDel;
    // With the default -1, ChechWaitResponse ignores every response, so only WaitResponse ends the
    // wait, calling back with 0 or -1.
    _waitType = waitType;
    _delParseResponse = delParseResponse;

    NetMessageCenter.Instance.SendMessageImmediately(msg);
    StartWait();
  }


  //-----------------------------------------------------------------------
  //检测收到的响应是否为正在等待的类型，如是，则解析服务器的响应，
  //结束等待，最终调用回调函数（带着最终结果）。
  //-----------------------------------------------------------------------
  public void ChechWaitResponse(int responseType, Message.IInGameMessage msg)
  {
    // Ignores responses when nothing is pending or when no type is awaited.
    if (!_bWaitResponse || _waitType == -1)
    {
      return;
    }

    if (_waitType == responseType)
    {
      // Without a parser the result is 1, WRS_Successful.
      int result = 1;
      if (_delParseResponse != null)
      {
        result = _delParseResponse(msg);
      }
      // StopWaite clears _delOnResponse, so the callback is saved first. Ending the wait before
      // calling back lets the callback send a new request.
      DelOnMsgResponse _copy = _delOnResponse;
      StopWaite();
      if (_copy != null)
      {
        _copy(result);
      }
    }
  }

  public void StartWait()
  {
    if (_bWaitResponse)
    {
      DebugLog.LogWarning("wait response. can't send msg!!!");
      return;
    }

    _bWaitResponse = true;
    StartCoroutine(WaitResponse());
  }

  /// <summary>
  /// Ends the wait right away and resets all wait state to its idle values, with -1 for the awaited
  /// type.
  /// </summary>
  public void StopWaite()
  {
    _bWaitResponse = false;
    StopCoroutine("WaitResponse");
    LoadManager.Instance.StopLoadingAnim();
    _delOnResponse = null;
    _delParseResponse = null;
    _waitType = -1;
  }

  public bool IsWait()
  {
    return _bWaitResponse;
  }


  //-----------------------------------------------------------------------
  //协成检测，
  //网络正常且还有消息没收到回应时，此协成一直在循环。
  //循环结束后，若还在等待：网络出错则以-1调用回调函数，否则以0调用，
  //然后清除等待状态并停止Loading动画。
  //-----------------------------------------------------------------------
  IEnumerator WaitResponse()
  {
    // Polls every 0.1 s while NetMessageCenter reports IsOK and not IsAllMsgReceived.
    while (NetMessageCenter.Instance.IsOK() && !NetMessageCenter.Instance.IsAllMsgReceived())
    {
      yield return new WaitForSeconds(0.1f);
    }

    // If ChechWaitResponse or StopWaite already ended the wait, nothing more is called.
    if (_bWaitResponse)
    {
      if (!NetMessageCenter.Instance.IsOK())
      {
        DebugLog.LogWarning("Wait response error!!!");
        if (_delOnResponse != null)
        {
          // -1 reports a network failure; the 0 below means the loop ended normally without the
          // awaited response.
          _delOnResponse(-1);
        }
      }
      else if (_delOnResponse != null)
      {
        _delOnResponse(0);
      }

      _delOnResponse = null;
      _bWaitResponse = false;
      _delParseResponse = null;
      _waitType = -1;

      LoadManager.Instance.StopLoadingAnim();
    }
  }
}
