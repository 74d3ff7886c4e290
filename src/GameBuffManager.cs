/*
 * Each server buff message goes to OnNetMessage, which first empties the matching kind of effects
 * (count-limited or timed, for all types or only the listed ones) and then fills them again from
 * the message through GetOrCreate. The one shared state is _buffs, keyed by buff type, where one
 * GameBuff holds both kinds of effect side by side. Entries are never taken out of the dictionary,
 * only emptied of effects, until Clear. After any of the four handled messages the GUI receives
 * one AddPayBuff message so it can redraw.
 */
using System.Collections.Generic;
using AutoGenerate.Type;
using Message;

/// <summary>
/// The player's game buffs as the server sends them: the count-limited list (1001, updates 1002)
/// and the timed list (1005, updates 1006). Init starts listening; Clear forgets them.
/// </summary>
public class GameBuffManager
{
    private static GameBuffManager _instance;

    public static GameBuffManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameBuffManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// One GameBuff per type, made on first sight and kept; an entry whose effects are all gone
    /// still sits here, which is why GetBuff checks HasValidEffect.
    /// </summary>
    private readonly Dictionary<BufType, GameBuff> _buffs = new Dictionary<BufType, GameBuff>();
    /// <summary>
    /// Keeps repeated Init calls from adding the listener twice, which would add every effect
    /// twice; Clear leaves it set, so listening goes on after Clear.
    /// </summary>
    private bool _listening;

    private GameBuffManager()
    {
    }

    public void Init()
    {
        if (!_listening)
        {
            MsgCenter.NetworkCenter.AddListener(OnNetMessage, MsgInternalDefine.Network);
            _listening = true;
        }
    }

    public void Clear()
    {
        _buffs.Clear();
    }

    /// <summary>
    /// The buff while any of its effects is on, else null.
    /// </summary>
    public GameBuff GetBuff(BufType buffType)
    {
        GameBuff buff;
        // A type that is present but has only expired or used-up effects is reported as absent.
        if (_buffs.TryGetValue(buffType, out buff) && buff.HasValidEffect())
        {
            return buff;
        }
        return null;
    }

    /// <summary>
    /// The buff while the effect of that source is on, else null.
    /// </summary>
    public GameBuff GetBuff(BufType buffType, AffectReason reason)
    {
        GameBuff buff = GetBuff(buffType);
        if (buff != null && buff.GetEffect(reason) != null)
        {
            return buff;
        }
        return null;
    }

    private void OnNetMessage(MsgBase msg)
    {
        // Network messages whose body is not an AbstractNetMessage are skipped before the type
        // switch.
        AbstractNetMessage netMessage = msg.msgBody as AbstractNetMessage;
        if (netMessage == null)
        {
            return;
        }

        switch (netMessage.Type)
        {
            case 1001:
                // A full count-limited list replaces only count-limited effects; timed effects of
                // the same types stay.
                RemoveEffects(false);
                AddBuffs(((GcAllBuffList)netMessage).BuffArray);
                break;
            case 1002:
                GcBuffUpdatedList updated = (GcBuffUpdatedList)netMessage;
                // Types named as removed lose their count-limited effects; their GameBuff entries
                // remain.
                RemoveEffects(false, updated.RemovedArray);
                // Updated types are emptied before re-adding, so a type 3 buff whose single effect
                // is updated ends with one effect, not the old and new together.
                RemoveEffects(false, Types(updated.AddedOrUpdatedArray));
                AddBuffs(updated.AddedOrUpdatedArray);
                break;
            case 1005:
                RemoveEffects(true);
                AddTimeBuffs(((GcAllTimeBuffList)netMessage).TimeBuffArray);
                break;
            case 1006:
                GcTimeBuffUpdatedList timeUpdated = (GcTimeBuffUpdatedList)netMessage;
                RemoveEffects(true, timeUpdated.RemovedArray);
                RemoveEffects(true, TimeTypes(timeUpdated.AddedOrUpdatedArray));
                AddTimeBuffs(timeUpdated.AddedOrUpdatedArray);
                break;
            default:
                // Unhandled message types return here so the GUI is not notified.
                return;
        }
        MsgCenter.GUICenter.SendMsg(new MsgBuff(MsgBuffDefine.AddPayBuff, this));
    }

    /// <summary>
    /// The wire integer is cast to BufType both for the lookup and for the new entry.
    /// </summary>
    private GameBuff GetOrCreate(int buffType)
    {
        GameBuff buff;
        if (!_buffs.TryGetValue((BufType)buffType, out buff))
        {
            buff = new GameBuff((BufType)buffType);
            _buffs.Add((BufType)buffType, buff);
        }
        return buff;
    }

    private void AddBuffs(BuffMacro[] buffs)
    {
        if (buffs == null)
        {
            return;
        }
        foreach (BuffMacro macro in buffs)
        {
            GameBuff buff = GetOrCreate(macro.BuffType);
            // A macro with no effectors still creates its entry, empty, so GetBuff returns null
            // for it.
            if (macro.EffectorArray == null)
            {
                continue;
            }
            foreach (BuffEffectorMacro e in macro.EffectorArray)
            {
                buff.effects.Add(new GameCountLimitBuffEffect((AffectReason)e.Reason, e.RateValue, e.FixedValue, e.HasCountLimit, e.RemainCount));
            }
        }
    }

    private void AddTimeBuffs(TimeBuffMacro[] buffs)
    {
        if (buffs == null)
        {
            return;
        }
        foreach (TimeBuffMacro macro in buffs)
        {
            GameBuff buff = GetOrCreate(macro.TimeBuffType);
            if (macro.EffectorArray == null)
            {
                continue;
            }
            foreach (TimeBuffEffectorMacro e in macro.EffectorArray)
            {
                buff.effects.Add(new GameTimeLimitBuffEffect((AffectReason)e.Reason, e.RateValue, e.FixedValue, e.StartTime, e.EndTime));
            }
        }
    }

    private static int[] Types(BuffMacro[] buffs)
    {
        if (buffs == null)
        {
            return null;
        }
        int[] types = new int[buffs.Length];
        for (int i = 0; i < buffs.Length; i++)
        {
            types[i] = buffs[i].BuffType;
        }
        return types;
    }

    private static int[] TimeTypes(TimeBuffMacro[] buffs)
    {
        if (buffs == null)
        {
            return null;
        }
        int[] types = new int[buffs.Length];
        for (int i = 0; i < buffs.Length; i++)
        {
            types[i] = buffs[i].TimeBuffType;
        }
        return types;
    }

    /// <summary>
    /// Drops the timed or the count-limited effects, of the given buff types or of all.
    /// </summary>
    private void RemoveEffects(bool timed, int[] buffTypes = null)
    {
        foreach (GameBuff buff in _buffs.Values)
        {
            // When a type list is given, buffs whose type is not in it are left untouched.
            if (buffTypes != null && System.Array.IndexOf(buffTypes, (int)buff.buffType) < 0)
            {
                continue;
            }
            // Any effect that is not a GameTimeLimitBuffEffect counts as count-limited, so timed
            // == false removes everything else.
            buff.effects.RemoveAll(e => (e is GameTimeLimitBuffEffect) == timed);
        }
    }
}
