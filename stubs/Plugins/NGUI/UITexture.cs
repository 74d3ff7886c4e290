// Stands in for NGUI 2.x's UITexture: a widget showing a whole texture. Nothing is drawn here.

public class UITexture : UIWidget
{
}
