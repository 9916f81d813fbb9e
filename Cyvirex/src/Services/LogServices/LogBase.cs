/*
 * Snapshots device, display, app version, install-tracking and time details into a record whose
 * properties serialize to JSON under the camel-case names in their attributes. Every value is read
 * once in the constructor, so a record describes the moment it was created and later changes on
 * the device do not reach it. Subclasses set Activity and add their own fields, and the injected
 * services are only read during construction.
 */
using System;
using Cyvirex.Helpers.Date;
using Cyvirex.Interfaces;
using Cyvirex.Services.PerformanceServices;
using Cyvirex.Services.TrackingServices;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Cyvirex.Services.LogServices;

public class LogBase
{
    private readonly PerformanceService _performanceService;
    private readonly IPhoneService _phoneService;
    private readonly TrackingService _trackingService;

    #region Attributes
    
    [JsonProperty(PropertyName = "actualDateAndTime")]
    public DateTime ActualDateAndTime { get; set; }

    [JsonProperty(PropertyName = "appName")]
    public string AppName { get; set; }

    [JsonProperty(PropertyName = "activity")]
    public string Activity { get; set; }

    [JsonProperty(PropertyName = "actualHeight")]
    public int ActualHeight { get; set; }

    [JsonProperty(PropertyName = "actualWidth")]
    public int ActualWidth { get; set; }

    [JsonProperty(PropertyName = "appBuild")]
    public string AppBuild { get; set; }

    [JsonProperty(PropertyName = "appVersion")]
    public string AppVersion { get; set; }
    
    [JsonProperty(PropertyName = "country")]
    public string Country { get; set; }

    [JsonProperty(PropertyName = "cpuSpeed")]
    public double CPUSpeed { get; set; }

    [JsonProperty(PropertyName = "dateAndTime")]
    public string DateAndTime { get; set; }

    [JsonProperty(PropertyName = "dateDD")]
    public int DateDD { get; set; }

    [JsonProperty(PropertyName = "dateMM")]
    public int DateMM { get; set; }
    
    [JsonProperty(PropertyName = "dateSecs")]
    public double DateSecs { get; set; }

    [JsonProperty(PropertyName = "dateWW")]
    public int DateWW { get; set; }

    [JsonProperty(PropertyName = "dateYY")]
    public int DateYY { get; set; }

    [JsonProperty(PropertyName = "dateYYMM")]
    public string DateYYMM { get; set; }

    [JsonProperty(PropertyName = "dateYYMMDD")]
    public string DateYYMMDD { get; set; }

    [JsonProperty(PropertyName = "dbSpeed")]
    public double DBSpeed { get; set; }

    [JsonProperty(PropertyName = "deviceManufacturer")]
    public string DeviceManufacturer { get; set; }

    [JsonProperty(PropertyName = "deviceModel")]
    public string DeviceModel { get; set; }

    [JsonProperty(PropertyName = "deviceName")]
    public string DeviceName { get; set; }

    [JsonProperty(PropertyName = "deviceVersion")]
    public string DeviceVersion { get; set; }

    [JsonProperty(PropertyName = "inst")]
    public string Inst { get; set; }

    [JsonProperty(PropertyName = "instDev")]
    public string InstDev { get; set; }

    [JsonProperty(PropertyName = "instVer")]
    public string InstVer { get; set; }

    [JsonProperty(PropertyName = "instYYMM")]
    public string InstYYMM { get; set; }

    [JsonProperty(PropertyName = "isAndroid")]
    public bool IsAndroid { get; set; }

    [JsonProperty(PropertyName = "isIos")]
    public bool IsIos { get; set; }

    [JsonProperty(PropertyName = "isPhone")]
    public bool IsPhone { get; set; }

    [JsonProperty(PropertyName = "isPhysical")]
    public bool IsPhysical { get; set; }

    [JsonProperty(PropertyName = "orientation")]
    public int Orientation { get; set; }

    [JsonProperty(PropertyName = "pixelHeight")]
    public int PixelHeight { get; set; }

    [JsonProperty(PropertyName = "pixelWidth")]
    public int PixelWidth { get; set; }

    [JsonProperty(PropertyName = "release")]
    public bool Release { get; set; }

    #endregion
    
    #region Constructors

    /// <summary>
    /// Every date field is taken from the one instant in ActualDateAndTime, so a record built
    /// across midnight or a month boundary still holds a single date.
    /// </summary>
    public LogBase(PerformanceService performanceService, IPhoneService phoneService, TrackingService trackingService)
    {
        _performanceService = performanceService;
        _phoneService = phoneService;
        _trackingService = trackingService;
        
        ActualDateAndTime = DateTime.UtcNow;
        AppName = AppInfo.Name;
        // Dividing pixel size by density gives device-independent units, truncated by the int
        // cast: 1080 pixels at density 2.625 give 411.
        ActualHeight = (int)(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density);
        ActualWidth = (int) (DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density);
        AppBuild = VersionTracking.CurrentBuild;
        AppVersion = VersionTracking.CurrentVersion;
        // The speeds are taken as PerformanceService holds them at this moment.
        CPUSpeed = _performanceService.CPUSpeed;
        DBSpeed = _performanceService.DatabaseSpeed;
        DateDD = ActualDateAndTime.Day;
        DateMM = ActualDateAndTime.Month;
        // The week number is computed by Helper from the same instant.
        DateWW = Helper.GetIso8601WeekOfYear(ActualDateAndTime);
        // Keeps the last two digits of the four-digit year, so a year ending in 07 gives the
        // string "07" and the int 7.
        DateYY = int.Parse(ActualDateAndTime.Year.ToString().Substring(2, 2));
        // Month and day are zero-padded to two digits, so the third month and fifth day add "03"
        // and "05" after the year digits.
        DateYYMMDD = ActualDateAndTime.Year.ToString().Substring(2, 2) +
            ActualDateAndTime.Month.ToString("D2") +
            ActualDateAndTime.Day.ToString("D2");
        DateYYMM = ActualDateAndTime.Year.ToString().Substring(2, 2) +
            ActualDateAndTime.Month.ToString("D2");
        DeviceManufacturer = DeviceInfo.Manufacturer;
        DeviceModel = DeviceInfo.Model;
        DeviceName = DeviceInfo.Name;
        DeviceVersion = DeviceInfo.VersionString;
        // Install details are copied from TrackingService as it holds them now.
        Inst = _trackingService.Inst;
        InstYYMM = _trackingService.InstYYMM;
        InstVer = _trackingService.InstVer;
        InstDev = _trackingService.InstDev;   
        IsAndroid = DeviceInfo.Platform == DevicePlatform.Android;
        IsIos = DeviceInfo.Platform == DevicePlatform.iOS;
        IsPhone = DeviceInfo.Idiom == DeviceIdiom.Phone;
        // Any device type other than Virtual, Unknown included, counts as physical.
        IsPhysical = DeviceInfo.DeviceType != DeviceType.Virtual;
        // Stores the numeric value of the display orientation enum.
        Orientation = (int)DeviceDisplay.MainDisplayInfo.Orientation;
        // Raw pixel size, unlike ActualHeight and ActualWidth above.
        PixelHeight = (int) DeviceDisplay.MainDisplayInfo.Height;
        PixelWidth = (int) DeviceDisplay.MainDisplayInfo.Width;
        // T and Z are literal characters in this format, which gives the UTC instant to the
        // millisecond.
        DateAndTime = ActualDateAndTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
        // ActualDateAndTime has Kind Utc while the epoch is Unspecified; Subtract ignores Kind, so
        // the result is correct seconds since 1970.
        DateSecs = Math.Truncate(ActualDateAndTime.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
        Country = _phoneService.ICC;
        // Release is true whenever no debugger is attached, whatever the build configuration.
        Release = !System.Diagnostics.Debugger.IsAttached;
    }
    
    #endregion
}
