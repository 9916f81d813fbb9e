/*
 * Log record for user feedback: the LogBase snapshot plus a name, an email, a comment and a
 * feedback type. The constructor sets Activity to "Feedback" once the base constructor has
 * captured the device and time details.
 */
using Cyvirex.Interfaces;
using Cyvirex.Services.PerformanceServices;
using Cyvirex.Services.TrackingServices;
using Newtonsoft.Json;

namespace Cyvirex.Services.LogServices;

public class LogFeedback : LogBase
{
    #region Attributes

    [JsonProperty(PropertyName = "comment")]
    public string Comment { get; set; }
    
    [JsonProperty(PropertyName = "email")]
    public string Email { get; set; }

    [JsonProperty(PropertyName = "feedbackType")]
    public int FeedbackType { get; set; }

    [JsonProperty(PropertyName = "name")]
    public string Name { get; set; }

    #endregion
    
    #region Constructors
    
    public LogFeedback(PerformanceService performanceService, IPhoneService phoneService, TrackingService trackingService) : base(performanceService, phoneService, trackingService)
    {
        Activity = "Feedback";
    }

    #endregion
    
}
