using System.Collections.Generic;
using Xamarin.Forms;

namespace Cyvirex.Templates.Charts
{
    /// <summary>
    /// Data shown by a ChartView: one entry per bar.
    /// </summary>
    public class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; }
    }

    public class ChartEntry
    {
        public ChartEntry(float value)
        {
            Value = value;
        }

        public Color Color { get; set; } = Color.Gray;

        public string Label { get; set; }

        public float Value { get; }

        public string ValueLabel { get; set; }
    }
}
