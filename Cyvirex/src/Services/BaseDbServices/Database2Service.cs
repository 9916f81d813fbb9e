/*
 * Database service for the database 2 file, passing only the crash service and the file name to
 * the base.
 */
using DatabaseConstants = Cyvirex.Constants.Database;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.DatabaseServices;

namespace Cyvirex.Services.BaseDbServices
{
  public class Database2Service : DatabaseService
  {
    public Database2Service(CrashService crashService)
      :base(crashService, DatabaseConstants.Db2FileName)
    {
    }
  }
}
