using UnityEngine;

/// <summary>
/// Holds an effect object together with its LeEffectAnimation.
/// </summary>
public class LeEffectPair {

    public GameObject effect = null;
    public LeEffectAnimation le = null;

    public LeEffectPair(GameObject e, LeEffectAnimation l)
    {
        effect = e;
        le = l;
    }
	
}
