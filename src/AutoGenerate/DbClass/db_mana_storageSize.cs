/*
 * Display sizes for one Level: scale factors, shadow scale and position, and object position on X,
 * Y and Z.
 */
namespace AutoGenerate.DbClass
{
    public class db_mana_storageSize : db_base
	{
        public int Level; //等级        
        public float ScaleX; //放缩
        public float ScaleY; 

        public float ShadowScaleX; //阴影
        public float ShadowScaleY;
        public float ShadowPosX;
        public float ShadowPosY;
        public float ShadowPosZ;

        public float PosX; //位置
        public float PosY;
        public float PosZ;
	}
}
