/*
 * Database service for the database 0 file, passing the crash service, the file name, and the
 * location and file name joined by a dot.
 */
using DatabaseConstants = Cyvirex.Constants.Database;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.DatabaseServices;


namespace Cyvirex.Services.BaseDbServices
{
  public class Database0Service : DatabaseService
  {
    public Database0Service(CrashService crashService)
      : base(crashService, DatabaseConstants.Db0FileName, $"{DatabaseConstants.Db0Location}.{DatabaseConstants.Db0FileName}")
    {
    }
  }
}
