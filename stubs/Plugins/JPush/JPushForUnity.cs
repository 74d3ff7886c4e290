// Stands in for JPushForUnity, the Unity bridge of the JPush push-notification SDK.
// There is no push service on this machine: no device token is ever issued and nothing is sent.

public class JPushForUnity
{
    /// <summary>
    /// The device has no push registration here, so the token is empty.
    /// </summary>
    public static string GetDeviceToken()
    {
        return "";
    }

    public static void SetAlias(string alias)
    {
    }
}
