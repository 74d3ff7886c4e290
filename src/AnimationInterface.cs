/// <summary>
/// What AnimationManager needs of anything that plays tk2d clips: its sprite and the clip-id
/// cache shared by sprites of the same animation. Units and map actors both implement it.
/// </summary>
public interface AnimationInterface
{
    tk2dAnimatedSprite animatedSprite { get; set; }

    AnimationRecord animationRecord { get; set; }
}
