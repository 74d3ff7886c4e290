namespace SolroVel
{
    /// <summary>
    /// One kind of field on the nav mesh, named in the scene. The define at index i has the flag
    /// 1 &lt;&lt; i, and the first define is the open ground the mesh starts with.
    /// </summary>
    [System.Serializable]
    public class FieldFlagInfo
    {
        public string name;
    }
}
