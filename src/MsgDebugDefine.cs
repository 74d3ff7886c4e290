/// <summary>
/// The cheat commands of the debug console; each is a MsgDebug that Role.OnDebugCheat runs.
/// </summary>
public enum MsgDebugDefine
{
    Rich,
    level,
    levelup,
    levelupMax,
    hlevelup,
    equipment,
    bagitem,
    itemRange,
    killAll,
    locklevel,
    unlocklevel,
    eventrun,
    eventstop,
    lang,
    spinach,
    ShowDamage,
    DisplayRune,
    AttackPlayer,
    ViewPlayer,
    TestSkip,
    Challenge,
    BuyChallengeCount,
    Layout,
    Silence,
}
