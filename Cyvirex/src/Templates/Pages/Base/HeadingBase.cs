/*
 * A base content page that draws its own heading, hiding the NavigationPage bar, and wraps the
 * page body in a scroll view. Bindable properties hold the heading's state: back icon, title,
 * right-hand link and text, help, gear and ellipsis icons, colours and margin. The protected
 * builders BackIconStackLayout, TitleLabel and ScrollView create views bound to those properties
 * with this page as source, so derived pages can put them together. Both the back icon and the
 * hardware back button lead to BackArrowTappedHandler, which runs the overridable validations,
 * records the page being returned to in the static CurrentView, then pops. ScrollView() must run
 * before IsScrollable changes, because the change callback uses the _scrollView field it fills.
 */
using System.Threading.Tasks;
using Cyvirex.Constants;
using Cyvirex.Helpers;
using Cyvirex.Helpers.Command;
using Cyvirex.Templates.Icons;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Pages.HeadingFooterPages;
using Cyvirex.ViewModels.Base;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.Windows.Input;
using System.Linq;
using Cyvirex.Enums;
using Page = Xamarin.Forms.Page;
using ScrollView = Xamarin.Forms.ScrollView;
using Label = Xamarin.Forms.Label;
using Application = Xamarin.Forms.Application;

namespace Cyvirex.Templates.Pages.Base;

public class HeadingBase : ContentPage
{
    #region Bindable Properties

    /// <summary>
    /// Declared with a null default, but the constructor always replaces the value with a command
    /// that runs BackArrowTappedHandler.
    /// </summary>
    public static readonly BindableProperty BackIconTapCmdProperty = BindableProperty.Create("BackIconTapCmd",
        typeof(ICommand), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty BackIconVisibleProperty = BindableProperty.Create("BackIconVisible",
        typeof(bool), typeof(HeadingBase), true, BindingMode.OneWay);

    public static readonly BindableProperty BackPageTitleProperty = BindableProperty.Create("BackPageTitle",
        typeof(string), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty EllipsisClickedCmdProperty = BindableProperty.Create(
        "EllipsisClickedCmd", typeof(ICommand), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty EllipsisIconVisibleProperty = BindableProperty.Create(
        "EllipsisIconVisible", typeof(bool), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty GearClickedCmdProperty = BindableProperty.Create("GearClickedCmd",
        typeof(ICommand), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty GearIconVisibleProperty = BindableProperty.Create("GearIconVisible",
        typeof(bool), typeof(HeadingBase), null, BindingMode.OneWay);

    /// <summary>
    /// The default leaves a 15-unit bottom margin. Both the back icon row and the title label bind
    /// their Margin to this one value, so they stay aligned.
    /// </summary>
    public static readonly BindableProperty HeaderMarginProperty = BindableProperty.Create("HeaderMargin",
        typeof(Thickness), typeof(HeadingBase), new Thickness(0, 0, 0, 15), BindingMode.OneWay);

    public static readonly BindableProperty HeaderRightTextProperty = BindableProperty.Create(
        "HeaderRightText", typeof(string), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty HeaderRightTextVisibleProperty = BindableProperty.Create(
        "HeaderRightTextVisible", typeof(bool), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty HelpIconTapCmdProperty = BindableProperty.Create("HelpIconTapCmd",
        typeof(ICommand), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty HelpIconVisibleProperty = BindableProperty.Create("HelpIconVisible",
        typeof(bool), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty InnerContentProperty = BindableProperty.Create("InnerContent",
        typeof(View), typeof(HeadingBase), null, BindingMode.OneWay);

    /// <summary>
    /// The default true matches the settings ScrollView() starts with. The callback runs only when
    /// the value actually changes, so the default itself never calls it.
    /// </summary>
    public static readonly BindableProperty IsScrollableProperty = BindableProperty.Create("IsScrollable",
        typeof(bool), typeof(HeadingBase), true, BindingMode.OneWay, propertyChanged: OnIsScrollablePropertyChanged);

    public static readonly BindableProperty NavigationBarBackgroundColorProperty = BindableProperty.Create(
        "NavigationBarBackgroundColor", typeof(Color), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty NavigationBarTextColorProperty = BindableProperty.Create(
        "NavigationBarTextColor", typeof(Color), typeof(HeadingBase), Color.Black, BindingMode.OneWay);

    public static readonly BindableProperty PageHeadingTypeProperty = BindableProperty.Create(
        "PageHeadingType", typeof(Pagehead), typeof(HeadingBase), Pagehead.Help, BindingMode.OneWay);

    public static readonly BindableProperty PageTitleProperty = BindableProperty.Create("PageTitle",
        typeof(string), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty PageTitleVisibleProperty = BindableProperty.Create("PageTitleVisible",
        typeof(bool), typeof(HeadingBase), true, BindingMode.OneWay);

    public static readonly BindableProperty RightLinkCmdProperty = BindableProperty.Create("RightLinkCmd",
        typeof(ICommand), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty RightLinkDisabledProperty = BindableProperty.Create(
        "RightLinkDisabled", typeof(bool), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty RightLinkTitleProperty = BindableProperty.Create("RightLinkTitle",
        typeof(string), typeof(HeadingBase), null, BindingMode.OneWay);

    public static readonly BindableProperty RightLinkVisibleProperty = BindableProperty.Create(
        "RightLinkVisible", typeof(bool), typeof(HeadingBase), null, BindingMode.OneWay);


    #endregion

    /// <summary>
    /// Stays null until ScrollView() runs. Each later call to ScrollView() overwrites it, so
    /// IsScrollable then acts only on the newest scroll view.
    /// </summary>
    public ScrollView _scrollView;

    public HeadingBase()
    {
        // Wraps the async back handler so the back icon can bind to it as an ICommand.
        BackIconTapCmd = new AsyncSingleCommand(async () => await BackArrowTappedHandler());
        // Hides the NavigationPage bar, since the heading is built from this page's own views.
        Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
        // iOS only: asks for the home indicator to auto-hide and keeps content inside the safe
        // area.
        On<Xamarin.Forms.PlatformConfiguration.iOS>().SetPrefersHomeIndicatorAutoHidden(true).SetUseSafeArea(true);
        // A dynamic resource, so the background follows later changes to that resource rather than
        // being read once.
        this.DynamicResource(BackgroundColorProperty, BaseColorResources.PageBackgroundColor);
    }

    /// <summary>
    /// Static, so a single value is shared by every instance. SetCurrentView sets it to the page or
    /// tab that back navigation returns to.
    /// </summary>
    public static HeadingBase CurrentView { get; set; }


    protected async Task BackArrowTappedHandler()
    {
        // The sync check runs first, and the || short-circuits, so ValidatePageAsync is not
        // awaited when ValidatePage already returns false. If either fails, the page stays put.
        if (!ValidatePage() || !await ValidatePageAsync())
            return;

        // Must run before the pop. At this point this page is still on top, so the entry at Count
        // - 2 is the page being returned to.
        SetCurrentView();
        // Pops from the application's MainPage navigation with animation off.
        await Application.Current.MainPage.Navigation.PopAsync(false);
    }

    /// <summary>
    /// In Xamarin.Forms, returning true from this override cancels the platform back navigation and
    /// returning false lets it pop the page. The validations finish only later, so above the root
    /// the platform pop is cancelled and BackArrowTappedHandler pops once both pass; at the root
    /// the platform handles back.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        // With fewer than two pages there is nothing to pop, so the platform handles back, for
        // example by leaving the app.
        if (Navigation.NavigationStack.Count < 2)
            return false;

        // The task is discarded on purpose. This method must return at once, and the handler pops
        // later, only if validation passes. It calls the handler directly, not BackIconTapCmd, so
        // replacing that command changes only the icon.
        _ = BackArrowTappedHandler();
        return true;
    }

    public static void SetCurrentView()
    {
        // Reads the stack before any pop. Example: with stack [A, B, C], Count is 3 and prevPage
        // is B at index 1.
        var navigationStack = Application.Current.MainPage.Navigation.NavigationStack;
        if (navigationStack.Count < 2) return;
        var prevPage = navigationStack[navigationStack.Count - 2];
        // For a page with a visible footer, the target is its selected tab, not the page itself.
        if (prevPage is HeadingFooterPage prevHeadingFooterPage && prevHeadingFooterPage.IsFooterVisible)
        {
            // Takes the last child of the main content as a StackLayout of PageFooterTab items,
            // casts every child to that type, and finds the index of the selected one. For
            // example, if the second tab is selected, index is 1 and CurrentView becomes Tabs[1].
            var index = (prevHeadingFooterPage.HeadingFooterPageMainContent.Children.Last() as StackLayout)
                .Children.Cast<PageFooterTab>()
                .IndexOf(b => b.IsSelected);
            CurrentView = prevHeadingFooterPage.Tabs[index];
            ((BaseViewModel) CurrentView.BindingContext).OnAppearing();
            return;
        }

        // With no visible footer, this is the previous page when it is a HeadingFooterPage, and
        // null when it is any other type.
        CurrentView = prevPage as HeadingFooterPage;
    }

    /// <summary>
    /// A hook for derived pages. Returning false blocks back navigation before the async check
    /// runs.
    /// </summary>
    protected virtual bool ValidatePage() => true;

    /// <summary>
    /// An async hook, awaited only after ValidatePage passes. Returning false keeps the page on
    /// screen.
    /// </summary>
    protected virtual Task<bool> ValidatePageAsync() => Task.FromResult(true);

    public ICommand BackIconTapCmd
    {
        get => (ICommand) GetValue(BackIconTapCmdProperty);
        set
        {
            // Every setter returns early when the value is unchanged, then calls SetValue and
            // OnPropertyChanged. Bindings that target the bindable property go straight through
            // SetValue and never reach this setter.
            if (Equals(BackIconTapCmd, value)) return;
            SetValue(BackIconTapCmdProperty, value);
            OnPropertyChanged();
        }
    }

    public bool BackIconVisible
    {
        get => (bool) GetValue(BackIconVisibleProperty);
        set
        {
            if (BackIconVisible == value) return;
            SetValue(BackIconVisibleProperty, value);
            OnPropertyChanged();
        }
    }

    public string BackPageTitle
    {
        get => (string) GetValue(BackPageTitleProperty);
        set
        {
            // Ordinal string comparison, in which two nulls count as equal, so setting null over
            // null does nothing.
            if (string.Equals(BackPageTitle, value)) return;
            SetValue(BackPageTitleProperty, value);
            OnPropertyChanged();
        }
    }

    public ICommand EllipsisClickedCmd
    {
        get => (ICommand) GetValue(EllipsisClickedCmdProperty);
        set
        {
            if (Equals(EllipsisClickedCmd, value)) return;
            SetValue(EllipsisClickedCmdProperty, value);
            OnPropertyChanged();
        }
    }

    public bool EllipsisIconVisible
    {
        get => (bool) GetValue(EllipsisIconVisibleProperty);
        set
        {
            if (EllipsisIconVisible == value) return;
            SetValue(EllipsisIconVisibleProperty, value);
            OnPropertyChanged();
        }
    }

    public ICommand GearClickedCmd
    {
        get => (ICommand) GetValue(GearClickedCmdProperty);
        set
        {
            if (Equals(GearClickedCmd, value)) return;
            SetValue(GearClickedCmdProperty, value);
            OnPropertyChanged();
        }
    }

    public bool GearIconVisible
    {
        get => (bool) GetValue(GearIconVisibleProperty);
        set
        {
            if (GearIconVisible == value) return;
            SetValue(GearIconVisibleProperty, value);
            OnPropertyChanged();
        }
    }

    public Thickness HeaderMargin
    {
        get => (Thickness) GetValue(HeaderMarginProperty);
        set
        {
            if (HeaderMargin == value) return;
            SetValue(HeaderMarginProperty, value);
            OnPropertyChanged();
        }
    }

    public string HeaderRightText
    {
        get => (string) GetValue(HeaderRightTextProperty);
        set
        {
            if (string.Equals(HeaderRightText, value)) return;
            SetValue(HeaderRightTextProperty, value);
            OnPropertyChanged();
        }
    }

    public bool HeaderRightTextVisible
    {
        get => (bool) GetValue(HeaderRightTextVisibleProperty);
        set
        {
            if (HeaderRightTextVisible == value) return;
            SetValue(HeaderRightTextVisibleProperty, value);
            OnPropertyChanged();
        }
    }

    public ICommand HelpIconTapCmd
    {
        get => (ICommand) GetValue(HelpIconTapCmdProperty);
        set
        {
            if (Equals(HelpIconTapCmd, value)) return;
            SetValue(HelpIconTapCmdProperty, value);
            OnPropertyChanged();
        }
    }

    public bool HelpIconVisible
    {
        get => (bool) GetValue(HelpIconVisibleProperty);
        set
        {
            if (HelpIconVisible == value) return;
            SetValue(HelpIconVisibleProperty, value);
            OnPropertyChanged();
        }
    }

    public View InnerContent
    {
        get => (View) GetValue(InnerContentProperty);
        set
        {
            if (Equals(InnerContent, value)) return;
            SetValue(InnerContentProperty, value);
            OnPropertyChanged();
        }
    }

    public bool IsScrollable
    {
        get => (bool) GetValue(IsScrollableProperty);
        set
        {
            if (IsScrollable == value) return;
            SetValue(IsScrollableProperty, value);
            OnPropertyChanged();
        }
    }
        
    /// <summary>
    /// Ignores any bindable that is not a HeadingBase. It requires that _scrollView has already
    /// been created by ScrollView(), since it reads the field with no null check.
    /// </summary>
    private static void OnIsScrollablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (!(bindable is HeadingBase headingBase)) return;
        if ((bool) newValue)
        {
            // Vertical scrolling, with the scroll bar always shown, matching how ScrollView()
            // builds it.
            headingBase._scrollView.Orientation = ScrollOrientation.Vertical;
            headingBase._scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Always;
        } else
        {
            // Neither orientation stops scrolling, and the bar is hidden to match.
            headingBase._scrollView.Orientation = ScrollOrientation.Neither;
            headingBase._scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
        }
    }

    public Color NavigationBarBackgroundColor
    {
        get => (Color) GetValue(NavigationBarBackgroundColorProperty);
        set
        {
            if (NavigationBarBackgroundColor == value) return;
            SetValue(NavigationBarBackgroundColorProperty, value);
            OnPropertyChanged();
        }
    }

    public Color NavigationBarTextColor
    {
        get => (Color) GetValue(NavigationBarTextColorProperty);
        set
        {
            if (NavigationBarTextColor == value) return;
            SetValue(NavigationBarTextColorProperty, value);
            OnPropertyChanged();
        }
    }

    public Pagehead PageHeadingType
    {
        get => (Pagehead) GetValue(PageHeadingTypeProperty);
        set
        {
            if (PageHeadingType == value) return;
            SetValue(PageHeadingTypeProperty, value);
            OnPropertyChanged();
        }
    }

    public string PageTitle
    {
        get => (string) GetValue(PageTitleProperty);
        set
        {
            if (string.Equals(PageTitle, value)) return;
            SetValue(PageTitleProperty, value);
            OnPropertyChanged();
        }
    }

    public bool PageTitleVisible
    {
        get => (bool) GetValue(PageTitleVisibleProperty);
        set
        {
            if (PageTitleVisible == value) return;
            SetValue(PageTitleVisibleProperty, value);
            OnPropertyChanged();
        }
    }

    public ICommand RightLinkCmd
    {
        get => (ICommand) GetValue(RightLinkCmdProperty);
        set
        {
            if (Equals(RightLinkCmd, value)) return;
            SetValue(RightLinkCmdProperty, value);
            OnPropertyChanged();
        }
    }

    public bool RightLinkDisabled
    {
        get => (bool) GetValue(RightLinkDisabledProperty);
        set
        {
            if (RightLinkDisabled == value) return;
            SetValue(RightLinkDisabledProperty, value);
            OnPropertyChanged();
        }
    }

    public string RightLinkTitle
    {
        get => (string) GetValue(RightLinkTitleProperty);
        set
        {
            if (string.Equals(RightLinkTitle, value)) return;
            SetValue(RightLinkTitleProperty, value);
            OnPropertyChanged();
        }
    }

    public bool RightLinkVisible
    {
        get => (bool) GetValue(RightLinkVisibleProperty);
        set
        {
            if (RightLinkVisible == value) return;
            SetValue(RightLinkVisibleProperty, value);
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// The back icon row expands from the start of the heading. Its visibility follows
    /// BackIconVisible and its margin follows HeaderMargin.
    /// </summary>
    protected StackLayout BackIconStackLayout()
    {
        // The icon's tap runs whatever command BackIconTapCmd holds at that moment, because it
        // binds by property name to this page. Its padding comes from a dynamic layout resource.
        return new StackLayout
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            Children =
            {
                new PageHeadingIcon("\uF053", false)
                    .DynamicResource(Xamarin.Forms.Layout.PaddingProperty, BaseLayouts.HeadingBaseBackIconPadding)
                    .BindTapGesture(nameof(BackIconTapCmd), this)
            }
        }.Bind(IsVisibleProperty, nameof(BackIconVisible), source: this)
            .Bind(View.MarginProperty, nameof(HeaderMargin), source: this);
    }

    /// <summary>
    /// The title is input-transparent, so taps pass through to the views beneath it. Long titles
    /// are cut at the end, and its text and visibility follow PageTitle and PageTitleVisible.
    /// </summary>
    protected PageHeaderLabel TitleLabel()
    {
        return new PageHeaderLabel
            {
                HorizontalTextAlignment = TextAlignment.Center,
                InputTransparent = true,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.CenterAndExpand
            }.Bind(Label.TextProperty, nameof(PageTitle), source: this)
            .Bind(IsVisibleProperty, nameof(PageTitleVisible), source: this)
            .Bind(View.MarginProperty, nameof(HeaderMargin), source: this);
    }

    /// <summary>
    /// The body sits in a ContentView whose Content binds to InnerContent, so setting InnerContent
    /// swaps the shown view without rebuilding the scroll view. Assign stores the instance in
    /// _scrollView for the IsScrollable callback.
    /// </summary>
    protected ScrollView ScrollView()
    {
        return new ScrollView
        {
            Orientation = ScrollOrientation.Vertical,
            VerticalScrollBarVisibility = ScrollBarVisibility.Always,
            Content = new ContentView().Bind(ContentProperty, nameof(InnerContent), source: this)
        }.Assign(out _scrollView);
    }
}
