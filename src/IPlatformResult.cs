/*
 * Implementations receive the whole Unity WWW request object, not just its text.
 */
using UnityEngine;

/// <summary>
/// 平台服务器请求的结果：由应答解析，出错时给出错误码
/// </summary>
public interface IPlatformResult
{
    void ParseResult(WWW http);
    EnumPlatformError GetErrorCode();
}
