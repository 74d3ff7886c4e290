/*
 * Holder pairing an effect object with its particle system.
 */
using UnityEngine;

public class FxPair {
    public GameObject effect = null;
    public ParticleSystem ps = null;

    public FxPair(GameObject e, ParticleSystem p){
        effect = e;
        ps = p;
    }
}
