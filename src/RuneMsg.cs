/// <summary>
/// GUI message for rune events; SendMsg and SendOperateResultMessage build one and dispatch it
/// synchronously through MsgCenter.GUICenter.
/// </summary>
public class RuneMsg : MsgInternal
{

  public MsgRuneDefine RuneMessageType;
  public RuneOpenType RuneSourceType;
  public RuneOperateType Operation;

  /// <summary>
  /// Extra integer: the optional param of SendMsg (default -1), or the result code in
  /// SendOperateResultMessage.
  /// </summary>
  public int ParamInt;

  public RuneMsg(MsgRuneDefine type)
    : base(MsgInternalDefine.Rune)
  {
    this.RuneMessageType = type;
  }

  public RuneMsg(MsgRuneDefine type, object msgBody)
    : base(MsgInternalDefine.Rune,msgBody)
  {
    this.RuneMessageType = type;
  }

  public enum RuneOperateType
  {
    UpgradeRune = 0,
    UnlockHeroRuneSlot = 1,
    EuiptHeroRune = 2,
    RemoveHeroRune = 3,
    EuiptBuildingRune = 4,
    RemoveBuildingRune = 5
  }

  public enum RuneOpenType
  {
    HeroRune,
    BuildingRune
  }
  public enum RuneOperateResult
  {
    Success = 1,
    Failed = 2
  }

  public static void SendMsg(MsgRuneDefine type, object info, int param = -1)
  {
    RuneMsg msg = new RuneMsg(type, info);
    // The source kind follows info's runtime type. For any other info, including null,
    // RuneSourceType keeps its default, HeroRune, the first member.
    if(info is BuildingBase)
    {
      msg.RuneSourceType = RuneOpenType.BuildingRune;
    }
    else if(info is HeroBase)
    {
      msg.RuneSourceType = RuneOpenType.HeroRune;
    }
    msg.ParamInt = param;

    UnityEngine.Debug.Log("SendMsg:" + msg);
    MsgCenter.GUICenter.SendMsg(msg);
  }

  public static void SendOperateResultMessage(RuneOperateType operate,int result)
  {
    // Uses the one-argument constructor, so msgBody stays null and the outcome travels in
    // Operation and ParamInt.
    RuneMsg msg = new RuneMsg(MsgRuneDefine.RuneOperateResult);
    msg.Operation = operate;
    msg.ParamInt = result;
	  UnityEngine.Debug.Log("SendMsg:" + msg);
    MsgCenter.GUICenter.SendMsg(msg);
  }

}
