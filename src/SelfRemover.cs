using UnityEngine;

/// <summary>
/// Destroys its object when the time given to ensureAlive has run out.
/// </summary>
public class SelfRemover : MonoBehaviour
{
    private float _timeLeft = -1;

    public void ensureAlive(float time)
    {
        _timeLeft = time;
    }

    void Update()
    {
        if (_timeLeft < 0)
        {
            return;
        }
        _timeLeft -= Time.deltaTime;
        if (_timeLeft <= 0)
        {
            Destroy(gameObject);
        }
    }
}
