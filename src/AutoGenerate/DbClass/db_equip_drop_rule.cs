/*
 * One equipment drop rule row, keyed by ID, with weight and group fields.
 */
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_equip_drop_rule : db_base
    {
	    public int ID;
	    public EquipType EquipType;
	    public int Weight;
	    public int SubGroup;
	    public int Group;
    }
}
