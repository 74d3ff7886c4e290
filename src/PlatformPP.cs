/*
 * Fits the PlatformBase purchase flow without calling any SDK. TryToBuyItem approves a purchase at
 * once through the stored callback. SendBuyItemToServer runs the base step, looks up the product
 * and logs the cached money flag, the record time and the product's pp_money.
 */
using UnityEngine;
using AutoGenerate.Data;

public class PlatformPP : PlatformBase 
{
    #region 常量定义
    private const int APP_ID = 0;
    private const string APP_KEY = "YOUR_PP_APP_KEY";

    /// <summary>
    /// Values run from 0 to 12 and then jump to 88 for a logged-off user, so a check on the range 0
    /// to 12 misses that code.
    /// </summary>
    public enum PPPayResultCode : int
    {
        PPPayResultCodeSucceed = 0,                  //支付成功
        PPPayResultCodeForbidden	= 1,              //被禁止充值（账号严重受限）
        PPPayResultCodeUserNotExist	= 2,              //用户不存在
        PPPayResultCodeParamLost	= 3,              //参数缺失
        PPPayResultCodeNotSufficientFunds =	4,        //余额不足
        PPPayResultCodeGameDataNotExist	= 5,          //游戏数据异常
        PPPayResultCodeDeveloperNotExist = 6,           //开发商信息异常
        PPPayResultCodeZoneNotExist	= 7,              //游戏区信息异常
        PPPayResultCodeSystemError	= 8,                //系统异常
        PPPayResultCodeFail	= 9,                      //充值失败
        PPPayResultCodeCommunicationFail = 10,          //通信失败
        PPPayResultCodeUntreatedBillNo	= 11,            //疑似存在未完成订单
        PPPayResultCodeCancel	= 12,                    //用户取消支付
        PPPayResultCodeUserOffLine	= 88				 //用户已经注销
    }

    /// <summary>
    /// Codes start at 1, so the default value 0 of this enum matches no member.
    /// </summary>
    public enum PPWebViewCode : int
    {
        PPWebViewCodeRecharge =	1,                        //潘神币充值
        PPWebViewCodeRechargeAndExchange =	2,              //潘神币充值及游戏内消费
        PPWebViewCodeOther =	3,                            //其他页面
    }

    /// <summary>
    /// Like PPWebViewCode, numbering starts at 1, so 0 names no page.
    /// </summary>
    public enum PPPageCode : int
    {
        PPLoginViewPageCode	= 1,                                    //登录页面
        PPRegisterViewPageCode = 2,                                    //注册页面
        PPOtherViewPageCode	= 3,                                    //其它页面
    }
    #endregion

    private bool showChargeInsteadOfBuyAndPay = false;   //平台不支持点击“购买”->游戏弹出“确认购买窗口”->点击“确定”去购买。该平台只能是使用“充值”功能

    private bool _hasEnoughMoney;           //最后一次检查是否还有足够的钱 每次点击购买看是否需要充值(这里是为了避免使用VPN时平台报错问题)
    private int _totalPPAmount;            //可用金额  
    private DelegateResult ResultCheckEnoughtMoney;     //检查玩家余额金额的返回


    public override void InitPlatform()
    {
	}

	public override void ShowLoginWindows()
    {
    
    }

    public override void ShowCenterWindows()
    {
        
    }

    public override void OnLoginFailed()
    {
    }

    public override void TryToBuyItem(IAPRecord record, DelegateResult callback)
    {
        base.TryToBuyItem(record, callback);

        // Calls the stored callback immediately with true, so the purchase goes ahead with no
        // confirmation step.
        TryToBuyItemCallback(true);
    }

    #region Callback
    private void OnCheckEnoughtMoney(bool enough)
    {
        Debug.Log("OnCheckEnoughtMoney, enough:" + enough);
    }

    public override void SendBuyItemToServer(IAPRecord record, DelegateResult callback)
    {
        base.SendBuyItemToServer(record, callback);

        var product = IAPChecker.GetConfigFromPGID(record.pid);
        // pp_money is read here only for this log line.
        Debug.Log("SendBuyItemToServer, enough:" + _hasEnoughMoney + ",bill:" + record.time + ",money:" + product.pp_money);
    } 
    #endregion

    private void CheckEnoughMoney(int cost, DelegateResult callback)
    {
    }
}
