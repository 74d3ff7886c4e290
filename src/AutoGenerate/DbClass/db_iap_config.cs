/*
 * One config row keyed by the string type_id, with platform, product, gem, title and item fields.
 */
namespace AutoGenerate.DbClass
{
    public class db_iap_config : db_base
    {
	    public string type_id;
	    public string product_platform;
	    public string product_id;
	    public int gem;
	    public string title;
	    public int pp_money;
	    public int item_type;
	    public string item_param;
    }
}
