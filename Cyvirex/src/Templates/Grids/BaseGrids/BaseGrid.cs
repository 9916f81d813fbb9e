/*
 * Holds the bindable properties that row grids expose to pages and bind to their own children. It
 * also sets the common spacing, padding and height from theme resources. Derived rows run this
 * constructor first, so a resource they later set on the same property replaces the one set here.
 * AddChild places a view by row and column through GridExtension. This class does not read the
 * button properties; they matter only to derived rows that bind them.
 */
using System.Windows.Input;
using Cyvirex.Constants;
using Cyvirex.Extensions;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Grids.BaseGrids
{
    /// <summary>
    /// Base of the row grids: the texts, icon, button and tap command that rows bind to their own
    /// children. It adds no children itself; each row wires its own tap target.
    /// </summary>
    public class BaseGrid : Grid
    {
        public static readonly BindableProperty BtnCommandAsyncProperty =
            BindableProperty.Create(nameof(BtnCommandAsync), typeof(ICommand), typeof(BaseGrid));

        public static readonly BindableProperty BtnStateProperty =
            BindableProperty.Create(nameof(BtnState), typeof(string), typeof(BaseGrid));

        public static readonly BindableProperty BtnTextProperty =
            BindableProperty.Create(nameof(BtnText), typeof(string), typeof(BaseGrid));

        /// <summary>
        /// Color.Default makes a bound tile use the platform default background until a colour is
        /// given.
        /// </summary>
        public static readonly BindableProperty IconBackgroundColorProperty =
            BindableProperty.Create(nameof(IconBackgroundColor), typeof(Color), typeof(BaseGrid), Color.Default);

        public static readonly BindableProperty IconTextProperty =
            BindableProperty.Create(nameof(IconText), typeof(string), typeof(BaseGrid));

        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(nameof(LabelText), typeof(string), typeof(BaseGrid));

        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(BaseGrid));

        /// <summary>
        /// Typed as object so any command argument can be passed; the getter returns it without a
        /// cast.
        /// </summary>
        public static readonly BindableProperty TapCommandParamProperty =
            BindableProperty.Create(nameof(TapCommandParam), typeof(object), typeof(BaseGrid));

        public static readonly BindableProperty ValueTextProperty =
            BindableProperty.Create(nameof(ValueText), typeof(string), typeof(BaseGrid));

        /// <summary>
        /// Margin and row spacing are fixed at zero. Column spacing, padding and height follow
        /// theme resources and update when those resources change.
        /// </summary>
        public BaseGrid()
        {
            RowSpacing = 0;

            this.Margin(0)
                .DynamicResources((ColumnSpacingProperty, BaseLayouts.GridTemplateColumnSpacing),
                    (PaddingProperty, BaseLayouts.BaseGridPadding),
                    (HeightRequestProperty, BaseLayouts.DefaultGridHeight));
        }

        /// <summary>
        /// Every setter in this class returns early on an equal value, then stores it and raises
        /// PropertyChanged under the calling property's name. Strings compare ordinally, with null
        /// equal to null, and the commands and the parameter compare with Equals.
        /// </summary>
        public ICommand BtnCommandAsync
        {
            get => (ICommand)GetValue(BtnCommandAsyncProperty);
            set
            {
                if (Equals(BtnCommandAsync, value)) return;
                SetValue(BtnCommandAsyncProperty, value);
                OnPropertyChanged();
            }
        }

        public string BtnState
        {
            get => (string)GetValue(BtnStateProperty);
            set
            {
                if (string.Equals(BtnState, value)) return;
                SetValue(BtnStateProperty, value);
                OnPropertyChanged();
            }
        }

        public string BtnText
        {
            get => (string)GetValue(BtnTextProperty);
            set
            {
                if (string.Equals(BtnText, value)) return;
                SetValue(BtnTextProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Colours compare by value with ==, so assigning the same colour again does nothing.
        /// </summary>
        public Color IconBackgroundColor
        {
            get => (Color)GetValue(IconBackgroundColorProperty);
            set
            {
                if (IconBackgroundColor == value) return;
                SetValue(IconBackgroundColorProperty, value);
                OnPropertyChanged();
            }
        }

        public string IconText
        {
            get => (string)GetValue(IconTextProperty);
            set
            {
                if (string.Equals(IconText, value)) return;
                SetValue(IconTextProperty, value);
                OnPropertyChanged();
            }
        }

        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set
            {
                if (string.Equals(LabelText, value)) return;
                SetValue(LabelTextProperty, value);
                OnPropertyChanged();
            }
        }

        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set
            {
                if (Equals(TapCommand, value)) return;
                SetValue(TapCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public object TapCommandParam
        {
            get => GetValue(TapCommandParamProperty);
            set
            {
                if (Equals(TapCommandParam, value)) return;
                SetValue(TapCommandParamProperty, value);
                OnPropertyChanged();
            }
        }

        public string ValueText
        {
            get => (string)GetValue(ValueTextProperty);
            set
            {
                if (string.Equals(ValueText, value)) return;
                SetValue(ValueTextProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The defaults put the view in row 0, column 0 with single spans; ArrowGrid passes row 0
        /// and a column index for each child.
        /// </summary>
        public void AddChild(View item, int row = 0, int column = 0, int rowSpan = 1, int columnSpan = 1)
            => GridExtension.AddChild(this, item, row, column, rowSpan, columnSpan);
    }
}
