namespace SolroVel.Detour
{
    /// <summary>
    /// Whether a node is in the open list, already expanded, or neither (0).
    /// </summary>
    [System.Flags]
    internal enum DtNodeFlags
    {
        DT_NODE_OPEN = 0x01,
        DT_NODE_CLOSED = 0x02,
    }
}
