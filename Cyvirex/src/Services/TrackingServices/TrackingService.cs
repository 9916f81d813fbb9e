using System;
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Tables.DB1;
using Xamarin.Essentials;

namespace Cyvirex.Services.TrackingServices
{
    /// <summary>
    /// Keeps the install details and launch counts in the Tracking row of DB1; each count written is
    /// saved at once, so it carries over to the next launch.
    /// </summary>
    public class TrackingService
    {
        readonly Database1Service _database1Service;
        Tracking _tracking;

        public TrackingService(Database1Service database1Service)
        {
            _database1Service = database1Service;
        }

        public string Inst => _tracking.Inst;
        public string InstDev => _tracking.InstDev;
        public string InstVer => _tracking.InstVer;
        public string InstYYMM => _tracking.InstYYMM;

        /// <summary>
        /// Launches in total.
        /// </summary>
        public int AppLaunches
        {
            get => _tracking.Trk1;
            set
            {
                _tracking.Trk1 = value;
                _ = _database1Service.Update(_tracking);
            }
        }

        /// <summary>
        /// Launches of the current version.
        /// </summary>
        public int AppLaunchesCurrentVersion
        {
            get => _tracking.Trk2;
            set
            {
                _tracking.Trk2 = value;
                _ = _database1Service.Update(_tracking);
            }
        }

        /// <summary>
        /// Loads the row; on the first launch it records the install and inserts it.
        /// </summary>
        internal void Init()
        {
            _tracking = _database1Service.FindSingle<Tracking>();

            if (_tracking is null)
            {
                _tracking = new Tracking
                {
                    Inst = Guid.NewGuid().ToString(),
                    InstDev = DeviceInfo.Model,
                    InstVer = VersionTracking.CurrentVersion,
                    InstYYMM = DateTime.UtcNow.ToString("yyMM")
                };
                _ = _database1Service.Insert(_tracking);
            }
        }
    }
}
