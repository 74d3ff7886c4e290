/*
 * Base for quest conditions. Each trigger counts progress toward a target number, records whether
 * it has fired, and marks itself changed when either moves, so the owning quest can sync it. It
 * listens on the GUI quest channel once RegisterMsg runs. It saves itself as a versioned,
 * length-prefixed record through QuestManager's begin and end calls. Subclasses supply the check,
 * navigation, target parsing, text and their own stored data.
 */
using System.IO;
using AutoGenerate.Type;
using LeLocalization;
using UnityEngine;

public abstract class QuestTrigger
{
    public static bool EnableDebug = false;
    public readonly int id;

    protected QuestTriggerType _triggerType;
    private bool _triggered;

    protected string _titleId;
    protected string _target;
    private int _completeNum;
    protected int _targetNum;

    protected bool _dataChanged;
    protected Quest _owner;

    public QuestTrigger(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
    {
        _owner = owner;
        this.id = id;
        _triggerType = triggerType;
        _target = target;
        _targetNum = targetNum;
        _triggered = false;
    }

    public void RegisterMsg()
    {
        MsgCenter.GUICenter.AddListener(OnUIMsg, MsgInternalDefine.Quest);
    }

    public string TitleId
    {
        set
        {
            // Null, "-1", empty and a single space all mean no title key, so the title comes from
            // AnalyzeQuestString("_TITLE") instead of Dynamic.Get.
            if (value == null || value.Equals("-1") || value.Equals(string.Empty) || value.Equals(" "))
            {
                _titleId = AnalyzeQuestString("_TITLE");
            }
            else
            {
                _titleId = Dynamic.Get(value);
            }
        }
    }

    public bool isTriggered
    {
        get
        {
            return _triggered;
        }
        set
        {
            // Only a real change marks the data changed; setting the same value again does not.
            if (_triggered != value)
            {
                _dataChanged = true;
            }
            _triggered = value;
        }
    }

    public QuestTriggerType triggerType
    {
        get
        {
            return _triggerType;
        }
    }

    public virtual string Title
    {
        get
        {
            return _titleId;
        }
    }

    public virtual void Init()
    {
        ParseTarget();
    }

    public abstract void Check();
    public abstract void Goto();

    protected virtual void OnUIMsg(MsgBase note)
    {

    }

    public bool dataChanged
    {
        get
        {
            return _dataChanged;
        }
        set
        {
            _dataChanged = value;
        }
    }

    public int CompleteNum
    {
        get
        {
            return _completeNum;
        }
        set
        {
            var changed = false;
            // A changed count marks the data changed and, after the new value is stored,
            // broadcasts TargetValueChanged with the owning quest; an equal value does neither.
            if (_completeNum != value)
            {
                _dataChanged = true;
                changed = true;

            }
            _completeNum = value;
            if (changed)
            {
                MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.TargetValueChanged, _owner));
            }
        }
    }

    public int TargetNum
    {
        get
        {
            return _targetNum;
        }
    }

    protected abstract int Version { get; }
    protected abstract void ParseTarget();
    protected abstract void ReadData(MemoryStream stream);
    protected abstract void WriteData(MemoryStream stream);

    public void ReadTrigger(MemoryStream stream)
    {
        var len = QuestManager.BeginReadQuest(stream);
        if (len > 0)
        {
            var version = RecordHelper.ReadInt(stream);
            if (version == Version)
            {
                // On a version match the flag is set through the field, not isTriggered, so
                // loading does not mark the data changed. On a mismatch nothing is read and
                // EndReadQuest skips the record.
                _triggered = RecordHelper.ReadBool(stream);
                ReadData(stream);
            }
            else
            {
                UnityEngine.Debug.LogWarning("quest trigger data update version.");
            }
        }
        QuestManager.EndReadQuest(stream);
        // A triggered trigger counts as fully done: the count is forced to the target through the
        // field, so no TargetValueChanged is sent.
        if (isTriggered)
        {
            _completeNum = _targetNum;
        }
    }

    /// <summary>
    /// Layout: length, version, triggered flag, then the subclass data, in the order ReadTrigger
    /// reads them.
    /// </summary>
    public void WriteTrigger(MemoryStream stream)
    {
        QuestManager.BeginWriteQuest(stream);
        RecordHelper.WriteInt(stream, Version);
        RecordHelper.WriteBool(stream, _triggered);
        WriteData(stream);
        QuestManager.EndWriteQuest(stream);
    }

    public abstract string AnalyzeQuestString(string str);
}
