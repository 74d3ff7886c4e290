using UnityEngine;
using AutoGenerate.Type;

/// <summary>
/// Makes the unit of a troop type: snipers, tanks and workers have their own classes, the other
/// troops are plain soldiers. The unit starts hidden until its owner shows it.
/// </summary>
public class SoldierFactory
{
    public static Soldier CreateTroop(Role role, Vector3 pos, int soldierType, int level = 0)
    {
        Soldier soldier;
        switch ((TroopName)soldierType)
        {
            case TroopName.Sniper:
                soldier = new SoldierSniper(role, pos, 0, 0, soldierType, level);
                break;
            case TroopName.Tank:
                soldier = new SoldierTank(role, pos, 0, 0, soldierType, level);
                break;
            case TroopName.Worker:
                soldier = new Worker(role, pos, 0, 0, soldierType, level);
                break;
            default:
                soldier = new Soldier(role, pos, 0, 0, soldierType, level, Unit.UnitType.Soldier);
                break;
        }
        soldier.Init(soldierType);
        return soldier;
    }
}
