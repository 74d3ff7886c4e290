/*
 * Keeps one shared instance that forwards play, stop, pause and query calls to an
 * AnimationInterface's animatedSprite. Play also attaches an AnimationRecord, shared by every
 * sprite whose animation asset has the same name, so a clip id found by one sprite is reused by
 * the others.
 */
using UnityEngine;
using System.Collections.Generic;

internal class AnimationManager  {

    private AnimationManager()
    {

    }

    /// <summary>
    /// The single instance lives in Nested's static field; the private constructor stops other code
    /// from making more.
    /// </summary>
    private static class Nested
    {
        internal static readonly AnimationManager instance = new AnimationManager();
    }

    public static AnimationManager Instance
    {
        get { return Nested.instance; }
    }

    List<AnimationRecord> _animationRecordsList = new List<AnimationRecord>();

    public void Play(AnimationInterface ani, string clip, float speedScale = 1f)
    {
        int id;

        // Only the first Play for an AnimationInterface searches the list; after that, its cached
        // record is used directly.
        if (ani.animationRecord == null)
        {
            bool tag = false;
            foreach (var record in _animationRecordsList)
            {
                // Records match by asset name, not by reference, so two assets with the same name
                // share one clip-id table.
                if (record.anim.name == ani.animatedSprite.anim.name)
                {
                    tag = true;
                    ani.animationRecord = record;
                    break;
                }
            }
            if (!tag)
            {
                AnimationRecord record = new AnimationRecord(ani.animatedSprite.anim);
                _animationRecordsList.Add(record);
                ani.animationRecord = record;
            }
        }


        // A known clip plays by its cached id; a new clip plays by name and the returned id is
        // stored, e.g. the first "walk" stores walk→id for every sprite sharing the record.
        if (ani.animationRecord.idDictionary.ContainsKey(clip))
        {
            ani.animationRecord.idDictionary.TryGetValue(clip, out id);
            ani.animatedSprite.Play(id, false, speedScale);
        }
        else
        {
            id = ani.animatedSprite.Play(clip, speedScale, false);
            ani.animationRecord.idDictionary.Add(clip, id);
        }
    }

    public void Stop(AnimationInterface ani)
    {
        ani.animatedSprite.Stop();
    }

    public bool IsPlaying(AnimationInterface ani)
    {
        return ani.animatedSprite.isPlaying();
    }

    public bool IsPlaying(AnimationInterface ani, string clipName)
    {
        return ani.animatedSprite.isPlaying(clipName);
    }

    public string CurPlayingClipName(AnimationInterface ani)
    {
        return ani.animatedSprite.curPlayingClipName();
    }

    public string PrePlayedClipName(AnimationInterface ani)
    {
        return ani.animatedSprite.prePlayedClipName();
    }
    public void Pause(AnimationInterface ani)
    {
        ani.animatedSprite.Pause();
    }
    public void Resume(AnimationInterface ani)
    {
        ani.animatedSprite.Resume();
    }
    public bool IsPause(AnimationInterface ani)
    {
        return ani.animatedSprite.paused;
    }
}
