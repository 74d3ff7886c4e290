using UnityEngine;

/// <summary>
/// Holds an effect object together with its LeEffect.
/// </summary>
public class LeEffectPair {

    public GameObject effect = null;
    public LeEffect le = null;

    public LeEffectPair(GameObject e, LeEffect l)
    {
        effect = e;
        le = l;
    }
	
}
