/*
 * Creates the database 1 tables at startup, but only when database 2 reports NewDb2; otherwise
 * Init creates nothing.
 */
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Tables.DB1;

using System;

namespace Cyvirex.Services.BaseInitializeDataServices
{
  public class BaseInitializeDataService
  {
    readonly Database1Service _database1Service;
    readonly Database2Service _database2Service;
    public BaseInitializeDataService(
      Database1Service database1Service, Database2Service database2Service)
    {
      _database1Service = database1Service;
      _database2Service = database2Service;
    }

    #region Overrides of Object
    internal void Init()
    {
      CreateDB1Tables();
    }

    void CreateDB1Tables()
    {
      // All six tables, including the BaseConfig table that the config service reads, are created
      // together under this one flag; the CreateTable results are discarded.
      if (_database2Service.NewDb2)
      {
        //DB1
        _ = _database1Service.CreateTable<BaseConfig>();
        _ = _database1Service.CreateTable<InAppBilling>();
        _ = _database1Service.CreateTable<Perf>();
        _ = _database1Service.CreateTable<OfflineTracking>();
        _ = _database1Service.CreateTable<Tracking>();
        _ = _database1Service.CreateTable<Cyvirex.Tables.DB1.Version>();
      }
    }


    #endregion
  }
}
