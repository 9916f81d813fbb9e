/*
 * Holds the SQLite open flags, three database file names and one resource location string.
 */
using SQLite;

namespace Cyvirex.Constants
{
	public static class Database
	{
		/// <summary>
		/// FullMutex serializes use of a connection across threads, and SharedCache shares one
		/// cache between connections.
		/// </summary>
		public static SQLiteOpenFlags Flags => SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.FullMutex | SQLiteOpenFlags.SharedCache;
		public static string Db0FileName => "DB0.db3";
		public static string Db0Location => "App.Resources.Data";
		public static string Db1FileName => "DB1.db3";
		public static string Db2FileName => "DB2.db3";
	}
}
