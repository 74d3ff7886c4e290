/*
 * Drives login through an Android SDK reached via the current Unity activity. InitPlatform starts
 * the SDK with the app id, and the string callbacks mark init done and handle the login result. On
 * success, the open id and access token are read synchronously from Java and passed to
 * LoginHelper. Any other result retries after a one-second delay.
 */
using UnityEngine;
using System.Collections;
using AutoGenerate.Data;

public class PlatformQQAndroid : PlatformBase
{
    private const string AppKey = "YOUR_QQ_APP_ID";

    private const string RESULT_SUCCESS = "success";
    private const string RESULT_CANCEL = "cancel";
    private const string RESULT_FAILED = "failed";

    // 在Android插件里面
    private static AndroidJavaObject _javaObject = null;
    private static AndroidJavaClass jc = null;
    /// <summary>
    /// Cached on first use in a static, so all instances and static helpers share one activity
    /// object; jc holds the UnityPlayer class.
    /// </summary>
    private static AndroidJavaObject javaObject
    {
        get
        {
            if (_javaObject == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _javaObject;
        }
    }

    private bool isInitFinished = false;

    #region 方法
    // 初始化平台
    public override void InitPlatform()
    {
        Application.targetFrameRate = 30;

        InitSDK(AppKey);
	}

    /* 登陆异常 */
    public override void OnLoginFailed()
    {
        StartCoroutine(DelayShowLogin());
    }

    private IEnumerator DelayShowLogin()
    {
        yield return new WaitForSeconds(1);
        ShowLoginWindows();
    }

    // 显示登录窗口
    public override void ShowLoginWindows()
    {
        ShowLogin();
    }
    #endregion

    #region 回调方法
    private void NCInitDidFinish(string param)
    {
        Debug.Log("NCInitDidFinish:" + param);
        isInitFinished = true;
    }

    // 登录成功，当中的参数是登录结果
    private void NCPLoginNotification(string param)
    {
        if (IsShowDebugLog)
            Debug.Log("NCPLoginNotification:" + param);
        // A login notice that arrives before the init notice counts as init done. It also stops
        // this object's coroutines, including a pending delayed retry.
        if (!isInitFinished)
        {
            isInitFinished = true;
            StopAllCoroutines();
        }
        // Only the exact RESULT_SUCCESS string counts as success. The cancel and failed strings,
        // or any other value, lead to a retry.
        if (param == RESULT_SUCCESS)
        {
            string uid = getPlayerID();
            string session = getSession();

            LoginHelper.Instance.QQAndroidLogin(uid, session, PlatformManager.Instance.LePlatformLoginResult);
        }
        else
        {
            OnLoginFailed();
        }
    }
    #endregion

    #region 安卓插件调用原平台
    
    #endregion

    #region 原平台调用安卓插件
    // 初始化SDK
    public static void InitSDK(string appId)
    {
        javaObject.Call("InitSDK", new object[] { appId });
    }

    // 显示登录窗口
    public static void ShowLogin()
    {
        javaObject.Call("ShowLogin");
    }

    public static string getPlayerID()
    {
        // Returns the Java method's string result directly, unlike getNickName.
        string uid = javaObject.Call<string>("GetOpenId");
        Debug.Log("GetOpenId:" + uid);
        return uid;
    }

    public static string getNickName()
    {
        javaObject.Call("GetPlayerName");
        // After the Java call, it returns whatever is stored under this PlayerPrefs key at that
        // moment, or an empty string if the key was never set.
        string nn = PlayerPrefs.GetString("ThirdPlatformNickName");
        Debug.Log("ThirdPlatformNickName:" + nn);
        return nn;
    }

    public static string getSession()
    {
        string session = javaObject.Call<string>("GetAccessToken");
        Debug.Log("GetAccessToken empty:" + string.IsNullOrEmpty(session));
        return session;
    }
    
    #endregion

   
}
