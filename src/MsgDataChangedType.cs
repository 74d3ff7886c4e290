/// <summary>
/// How a record changed since it was last sent; records start as unknown.
/// </summary>
public enum MsgDataChangedType
{
    unknown,
}
