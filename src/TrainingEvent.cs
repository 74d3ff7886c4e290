/// <summary>
/// One change of a barracks' training queue, kept until it is sent to the server.
/// </summary>
public class TrainingEvent
{
    public enum TrainEventType
    {
        add,        //加入训练队列
        remove,     //从训练队列移除
        endTrain,   //训练完成
    }

    public readonly TrainEventType eventType;
    public readonly int soldierType;
    public readonly int level;

    public TrainingEvent(TrainEventType eventType, int soldierType, int level)
    {
        this.eventType = eventType;
        this.soldierType = soldierType;
        this.level = level;
    }
}
