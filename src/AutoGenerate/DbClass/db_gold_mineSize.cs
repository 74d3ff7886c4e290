/*
 * One gold mine display row per Level: scale, shadow scale and offset, and position, each split
 * into axes.
 */
namespace AutoGenerate.DbClass
{
    public class db_gold_mineSize : db_base
    {
	    public int Level;
	    public float ScaleX;
	    public float ScaleY;
	    public float ShadowScaleX;
	    public float ShadowScaleY;
	    public float ShadowPosX;
	    public float ShadowPosY;
	    public float ShadowPosZ;
	    public float PosX;
	    public float PosY;
	    public float PosZ;
    }
}
