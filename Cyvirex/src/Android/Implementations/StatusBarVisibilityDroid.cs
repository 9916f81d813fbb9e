/*
 * Shows or hides the Android status bar by clearing or adding the Fullscreen flag on the current
 * activity's window, according to the requested visibility.
 */
using Android.Views;
using Cyvirex.Interfaces;
using System;
using Xamarin.Essentials;

namespace Cyvirex.Android.Implementations
{
    public class StatusBarVisibilityDroid : IStatusBarVisibility
    {
        public void SetStatusBarVisibility(bool isVisible) =>
            (isVisible ? 
                new Action(() =>
                {
                    Window window = Platform.CurrentActivity.Window;
                    // Clearing Fullscreen lets the status bar show again; a null window is
                    // skipped.
                    window?.ClearFlags(WindowManagerFlags.Fullscreen);
                }) : 
                new Action(() =>
                {
                    Window window = Platform.CurrentActivity.Window;
                    window?.AddFlags(WindowManagerFlags.Fullscreen);
                })).Invoke();
    }
}
