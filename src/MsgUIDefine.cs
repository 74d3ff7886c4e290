/// <summary>
/// What a MsgUI on the GUI hub reports; listeners switch on MsgUI.msgType.
/// </summary>
public enum MsgUIDefine
{
    /// <summary>
    /// Values are numbered by position, so inserting a member shifts the value of every member
    /// after it.
    /// </summary>
    onChangeResourceInfo,           //资源变化
    onChangePlayerInfo,             //玩家信息变化
    onChangeWorker,                 //工人变化
    onBuyIapCountChanges,           //充值次数变化
    onNetOperationResult,           //服务器操作结果(MsgUIOperationResult)
    onNewBattleLog,                 //新的战斗日志
    onReceivedNewClanMessage,       //新的联盟消息
    onClanStatusChanges,            //联盟状态变化
    onUnlockAchievement,            //成就解锁
    onClaimAchievement,             //成就领取
    onHasNewNotice,                 //有新公告
    onNoticeMessageChanged,         //公告变化
    onUpdateBuff,                   //Buff更新
    onUpdateItems,                  //道具更新
    onUpdateItemBagSlotCount,       //道具背包格子数变化
    onDealWithUntreatedItemSuccess, //未处理道具处理成功
    onDealWithEquipmentResult,      //装备处理结果
    onUpdateEquipmentSlotCount,     //装备格子数变化
}
