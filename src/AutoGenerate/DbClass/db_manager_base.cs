/*
 * Default manager behaviour: storing does nothing, and both lookups return null unless a subclass
 * overrides them.
 */
namespace AutoGenerate.DbClass
{
    public abstract class db_manager_base
    {
        public virtual void AddDbData(db_base data)
        {

        }
        public virtual db_base GeDbByKey(object key)
        {
            return null;
        }
        /// <summary>
        /// None of the managers here override this, so for them it returns null.
        /// </summary>
        public virtual db_base[] GeDbByForeignKey(object key)
        {
            return null;
        }
    }
}
