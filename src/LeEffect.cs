using UnityEngine;

/// <summary>
/// An effect object that removes itself liftTime seconds after it was given one; a negative
/// liftTime (the default) leaves it to its owner.
/// </summary>
public class LeEffect : MonoBehaviour
{
    public float liftTime = -1;

    void Update()
    {
        if (liftTime < 0)
        {
            return;
        }
        liftTime -= Time.deltaTime;
        if (liftTime <= 0)
        {
            Destroy(gameObject);
        }
    }
}
