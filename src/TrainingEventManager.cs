using System.Collections.Generic;
using Message;

/// <summary>
/// Collects the training events of every barracks between two syncs; GetSyncInfo turns them into
/// the lists of CgSynchronousTrain and starts a new batch.
/// </summary>
public class TrainingEventManager
{
    /// <summary>
    /// Set while a crystal speed-up of training waits for its sync.
    /// </summary>
    public bool waitSpeedUp;

    private readonly Dictionary<int, List<TrainingEvent>> _events = new Dictionary<int, List<TrainingEvent>>();
    private readonly Dictionary<int, long> _startTimes = new Dictionary<int, long>();

    public void AddTrainingEvent(int buildingId, TrainingEvent trainingEvent)
    {
        List<TrainingEvent> list;
        if (!_events.TryGetValue(buildingId, out list))
        {
            list = new List<TrainingEvent>();
            _events.Add(buildingId, list);
        }
        list.Add(trainingEvent);
    }

    public void StartTrain(int buildingId, long startTime)
    {
        _startTimes[buildingId] = startTime;
    }

    /// <summary>
    /// Fills one producing entry per barracks (its start, the sync time and the troops it
    /// finished) and the troops counted by type, level and event (TroopType is the event), then
    /// clears the batch.
    /// </summary>
    public void GetSyncInfo(bool bSpeedUp, List<TroopProducingListMacro> waitList, List<TroopInfoMacro> staticTroop)
    {
        waitList.Clear();
        staticTroop.Clear();
        long now = TimerManager.GetMillisecondFromNow();

        List<int> buildingIds = new List<int>(_startTimes.Keys);
        foreach (int buildingId in _events.Keys)
        {
            if (!buildingIds.Contains(buildingId))
            {
                buildingIds.Add(buildingId);
            }
        }

        foreach (int buildingId in buildingIds)
        {
            List<TrainingEvent> events;
            _events.TryGetValue(buildingId, out events);
            List<TroopInfoMacro> produced = new List<TroopInfoMacro>();
            if (events != null)
            {
                foreach (TrainingEvent e in events)
                {
                    AddTroop(staticTroop, e);
                    if (e.eventType == TrainingEvent.TrainEventType.endTrain)
                    {
                        AddTroop(produced, e);
                    }
                }
            }
            long startTime;
            _startTimes.TryGetValue(buildingId, out startTime);
            waitList.Add(new TroopProducingListMacro(buildingId, startTime, now, produced.ToArray()));
        }

        if (bSpeedUp)
        {
            waitSpeedUp = false;
        }
        Clear();
    }

    private static void AddTroop(List<TroopInfoMacro> list, TrainingEvent e)
    {
        foreach (TroopInfoMacro troop in list)
        {
            if (troop.Type == e.soldierType && troop.Level == e.level && troop.TroopType == (byte)e.eventType)
            {
                troop.Number++;
                return;
            }
        }
        list.Add(new TroopInfoMacro((byte)e.soldierType, 1, (byte)e.level, (byte)e.eventType));
    }

    public void Clear()
    {
        _events.Clear();
        _startTimes.Clear();
    }
}
