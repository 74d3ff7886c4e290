// Stands in for tk2d's tk2dSpriteAnimation: the library of clips an animated sprite plays from.

using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    /// <summary>
    /// The index of the clip of that name, or -1 when the library has none.
    /// </summary>
    public int GetClipIdByName(string name)
    {
        for (int i = 0; i < clips.Length; ++i)
        {
            if (clips[i] != null && clips[i].name == name)
            {
                return i;
            }
        }
        return -1;
    }
}
