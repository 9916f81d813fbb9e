/*
 * Reports an exception three ways in a fixed order. It first posts a serialized Crash record
 * through HttpService, which sends it or queues it offline. It then awaits an alert popup through
 * NavigationService, and finally hands the exception to App Center's Crashes.TrackError. Crash
 * mixes caller-set fields with read-only properties computed from the device, the app info and the
 * base config each time they are read, so their values reflect the moment the record is
 * serialized.
 */
using Microsoft.AppCenter.Crashes;
using Cyvirex.DependencyInjection;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.HttpServices;
using Cyvirex.Services.NavigationServices;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Cyvirex.Services.CrashServices
{
    public class Crash
    {
        public Crash()
        {
        }

        [JsonProperty("databaseVersion")]
        public string DatabaseVersion
        {
            get
            {
                // Resolved from the container on every read, so serializing a Crash needs
                // BaseConfigService registered and picks up the database version current at that
                // moment.
                var baseConfigService = Startup.GetService<BaseConfigService>();

                return baseConfigService.DBVersion;
            }
        }

        [JsonProperty("appName")]
        public string AppName => AppInfo.Name;

        [JsonProperty("appVersion")]
        public string AppVersion => VersionTracking.CurrentVersion;

        [JsonProperty("count")]
        public int Count { get; set; }

        /// <summary>
        /// Local time taken when the getter runs, which for JSON is the moment of serialization,
        /// not the moment the Crash was built.
        /// </summary>
        [JsonProperty("dateAndTime")]
        public DateTime DateAndTime => DateTime.Now;

        [JsonProperty("deviceModel")]
        public string DeviceModel => DeviceInfo.Model;

        [JsonProperty("exMessage")]
        public string ExMessage { get; set; }

        [JsonProperty("exStackTrace")]
        public string ExStackTrace { get; set; }

        [JsonProperty("index")]
        public int Index { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        [JsonProperty("platform")]
        public string Platform => DeviceInfo.Platform.ToString();

        /// <summary>
        /// True whenever no debugger is attached at serialization time, matching the same check
        /// RegisterCrash uses to choose its alert text.
        /// </summary>
        [JsonProperty("release")]
        public bool Release => !Debugger.IsAttached;

        [JsonProperty("s1")]
        public string S1 { get; set; }
    }

    public partial class CrashService
    {
        private readonly HttpService _httpService;
        private readonly NavigationService _navigationService;

        public CrashService(HttpService httpService, NavigationService navigationService)
        {
            _httpService = httpService;
            _navigationService = navigationService;
        }

        public async Task RegisterCrash(string location, Exception ex, int count = 0, int index = 0, string text = "")
        {
            await _httpService.PostCrashDataToAzure(location, ex, count, index, text);

            // Show exception details only when a debugger is attached.
            if (Debugger.IsAttached)
            {
                await _navigationService.ShowAlertPopupAsync("A problem has been encountered", "Sorry there's a problem, we've been notified and we will look into this.\n\nException message: " + ex.Message + "\n\nStacktrace: " + ex.StackTrace, "OK", "");
            }
            else
            {
                await _navigationService.ShowAlertPopupAsync("A problem has been encountered", "Sorry there's a problem, we've been notified and we will look into this.", "OK", "");
            }

            Crashes.TrackError(ex);
        }
    }
}
