/*
 * Manual test screen for the Android SDK. OnGUI draws three buttons, each calling a method by name
 * on the cached current activity, and Escape or Home quits the app.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// 该类用于直接调用Android sdk的接口
/// </summary>
public class TestAndroid : MonoBehaviour
{
    static AndroidJavaClass jc = null;
    static AndroidJavaObject _javaObject = null;
    //静态类中调用 Activity对象方法
    static AndroidJavaObject javaObject
    {
        get
        {
            // Looked up once from UnityPlayer.currentActivity and reused after that.
            if (_javaObject == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _javaObject;
        }
    }
    //初始化完毕后可开始调用SDK接口
    bool _isInitFinished = false;

    int buttonHeight = 60;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            Application.Quit();
        }
    }

    void OnGUI()
    {
        if (GUILayout.Button("InitSDK", GUILayout.Height(buttonHeight)))
        {
        	// Same call shape as PlatformXiaoMi.InitSDK: an int app id followed by a key string.
        	javaObject.Call("InitSDK", 0, "YOUR_APP_KEY");
        }
        if (GUILayout.Button("ShowLogin", GUILayout.Height(buttonHeight)))
        {
            javaObject.Call("ShowLogin");
        }
        if (GUILayout.Button("EnterPlatform", GUILayout.Height(buttonHeight)))
        {
            // PlatformXiaoMi.EnterPlatform calls DoSdkSettings, but this button calls a Java
            // method named EnterPlatform.
            javaObject.Call("EnterPlatform");
        }
    }

    /// <summary>
    /// Returns the parsed integer, or 0 when parsing fails, so unparseable input reads the same as
    /// a result code of 0.
    /// </summary>
    int GetResultCode(string param)
    {
        int _resultCode = 0;
        if (Int32.TryParse(param, out _resultCode))
        {
            return _resultCode;
        }
        return 0;
    }
}
