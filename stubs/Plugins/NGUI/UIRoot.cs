// Stands in for NGUI 2.x's UIRoot, the top of a UI hierarchy, with this game's IsPadRatios: whether
// the screen has a tablet's squarer shape (4:3 rather than a phone's 3:2 or wider).

using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static bool IsPadRatios
    {
        get { return Screen.height > 0 && (float)Screen.width / Screen.height < 1.4f; }
    }
}
