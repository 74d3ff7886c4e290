/// <summary>
/// What a MsgAdorning on the GUI hub reports; listeners switch on MsgAdorning.msgType.
/// </summary>
public enum MsgAdorningDefine
{
    Select,         //选中
    Moving,         //移动中
    PutingDown,     //放下
}
