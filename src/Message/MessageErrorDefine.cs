namespace Message
{
    /// <summary>
    /// GcSimpleMessage.Erroecode values that the client tells apart; any other non-zero code is
    /// a plain failure.
    /// </summary>
    public sealed class MessageErrorDefine
    {
        public const int GoldNotEnough = 1;
    }
}
