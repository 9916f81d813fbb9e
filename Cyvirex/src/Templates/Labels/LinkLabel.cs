/*
 * Link-styled label whose text colour comes from one of three theme resources, chosen by IsEnabled
 * and IsImportant; the OnPropertyChanged override picks the colour again whenever either of them
 * changes.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels {
    public class LinkLabel : Label {
        /// <summary>
        ///     Backing BindableProperty for the <see cref="IsImportant" /> property.
        /// </summary>
        public static readonly BindableProperty IsImportantProperty =
            BindableProperty.Create( nameof(IsImportant), typeof(bool), typeof(LinkLabel) );

        /// <summary>
        /// Starts with the normal link colour, which matches the defaults of enabled and not
        /// important.
        /// </summary>
        public LinkLabel() {
            this.CenterExpandVertical().TextCenterVertical().DynamicResources(
                (FontFamilyProperty, BaseFonts.DefaultRegular),
                (FontSizeProperty, BaseFonts.LabelTextFontSize),
                (TextColorProperty, BaseColorResources.LinkLabelColor) );
        }

        public bool IsImportant {
            get => (bool) GetValue( IsImportantProperty );
            set {
                if ( IsImportant == value )
                    return;

                SetValue( IsImportantProperty, value );
                OnPropertyChanged( nameof(IsImportant) );
            }
        }

        /// <summary>
        /// The colour stays bound through DynamicResource, so swapping the resource key is enough
        /// and later theme changes still apply.
        /// </summary>
        protected override void OnPropertyChanged( string propertyName = null ) {
            base.OnPropertyChanged( propertyName );

            // All other property changes return here, so text or layout updates never reset the
            // colour.
            if ( propertyName != IsEnabledProperty.PropertyName && propertyName != IsImportantProperty.PropertyName )
                return;

            // Disabled takes priority over important: with IsEnabled false and IsImportant true,
            // the disabled colour is used.
            if ( IsEnabled )
                this.DynamicResource( TextColorProperty, IsImportant
                    ? BaseColorResources.LinkLabelImportantColor
                    : BaseColorResources.LinkLabelColor );
            else
                this.DynamicResource( TextColorProperty, BaseColorResources.LinkLabelDisabledColor );
        }
    }
}
