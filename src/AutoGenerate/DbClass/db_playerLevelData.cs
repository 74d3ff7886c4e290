/*
 * Experience figure for one player Level; Level is the lookup key.
 */
namespace AutoGenerate.DbClass
{
    public class db_playerLevelData : db_base
	{
        public int Level; //等级
        public int Exp; //升级经验
	}
}
