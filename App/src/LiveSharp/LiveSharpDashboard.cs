/*
 * Hooks into LiveSharp so that, on each code update, the page on screen rebuilds itself. A
 * BasePage subclass is rebuilt whole; a HeadingFooterPage rebuilds only its selected tab when its
 * last content child is a tab bar, otherwise the whole page. UI work is posted to the main thread.
 */
using System;
using System.Linq;
using LiveSharp;
using Cyvirex.Templates.Pages.BasePages;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Cyvirex.Templates.Labels;
using Cyvirex.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;


namespace LiveSharp
{
    class LiveSharpDashboard : ILiveSharpDashboard
    {
        public void Configure(ILiveSharpRuntime app)
        {
            app.OnCodeUpdateReceived(x =>
            {

                // Assumes the main page is a NavigationPage; any other root makes the cast throw.
                var currentPage = ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage;
                
                // IsSubclassOf is false for BasePage itself, so a page of exactly that type falls
                // to the HeadingFooterPage branch.
                if (currentPage.GetType().IsSubclassOf(typeof(BasePage)))
                {
                    BasePage page = (BasePage)currentPage;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        page.Build();
                    });
                    
                        
                }
                else
                {
                    
                    var headingFooterPage = (HeadingFooterPage)currentPage;

                    var tabBar = headingFooterPage.HeadingFooterPageMainContent.Children.Last() as StackLayout;
                    if(tabBar != null)
                    {
                        // Cast throws if any tab bar child is not a PageFooterTab.
                        foreach (var tab in tabBar.Children.Cast<PageFooterTab>())
                        {
                            if (tab.IsSelected)
                            {
                                // The selected tab's position in the bar picks the matching entry
                                // in Tabs, so both must keep one order.
                                var index = tabBar.Children.IndexOf(tab);
                                var currentTab = headingFooterPage.Tabs[index];
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    currentTab.Build();
                                    headingFooterPage.ConfigureTabMiscViews(currentTab);
                                });
                            }
                        }
                    }
                    else
                    {
                           Device.BeginInvokeOnMainThread(() =>
                            {
                                headingFooterPage.Build();
                                headingFooterPage.ConfigureTabMiscViews(headingFooterPage);
                            });
                    }
                    

                    
                }


            });
            if (Device.RuntimePlatform != Device.iOS)
            {
                // On platforms other than iOS, LiveSharp's default Xamarin.Forms handler is also
                // set up to call Build.
                app.UseDefaultXamarinFormsHandler("Build");
                return;
            }
        }

        public void Run(ILiveSharpRuntime app)
        {
        }
    }
}
