/*
 * Turns a bound Chart into a vertical list of rows, which ChartPropertyChanged rebuilds from
 * scratch each time a different Chart is set. Each row is a grid split one third to a caption and
 * two thirds to a bar area, and the bar's share of that area is the entry's value over the largest
 * value.
 */
using System.Linq;
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Cyvirex.Templates.Charts
{
    /// <summary>
    /// Draws Chart as one row per entry: its label and value text, and a bar whose length is the
    /// entry's share of the largest value. A new Chart redraws the rows.
    /// </summary>
    public class ChartView : StackLayout
    {
        /// <summary>
        /// The change callback runs only when the stored Chart changes, so editing the Entries of
        /// the Chart already set does not redraw the rows.
        /// </summary>
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(
            nameof(Chart), typeof(Chart), typeof(ChartView), null, propertyChanged: ChartPropertyChanged);

        public ChartView()
        {
            Spacing = 5;
        }

        public Chart Chart
        {
            get => (Chart)GetValue(ChartProperty);
            set
            {
                if (Equals(Chart, value)) return;
                SetValue(ChartProperty, value);
                OnPropertyChanged();
            }
        }

        private static void ChartPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not ChartView chartView) return;

            chartView.Children.Clear();
            // Entries is read once into a list so Max and the loop see the same items; a null
            // Chart, null Entries or no entries leave the view empty, because the rows were
            // cleared first.
            var entries = (newValue as Chart)?.Entries?.ToList();
            if (entries == null || entries.Count == 0) return;

            var max = entries.Max(entry => entry.Value);
            foreach (var entry in entries)
            {
                // With max 10 and an entry of 4, the bar columns are 4* and 6*, so the bar fills
                // 40% of the bar area. The 0.001 floor keeps both stars positive, so if every
                // value is 0, each bar fills half the area.
                chartView.Children.Add(new Grid
                {
                    ColumnDefinitions = Columns.Define(Stars(1), Stars(2)),
                    Children =
                    {
                        new Label { Text = $"{entry.Label} {entry.ValueLabel}".Trim() }
                            .DynamicResources(
                                (Label.FontFamilyProperty, BaseFonts.DefaultRegular),
                                (Label.TextColorProperty, BaseColorResources.LabelTextColor)),
                        new Grid
                        {
                            ColumnDefinitions = Columns.Define(Stars(Math.Max(entry.Value, 0.001)), Stars(Math.Max(max - entry.Value, 0.001))),
                            Children = { new BoxView { Color = entry.Color, HeightRequest = 12 }.CenterVertical() }
                        }.Column(1)
                    }
                });
            }
        }
    }
}
