namespace Message
{
    /// <summary>
    /// A message of the game itself, as handed to MsgRetransmission and the listeners.
    /// </summary>
    public interface IInGameMessage : IMessage
    {
    }
}
