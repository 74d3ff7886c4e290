using UnityEngine;

/// <summary>
/// The root object of a scene's NGUI interface, which Level holds as gameUIRoot.
/// </summary>
[AddComponentMenu("UI/LeUIRoot")]
public class LeUIRoot : MonoBehaviour
{
}
