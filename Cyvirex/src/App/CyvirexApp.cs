/*
 * Acts as the application object. It wires startup services, counts launches and may ask the user
 * to review the app. The constructor stores the services, then initialises them in a fixed order:
 * image preload, data, config, tracking, resources and notifications. It then fires a one-shot
 * event whose async handler tracks versions, updates launch counters, logs the start and, on
 * certain launch counts with internet access, offers a store review. The review path reads the
 * platform app ids and marks the config as reviewed. Display changes trigger a re-layout through
 * the resource service.
 */
using Microsoft.Extensions.DependencyInjection;
using Cyvirex.Constants;
using Cyvirex.Extensions;
using Cyvirex.Helpers.ResourceSetter;
using Cyvirex.Platforms.Common.Services.NotificationServices;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.BaseInitializeDataServices;
using Cyvirex.Services.BaseResourceServices;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.GraphicsServices;
using Cyvirex.Services.LogServices;
using Cyvirex.Services.NavigationServices;
using Cyvirex.Services.PerformanceServices;
using Cyvirex.Services.TrackingServices;
using Rg.Plugins.Popup.Services;
using Sharpnado.MaterialFrame;
using Syncfusion.Licensing;
using System;
using System.Resources;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.DebugRainbows;
using static Plugin.StoreReview.CrossStoreReview;

namespace Cyvirex.App
{
  using Application = Xamarin.Forms.Application;


  public class CyvirexApp : Application
  {
    protected readonly BaseConfigService _baseConfigService;
    private readonly BaseResourceService _baseResourceService;
    private readonly CrashService _crashService;
    private readonly IConnectivity _connectivity;
    private readonly LogService _logService;
    private readonly NavigationService _navigationService;
    private readonly PerformanceService _performanceService;
    /// <summary>
    /// Set by InitLocalization, and null until that method has been called.
    /// </summary>
    public ResourceManager ResourceManager; 
    private readonly TrackingService _trackingService;
    protected readonly IVersionTracking _versionTracking;
    private string _androidAppId;
    private string _iosAppId;

    /// <summary>
    /// Exists only to run AppInitAsync once from the constructor. The handler removes itself when
    /// it finishes normally.
    /// </summary>
    private event EventHandler AppInit;

        /// <summary>
        /// Adds an implicit style for ContentPage and its derived types, so every page shows debug
        /// colours and a faint grid at 0.05 opacity.
        /// </summary>
        protected void EnableDebugRainbows()
        {
            var style = new Style(typeof(ContentPage))
            {
                ApplyToDerivedTypes = true
            };
            style.Setters.Add(Helper.Add(DebugRainbow.ShowColorsProperty, true));
            style.Setters.Add(Helper.Add(DebugRainbow.GridLineOpacityProperty, 0.05));
            style.Setters.Add(Helper.Add(DebugRainbow.ShowGridProperty, true));
            Resources.Add(style);
        }

        public CyvirexApp(BaseConfigService baseConfigService,
                           BaseInitializeDataService baseInitializeDataService,
                           BaseResourceService baseResourceService,
                           IConnectivity connectivity,
                           CrashService crashService,
                           GraphicsService graphicsService,
                           LogService logService,
                           NavigationService navigationService,
                           NotificationService notificationService,
                           PerformanceService performanceService,
                           IDeviceDisplay deviceDisplay,
                           TrackingService trackingService,
                           IVersionTracking versionTracking)
        {
            _baseConfigService = baseConfigService;
            _baseResourceService = baseResourceService;
            _connectivity = connectivity;
            _crashService = crashService;
            _logService = logService;
            _navigationService = navigationService;
            _performanceService = performanceService;
            _trackingService = trackingService;
            _versionTracking = versionTracking;

      // Any exception is only written to the console, and the steps after the failing one are
      // skipped.
      try
      {
        deviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;

        graphicsService.PreloadImages();

        baseInitializeDataService.Init();
        baseConfigService.Init();
        trackingService.Init();
        baseResourceService.Init();

        notificationService.Init();

        // AppInitAsync is async void, so invoking the event does not wait for it. It runs
        // synchronously only up to its first awaited call, then the constructor continues.
        AppInit += AppInitAsync;

        AppInit?.Invoke(this, EventArgs.Empty);

        SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

        Initializer.Initialize(false, false);
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex);
      }
    }

    public virtual string AndroidAppId
    {
      get => _androidAppId;
      set
      {
        // The comparison ignores case, so a value that differs only in case is not stored and
        // raises no change notification.
        if (string.Equals(_androidAppId, value, StringComparison.OrdinalIgnoreCase))
          return;

        _androidAppId = value;
        // With no argument, OnPropertyChanged reports the calling property's name.
        OnPropertyChanged();
      }
    }

    public virtual string IosAppId
    {
      get => _iosAppId;
      set
      {
        if (string.Equals(_iosAppId, value, StringComparison.OrdinalIgnoreCase))
          return;

        _iosAppId = value;
        OnPropertyChanged();
      }
    }

    protected void InitLocalization(ResourceManager resourceManager)
    {
      // Registers the manager with the shared localization manager and keeps a reference in the
      // public field.
      LocalizationResourceManager.Current.Init(resourceManager);
      this.ResourceManager = resourceManager;
    }

    /// <summary>
    /// AppLaunches counts every launch. AppLaunchesCurrentVersion is reset to 0 on the first launch
    /// of a new version and increased afterwards. For example, the third launch of a version leaves
    /// it at 2.
    /// </summary>
    private async void AppInitAsync(object sender, EventArgs eventArgs)
    {
      try
      {
        _versionTracking.Track();

        _trackingService.AppLaunches = _trackingService.AppLaunches + 1;

        if (_versionTracking.IsFirstLaunchForCurrentVersion)
          _trackingService.AppLaunchesCurrentVersion = 0;
        else
          _trackingService.AppLaunchesCurrentVersion = _trackingService.AppLaunchesCurrentVersion + 1;

        _performanceService.PopulateMetrics();
        await _logService.LogStart();

                // Once the app is marked as reviewed, no further prompt is considered.
                if (_baseConfigService.AppReviewed)
                    return;

                if (_connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
                {
                    // The prompt appears only when the total launch count is exactly 5, 10 or 20.
                    // Any other count, or a launch without internet, shows nothing.
                    switch (_trackingService.AppLaunches)
                    {
                        case 5:
                        case 10:
                        case 20:
                            await ReviewAppAsync(_trackingService.AppLaunches);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from any step are sent to the crash service with a fixed location tag,
                // and are not rethrown.
                await _crashService.RegisterCrash("App.cs:AppInitAsync", ex).ConfigureAwait(false);
            }

            AppInit -= AppInitAsync;
        }

        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            _baseResourceService.SetLayouts();
        }

        /// <summary>
        /// The count is shown in the message. ReviewAppAsync treats a true result as consent to
        /// open the store page.
        /// </summary>
        private Task<bool> DisplayReviewAlert(int count)
        {
            return _navigationService.ShowAlertPopupAsync("Review", $"We noticed that you've used this application {count} times. We'd love to get some feedback for the application.\n\nCan you help us by rating the application or leaving a review?", "Yes", "No");
        }

        public async Task ReviewAppAsync(int count)
        {
            try
            {
                // A count of 0 skips the alert and goes straight to the store page.
                bool result = count == 0 ? true : await DisplayReviewAlert(count);

                if (result)
                    if (Plugin.StoreReview.CrossStoreReview.IsSupported)
                    {
                        // The store page is chosen by platform name. AppReviewed is set whenever
                        // the plugin reports support, after whichever page matches.
                        if (Device.RuntimePlatform == "iOS")
                            Plugin.StoreReview.CrossStoreReview.Current.OpenStoreReviewPage(IosAppId);
                        else if (Device.RuntimePlatform == "Android")
                            Plugin.StoreReview.CrossStoreReview.Current.OpenStoreReviewPage(AndroidAppId);

                        _baseConfigService.AppReviewed = true;
                    }
            }
            catch (Exception ex)
            {
                await _crashService.RegisterCrash("App.ReviewAsync.cs", ex);
            }
        }
    }
}
