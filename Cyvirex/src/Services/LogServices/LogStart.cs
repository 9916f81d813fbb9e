/*
 * Log record sent at app start: the LogBase snapshot plus whether this is the first launch ever or
 * the first of the current version, and launch counts overall and for the current version. Its
 * constructor sets Activity to "Start", and LogService fills in the launch fields.
 */
using Cyvirex.Interfaces;
using Cyvirex.Services.PerformanceServices;
using Cyvirex.Services.TrackingServices;
using Newtonsoft.Json;

namespace Cyvirex.Services.LogServices;

public class LogStart : LogBase
{
    #region Attributes

    [JsonProperty(PropertyName = "appFirstLaunchEver")]
    public bool AppFirstLaunchEver { get; set; }

    [JsonProperty(PropertyName = "appLaunches")]
    public int AppLaunches { get; set; }

    [JsonProperty(PropertyName = "appLaunchesCurrentVersion")]
    public int AppLaunchesCurrentVersion { get; set; }

    [JsonProperty(PropertyName = "isFirstLaunchForCurrentVersion")]
    public bool IsFirstLaunchForCurrentVersion { get; set; }

    #endregion
    
    #region Constructors

    public LogStart(PerformanceService performanceService, IPhoneService phoneService, TrackingService trackingService) : base(performanceService, phoneService, trackingService)
    {
        Activity = "Start";
    }
    
    #endregion
}
