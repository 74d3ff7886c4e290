/*
 * Base for change-tracked records: each reports its RecordType, and GetMacro returns null unless a
 * subclass overrides it.
 */
using System;
using Record;
using Message;

public abstract class RecordBase : ChangeSetCollect
{
    /// <summary>
    /// Record Type
    /// </summary>
    public abstract RecordType recordType
    {
        get;
    }

    public virtual AbstractMacro GetMacro() { return null; }

    protected RecordBase()
    {
    }

    public delegate AbstractNetMessage OnSendChangedMessage(RecordBase record);
    public delegate void DecodeFromMessage(IMessage msg);

    public OnSendChangedMessage onSendChangedMessage;
    public DecodeFromMessage decodeFromMessage;
}
