using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels {
    /// <summary>
    /// Body text block whose height follows its row count; the font, size, margin and colour come
    /// from theme resources, and the row height that Rows multiplies too.
    /// </summary>
    public class ContentBlockLabel : Label {
        public ContentBlockLabel( string text ) : this() {
            Text = text;
        }

        public ContentBlockLabel() {
            this.DynamicResources(
                (Label.FontFamilyProperty, BaseFonts.DefaultRegular),
                (Label.FontSizeProperty, BaseFonts.ContentBlockLabelTextFontSize),
                (MarginProperty, BaseLayouts.ContentBlockMargin),
                (TextColorProperty,BaseColorResources.ContentBlockLabelColor) );
        }

        /// <summary>
        ///     Backing BindableProperty for the <see cref="Rows" /> property.
        /// </summary>
        public static readonly BindableProperty RowsProperty =
            BindableProperty.Create( nameof(Rows), typeof(int), typeof(ContentBlockLabel),
                propertyChanged: RowsPropertyChanged );

        public int Rows {
            get => (int) GetValue( RowsProperty );
            set {
                if ( Rows == value )
                    return;

                SetValue( RowsProperty, value );
                OnPropertyChanged( nameof(Rows) );
            }
        }

        /// <summary>
        /// Sets HeightRequest to the themed row height times Rows. For example, a row height of 20
        /// and Rows of 3 gives 60. Rows of 0 gives a height of 0. The theme resource must hold a
        /// double, or the cast fails.
        /// </summary>
        private static void RowsPropertyChanged( BindableObject bindable, object oldValue, object newValue ) {
            // Runs only for ContentBlockLabel instances. Any other bindable is ignored.
            if ( !( bindable is ContentBlockLabel self ) ) return;

            self.HeightRequest =
                (double) Xamarin.Forms.Application.Current.Resources[BaseLayouts.ContentBlockLabelRowHeight] *
                (int) newValue;
        }
    }
}
