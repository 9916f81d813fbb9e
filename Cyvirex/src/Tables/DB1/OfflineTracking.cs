using SQLite;

namespace Cyvirex.Tables.DB1
{
    /// <summary>
    /// A log item kept while offline, replayed with the next online post.
    /// </summary>
    public class OfflineTracking : DatabaseTable
    {
        [PrimaryKey, AutoIncrement, NotNull]
        public int OfflineTrackingId { get; set; }
        public string SerializedType { get; set; }
        public string SerializedItem { get; set; }
    }
}
