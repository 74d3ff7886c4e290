// Stands in for NGUI 2.x's UIButton: a UIButtonColor for a button's background.

public class UIButton : UIButtonColor
{
}
