/*
 * Prepares the databases at startup. It creates the AppConfig table only when the second database
 * is new. It then makes sure the first database holds a version row with id "Schema". Only when
 * that row is first inserted does it copy the version into the shared config service's DBVersion.
 * Init runs table creation before the migration step.
 */
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Services.BaseInitializeDataServices;
using Tables.DB2;

namespace Services.AppInitializeDataServices
{
    public class AppInitializeDataService : BaseInitializeDataService
    {
        private readonly BaseConfigService _baseConfigService;
        private readonly Database1Service _database1Service;
        private readonly Database2Service _database2Service;

        public AppInitializeDataService(BaseConfigService baseConfigService, Database1Service database1Service,
            Database2Service database2Service) : base(database1Service, database2Service)
        {
            _baseConfigService = baseConfigService;
            _database1Service = database1Service;
            _database2Service = database2Service;
        }

        public void Init()
        {
            CreateDB2Tables();
            ModifyDB2Tables();
        }

        private void CreateDB2Tables()
        {
            // An existing second database keeps its tables untouched.
            if (_database2Service.NewDb2) _database2Service.CreateTable<AppConfig>();
        }

        //Like a DB migration
        private void ModifyDB2Tables()
        {
            var versionTableSchemaFromDb = _database1Service.FindSingle<Cyvirex.Tables.DB1.Version>(
                "SELECT * FROM Version WHERE VersionId = ?", "Schema");
            // This block runs only while no "Schema" row exists, so it does its work once per
            // database.
            if (versionTableSchemaFromDb == null)
            {
                _database1Service.Insert(new Cyvirex.Tables.DB1.Version {VersionId = "Schema", Major = 1, Minor = 1, Patch = 0});
                // Reads a Version row without a filter and formats it as Major.Minor.Patch, giving
                // a string such as "1.1.0".
                var versionModel =
                    _database1Service.FindSingle<Cyvirex.Tables.DB1.Version>();
                _baseConfigService.DBVersion = $"{versionModel.Major}.{versionModel.Minor}.{versionModel.Patch}";
            }
        }
    }
}
