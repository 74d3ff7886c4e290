/// <summary>
/// Errors of the platform server requests. A result that succeeds leaves its error at the
/// default, so NOERROR must stay 0.
/// </summary>
public enum EnumPlatformError
{
    NOERROR = 0, // 无错误
    NETWORK_FAILED, // 网络失败或超时
    PLATFORM_INTERNAL_ERROR, // 连接到服务器，但逻辑处理失败
    ACCOUNT_NOT_EXISTS, // 帐号不存在
    PASSWORD_WRONG, // 密码错误
    BINDED_ACCOUNT_NOT_LOGIN_PLATFORM, // 绑定的帐号不属于当前平台
    BINDED_ACCOUNT_PLATFORM_NOT_DEFINE, // 绑定的帐号平台未定义
    /// <summary>
    /// The account login's success, which is no error.
    /// </summary>
    LE_PH_SUCCESS = NOERROR,
}
