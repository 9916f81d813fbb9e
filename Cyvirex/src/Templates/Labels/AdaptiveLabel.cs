/*
 * A Label that steps its own FontSize up or down by DecrementBy as its LineCount changes, with
 * FontSizeLimit as a floor below which it only grows. Every setting is a bindable property, and
 * each wrapper setter returns early on an equal value before calling SetValue and raising a
 * notification named after the property. The only sizing logic is in the LineCount change
 * callback, so the font size moves only when LineCount is written.
 */
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels
{
    public class AdaptiveLabel : Label
    {
        /// <summary>
        /// OneWayToSource means values written here flow out to the bound source, not in from it.
        /// </summary>
        public static readonly BindableProperty CurrentFontSizeProperty =
            BindableProperty.Create(nameof(CurrentFontSize), typeof(double), typeof(AdaptiveLabel), null, BindingMode.OneWayToSource);

        public static readonly BindableProperty DecrementByProperty =
            BindableProperty.Create(nameof(DecrementBy), typeof(double), typeof(AdaptiveLabel), null, BindingMode.TwoWay);

        public static readonly BindableProperty FontSizeLimitProperty =
            BindableProperty.Create(nameof(FontSizeLimit), typeof(double), typeof(AdaptiveLabel), null, BindingMode.TwoWay);

        /// <summary>
        /// Each change of LineCount runs OnLineCountPropertyChanged, which is where FontSize is
        /// adjusted; OneWayToSource pushes the count outward to its binding.
        /// </summary>
        public static readonly BindableProperty LineCountProperty =
            BindableProperty.Create(nameof(LineCount), typeof(int), typeof(AdaptiveLabel), null, BindingMode.OneWayToSource, null, OnLineCountPropertyChanged);

        /// <summary>
        /// Line count that must be exceeded before the size is changed in the non-floor branch; it
        /// defaults to 2.
        /// </summary>
        public static readonly BindableProperty LineTriggerProperty =
            BindableProperty.Create(nameof(LineTrigger), typeof(int), typeof(AdaptiveLabel), 2, BindingMode.TwoWay);

        public static readonly BindableProperty ShouldAdjustFontSizeToFitWidthProperty =
            BindableProperty.Create(nameof(ShouldAdjustFontSizeToFitWidth), typeof(bool), typeof(AdaptiveLabel), false, BindingMode.TwoWay);

        public double CurrentFontSize
        {
            get { return (double)GetValue(CurrentFontSizeProperty); }
            set
            {
                // An equal value returns here, so SetValue and the extra notification are skipped.
                if (CurrentFontSize == value) return;
                SetValue(CurrentFontSizeProperty, value);
                OnPropertyChanged();
            }
        }

        //How much to reduce the font by with each line that is greater than the trigger
        public double DecrementBy
        {
            get { return (double)GetValue(DecrementByProperty); }
            set
            {
                if (DecrementBy == value) return;
                SetValue(DecrementByProperty, value);
                OnPropertyChanged();
            }
        }

        public double FontSizeLimit
        {
            get { return (double)GetValue(FontSizeLimitProperty); }
            set
            {
                if (FontSizeLimit == value) return;
                SetValue(FontSizeLimitProperty, value);
                OnPropertyChanged();
            }
        }

        public int LineCount
        {
            get { return (int)GetValue(LineCountProperty); }
            set
            {
                if (LineCount == value) return;
                SetValue(LineCountProperty, value);
                OnPropertyChanged();
            }
        }

        public int LineTrigger
        {
            get { return (int)GetValue(LineTriggerProperty); }
            set
            {
                if (LineTrigger == value) return;
                SetValue(LineTriggerProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ShouldAdjustFontSizeToFitWidth
        {
            get { return (bool)GetValue(ShouldAdjustFontSizeToFitWidthProperty); }
            set
            {
                if (ShouldAdjustFontSizeToFitWidth == value) return;
                SetValue(ShouldAdjustFontSizeToFitWidthProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Moves FontSize by one DecrementBy step per LineCount change. With DecrementBy 1,
        /// FontSizeLimit 12 and LineTrigger 2, at FontSize 16 a change from 2 to 3 lines gives 15,
        /// a change from 4 to 3 gives 17, and a change to 2 lines leaves 16. At FontSize 11, any
        /// change gives 12.
        /// </summary>
        static void OnLineCountPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is AdaptiveLabel adaptiveLabel)) return;

            // Below the floor the size grows whatever the counts are, so repeated changes climb
            // back to FontSizeLimit.
            if(adaptiveLabel.FontSize < adaptiveLabel.FontSizeLimit)
            {
                adaptiveLabel.FontSize += adaptiveLabel.DecrementBy;
            }
            else
            {
                int oldCount = (int)oldValue;
                int newCount = (int)newValue;
                if(newCount > adaptiveLabel.LineTrigger)
                {
                    if(oldCount < newCount)
                    {
                        if(newCount != 1)
                        {
                            adaptiveLabel.FontSize -= adaptiveLabel.DecrementBy;
                        }
                    }
                    else
                    {
                        // Reached when the count dropped but is still above the trigger, so the
                        // font grows back one step.
                        adaptiveLabel.FontSize += adaptiveLabel.DecrementBy;
                    }
                }
            }
        }
    }
}
