/*
 * Builds a two-column row: an icon frame on the left and an inner grid holding a title label, a
 * value label and two buttons. Each control binds back to this grid's own properties, so callers
 * set Title, the button texts and the button states here rather than on the children. Both buttons
 * share the same TapCommand and pass their own text as the parameter, so the command tells the two
 * apart by text.
 */
using System;
using Cyvirex.Templates.Buttons;
using Cyvirex.Templates.Frames;
using Cyvirex.Templates.Labels;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Constants;
using Cyvirex.Extensions;
using Cyvirex.Templates.Buttons.BaseButtons;
using Cyvirex.Templates.Buttons.FrameButtons;

namespace Cyvirex.Templates.Grids.TwoButtonGrids
{
	public class TwoButtonGrid : BaseGrid
	{
		/// <summary>
		/// Reuses BaseButton's property object instead of creating a new one, so the grid and both
		/// buttons read and write the same bindable property under one identity.
		/// </summary>
		public static readonly BindableProperty DynamicButtonWidthProperty = BaseButton.DynamicButtonWidthProperty;
		public static readonly BindableProperty FirstBtnTextProperty =
            BindableProperty.Create(nameof(FirstBtnText), typeof(string), typeof(TwoButtonGrid), null);

        /// <summary>
        /// No default value is given, so the state starts as null until a caller or binding sets
        /// it; the same holds for SecondBtnStateProperty.
        /// </summary>
        public static readonly BindableProperty FirstBtnStateProperty =
            BindableProperty.Create(nameof(FirstBtnState), typeof(string), typeof(TwoButtonGrid));

        public static readonly BindableProperty SecondBtnTextProperty =
            BindableProperty.Create(nameof(SecondBtnText), typeof(string), typeof(TwoButtonGrid), null);

        public static readonly BindableProperty SecondBtnStateProperty =
            BindableProperty.Create(nameof(SecondBtnState), typeof(string), typeof(TwoButtonGrid));

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(TwoButtonGrid), null);

        public bool DynamicButtonWidth
        {
            get => (bool)GetValue(DynamicButtonWidthProperty);
            set
            {
                // Equal values return early, so repeated assignments raise no change
                // notifications.
                if (DynamicButtonWidth == value)
                    return;

                SetValue(DynamicButtonWidthProperty, value);
                // OnPropertyChanged takes the caller's member name, so the notification is raised
                // under DynamicButtonWidth; every setter below follows the same compare, SetValue
                // and notify pattern.
                OnPropertyChanged();
            }
        }
        public string FirstBtnText
        {
            get => (string)GetValue(FirstBtnTextProperty);
            set
            {
                // string.Equals treats two nulls as equal, so setting null over an unset text is a
                // no-op.
                if (string.Equals(FirstBtnText, value ))
                    return;

                SetValue(FirstBtnTextProperty, value);
                OnPropertyChanged();
            }
        }

        public string FirstBtnState
        {
            get => (string)GetValue(FirstBtnStateProperty);
            set
            {
                if (string.Equals(FirstBtnState, value))
                    return;

                SetValue(FirstBtnStateProperty, value);
                OnPropertyChanged();
            }
        }

        public string SecondBtnText
        {
            get => (string)GetValue(SecondBtnTextProperty);
            set
            {
                if (string.Equals(SecondBtnText, value))
                    return;

                SetValue(SecondBtnTextProperty, value);
                OnPropertyChanged();
            }
        }

        public string SecondBtnState
        {
            get => (string)GetValue(SecondBtnStateProperty);
            set
            {
                if (string.Equals(SecondBtnState, value))
                    return;

                SetValue(SecondBtnStateProperty, value);
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set
            {
                if (string.Equals(Title, value))
                    return;

                SetValue(TitleProperty, value);
                OnPropertyChanged();
            }
        }

        public TwoButtonGrid()
		{
			// Column 0 is sized by its content (the icon), and column 1 takes all remaining width
			// (the content grid).
			ColumnDefinitions = Columns.Define(Auto, Stars(1));
			// The children are placed in columns 0 to 3, but those columns are only defined
			// further down; the title hugs the left and the value and buttons hug the right.
			var contentGrid = new Grid
			{
                Children =
                {
                    new TextLabel{
                    HorizontalOptions=LayoutOptions.Start
                    }
                        .Column(0)
                        .Bind(TextLabel.TextProperty, source: this, path: nameof(Title)),

                        new ValueLabel {
                        HorizontalOptions=LayoutOptions.End
                        }
                        .Column(1)
                            .Bind(Label.TextProperty, source: this, path: nameof(ValueText)),

                    new GridButton {
                        HorizontalOptions = LayoutOptions.End,
                        State = "D"
                    }
                    .Column(2)
                        .Bind(BaseButton.DynamicButtonWidthProperty, source: this, path: nameof(DynamicButtonWidth))
                        .Bind(Button.TextProperty, source: this, path: nameof(FirstBtnText))
                        .Bind(Button.CommandProperty, source: this, path:nameof(TapCommand))
                        .Bind(Button.CommandParameterProperty, source: this, path: nameof(FirstBtnText))
                        .Bind(BaseButton.StateProperty,source:this, path:nameof(FirstBtnState)),

                    new GridButton {
                        HorizontalOptions = LayoutOptions.End,
                        State = "D"
                    }
                    .Column(3)
                        .Bind(BaseButton.DynamicButtonWidthProperty, source: this, path: nameof(DynamicButtonWidth))
                        .Bind(Button.TextProperty, source: this, path: nameof(SecondBtnText))
                        .Bind(Button.CommandProperty, source: this, path:nameof(TapCommand))
                        .Bind(Button.CommandParameterProperty, source: this, path: nameof(SecondBtnText))
                        .Bind(BaseButton.StateProperty,source:this, path:nameof(SecondBtnState)),
                }
            }
            .DynamicResource(property: Grid.ColumnSpacingProperty, key: BaseLayouts.GridTemplateColumnSpacing);

			// The icon text is shown in white, while its text and background come from this grid's
			// IconText and IconBackgroundColor.
			IconFontFrame iconFrame = new IconFontFrame
			{
                FrameButtonTextColor =  Color.White
			}
            .Bind(FrameButton.FrameButtonTextProperty, source: this, path:nameof(IconText))
			.Bind(IconFontFrame.BackgroundColorProperty, source: this, path:nameof(IconBackgroundColor));

			// Auto, Star, Auto, Auto gives the value label the stretching column, so the title and
			// both buttons keep their natural widths. For example, a wider row widens only column
			// 1.
			contentGrid.ColumnDefinitions= Columns.Define(Auto, Star, Auto, Auto);
			// The icon frame and the content grid are added last, after the inner grid's columns
			// and the spacing resource are already set.
			this.AddChild(iconFrame, 0, 0);
			this.AddChild(contentGrid, 0, 1);
		}

    }
}
