namespace MelnoRel.Replays
{
    /// <summary>
    /// What a replay step does; stored as an int in the replay.
    /// </summary>
    public enum OpType
    {
        Empty = 0,
        DropSoldier,
        DropClanTroop,
        DropHero,
        DropSkill,
        SelSkill,
        MoveHero,
        SelBuilding,
        KillUnit,
        DestroyBuilding,
        MoveTo,
        AttackTarget,
        TrapExplode,
        TrapWait,
        RecoverUnitHp,
    }
}
