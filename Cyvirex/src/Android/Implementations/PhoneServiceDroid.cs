/*
 * Takes a snapshot of carrier and connectivity details once, in the constructor, and exposes them
 * as read-only properties; roaming and SMS availability are read fresh on each access. Carrier
 * name, SIM country and the MCC/MNC split come from TelephonyManager. Mobile data state comes from
 * a hidden ConnectivityManager method, and network availability from the active network's
 * transports. An exception stops the snapshot at that point, leaves later properties unset, and is
 * reported to CrashService on a background task.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Provider;
using Android.Telephony;
using Cyvirex.Interfaces;
using Cyvirex.Models;
using Java.Lang.Reflect;
using Xamarin.Essentials;
using Cyvirex.Services.CrashServices;
using Cyvirex.DependencyInjection;
using Array = System.Array;

namespace Cyvirex.Android.Implementations
{
    public class PhoneServiceDroid : IPhoneService
    {
        #region IPhoneService Interface
        public PhoneServiceDroid()
        {
            try
            {
                TelephonyManager manager = Application.Context.GetSystemService(Context.TelephonyService) as TelephonyManager;
                CellularProvider = manager.NetworkOperatorName;
                ICC = string.IsNullOrWhiteSpace(manager.SimCountryIso)
                                ? "N/A"
                                : new RegionInfo(manager.SimCountryIso).EnglishName;
                // The operator string is the 3-digit MCC followed by the MNC. For example, 310260
                // gives MCC 310 and MNC 260.
                MCC = string.IsNullOrWhiteSpace(manager.NetworkOperator) ? "N/A" : manager.NetworkOperator.Substring(0, 3);
                MNC = string.IsNullOrWhiteSpace(manager.NetworkOperator) ? "N/A" : manager.NetworkOperator.Remove(0, 3);

                ConnectivityManager connectivityManager = Application.Context.GetSystemService(Context.ConnectivityService) as ConnectivityManager;

                // getMobileDataEnabled is not public API, so it is looked up by reflection on the
                // runtime class and made accessible before being invoked with no arguments.
                Method method = Java.Lang.Class.ForName(connectivityManager.Class.Name).GetDeclaredMethod("getMobileDataEnabled", Array.Empty<Java.Lang.Class>());
                method.Accessible = true;
                IsCellularDataEnabled = (bool)method.Invoke(connectivityManager);

                var network = connectivityManager.GetNetworkCapabilities(connectivityManager.ActiveNetwork);
                // With no active network the value stays null rather than false.
                if (network != null)
                {
                    IsNetworkAvailable = network.HasTransport(TransportType.Wifi) || network.HasTransport(TransportType.Cellular) || network.HasTransport(TransportType.Ethernet);
                }
            }
            catch(System.Exception ex)
            {
                var crashService = Startup.GetService<CrashService>();
                _ = Task.Run( async () => await crashService.RegisterCrash("PhonServiceDroid.cs:ctor", ex));
            }
        }

        public string CellularProvider { get; }

        public bool? IsCellularDataRoamingEnabled => Settings.Global.GetInt(global::Android.App.Application.Context.ContentResolver, Settings.Global.DataRoaming) == 1;

        public string ICC { get; }

        public string MCC { get; }

        public string MNC { get; }

        [Obsolete]
        public bool? CanSendSMS => SmsManager.Default != null;

        public bool? IsCellularDataEnabled { get; }

        public bool? IsNetworkAvailable { get; }

        #endregion

    }
}
