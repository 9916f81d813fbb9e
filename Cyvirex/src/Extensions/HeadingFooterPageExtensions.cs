/*
 * Builds a tabbed footer on a HeadingFooterPage and switches the container's header and content to
 * the selected tab. SetupTabs must run first: it appends the footer StackLayout as the last child
 * of the main content and stores the navigation service and service provider in static fields.
 * AddTab then adds one footer button and one tab instance per call. ConfigureTabMiscViews copies a
 * tab's header settings, icons and content into the container and marks the footer button at the
 * matching index as selected. The static fields are shared by every page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Cyvirex.Helpers.Command;
using Cyvirex.Services.NavigationServices;
using Cyvirex.Templates.Icons;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Pages.Base;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Extensions
{
    public static class HeadingFooterPageExtensions
    {
        /// <summary>
        /// Static, so the most recent SetupTabs call supplies the service for every tab command on
        /// every page.
        /// </summary>
        private static NavigationService _navigationService;
        private static IServiceProvider _serviceProvider;

        public static HeadingFooterPage AddTab<TTab>(this HeadingFooterPage headingFooterPage, string tabName, string tabIcon, bool isTab = true,params object[] parameters) where TTab : HeadingFooterPage
        {
            headingFooterPage.Tabs ??= new List<HeadingFooterPage>();

            var mainGrid = headingFooterPage.HeadingFooterPageMainContent;
            if (mainGrid != null) {
                // Relies on SetupTabs having appended the footer last. If something is added after
                // it, the cast gives null and AddTab silently does nothing.
                var footer = mainGrid.Children.Last() as StackLayout;
                if (footer != null)
                {
                    // The first button added to an empty footer starts selected.
                    var pageTab = new PageFooterTab(tabIcon, tabName) {
                        IsSelected = !footer.Children.Any()
                    }.TapGesture(
                        (TapGestureRecognizer tap) =>
                        {
                            tap.Command = new AsyncSingleCommand(() =>
                            {
                                // Reads the static _navigationService when the button is tapped,
                                // not when the tab is added.
                                return isTab ? _navigationService.OpenTab<TTab>(parameters) : _navigationService.OpenPageAsync<TTab>(parameters);
                            }
                            );
                        });
                    footer.Children.Add(pageTab);

                    // With parameters, a new instance is always created and the parameters are
                    // passed to its constructor. Without parameters, a registered service is
                    // reused (a singleton, for example), and the page is constructed only if no
                    // service is registered.
                    if (parameters.Any())
                    {
                        var tab = ActivatorUtilities.CreateInstance<TTab>(_serviceProvider, parameters);
                        headingFooterPage.Tabs.Add(tab);
                        // Only the first tab added while CurrentView is null becomes the current
                        // view.
                        if (HeadingBase.CurrentView == null) HeadingBase.CurrentView = tab;
                    }
                    else
                    {
                        var tab = ActivatorUtilities.GetServiceOrCreateInstance<TTab>(_serviceProvider);
                        headingFooterPage.Tabs.Add(tab);
                        if (HeadingBase.CurrentView == null) HeadingBase.CurrentView = tab;
                    }
                }
            }

            return headingFooterPage;
        }


        public static HeadingFooterPage ConfigureTabMiscViews(this HeadingFooterPage container, HeadingFooterPage destinationTab)
        {
            container.NavigationBarBackgroundColor = destinationTab.NavigationBarBackgroundColor;
            container.NavigationBarTextColor = destinationTab.NavigationBarTextColor;
            container.BackIconVisible = destinationTab.BackIconVisible;
            container.HeaderMargin = destinationTab.HeaderMargin;
            container.PageTitle = destinationTab.PageTitle;
            container.PageTitleVisible = destinationTab.PageTitleVisible;
            container.HelpIconVisible = destinationTab.HelpIconVisible;
            container.HelpIconTapCmd = destinationTab.HelpIconTapCmd;
            container.GearClickedCmd = destinationTab.GearClickedCmd;
            container.GearIconVisible = destinationTab.GearIconVisible;
            container.RightLinkTitle = destinationTab.RightLinkTitle;
            container.RightLinkDisabled = destinationTab.RightLinkDisabled;
            container.RightLinkVisible = destinationTab.RightLinkVisible;
            container.RightLinkCmd = destinationTab.RightLinkCmd;
            container.AddIconVisible = destinationTab.AddIconVisible;
            container.AddIconTapCmd = destinationTab.AddIconTapCmd;
            container.DeleteIconTapCmd = destinationTab.DeleteIconTapCmd;
            container.DeleteIconVisible = destinationTab.DeleteIconVisible;
            container.EllipsisClickedCmd = destinationTab.EllipsisClickedCmd;
            container.EllipsisIconVisible = destinationTab.EllipsisIconVisible;
            // Skip is lazy and is evaluated at ToList. The first six children of the right stack
            // are kept, and anything after them is treated as per-tab icons.
            var viewsRemovable = container._rightStackLayout.Children.Skip(6);
            if (destinationTab.NavigationBarRightIcons != null) {
                // The old icons are replaced only when the bar already holds at least six
                // children; otherwise the destination's icons are not added.
                if (container._rightStackLayout.Children.Count > 5)
                {
                    var viewsToBeRemoved = viewsRemovable.ToList();
                    foreach (var view in viewsToBeRemoved)
                    {
                        container._rightStackLayout.Children.Remove(view);
                    }

                    foreach (var icon in destinationTab.NavigationBarRightIcons)
                    {
                        container._rightStackLayout.Children.Add(icon);
                    }
                }
            }
            else
            {
                var viewsToBeRemoved = viewsRemovable.ToList();
                foreach (var view in viewsToBeRemoved)
                {
                    container._rightStackLayout.Children.Remove(view);
                }
            }
            // Build runs before its InnerContent is read, so the container receives the built
            // content.
            destinationTab.Build();
            container.InnerContent = destinationTab.InnerContent;
            container.PageHeaderSeparatorVisible = destinationTab.PageHeaderSeparatorVisible;
            container.PageFooterSeparatorVisible = destinationTab.PageFooterSeparatorVisible;
            var footer = container.HeadingFooterPageMainContent.Children.Last() as StackLayout;
            if (footer != null)
            {
                // Assumes footer child i and Tabs[i] come from the same AddTab call. Each child is
                // cast to PageFooterTab, and every button whose tab has the destination's type is
                // selected.
                for (int i = 0; i < footer.Children.Count; i++)
                {
                    var footerTab = (PageFooterTab)footer.Children[i];
                    var destType = destinationTab.GetType();
                    footerTab.IsSelected = container.Tabs[i].GetType() == destType;
                }
            }

            return container;
        }


        public static HeadingFooterPage SetupTabs(this HeadingFooterPage headingFooterPage, NavigationService navigationService, IServiceProvider serviceProvider)
        {
            // Height, margin and horizontal layout of the footer that holds the tab buttons.
            var footer = new StackLayout()
            {
                HeightRequest = 60, HorizontalOptions = LayoutOptions.Fill, Orientation = StackOrientation.Horizontal, Spacing = 0, Margin = new Thickness(0, 10, 0, 0),
            };
            // The footer goes into grid row 4 and is appended last, which AddTab and
            // ConfigureTabMiscViews depend on.
            headingFooterPage.HeadingFooterPageMainContent.Children.Add(footer.Row(4));
            _navigationService = navigationService;
            _serviceProvider = serviceProvider;
            return headingFooterPage;
        }
    }
}
