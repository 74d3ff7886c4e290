/// <summary>
/// Tells whether the phone gave its FSK serial number, which the LaoHu FSK login needs.
/// </summary>
public class FSKDeviceInfoChecker
{
    /// <summary>
    /// A phone that cannot read FSK information leaves the serial number empty.
    /// </summary>
    public static bool IsFSKDevice(string deviceSN)
    {
        return !string.IsNullOrEmpty(deviceSN) && deviceSN.Trim().Length > 0;
    }
}
