// Stands in for tk2d's tk2dSpriteAnimationClip: a named run of frames played at fps, once or repeated
// as its wrap mode says.

public class tk2dSpriteAnimationClip
{
    public enum WrapMode
    {
        Loop,
        LoopSection,
        Once,
        PingPong,
        Single,
    }

    public string name = "Default";
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
    public float fps = 30f;
    public int loopStart = 0;
    public WrapMode wrapMode = WrapMode.Loop;
}
