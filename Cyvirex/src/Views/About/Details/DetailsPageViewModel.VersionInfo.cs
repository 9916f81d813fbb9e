/*
 * Version part of the details page view model: holds the app build and version from
 * Xamarin.Essentials VersionTracking, the database version from the config service, a database
 * date string, and a BuildVisible flag, each raising PropertyChanged only on a real change. The
 * constructor fills them once, and nothing here refreshes them afterwards.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Cyvirex.Constants;
using Cyvirex.Helpers;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.ViewModels.Base;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;



namespace Cyvirex.Views.About.Details
{
    public partial class DetailsPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts false, so the build stays hidden until something sets it true.
        /// </summary>
        bool buildVisible = false;
       
        #region Properties

        public bool BuildVisible
        {
            get => buildVisible;
            set
            {
                if (buildVisible == value)
                    return;

                buildVisible = value;
                OnPropertyChanged();
            }
        }
        private string currentBuild;
        public string CurrentBuild
        {
            get => currentBuild;
            set
            {
                if (string.Equals(currentBuild, value, StringComparison.Ordinal))
                    return;

                currentBuild = value;
                OnPropertyChanged();
            }
        }

        private string currentVersion;
        public string CurrentVersion
        {
            get => currentVersion;
            set
            {
                if (string.Equals(currentVersion, value, StringComparison.Ordinal))
                    return;

                currentVersion = value;
                OnPropertyChanged();
            }
        }
        private string? dbDateNow;
        public string? DbDateNow
        {
            get => dbDateNow;
            set
            {
                if (string.Equals(dbDateNow, value, StringComparison.Ordinal))
                    return;

                dbDateNow = value;
                OnPropertyChanged();
            }
        }

        private string? dbVersion;
        public string? DbVersion
        {
            get => dbVersion;
            set
            {
                if (string.Equals(dbVersion, value, StringComparison.Ordinal))
                    return;

                dbVersion = value;
                OnPropertyChanged();
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Takes the config service as a parameter instead of resolving it from Startup;
        /// BaseViewModel's constructor still runs first, so the crash and navigation services are
        /// resolved as usual.
        /// </summary>
        public DetailsPageViewModel(BaseConfigService baseConfigService)
		{
            // Read once per instance; VersionTracking reports the installed build and version.
            CurrentBuild = VersionTracking.CurrentBuild;
            
            CurrentVersion = VersionTracking.CurrentVersion;

            DbDateNow = "";

            // DbVersion is nullable, so a null DBVersion is stored as is.
            DbVersion = baseConfigService.DBVersion;

        }

       
        #endregion
    }
}
