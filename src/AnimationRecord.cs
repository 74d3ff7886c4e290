/*
 * Caches, for one sprite animation, the id each clip name received the first time AnimationManager
 * played it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationRecord {

    public tk2dSpriteAnimation anim = null;

    public SortedDictionary<string, int> idDictionary = new SortedDictionary<string, int>();

    public AnimationRecord(tk2dSpriteAnimation a)
    {
        anim = a;
    }
}
