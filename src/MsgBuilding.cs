/// <summary>
/// Building message carrying base tag MsgInternalDefine.Building and its MsgBuildingDefine
/// sub-type, with an optional body passed through to the base constructor.
/// </summary>
public class MsgBuilding : MsgInternal
{
    public MsgBuildingDefine msgType;

    public MsgBuilding(MsgBuildingDefine type)
        : base(MsgInternalDefine.Building)
    {
        this.msgType = type;
    }

    public MsgBuilding(MsgBuildingDefine type, object msgBody)
        : base(MsgInternalDefine.Building, msgBody)
    {
        this.msgType = type;
    }
};
