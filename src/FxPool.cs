using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特效池: the preloaded particle pools of a scene (one FxPreload a name, made when the level
/// loads), and the one-off effects that are removed once their particles have died, following a
/// unit while it lives if asked.
/// </summary>
public class FxPool
{
    /// <summary>
    /// Each name is the effect's resource under PreloadFxPath.
    /// </summary>
    public enum PreLoadFxName
    {
        Blizzard,
        Blizzard_ground,
        Blizzard_start,
        Collect_gold,
        Collect_mana,
        Command_start,
        Drop_item,
        Energywave,
        Frost_start,
        Gaurdian_end,
        Gaurdian_start,
        HeroCriticalHit,
        Icearmor_end,
        Icearmor_start,
        LastHit,
        Petboar_wild,
        Refraction_end,
        Refraction_start,
        Rune_freeze,
        Rune_selfexplode,
        Target,
        Teleport_start,
        TowerCriticalHit,
        Wild_end,
        Wild_start,
        Wrap_end,
        Wrap_start,
        aABullet_hit,
        arrowBullet_hit,
        arrow_start,
        bomb_boom,
        bowBullet_hit,
        cannonBullet_hit,
        canon_start,
        destroyed,
        destroyed_frosttrap,
        destroyed_heavytrap,
        destroyed_trap,
        destroyed_wall,
        dropSoldier,
        dust,
        frostBullet_hit,
        golem_death,
        hit,
        hit_aircraft,
        hit_dragon,
        hit_tank,
        hunter_hit,
        mage_hit,
        ninjia_hit,
        petboar_hit,
        petwater_hit,
        prist_hit,
        soldier_death,
        swordman_hit,
        tank_death,
        tank_start,
        wizzard_hit,
    }

    private const string PreloadFxPath = "PreloadFx/";

    private class FollowFx
    {
        public GameObject fx;
        public Transform target;
        public bool checkParticle;
    }

    private static FxPool _instance;

    public static FxPool Instance
    {
        get { return _instance ?? (_instance = new FxPool()); }
    }

    private readonly Dictionary<PreLoadFxName, FxPreload> _preloads = new Dictionary<PreLoadFxName, FxPreload>();
    private readonly List<GameObject> _fxs = new List<GameObject>();
    private readonly List<FollowFx> _followFxs = new List<FollowFx>();

    //场景云层特效
    public Renderer Cloud;

    private FxPool() { }

    /// <summary>
    /// Makes a pool of count copies of the effect; a name already pooled keeps its pool.
    /// </summary>
    public void AddPreloadFx(PreLoadFxName name, int count, bool follow = false)
    {
        if (count <= 0 || _preloads.ContainsKey(name))
        {
            return;
        }
        FxPreload preload = new FxPreload(count, PreloadFxPath + name, follow);
        preload.init();
        _preloads[name] = preload;
    }

    /// <summary>
    /// A free (or else the oldest) effect of the pool, restarted; null when the name was not
    /// preloaded. A follow pool's effects go under parent.
    /// </summary>
    public void RequestAPreloadFx(PreLoadFxName name, out FxPair pair, Transform parent = null)
    {
        pair = null;
        FxPreload preload;
        if (!_preloads.TryGetValue(name, out preload) || preload.fxPair.Length == 0 || preload.fxPair[0] == null)
        {
            return;
        }
        if (parent != null && preload.isFollow && preload.parent != parent)
        {
            preload.AssignFollowTransfor(parent);
        }
        pair = preload.GetAFx();
    }

    public void ClearPreloadFx(PreLoadFxName name)
    {
        FxPreload preload;
        if (_preloads.TryGetValue(name, out preload))
        {
            preload.ClearFx();
        }
    }

    public void AddFx(GameObject fx)
    {
        _fxs.Add(fx);
    }

    public void AddFollowFx(GameObject fx, Transform target, bool checkParticle)
    {
        _followFxs.Add(new FollowFx { fx = fx, target = target, checkParticle = checkParticle });
    }

    /// <summary>
    /// Called each late frame: returns finished pool effects, moves the following ones and removes
    /// the effects whose particles have died (a following one also when its unit is gone).
    /// </summary>
    public void Update()
    {
        foreach (FxPreload preload in _preloads.Values)
        {
            preload.CheckSelf();
        }

        for (int i = _fxs.Count - 1; i >= 0; i--)
        {
            if (_fxs[i] == null)
            {
                _fxs.RemoveAt(i);
            }
            else if (!IsAlive(_fxs[i]))
            {
                Object.Destroy(_fxs[i]);
                _fxs.RemoveAt(i);
            }
        }

        for (int i = _followFxs.Count - 1; i >= 0; i--)
        {
            FollowFx follow = _followFxs[i];
            if (follow.fx == null)
            {
                _followFxs.RemoveAt(i);
                continue;
            }
            bool targetGone = follow.target == null || !follow.target.gameObject.activeInHierarchy;
            if (targetGone || (follow.checkParticle && !IsAlive(follow.fx)))
            {
                Object.Destroy(follow.fx);
                _followFxs.RemoveAt(i);
                continue;
            }
            follow.fx.transform.position = follow.target.position;
        }
    }

    public void ClearPool()
    {
        foreach (FxPreload preload in _preloads.Values)
        {
            foreach (FxPair pair in preload.fxPair)
            {
                if (pair != null && pair.effect != null)
                {
                    Object.Destroy(pair.effect);
                }
            }
        }
        _preloads.Clear();
        foreach (GameObject fx in _fxs)
        {
            if (fx != null)
            {
                Object.Destroy(fx);
            }
        }
        _fxs.Clear();
        foreach (FollowFx follow in _followFxs)
        {
            if (follow.fx != null)
            {
                Object.Destroy(follow.fx);
            }
        }
        _followFxs.Clear();
        Cloud = null;
    }

    /// <summary>
    /// An effect lives while one of its particle systems does; one without particles lives until
    /// its LeEffect or its owner removes it.
    /// </summary>
    private static bool IsAlive(GameObject fx)
    {
        ParticleSystem[] systems = fx.GetComponentsInChildren<ParticleSystem>();
        if (systems == null || systems.Length == 0)
        {
            return true;
        }
        foreach (ParticleSystem ps in systems)
        {
            if (ps.IsAlive(true))
            {
                return true;
            }
        }
        return false;
    }
}
