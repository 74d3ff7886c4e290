/// <summary>
/// Rank UI message; the static senders dispatch through MsgCenter.GUICenter before returning, and
/// PopupMenu is a plain data holder.
/// </summary>
class UIRankMsg : MsgInternal
{
    public MsgUIRankDefine msgType;

    public UIRankMsg(MsgUIRankDefine type)
        : base(MsgInternalDefine.UIRank)
    {
        this.msgType = type;
    }

    public UIRankMsg(MsgUIRankDefine type, object msgBody)
        : base(MsgInternalDefine.UIRank, msgBody)
    {
        this.msgType = type;
    }

    public static void SendUIRankMsg(MsgUIRankDefine type)
    {
        var msg = new UIRankMsg(type);
        MsgCenter.GUICenter.SendMsg(msg);
    }

    public static void SendUIRankMsg(MsgUIRankDefine type, object info)
    {
        var msg = new UIRankMsg(type, info);
        MsgCenter.GUICenter.SendMsg(msg);
    }

    public class PopupMenu
    {
        public PanelRankPlayerPopupMenu.PopupMenuType MenuType;
        public object PlayerData;
        /// <summary>
        /// Starts as NaN rather than 0, so an unset position can be told apart with float.IsNaN; an
        /// == comparison against NaN is always false.
        /// </summary>
        public float PositionY = float.NaN;
    }
}
