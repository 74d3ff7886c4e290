/*
 * FxPair whose effect is parented to the given transform on construction, so it moves with it.
 */
using UnityEngine;
/// <summary>
/// 跟随建筑移动的粒子类
/// </summary>
public class FxFollowPair : FxPair{

    public Transform parent = null;

    public bool isCheckParticle = false;

    public FxFollowPair(GameObject e, ParticleSystem p, Transform t, bool b):base(e, p)
    {
        parent = t;
        isCheckParticle = b;

        e.transform.parent = this.parent;
    }
}
