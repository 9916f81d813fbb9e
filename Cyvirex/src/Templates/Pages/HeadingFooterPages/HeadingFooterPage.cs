/*
 * Builds a page as a five-row grid: a 50-unit header, a 1-unit separator, a star-sized scrolling
 * body, another 1-unit separator and a 60-unit bottom row. The header and separator views bind
 * their visibility, colors, margin and tap commands by name to properties of the page itself, so
 * setting those properties shows, hides or wires the views without touching the layout. The
 * right-hand icon stack is kept in _rightStackLayout, which NavigationBarRightIconsPropertyChanged
 * extends with icons supplied by the caller. Changing IsFooterVisible throws away the grid and
 * builds a new one, with or without the two bottom rows, then applies the extra icons again to the
 * new stack.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Cyvirex.Constants;
using Cyvirex.Extensions;
using Cyvirex.Helpers;
using Cyvirex.Services;
using Cyvirex.Templates.Icons;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Pages.Base;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;
using Grid = Xamarin.Forms.Grid;
using BindingMode = Xamarin.Forms.BindingMode;

namespace Cyvirex.Templates.Pages.HeadingFooterPages
{
    /// <summary>
    /// Every bindable property declared here defaults to TwoWay binding, and every wrapper setter
    /// returns early on an equal value before calling SetValue and OnPropertyChanged.
    /// </summary>
    public class HeadingFooterPage: HeadingBase
    {
        /// <summary>
        /// Bound by name to the tap gesture of the add icon in RightStackLayout.
        /// </summary>
        public static readonly BindableProperty AddIconTapCmdProperty = BindableProperty.Create(propertyName: "AddIconTapCmd",
           returnType: typeof(ICommand),
           declaringType: typeof(HeadingFooterPage),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: null);



        /// <summary>
        /// Backing field for HeadingFooterPageMainContent; it holds the grid that the constructor
        /// builds.
        /// </summary>
        private Grid headingFooterPageMainContent;
        public HeadingFooterPage()
        {

            // Views in row 0 share the header cell and are layered in the order they are added, so
            // the background box, added first, lies beneath the back, title and right-hand views.
            // This class places no child in the 60-unit last row.
            HeadingFooterPageMainContent = new Grid
            {
                ColumnSpacing = 0,
                Padding = 0,
                RowDefinitions = Rows.Define(
                 //Head page
                 new GridLength(50),
                 new GridLength(1),
                 //Body content
                 GridRowsColumns.Star,  
                 //Down page
                 new GridLength(1), 
                 new GridLength(60)),
                RowSpacing = 0,
                Children =
                {
                     //Head page
                    new BoxView { }.Bind(BoxView.BackgroundColorProperty, "NavigationBarBackgroundColor", source:this).Row(0),
                    BackIconStackLayout().Row(0),
                    TitleLabel().Row(0),
                    RightStackLayout().Row(0),
                    PageHeaderSeparator().Row(1),

                    ScrollView().Row(2),

                    PageFooterSeparator().Row(3)
                }
            }.DynamicResource(Grid.MarginProperty, BaseLayouts.PageMargin);

            // Goes through the property, so Content and HeadingFooterPageMainContent start out as
            // the same grid.
            Content = HeadingFooterPageMainContent;

            
        }

        /// <summary>
        /// This class assigns it only in the constructor; after IsFooterVisible changes, Content
        /// holds a newer grid while this property still returns the first one.
        /// </summary>
        public Grid HeadingFooterPageMainContent
        {
            get => headingFooterPageMainContent;

            set
            {
                // Grid does not override Equals, so this compares references, and assigning the
                // same grid again raises no change notice.
                if (Equals(headingFooterPageMainContent, value))
                {
                    return;
                }

                headingFooterPageMainContent = value;
                base.OnPropertyChanged(nameof(HeadingFooterPageMainContent));
            }
        }

        private List<HeadingFooterPage> _tabs;

        /// <summary>
        /// List equality is by reference: adding to or removing from the current list raises no
        /// PropertyChanged, and only assigning a different list does.
        /// </summary>
        public List<HeadingFooterPage> Tabs {
            get => _tabs;

            set
            {
                if (Equals(_tabs, value))
                {
                    return;
                }

                _tabs = value;
                base.OnPropertyChanged(nameof(Tabs));
            }
        }

        /// <summary>
        /// Reassigned by each RightStackLayout call, so it points at the icon stack of the most
        /// recent grid; NavigationBarRightIconsPropertyChanged adds and removes icons through it.
        /// </summary>
        public StackLayout _rightStackLayout;

        public virtual void Build()
        {

        }




        /// <summary>
        /// Line under the 50-unit header, shown only while PageHeaderSeparatorVisible is true,
        /// which is false by default because that property sets no default value. Its color follows
        /// the ContentBlockLineColor resource when the theme changes.
        /// </summary>
        BoxView PageHeaderSeparator()
        {
            return new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,

            }.Bind(IsVisibleProperty, "PageHeaderSeparatorVisible", source: this).DynamicResource(BackgroundColorProperty, BaseColorResources.ContentBlockLineColor);
        }


        /// <summary>
        /// The same kind of line for the row above the bottom row, bound to
        /// PageFooterSeparatorVisible, which is also false by default; it is not created at all
        /// when IsFooterVisible is false.
        /// </summary>
        BoxView PageFooterSeparator()
        {
            return new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,

            }.Bind(IsVisibleProperty, "PageFooterSeparatorVisible", source: this).DynamicResource(BackgroundColorProperty, BaseColorResources.ContentBlockLineColor);
        }


        /// <summary>
        /// The getter casts GetValue directly, so it returns null until a command is assigned.
        /// </summary>
        public ICommand AddIconTapCmd
        {
            get => (ICommand)this.GetValue(AddIconTapCmdProperty);

            set
            {
                if (Equals(AddIconTapCmd, value))
                {
                    return;
                }

                this.SetValue(AddIconTapCmdProperty, value);
                this.OnPropertyChanged(nameof(AddIconTapCmd));
            }
        }



        /// <summary>
        /// Defaults to false, so the add icon stays hidden until this is set.
        /// </summary>
        public static readonly BindableProperty AddIconVisibleProperty = BindableProperty.Create(propertyName: "AddIconVisible",
         returnType: typeof(bool),
         declaringType: typeof(HeadingFooterPage),
         defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: null);

        public bool AddIconVisible
        {
            get => (bool)GetValue(AddIconVisibleProperty);


            set
            {
                if (this.AddIconVisible == value)
                {
                    return;
                }

                SetValue(AddIconVisibleProperty, value);
                OnPropertyChanged(nameof(AddIconVisible));
            }
        }


        /// <summary>
        /// Bound to the tap gesture of the delete icon, which sits next to the add icon in
        /// RightStackLayout.
        /// </summary>
        public static readonly BindableProperty DeleteIconTapCmdProperty = BindableProperty.Create(propertyName: "DeleteIconTapCmd",
         returnType: typeof(ICommand),
         declaringType: typeof(HeadingFooterPage),
         defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: null);
        public ICommand DeleteIconTapCmd
        {
            get => (ICommand)this.GetValue(DeleteIconTapCmdProperty);

            set
            {
                if (Equals(DeleteIconTapCmd, value))
                {
                    return;
                }

                this.SetValue(DeleteIconTapCmdProperty, value);
                this.OnPropertyChanged(nameof(DeleteIconTapCmd));
            }
        }




        /// <summary>
        /// False by default, which hides the delete icon.
        /// </summary>
        public static readonly BindableProperty DeleteIconVisibleProperty = BindableProperty.Create(propertyName: "DeleteIconVisible",
         returnType: typeof(bool),
         declaringType: typeof(HeadingFooterPage),
         defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: null);

        public bool DeleteIconVisible
        {
            get => (bool)GetValue(DeleteIconVisibleProperty);


            set
            {
                if (this.DeleteIconVisible == value)
                {
                    return;
                }

                SetValue(DeleteIconVisibleProperty, value);
                OnPropertyChanged(nameof(DeleteIconVisible));
            }
        }

        /// <summary>
        /// The only property here with a change callback, which rebuilds the layout instead of
        /// toggling one view. It defaults to true to match the five-row grid that the constructor
        /// builds.
        /// </summary>
        public static readonly BindableProperty IsFooterVisibleProperty = BindableProperty.Create(propertyName: "IsFooterVisible",
        returnType: typeof(bool),
        declaringType: typeof(HeadingFooterPage),
        defaultValue: true,
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: IsFooterVisiblePropertyChanged
        );

        /// <summary>
        /// Setting true on a new page triggers no rebuild: the value is already true, so the setter
        /// returns early and the callback does not fire.
        /// </summary>
        public bool IsFooterVisible
        {
            get => (bool)GetValue(IsFooterVisibleProperty);
            set
            {
                if (IsFooterVisible == value)
                {
                    return;
                }

                SetValue(IsFooterVisibleProperty, value);
                OnPropertyChanged(nameof(IsFooterVisible));
            }
        }

        /// <summary>
        /// Rebuilds the whole page grid rather than toggling rows. Every header view is created
        /// again and _rightStackLayout is reassigned, so the icons that
        /// NavigationBarRightIconsPropertyChanged appended to the previous layout are appended again
        /// to the new one.
        /// </summary>
        static void IsFooterVisiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is HeadingFooterPage headingFooterPage))
            {
                return;
            }

            // A fresh grid with the same spacing, padding and PageMargin resource as the
            // constructor's grid.
            Grid mainContent = new Grid
            {
                ColumnSpacing = 0,
                Padding = 0,
                RowSpacing = 0
            }.DynamicResource(Grid.MarginProperty, BaseLayouts.PageMargin);

            // Reads the property instead of newValue; inside the callback both hold the new value.
            if (headingFooterPage.IsFooterVisible)
            {
                // The same five rows as the constructor: 50, 1, star, 1 and 60.
                mainContent.RowDefinitions = Rows.Define(
                 //Head page
                 new GridLength(50),
                 new GridLength(1),
                 //Body content
                 GridRowsColumns.Star,
                 //Down page
                 new GridLength(1),
                 new GridLength(60));

                // The children are created again in the same order as in the constructor, with the
                // header separator, body and footer separator given the rows 1, 2 and 3 that the
                // constructor uses.
                mainContent.AddChild(new BoxView { }.Bind(BoxView.BackgroundColorProperty, "NavigationBarBackgroundColor", source: headingFooterPage));
                mainContent.AddChild(headingFooterPage.BackIconStackLayout());
                mainContent.AddChild(headingFooterPage.TitleLabel());
                mainContent.AddChild(headingFooterPage.RightStackLayout());
                mainContent.AddChild(headingFooterPage.PageHeaderSeparator(), 1);
                mainContent.AddChild(headingFooterPage.ScrollView(), 2);
                mainContent.AddChild(headingFooterPage.PageFooterSeparator(), 3);

            }
            else
            {
                // Without the footer only three rows remain, so the star body row also takes the
                // 61 units (1 + 60) that the footer separator and bottom row would have used.
                mainContent.RowDefinitions = Rows.Define(
                 //Head page
                 new GridLength(50),
                 new GridLength(1),
                 //Body content
                 GridRowsColumns.Star);

                mainContent.AddChild(new BoxView { }.Bind(BoxView.BackgroundColorProperty, "NavigationBarBackgroundColor", source: headingFooterPage));
                mainContent.AddChild(headingFooterPage.BackIconStackLayout());
                mainContent.AddChild(headingFooterPage.TitleLabel());
                mainContent.AddChild(headingFooterPage.RightStackLayout());
                mainContent.AddChild(headingFooterPage.PageHeaderSeparator(), 1);
                mainContent.AddChild(headingFooterPage.ScrollView(), 2);
            }

            // Replacing Content discards the old grid together with its right stack, which still
            // holds the icons appended to it earlier.
            headingFooterPage.Content = mainContent;

            // Passing null as oldValue skips the removal step, because the new stack holds only
            // its six built-in children; if NavigationBarRightIcons was never set, newValue is
            // null and nothing is appended.
            NavigationBarRightIconsPropertyChanged(headingFooterPage, null, headingFooterPage.NavigationBarRightIcons);
        }

        public static readonly BindableProperty PageHeaderSeparatorVisibleProperty = BindableProperty.Create(propertyName: "PageHeaderSeparatorVisible",
        returnType: typeof(bool),
        declaringType: typeof(HeadingFooterPage),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: null);

        public bool PageHeaderSeparatorVisible
        {
            get => (bool)GetValue(PageHeaderSeparatorVisibleProperty);
            set
            {
                if (PageHeaderSeparatorVisible == value)
                {
                    return;
                }

                SetValue(PageHeaderSeparatorVisibleProperty, value);
                OnPropertyChanged(nameof(PageHeaderSeparatorVisible));
            }
        }

        public static readonly BindableProperty PageFooterSeparatorVisibleProperty = BindableProperty.Create(propertyName: "PageFooterSeparatorVisible",
        returnType: typeof(bool),
        declaringType: typeof(HeadingFooterPage),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: null);

        public bool PageFooterSeparatorVisible
        {
            get => (bool)GetValue(PageFooterSeparatorVisibleProperty);
            set
            {
                if (PageFooterSeparatorVisible == value)
                {
                    return;
                }

                SetValue(PageFooterSeparatorVisibleProperty, value);
                OnPropertyChanged(nameof(PageFooterSeparatorVisible));
            }
        }


        /// <summary>
        /// Setting this appends the given icons after the built-in header icons; see
        /// NavigationBarRightIconsPropertyChanged.
        /// </summary>
        public static readonly BindableProperty NavigationBarRightIconsProperty = BindableProperty.Create(propertyName: nameof(NavigationBarRightIcons),
              returnType: typeof(IEnumerable<Templates.Icons.PageHeadingIcon>),
              defaultBindingMode: BindingMode.TwoWay,
              propertyChanged: NavigationBarRightIconsPropertyChanged,
              declaringType: typeof(HeadingFooterPage)
              );

        /// <summary>
        /// Assigning a different collection replaces the previous extra icons; changing the
        /// contents of the same collection instance runs no callback, because the setter and the
        /// property system see an equal value.
        /// </summary>
        public IEnumerable<Templates.Icons.PageHeadingIcon> NavigationBarRightIcons
        {
            get => (IEnumerable<Templates.Icons.PageHeadingIcon>)this.GetValue(HeadingFooterPage.NavigationBarRightIconsProperty);
            set
            {
                if (Equals(NavigationBarRightIcons, value))
                {
                    return;
                }

                this.SetValue(HeadingFooterPage.NavigationBarRightIconsProperty, value);
                this.OnPropertyChanged(nameof(NavigationBarRightIcons));
            }
        }


        /// <summary>
        /// Takes out the icons of the previous assignment, then appends the new icons while the
        /// right layout holds exactly its six built-in children: help, gear, link, add, delete and
        /// more. A null assignment appends nothing.
        /// </summary>
        static void NavigationBarRightIconsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is HeadingFooterPage headingFooterPage))
            {
                return;
            }

            // Each old icon is removed by reference; an icon that is not in the stack is passed
            // over by Remove.
            if (oldValue is IEnumerable<Templates.Icons.PageHeadingIcon> oldIcons)
            {
                foreach (Templates.Icons.PageHeadingIcon view in oldIcons)
                {
                    headingFooterPage._rightStackLayout.Children.Remove(view);
                }
            }

            // Example: after removal the stack holds only its built-in icons, Count is 6, and each
            // new icon is appended after them in enumeration order. If any other child remained,
            // Count would be above 6 and nothing would be appended.
            if (headingFooterPage._rightStackLayout.Children.Count == 6 && newValue is IEnumerable<Templates.Icons.PageHeadingIcon> icons)
            {
                foreach (Templates.Icons.PageHeadingIcon view in icons)
                {
                    headingFooterPage._rightStackLayout.Children.Add(view);
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Creates a new stack on each call and stores it in _rightStackLayout before returning it,
        /// so both the constructor and each footer rebuild leave the field pointing at the stack
        /// they placed in the grid.
        /// </summary>
        StackLayout RightStackLayout()
        {
            // Spacing of -5 pulls neighbouring icons 5 units into each other. In order, the six
            // children bind their visibility to HelpIconVisible, GearIconVisible,
            // RightLinkVisible, AddIconVisible, DeleteIconVisible and EllipsisIconVisible, each
            // with its matching tap command; the link is a label inside a grid, and the grid
            // carries the visibility and tap bindings.
            return _rightStackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = -5,
                Children =
                {
                    new Templates.Icons.PageHeadingIcon("?").Bind(PageHeadingIcon.IsVisibleProperty, nameof(HelpIconVisible), source: this)
                   .BindTapGesture(nameof(HelpIconTapCmd), source: this),

                    new Templates.Icons.PageHeadingIcon("\uF013").Bind(PageHeadingIcon.IsVisibleProperty, nameof(GearIconVisible), source: this)
                     .BindTapGesture(nameof(GearClickedCmd), source: this),
            new Grid
             {
                Children =
                {
                    new PageHeaderLabel()
                        .Bind(PageHeaderLabel.TextProperty, nameof(RightLinkTitle), source: this)
                        .Bind(PageHeaderLabel.IsDisabledProperty, nameof(RightLinkDisabled), source: this)
                        .Bind(Label.TextColorProperty, "NavigationBarTextColor", source: this)
                }
             }.Bind(PageHeadingIcon.IsVisibleProperty, nameof(RightLinkVisible), source: this)
            .BindTapGesture(nameof(RightLinkCmd), source: this),

             new Templates.Icons.PageHeadingIcon("+").Bind(PageHeadingIcon.IsVisibleProperty, nameof(AddIconVisible), source: this)
                .BindTapGesture(nameof(AddIconTapCmd), source: this),

            new Templates.Icons.PageHeadingIcon("\uF2ED").Bind(PageHeadingIcon.IsVisibleProperty, nameof(DeleteIconVisible), source: this)
                .BindTapGesture(nameof(DeleteIconTapCmd), source: this),

            new Templates.Icons.PageHeadingIcon("\uE10A").Bind(PageHeadingIcon.IsVisibleProperty, nameof(EllipsisIconVisible), source: this)
                .BindTapGesture(nameof(EllipsisClickedCmd), source: this)
                }
            }
            .Bind(StackLayout.MarginProperty, "HeaderMargin", source: this);
        }
    }
}
