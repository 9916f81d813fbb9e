/*
 * SQLite table for the single row that TrackingService loads with FindSingle and then updates in
 * place.
 */
using SQLite;

namespace Cyvirex.Tables.DB1
{
    /// <summary>
    /// Install details and launch counts; one row.
    /// </summary>
    public class Tracking : DatabaseTable
    {
        /// <summary>
        /// AutoIncrement lets the insert assign the key.
        /// </summary>
        [PrimaryKey, AutoIncrement, NotNull]
        public int TrackingId { get; set; }
        public string Inst { get; set; }
        public string InstDev { get; set; }
        public string InstVer { get; set; }
        public string InstYYMM { get; set; }
        /// <summary>
        /// TrackingService reads and writes Trk1 as AppLaunches and Trk2 as
        /// AppLaunchesCurrentVersion. It fills the four Inst fields only when it first creates the
        /// row.
        /// </summary>
        public int Trk1 { get; set; }
        public int Trk2 { get; set; }
    }
}
