/*
 * Builds a log record from the shared performance, phone and tracking services and posts it
 * through HttpService.PostLogItem, passing back its bool. Each call builds a fresh record, so its
 * time and device snapshot belong to the moment of the call.
 */
using System;
using System.Threading.Tasks;
using Cyvirex.Interfaces;
using Cyvirex.Services.HttpServices;
using Cyvirex.Services.PerformanceServices;
using Cyvirex.Services.TrackingServices;
using Xamarin.Essentials;

namespace Cyvirex.Services.LogServices;

public class LogService
{
    private readonly HttpService _httpService;
    private readonly PerformanceService _performanceService;
    private readonly IPhoneService _phoneService;
    private readonly TrackingService _trackingService;
    
    public LogService(HttpService httpService, PerformanceService performanceService, IPhoneService phoneService, TrackingService trackingService)
    {
        _httpService = httpService;
        _performanceService = performanceService;
        _phoneService = phoneService;
        _trackingService = trackingService;
    }

    public async Task<bool> LogEvent(int eventType, string strParam, int intParam, string comment)
    {
        // Properties in the initializer are set after the constructor has run, so they add to the
        // base snapshot without being overwritten by it.
        return await _httpService.PostLogItem(new LogEvent(_performanceService, _phoneService, _trackingService)
        {
            EventType = eventType,
            StrParam = strParam,
            IntParam = intParam,
            Comment = comment,
        }).ConfigureAwait(false);
    }

    public async Task<bool> LogFeedback(string name, string email, string comment, int feedbackType)
    {
        return await _httpService.PostLogItem(new LogFeedback(_performanceService, _phoneService, _trackingService)
        {
            FeedbackType = feedbackType,
            Name = name,
            Email = email,
            Comment = comment,
        }).ConfigureAwait(false);
    }

    public Task<bool> LogStart()
    {
        // The task from PostLogItem is returned directly rather than awaited here. Launch counts
        // come from TrackingService and first-launch flags from VersionTracking.
        return _httpService.PostLogItem(new LogStart(_performanceService, _phoneService, _trackingService)
        {
            AppFirstLaunchEver = VersionTracking.IsFirstLaunchEver,
            AppLaunches = _trackingService.AppLaunches,
            AppLaunchesCurrentVersion = _trackingService.AppLaunchesCurrentVersion,
            IsFirstLaunchForCurrentVersion = VersionTracking.IsFirstLaunchForCurrentVersion
        });
    }
}
