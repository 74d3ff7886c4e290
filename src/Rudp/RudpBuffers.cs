namespace Rudp
{
    /// <summary>
    /// Shared buffers; EMPTY_BUFFER has no bytes and is what a zero-length slice returns.
    /// </summary>
    public static class RudpBuffers
    {
        public static readonly RudpBuffer EMPTY_BUFFER = new ByteRudpBuffer(false, 0);
    }
}
