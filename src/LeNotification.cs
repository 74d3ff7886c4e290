/// <summary>
/// Local notifications the game schedules for when it is in the background.
/// </summary>
public class LeNotification
{
    public enum NotifyType
    {
        CampFull,               //军营已满
        ShieldRunOutInOneHour,  //护盾即将结束
    }
}
