/*
 * Empty base class for table row types; it has only a public parameterless constructor.
 */
namespace Cyvirex.Tables
{
    public class DatabaseTable
    {
        public DatabaseTable()
        {            
        }
    }
}
