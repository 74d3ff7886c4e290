using UnityEngine;

/// <summary>
/// Makes a decoration's night light breathe: its sprite's alpha swings between DarkDegree and 1.
/// </summary>
public class LightAnimation : MonoBehaviour
{
    private const float Period = 2.0f;

    public tk2dAnimatedSprite animatedSprite;
    public float DarkDegree = 0.7f;

    void Update()
    {
        if (animatedSprite == null)
        {
            return;
        }
        float t = (Mathf.Sin(Time.time * Mathf.PI * 2 / Period) + 1) * 0.5f;
        Color color = animatedSprite.color;
        color.a = Mathf.Lerp(DarkDegree, 1, t);
        animatedSprite.color = color;
    }
}
