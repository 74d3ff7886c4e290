/// <summary>
/// Command numbers that skills send to a controller of any unit kind, so each value equals the
/// matching controller command: Teleport is ControllerSoldier.TeleportTo and ControllerHero.Teleport,
/// CollectCircle is ControllerPet.Attack on the target building already set in its context.
/// </summary>
public enum SpecialCommandType
{
    CollectCircle = 3,
    Teleport = 6,
}
