/*
 * Database table row with an auto-incremented integer key and one serialized configuration string.
 */
using Cyvirex.Tables;
using SQLite;

namespace Tables.DB2
{
	public class AppConfig : DatabaseTable
	{
		[PrimaryKey, AutoIncrement, NotNull]
		public int AppConfigId { get; set; }

		public string SerializedAppConfig { get; set; }
	}
}
