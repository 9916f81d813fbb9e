/*
 * Tappable span styled as a link from dynamic resources. The constructor attaches a tap gesture to
 * OnTapped, which runs TapCommand with TapCommandParam, so both are usually bound before the span
 * is shown.
 */
using System;
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Spans
{
	public class SpanLink : Span
	{
        public static readonly BindableProperty TapCommandParamProperty =
                BindableProperty.Create(nameof(TapCommandParam), typeof(object), typeof(SpanLink));

        /// <summary>
        /// Passed unchanged to TapCommand on each tap; null is allowed.
        /// </summary>
        public object TapCommandParam
        {
            get => GetValue(TapCommandParamProperty);
            set
            {
                if (Equals(TapCommandParam, value))
                    return;

                SetValue(TapCommandParamProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty TapCommandProperty =
          BindableProperty.Create(nameof(TapCommand), typeof(Command), typeof(SpanLink));

        public Command TapCommand
        {
            get => GetValue(TapCommandProperty) as Command;
            set
            {
                if (Equals(TapCommand, value))
                    return;

                SetValue(TapCommandProperty, value);
                OnPropertyChanged();
            }
        }
        public SpanLink() : base()
		{

            // The font family uses the literal key SemiBoldFont rather than a constant, so it must
            // match a key defined in the app's resources.
            this.DynamicResources
            (
                (Label.TextColorProperty, BaseColorResources.LinkLabelColor),
                (Label.FontFamilyProperty, "SemiBoldFont"),
                (Label.FontSizeProperty, BaseFonts.InfoTextFontSize)
            );

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += OnTapped;
            GestureRecognizers.Add(tapGesture);
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // With no command set, taps do nothing; Execute is called without checking CanExecute,
            // so the command itself must guard against running when disabled.
            TapCommand?.Execute(TapCommandParam);
        }
    }
}
