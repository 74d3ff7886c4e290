/*
 * Keeps a fixed-size pool of particle effects instantiated from Resources, and init must run
 * before use to fill the slots. GetAFx claims the first free slot and restarts its particles. When
 * every slot is busy, it recycles the oldest index recorded in usedList. CheckSelf, called each
 * update, frees slots whose object is inactive or whose particles have died. For follow pools it
 * also frees them once the parent is inactive.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 粒子池
/// </summary>

public class FxPreload {
    public int size = 0;                //粒子个数
    public FxPair[] fxPair = null;      //粒子数组
    public bool[] fxState = null;       //粒子标志数组
    public string resourceName = null;  //资源名

    /// <summary>
    /// Indices in hand-out order, oldest first, trimmed to the pool size.
    /// </summary>
    private List<int> usedList = new List<int>();

    public bool isFollow = false;       //是否移动粒子
    public Transform parent = null;     //移动粒子的父节点

    public FxPreload(int s, string res, bool follow){
        size = s;
        fxPair = new FxPair[s];
        fxState = new bool[s];
        resourceName = res;
        isFollow = follow;
    }

    /// <summary>
    /// 对移动粒子进行指示父节点
    /// </summary>
    /// <param name="t"></param>
    public void AssignFollowTransfor(Transform t)
    {
        // Every slot must already be filled by init, since each effect is dereferenced.
        parent = t;
        for (int i = 0; i < fxPair.Length; i++)
        {
            fxPair[i].effect.transform.parent = this.parent;
        }
    }

    /// <summary>
    /// 判断有没有专用低分辨下的纹理，没有则使用默认的
    /// </summary>
    public void init()      //初始化粒子池
    {
        // Low quality tries resourceName + "_low" first and falls back to the plain name. If
        // neither loads, slot i stays null.
        for (int i = 0; i < fxPair.Length; i++)
        {
            GameObject rs = null;
            if (ConfigManager.Instance.QualitySetting == ConfigManager.QualityLevel.High)
            {
                rs = Resources.Load(resourceName) as GameObject;
            }
            else
            {
                rs = Resources.Load(resourceName + "_low") as GameObject;
                if (rs == null)
                {
                    rs = Resources.Load(resourceName) as GameObject;
                }
            }
            if (rs != null)
            {
                rs = GameObject.Instantiate(rs) as GameObject;
                ParticleSystem ps = rs.GetComponent<ParticleSystem>() as ParticleSystem;
                fxPair[i] = new FxPair(rs, ps);
                fxState[i] = false;
                // New effects start inactive and free until GetAFx claims them.
                fxPair[i].effect.SetActiveRecursively(false);
            }
        }
    }

    public void ClearFx()
    {
        for (int i = 0; i < fxPair.Length; i++)
        {
            // Busy slots are marked free and their particles cleared and stopped; the effect
            // objects stay active here.
            if (fxState[i])
            {
                fxState[i] = false;
                fxPair[i].ps.Clear(true);
                fxPair[i].ps.Stop(true);
            }
            usedList.Clear();
        }
    }
    /// <summary>
    /// 从粒子池获得一个可用的粒子
    /// </summary>
    /// <returns></returns>
    public FxPair GetAFx(){
		for (int i = 0; i < fxPair.Length; i ++){
			if (!fxState[i]){//free
                fxState[i] = true;//used
				fxPair[i].effect.SetActiveRecursively(true);
                usedList.Add(i);
                // A freed slot can be handed out again while still listed, so the front is dropped
                // to keep the list no longer than the pool.
                if (usedList.Count > fxPair.Length)
                {
                    usedList.RemoveAt(0);
                }
                // Clearing first makes a reused effect restart without leftover particles.
                fxPair[i].ps.Clear(true);
                fxPair[i].ps.Play(true);
				return fxPair[i];
			}
		}
        //池里没有可用的粒子
        int index = usedList[0];
        usedList.RemoveAt(0);
        usedList.Add(index);
        fxPair[index].ps.Clear(true);
        fxPair[index].ps.Play(true);
        return fxPair[index];
	}
	public void CheckSelf(){//cal to update
		for (int i = 0; i < fxPair.Length; i ++){
			if (fxState[i]){
                //非循环播放的粒子
                if ((fxPair[i] != null && fxPair[i].ps != null))
                {
                    // A slot is freed if other code deactivated its object or all particles,
                    // children included, have died; looping effects rely on deactivation or the
                    // follow check.
                    if (!fxPair[i].effect.active || !fxPair[i].ps.IsAlive(true))
                    {
                        fxPair[i].effect.SetActiveRecursively(false);
                        fxState[i] = false;
                        continue;
                    }
                }
                //不能正常回收的跟随粒子
                if (isFollow && (parent != null) && (parent.gameObject != null) && (!parent.gameObject.active))
                {
                    fxPair[i].effect.SetActiveRecursively(false);
                    fxState[i] = false;
                }
            }
		}
	}
}
