using UnityEngine;

/// <summary>
/// Turns its object round at a steady speed (a highlight behind a store button); Reset puts it
/// back upright.
/// </summary>
[AddComponentMenu("UI/Items/ItemSpinBase")]
public class ItemSpinBase : MonoBehaviour
{
    public float degreesPerSecond = 90f;

    void Update()
    {
        transform.Rotate(0, 0, -degreesPerSecond * Time.deltaTime);
    }

    public virtual void Reset()
    {
        transform.localRotation = Quaternion.identity;
    }
}
