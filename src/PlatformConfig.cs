/*
 * Supplies the platform endpoint URLs and the request signature that LePlatform sends. Every URL
 * property joins the current base address with an endpoint name on each read, so the address
 * follows ConfigManager at call time rather than at startup. GetSign wraps its arguments between
 * the game id and the game key and hashes the joined string with MyMD5.MDString.
 */
using System.Text;
using Encrypt.Algorithm;
using System;

/// <summary>
/// 应该配置在服务器上
/// 实施流程应该是，从网页上获取config吧
/// </summary>
public class PlatformConfig
{
    /// <summary>
    /// 先写成友好的文本串吧
    /// </summary>

    private const string GameId = "YOUR_GAME_ID";
    /// <summary>
    /// Enters only the signature: GetSign appends it last, and no form built in LePlatform carries
    /// it as a field.
    /// </summary>
    private const string GameKey = "YOUR_GAME_KEY";
    /// <summary>
    /// Each base address ends in "/platform/", so the endpoint names below append directly.
    /// </summary>
    private const string PublicPlatformAddress = "http://203.0.113.1:8080/platform/";

    private const string TestPlatformAddress = "http://203.0.113.2:8080/platform/";
    private const string OfficialPlatformAddress = "http://203.0.113.3:8080/platform/";
    private const string DevTestPlatformAddress = "http://192.168.1.159:8081/platform/";
    private const string CaoBaoPlatformAddress = "http://192.168.1.119:8081/platform/";

    private static string PlatformAddress
    {
        get
        {
            if (!string.IsNullOrEmpty(ConfigManager.GameServer))
            {
                return "http://" + ConfigManager.GameServer + "/platform/";
            }
            switch (ConfigManager.Instance.ServerType)
            {
            case ConfigManager.ServerList.Internel:
                return PublicPlatformAddress;
            case ConfigManager.ServerList.Public:
            case ConfigManager.ServerList.Zoro:
                return PublicPlatformAddress;
	        case ConfigManager.ServerList.PublicTemp:
			    return PublicPlatformAddress;
	        case ConfigManager.ServerList.CAOBAO:
			    return CaoBaoPlatformAddress;
	        case ConfigManager.ServerList.DevTest:
			    return DevTestPlatformAddress;
	        case ConfigManager.ServerList.Official:
            case ConfigManager.ServerList.Luffy:
                return OfficialPlatformAddress;
            case ConfigManager.ServerList.Test:
                return TestPlatformAddress;
            default:
                // A ServerType not listed throws here, and so does every URL property read while
                // it is set, which ends a LePlatform coroutine before its request is created.
                throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// Recomputed on each read, for example URLRegisterPGID is the current PlatformAddress followed
    /// by "RegisterPGID".
    /// </summary>
    public static string URLQueryLoginHistory => PlatformAddress + "QueryLoginHistory";

    public static string URLRegisterPGID => PlatformAddress + "RegisterPGID";

    public static string URLUserPasswordLogin => PlatformAddress + "UserPasswordLogin";

    public static string URLThirdPlatformLogin => PlatformAddress + "ThirdPlatformLogin";

    public static string URLPPLogin => PlatformAddress + "PPLogin";


    public static string URLNineOneLogin => PlatformAddress + "NineOneLogin";

    public static string URLNineTBT => PlatformAddress + "TbtLogin";

    public static string URLLaoHu => PlatformAddress + "LaohuLogin";

    public static string URLLaoHuFSK => PlatformAddress + "LaohuFskLogin";

    public static string URLQihu360 => PlatformAddress + "QihooAndroidLogin";

    public static string URLXiaoMi => PlatformAddress + "XiaomiAndroidLogin";

    public static string URLOppo => PlatformAddress + "NearMeAndroidLogin";

    public static string URLMMAndroid => PlatformAddress + "RegisterPGID4MMAndroid";

    public static string URLGGMMAndroid => PlatformAddress + "RegisterPGID4GGMMAndroid";

    public static string URLKuaiYong => PlatformAddress + "RegisterPGID4KuaiyongIOS";

    public static string URLLaohuIOS => PlatformAddress + "LaohuLoginForIOS";

    public static string URLLaohuIOSJailbreak => PlatformAddress + "LaohuLoginForIOSJailbreak";

    public static string URLQQAndroid => PlatformAddress + "QQAndroidLogin";

    public static string URLResetPWD => PlatformAddress + "ResetPassword";

	public static string GetGameId()
    { 
        return GameId;
    }
    public static string GetGameKey()
    {
        return GameKey;
    }

    /// <summary>
    /// Builds game id + each argument in order + game key, then hashes it; GetSign("tok", "u1", 3)
    /// hashes the game id, "tok", "u1", "3" and the game key joined with no separators, so argument
    /// order changes the result.
    /// </summary>
    public static string GetSign(params object[] args)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(GetGameId());
        foreach (object oneArg in args)
        {
            // Null arguments are skipped, so GetSign("a", null, "b") hashes the same string as
            // GetSign("a", "b").
            if (oneArg != null)
            {
                // Append(object) uses ToString, so ints contribute decimal text and a bool would
                // contribute "True" or "False".
                sb.Append(oneArg);
            }
        }
        sb.Append(GetGameKey());
        return MyMD5.MDString(sb.ToString());
    }
}
