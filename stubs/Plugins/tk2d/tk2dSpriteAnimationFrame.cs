// Stands in for tk2d's tk2dSpriteAnimationFrame: one frame of a clip, the sprite it shows and whether
// reaching it raises the animation event.

public class tk2dSpriteAnimationFrame
{
    public int spriteId = 0;
    public bool triggerEvent = false;
    public string eventInfo = "";
    public int eventInt = 0;
    public float eventFloat = 0f;
}
