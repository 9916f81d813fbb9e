/*
 * Opens a SQLite connection to a database file in the app data directory, with DateTime values
 * stored as ticks and write-ahead logging switched on. The three constructors differ in how the
 * file is prepared: one overwrites it from an embedded resource of the assembly named App, one
 * opens it with tracing off, and one records whether the file was absent before opening. The first
 * and third overloads are told apart by parameter order, CrashService first, and the first adds
 * the resource name.
 */
using Cyvirex.Services.CrashServices;
using SQLite;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xamarin.Essentials;
using DatabaseConstants = Cyvirex.Constants.Database;

namespace Cyvirex.Services.DatabaseServices
{
    public partial class DatabaseService
    {
        public SQLiteConnection Database { get; private set; }
        public bool NewDb2 { get; private set; }

        private readonly object _locker = new object();
        private static string BasePath => FileSystem.AppDataDirectory;
        private readonly CrashService _crashService;

        public DatabaseService(CrashService crashService, string dbName, string embeddedResourceDb)
        {
            _crashService = crashService;

            string dbPath = Path.Combine(BasePath, dbName);

            lock (_locker)
            {
                using Stream database = Assembly.Load("App").GetManifestResourceStream(embeddedResourceDb);
                // FileMode.Create truncates any existing file, so each use of this constructor
                // replaces the stored database with the embedded copy and loses earlier writes to
                // it.
                using (var db = new FileStream(dbPath, FileMode.Create, FileAccess.ReadWrite))
                {
                    database.CopyTo(db);
                }
            }

            Database = new SQLiteConnection(dbPath, DatabaseConstants.Flags, storeDateTimeAsTicks: true)
            {
                Trace = Debugger.IsAttached,
                TimeExecution = Debugger.IsAttached
            };

            Database.EnableWriteAheadLogging();
        }

        public DatabaseService(string dbName, CrashService crashService)
        {
            _crashService = crashService;

            Database = new SQLiteConnection(Path.Combine(BasePath, dbName), DatabaseConstants.Flags, storeDateTimeAsTicks: true)
            {
                Trace = false,
                TimeExecution = false
            };

            Database.EnableWriteAheadLogging();
        }

        public DatabaseService(CrashService crashService, string dbName)
        {
            _crashService = crashService;

            // Checked before the connection is opened, so it reflects the file as it was before
            // this service touched it.
            NewDb2 = !File.Exists(Path.Combine(BasePath, dbName));

            Database = new SQLiteConnection(Path.Combine(BasePath, dbName), DatabaseConstants.Flags, storeDateTimeAsTicks: true)
            {
                Trace = Debugger.IsAttached,
                TimeExecution = Debugger.IsAttached
            };

            Database.EnableWriteAheadLogging();
        }
    }
}
