using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Holds db_skill_summonPet rows as added and looks one up by the skill's Level, not by
	/// PetLevel.
	/// </summary>
	public class db_skill_summonPet_manager : db_manager_base
	{
		private readonly List<db_skill_summonPet> _db_skill_summonPetList = new List<db_skill_summonPet>();
		public override void AddDbData(db_base data)
		{
			_db_skill_summonPetList.Add(data as db_skill_summonPet);
		}
		public List<db_skill_summonPet> GetDataList()
        {
            return _db_skill_summonPetList;
        }

        /// <summary>
        /// Compares the skill Level with a boxed int key; the first matching row returns, otherwise
        /// null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_summonPet db in _db_skill_summonPetList)
			{
                if (db.Level.Equals(key))
                {
                    return db;
                }
			}
			return null;
        }
	}
}
