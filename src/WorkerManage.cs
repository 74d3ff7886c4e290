using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's builders. A builder is busy while a building or obstacle it serves is being worked
/// on; the work waits for a free builder, which then walks to it and back home when it ends.
/// </summary>
public class WorkerManage
{
    private static WorkerManage _instance;

    public static WorkerManage Instance
    {
        get { return _instance ?? (_instance = new WorkerManage()); }
    }

    private readonly List<Worker> _workerList = new List<Worker>();
    /// <summary>
    /// Work that asked for a builder while none was free.
    /// </summary>
    private readonly List<ActorBase> _waitList = new List<ActorBase>();

    private WorkerManage()
    {
    }

    public void AddWorker(Worker worker)
    {
        if (worker != null && !_workerList.Contains(worker))
        {
            _workerList.Add(worker);
            MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeWorker));
        }
    }

    public void Clean()
    {
        _workerList.Clear();
        _waitList.Clear();
    }

    public int GetWorkerTotal
    {
        get { return _workerList.Count; }
    }

    /// <summary>
    /// The builders not taken by a running work of the player's buildings and obstacles.
    /// </summary>
    public int GetLeisureWorker
    {
        get
        {
            int busy = 0;
            Role role = Level.Instance.PlayerRole;
            foreach (BuildingBase building in role.BuildingList)
            {
                if (building.IsWorkerProcessing())
                {
                    busy++;
                }
            }
            foreach (SundryBase sundry in role.SundriesManager.SundryList)
            {
                if (sundry.IsWorkerProcessing())
                {
                    busy++;
                }
            }
            return Mathf.Max(0, _workerList.Count - busy);
        }
    }

    public bool IsHaveLeisureWorker
    {
        get { return GetLeisureWorker > 0; }
    }

    public bool HasWorkNotProcess
    {
        get
        {
            _waitList.RemoveAll(actor => !actor.IsWorkerProcessing());
            return _waitList.Count > 0;
        }
    }

    /// <summary>
    /// Asked every frame by a work in progress: a work with no builder gets a free one, or waits.
    /// </summary>
    public void SendWorker(ActorBase actor)
    {
        Worker free = null;
        foreach (Worker worker in _workerList)
        {
            if (worker.controllerWorker == null)
            {
                continue;
            }
            if (worker.controllerWorker.GetBuildingTarget == actor)
            {
                return;
            }
            if (free == null && !worker.controllerWorker.IsBusy)
            {
                free = worker;
            }
        }

        if (free != null)
        {
            _waitList.Remove(actor);
            free.controllerWorker.SetBuildingBase(actor);
            MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeWorker));
        }
        else if (!_waitList.Contains(actor))
        {
            _waitList.Add(actor);
        }
    }

    /// <summary>
    /// A builder came free: the waiting work is handed out again.
    /// </summary>
    public void StartBuilding()
    {
        foreach (ActorBase actor in new List<ActorBase>(_waitList))
        {
            if (actor.IsWorkerProcessing())
            {
                SendWorker(actor);
            }
            else
            {
                _waitList.Remove(actor);
            }
        }
    }

    public void WorkerLeisure()
    {
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeWorker));
    }

    /// <summary>
    /// The crystals for the next worker shack: the row after the builders already owned, or the
    /// last row.
    /// </summary>
    public int GetNextWorkerShackCost()
    {
        var shackData = CharacterDefineData.Instance.Manager.WorkerShackPropertyData;
        int level = Mathf.Min(_workerList.Count + 1, shackData.WorkerShackPropertyList.Count);
        var property = shackData.GetPropertyByKeyName(level);
        return property != null ? property.UpgradingCostCrystal : 0;
    }

    private ResourceManager.DelOnBought _delOnWorkerFree;
    private ActorBase _speedActor;

    /// <summary>
    /// No builder is free: offers to finish the work that ends first for crystals, and on that
    /// goes on with the action that needed a builder.
    /// </summary>
    public void WorkerLackPopWindow(ResourceManager.DelOnBought del)
    {
        _speedActor = null;
        Role role = Level.Instance.PlayerRole;
        foreach (BuildingBase building in role.BuildingList)
        {
            if (building.IsWorkerProcessing() && (_speedActor == null || building.WorkerProcessLeftTime < _speedActor.WorkerProcessLeftTime))
            {
                _speedActor = building;
            }
        }
        foreach (SundryBase sundry in role.SundriesManager.SundryList)
        {
            if (sundry.IsWorkerProcessing() && (_speedActor == null || sundry.WorkerProcessLeftTime < _speedActor.WorkerProcessLeftTime))
            {
                _speedActor = sundry;
            }
        }
        if (_speedActor == null)
        {
            return;
        }

        _delOnWorkerFree = del;
        int speedCost = ResourceManager.NeedCostCrystal2Speed(_speedActor.WorkerProcessLeftTime);
        MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("WORKER_LACK"),
            UtilityEx.TranTextBySymbol(Localization.instance.Get("WORKER_LACK_CONTENT"), "&n&", speedCost + ""),
            speedCost + "", "Crystal", OnSpeedWorker, speedCost, null);
    }

    private void OnSpeedWorker(int costCrystals)
    {
        if (_speedActor != null && _speedActor.WorkerSpeedProcess() && _delOnWorkerFree != null)
        {
            _delOnWorkerFree();
        }
        _delOnWorkerFree = null;
        _speedActor = null;
    }
}
