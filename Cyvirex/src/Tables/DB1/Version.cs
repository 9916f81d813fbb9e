/*
 * SQLite row holding major, minor and patch numbers under a string key that the caller supplies.
 */
using SQLite;

namespace Cyvirex.Tables.DB1
{
    public class Version : DatabaseTable
    {
        [PrimaryKey, NotNull]
        public string VersionId { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Patch { get; set; }
    }
}
