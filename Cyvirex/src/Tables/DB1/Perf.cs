using SQLite;

namespace Cyvirex.Tables.DB1
{
    /// <summary>
    /// The last measured speeds; one row.
    /// </summary>
    public class Perf : DatabaseTable
    {
        [PrimaryKey, NotNull]
        public int PerfId { get; set; }
        public double CPUSpeed { get; set; }
        public double DatabaseSpeed { get; set; }
    }
}
