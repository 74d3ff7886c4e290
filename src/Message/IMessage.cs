namespace Message
{
    /// <summary>
    /// Anything that travels between client and server.
    /// </summary>
    public interface IMessage
    {
    }
}
