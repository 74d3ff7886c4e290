namespace SolroVel
{
    /// <summary>
    /// Switches for the nav mesh's debug drawing, set by the scene each frame.
    /// </summary>
    public class NavGlobalConfigs
    {
        public static bool bDebugDrawPoly = false;
        public static bool bDebugDrawNavEdge = false;
        public static bool bDebugDrawLinker = false;
    }
}
