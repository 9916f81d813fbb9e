/*
 * Page title label in the medium font; the IsDisabled callback sets both its colour and IsEnabled,
 * so one bindable flag greys the header out and disables it together.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels {
    public class PageHeaderLabel : Label {
        /// <summary>
        /// Defaults to false, and the callback runs only when the value changes, so the
        /// constructor's normal title colour holds until IsDisabled is first set to true.
        /// </summary>
        public static BindableProperty IsDisabledProperty =
            BindableProperty.Create( nameof(IsDisabled), typeof(bool), typeof(PageHeaderLabel), false,
                propertyChanged: IsDisabledPropertyChanged );
        public PageHeaderLabel() {
            this.CenterExpandVertical().DynamicResources(
                ( FontFamilyProperty, BaseFonts.DefaultMedium ),
                ( FontSizeProperty, BaseLayouts.PageTitleFontSize ),
                ( TextColorProperty, BaseColorResources.PageHeaderTitleColor ) );
        }

        public bool IsDisabled {
            get => (bool) GetValue( IsDisabledProperty );
            set {
                if ( IsDisabled == value )
                    return;
                SetValue( IsDisabledProperty, value );
                OnPropertyChanged( nameof(IsDisabled) );
            }
        }

        private static void IsDisabledPropertyChanged( BindableObject bindable, object oldValue, object newValue ) {
            if ( !( bindable is PageHeaderLabel pageHeaderLabel ) ) return;

            // The link runs one way only: setting IsEnabled directly leaves IsDisabled and the
            // colour unchanged.
            if ( (bool) newValue ) {
                pageHeaderLabel.DynamicResource( TextColorProperty, "DisabledPageHeaderTitleColor" );
                pageHeaderLabel.IsEnabled = false;
            }
            else {
                pageHeaderLabel.DynamicResource( TextColorProperty, BaseColorResources.PageHeaderTitleColor );
                pageHeaderLabel.IsEnabled = true;
            }
        }
    }
}
