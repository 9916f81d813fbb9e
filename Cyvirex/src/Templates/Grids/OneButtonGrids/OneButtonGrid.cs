/*
 * Row of icon frame, text label and button in columns sized Auto, star and Auto, so the label
 * takes the space between them. The button's width mode, state, text and command come from this
 * grid's properties. The button passes its own text as the command parameter, so one command can
 * tell buttons apart. DynamicButtonWidth is declared here but reuses BaseButton's property object.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Cyvirex.Extensions;
using Cyvirex.Templates.Buttons;
using Cyvirex.Templates.Buttons.BaseButtons;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Grids.BaseGrids;

namespace Cyvirex.Templates.Grids.OneButtonGrids
{
    public class OneButtonGrid : BaseGrid
    {
        // make button width dynamic by content width (for adding multiple button in same row)
        // dont fill full width. (infinite width) in order to bind it use "DynamicButtonWidth" in XAML
        public static readonly BindableProperty DynamicButtonWidthProperty = BaseButton.DynamicButtonWidthProperty;

        /// <summary>
        /// The setter skips equal values, and SetValue then notifies the constructor's binding,
        /// which copies the value to the button.
        /// </summary>
        public bool DynamicButtonWidth
        {
            get => (bool)GetValue(DynamicButtonWidthProperty);
            set
            {
                if (DynamicButtonWidth == value) return;
                SetValue(DynamicButtonWidthProperty, value);
                OnPropertyChanged();
            }
        }

        public OneButtonGrid()
        {
            // CommandParameter is bound to BtnText, so TapCommand receives the button's text
            // rather than a separate parameter.
            var button = new GridButton()
                .Bind(BaseButton.DynamicButtonWidthProperty, nameof(DynamicButtonWidth), source: this)
                .Bind(BaseButton.StateProperty, nameof(BtnState), source: this)
                .Bind(Button.TextProperty, nameof(BtnText), source: this)
                .Bind(Button.CommandProperty, nameof(TapCommand), source: this)
                .Bind(Button.CommandParameterProperty, nameof(BtnText), source: this);

            var label = new TextLabel()
            .Bind(Label.TextProperty, nameof(LabelText), source: this);

            ColumnDefinitions = Columns.Define(Auto, Stars(1), Auto);

            var iconFrame = new Frames.IconFontFrame() { FrameButtonTextColor = Color.White }
            .Bind(Buttons.FrameButtons.FrameButton.FrameButtonTextProperty, nameof(IconText), source: this)
            .Bind(VisualElement.BackgroundColorProperty, nameof(IconBackgroundColor), source: this);

            AddChild(item: iconFrame, column: 0, row: 0);
            AddChild(item: label, column: 1, row: 0);
            AddChild(item: button, column: 2, row: 0);
        }
    }
}
