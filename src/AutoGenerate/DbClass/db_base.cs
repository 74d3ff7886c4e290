/*
 * Empty abstract root that lets managers and FillDbData accept any row type.
 */
namespace AutoGenerate.DbClass
{
    public abstract class db_base
    {
    }
}
