/// <summary>
/// Shared change-tracking state: a dirty flag, per-field flags, a uid and a change type.
/// </summary>
public abstract class ChangeSetCollect
{
    public bool isChanged;
    private int _uid;
    public bool[] IsFieldChanged;

    public abstract void SetFieldNotChanged();

    public int uid
    {
        get { return _uid; }
        set { _uid = value; }
    }

    public MsgDataChangedType changedType = MsgDataChangedType.unknown;

    protected ChangeSetCollect()
    {
    }
}
