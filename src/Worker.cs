using UnityEngine;

/// <summary>
/// A builder living in a worker shack; WorkerManage hands it work and its ControllerWorker walks it
/// there and back.
/// </summary>
public class Worker : Soldier
{
    private ControllerWorker _controllerWorker;

    public Worker(Role role, Vector3 pos, int row, int col, int soldierType, int level = 0)
        : base(role, pos, row, col, soldierType, level, Unit.UnitType.Worker)
    {
    }

    protected override void CreateController()
    {
        _controller = _controllerWorker = new ControllerWorker(_unitObj);
    }

    internal ControllerWorker controllerWorker
    {
        get { return _controllerWorker; }
    }

    protected override int HpMax
    {
        get { return CharacterDefineData.Instance.Manager.TroopWorkerPropertyData.GetPropertyByKeyName(soldierLevel > 0 ? soldierLevel : 1).Life; }
    }

    public void SetWorkerShack(BuildingWorkerShack workerShack)
    {
        _controllerWorker.SetWorkerShack(workerShack);
    }

    /// <summary>
    /// Going out to work or coming free changes the free builder count the interface shows.
    /// </summary>
    public void SetWorkerStateBusy()
    {
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeWorker));
    }

    public void SetWorkerStateLeisure()
    {
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeWorker));
    }
}
