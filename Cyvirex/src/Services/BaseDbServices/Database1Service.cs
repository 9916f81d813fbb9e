/*
 * Database service for the database 1 file, built through the base constructor that takes the file
 * name first and then the crash service.
 */
using DatabaseConstants = Cyvirex.Constants.Database;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.DatabaseServices;


namespace Cyvirex.Services.BaseDbServices
{
  public class Database1Service : DatabaseService
  {
    public Database1Service(CrashService crashService)
      :base(DatabaseConstants.Db1FileName, crashService)
    {
    }
  }
}
