// Stands in for NGUI 2.x's UISlicedSprite: a sprite drawn nine-sliced. With nothing drawn it is a
// plain UISprite.

public class UISlicedSprite : UISprite
{
}
