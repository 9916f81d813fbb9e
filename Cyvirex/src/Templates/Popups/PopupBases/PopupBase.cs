/*
 * Base for popup pages driven by a PopupViewModel. The constructor sets the animation and
 * dismissal options, makes the view model the binding context and calls its Init, then lets a
 * subclass fill ContentStack through Build before wrapping that stack in a frame chosen by
 * platform. Assigning BottomButtons lays out one or two PopupButton views in a grid appended to
 * ContentStack, with separator lines on platforms other than Android. OnAppearing and
 * OnDisappearing are passed on to the view model.
 */
using System.Runtime.CompilerServices;
using Cyvirex.Constants;
using Cyvirex.Extensions;
using Cyvirex.Templates.Buttons.PopupButtons;
using Cyvirex.Templates.Contents;
using Cyvirex.ViewModels.Base;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Sharpnado.MaterialFrame;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Popups.PopupBases
{
    public abstract class PopupBase<TViewModel> : PopupPage where TViewModel : PopupViewModel
    {
        /// <summary>
        /// Has no default list, so the callback runs only once a list is assigned, and it then
        /// rebuilds the bottom row from that list.
        /// </summary>
        public static readonly BindableProperty BottomButtonsProperty = BindableProperty.Create(
            nameof(BottomButtons), typeof(System.Collections.Generic.List<PopupButton>), typeof(PopupBase<TViewModel>), default,
            propertyChanged: BottomButtonsPropertyChanged);

        private static void BottomButtonsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not PopupBase<TViewModel> popupBase)
            {
                return;
            }

            // The list must not be null: a null assignment reaches Count and throws.
            var bottomButtons = (System.Collections.Generic.List<PopupButton>)newValue;

            // The buttons of an earlier assignment are replaced, not overlapped.
            popupBase._bottomButtonGrid.Children.Clear();

            // Any count other than 1 or 2, including an empty list, leaves the cleared grid empty,
            // yet the grid is still added to ContentStack below.
            if (bottomButtons.Count == 1)
            {
                var bottomButton = bottomButtons[0];

                // Android aligns a single button to the end; other platforms centre it.
                bottomButton.HorizontalOptions = popupBase._isAndroid
                    ? LayoutOptions.EndAndExpand
                    : LayoutOptions.CenterAndExpand;

                // Replaces the two- or three-column layout with one star column so that the single
                // button can use the full width.
                popupBase._bottomButtonGrid.ColumnDefinitions = Columns.Define(Star);

                popupBase._bottomButtonGrid.AddChild(bottomButton, 0, 0, 1, 1);

                if (!popupBase._isAndroid)
                {
                    // Shares the button's cell; PopupHorizontal is top-aligned, so it draws a line
                    // along the top edge above the button.
                    popupBase._bottomButtonGrid.AddChild(new PopupHorizontal(), 0, 0, 1, 1);
                    bottomButton.VerticalOptions = LayoutOptions.CenterAndExpand;
                    bottomButton.Padding = 8;
                }
            }
            else if (bottomButtons.Count == 2)
            {
                var bottomButton1 = bottomButtons[0];
                var bottomButton2 = bottomButtons[1];

                // Android puts both buttons in one horizontal stack aligned to the end and
                // spanning both star columns, so they sit side by side with no separators.
                if (popupBase._isAndroid)
                {
                    popupBase._bottomButtonGrid.AddChild(
                        new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.End,
                            Orientation = StackOrientation.Horizontal,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Children =
                            {
                                bottomButton1.CenterVertical().End(),
                                bottomButton2.CenterVertical().End()
                            }
                        }, 0, 0, 1, 2);
                }
                else
                {
                    // Other platforms place the buttons in the outer columns of the Star, 1, Star
                    // grid, each with 8 units of padding.
                    popupBase._bottomButtonGrid.AddChild(bottomButton1.CenterVertical().Padding(8), 0, 0, 1, 1);
                    popupBase._bottomButtonGrid.AddChild(bottomButton2.CenterVertical().Padding(8), 0, 2, 1, 1);
                    // A horizontal line along the top spans all three columns.
                    popupBase._bottomButtonGrid.AddChild(new PopupHorizontal(), 0, 0, 1, 3);
                    // The vertical line fills the 1-unit middle column, and its bottom margin of
                    // -20 lets it reach 20 units past the bottom of the cell.
                    popupBase._bottomButtonGrid.AddChild(new PopupVertical().Margins(0, 0, 0, -20), 0, 1, 1, 1);
                }
            }

            // The grid is added to the stack on the first assignment only.
            if (!popupBase.ContentStack.Children.Contains(popupBase._bottomButtonGrid))
                popupBase.ContentStack.AddRow(popupBase._bottomButtonGrid);
        }

        /// <summary>
        /// Order matters: _isAndroid and _bottomButtonGrid are set before Build, so a Build
        /// override that assigns BottomButtons finds both ready, and ContentStack already exists
        /// from its field initializer.
        /// </summary>
        protected PopupBase(in TViewModel viewModel)
        {
            SetupPopupPageSpecificProperties();

            // The same instance serves as the BindingContext and as ViewModel for the lifecycle
            // calls below.
            this.BindingContext = this.ViewModel = viewModel;

            // Compared with the platform name, so every other platform takes the non-Android
            // branches.
            this._isAndroid = Device.RuntimePlatform == "Android";

            // Android gets two equal columns; other platforms get a 1-unit middle column for a
            // separator line and a bottom margin of -7.
            this._bottomButtonGrid = new Grid
            {
                    ColumnDefinitions = this._isAndroid
                        ? Columns.Define(Star, Star)
                        : Columns.Define(Star, 1, Star),
                    RowSpacing = 0,
                    ColumnSpacing = 0
            }.Margins(0, 0, 0, this._isAndroid ? 0 : -7);

            viewModel.Init();

            // Build is virtual and called from this base constructor, so an override runs before
            // any derived constructor body and can rely only on state set up here.
            Build();

            if (this._isAndroid)
            {
               // Gives the stack 9 units of horizontal and 10 units of vertical margin inside the
               // Android frame.
               this.ContentStack.Margin = new Thickness(9, 10);
                 
                this.Content = new Frame
                {
                    Content = this.ContentStack,
                    HasShadow = false,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    IsClippedToBounds = true,
                    Padding = 0,
                    VerticalOptions = LayoutOptions.Center
                }.DynamicResource(BackgroundColorProperty, BaseColorResources.PopupBackgroundColor);
            }
            else
            {
                // Corner radius and blur style come from dynamic resources; 7 units of vertical
                // padding take the place of the Android margin.
                this.Content = new MaterialFrame
                {
                    Content = this.ContentStack,
                    HasShadow = false,
                    HorizontalOptions = LayoutOptions.Center,
                    IsClippedToBounds = true,
                    MaterialTheme = MaterialFrame.Theme.Light,
                    Padding = new Thickness(0,7),         
                    VerticalOptions = LayoutOptions.Center
                }.DynamicResources(
                    (Frame.CornerRadiusProperty, BaseLayouts.PopupCornerRadius),
                    (MaterialFrame.MaterialBlurStyleProperty, BaseColorResources.IosPopupTheme));
            }

            // Applies to whichever frame was chosen, so the PopupWidth resource sets the width on
            // every platform.
            this.Content.DynamicResource(WidthRequestProperty, BaseLayouts.PopupWidth);
        }

        /// <summary>
        /// Built once in the constructor and reused; BottomButtonsPropertyChanged clears and
        /// refills it on each assignment.
        /// </summary>
        private readonly Grid _bottomButtonGrid;

        protected readonly bool _isAndroid;

        /// <summary>
        /// Build overrides fill this stack, and Content wraps whichever stack it holds when the
        /// constructor reaches the frame step, so replacing it later leaves Content unchanged.
        /// </summary>
        protected ContentStack ContentStack
        {
            get => _contentStack;
            set
            {
                if (Equals(_contentStack, value)) return;
                _contentStack = value;
                OnPropertyChanged();
            }
        }

        private ContentStack _contentStack = new ContentStack();
        protected TViewModel ViewModel { get; }

        /// <summary>
        /// The base handling runs first, then the view model is notified.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.ViewModel.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.ViewModel.OnDisappearing();
        }

        private void SetupPopupPageSpecificProperties()
        {
            // Scales in and out from the centre over 200 ms each way, easing out on entry and in
            // on exit, and animates the background as well.
            this.Animation = new ScaleAnimation
                    {
                        HasBackgroundAnimation = true,
                        PositionIn = MoveAnimationOptions.Center,
                        PositionOut = MoveAnimationOptions.Center,
                        DurationIn = 200,
                        DurationOut = 200,
                        EasingIn = Easing.SinOut,
                        EasingOut = Easing.SinIn
                    };
             // Tapping outside the popup does not close it.
             this.CloseWhenBackgroundIsClicked = false;
             this.HasKeyboardOffset = true;
             this.HasSystemPadding = true;
         }

        public virtual void Build()
        {

        }

        /// <summary>
        /// Compared by reference: editing the current list in place does not rerun the layout, and
        /// only assigning a new list does.
        /// </summary>
        public System.Collections.Generic.List<PopupButton> BottomButtons
        {
            get => (System.Collections.Generic.List<PopupButton>)GetValue(BottomButtonsProperty);
            set
            {
                if (Equals(BottomButtons, value)) return;
                SetValue(BottomButtonsProperty, value);
                OnPropertyChanged();
            }
        }
    }
}
