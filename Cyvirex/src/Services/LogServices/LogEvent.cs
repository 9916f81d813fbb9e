/*
 * Log record for an app event: the LogBase snapshot plus an event type, a string parameter, an int
 * parameter and a comment, serialized under the camel-case names shown. The constructor sets
 * Activity to "Event" after the base has filled in everything else.
 */
using Cyvirex.Interfaces;
using Cyvirex.Services.PerformanceServices;
using Cyvirex.Services.TrackingServices;
using Newtonsoft.Json;

namespace Cyvirex.Services.LogServices;

public class LogEvent : LogBase
{
    #region Attributes

    [JsonProperty(PropertyName = "comment")]
    public string Comment { get; set; }

    [JsonProperty(PropertyName = "eventType")]
    public int EventType { get; set; }

    [JsonProperty(PropertyName = "intParam")]
    public int IntParam { get; set; }

    [JsonProperty(PropertyName = "strParam")]
    public string StrParam { get; set; }

    #endregion

    #region Constructors
    
    public LogEvent(PerformanceService performanceService, IPhoneService phoneService, TrackingService trackingService) : base(performanceService, phoneService, trackingService)
    {
        Activity = "Event";
    }
    
    #endregion

}
