/*
 * Stores one serialized configuration string per SQLite row, keyed by an auto-incremented integer
 * id.
 */
using SQLite;

namespace Cyvirex.Tables.DB1
{
    public class BaseConfig : DatabaseTable
    {
        [PrimaryKey, AutoIncrement, NotNull]
        public int BaseConfigId { get; set; }
        public string SerializedBaseConfig { get; set; }
    }
}
