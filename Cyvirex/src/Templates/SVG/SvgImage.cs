/*
 * Cached SVG image that recolours its drawing by filling FFImageLoading's ReplaceStringMap, which
 * swaps matching strings in the SVG text before rendering. Two independent pairs drive it:
 * ColorToChange with SvgColor for one colour, and ColorToChangeCollection with SvgColorCollection
 * for several. In each pair only the second property has a change handler, so the text to find
 * must be set before the replacement; changing the search side alone rebuilds nothing. Each
 * handler replaces the whole map, so whichever pair fired last wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using RawColor = System.Drawing.Color;

namespace Cyvirex.Templates.SVG
{
    public class SvgImage : SvgCachedImage
    {
        public SvgImage()
        {
            BitmapOptimizations = true;
            DownsampleToViewSize = true;
        }

        #region Bindable SVG color changer for single color

        public static readonly BindableProperty ColorToChangeProperty =
           BindableProperty.Create(nameof(ColorToChange), typeof(string), typeof(SvgImage));

        public string ColorToChange
        {
            get => GetValue(ColorToChangeProperty) as string;
            set
            {
                if (string.Equals(ColorToChange, value, StringComparison.Ordinal))
                    return;

                SetValue(ColorToChangeProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty SvgColorProperty = BindableProperty.Create(
          nameof(SvgColor),
          typeof(Color),
          typeof(SvgImage),
          propertyChanged: HandleSvgColorChangedPropertyChanged);

        public Color SvgColor
        {
            get => (Color)GetValue(SvgColorProperty);
            set
            {
                if (SvgColor == value)
                    return;

                SetValue(SvgColorProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Runs only when SvgColor actually changes; SvgColor is a struct and can't be null, so the
        /// null check covers ColorToChange alone.
        /// </summary>
        static void HandleSvgColorChangedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (SvgImage)bindable;

            // Throws when SvgColor changes while ColorToChange is still null, so ColorToChange
            // must be set or bound first.
            if (control.ColorToChange == null)
            {
                throw new InvalidOperationException("ColorToChange or SvgColor properties should not be null");
            }

            // The key is matched as written, so ColorToChange must use the exact text found in the
            // SVG; the value comes from ToHex, which includes alpha, e.g. "#FFFF0000" for opaque
            // red.
            control.ReplaceStringMap = new Dictionary<string, string> { { control.ColorToChange, control.SvgColor.ToHex() } };
        }
        #endregion

        #region Bindable SVG color changer for multiple colors

        public static readonly BindableProperty ColorToChangeCollectionProperty =
            BindableProperty.Create(nameof( ColorToChangeCollection), typeof(IEnumerable<string>), typeof(SvgImage));

        public IEnumerable<string> ColorToChangeCollection
        {
            get => GetValue(ColorToChangeCollectionProperty) as IEnumerable<string>;
            set
            {
                if (Equals(ColorToChangeCollection, value))
                    return;

                SetValue(ColorToChangeCollectionProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty SvgColorCollectionProperty = BindableProperty.Create(
          nameof(SvgColorCollection), typeof(IEnumerable<string>), typeof(SvgImage),
          propertyChanged: HandleSvgColorCollectionPropertyChanged);

        public IEnumerable<string> SvgColorCollection
        {
            get => GetValue(SvgColorCollectionProperty) as IEnumerable<string>;
            set
            {
                if (Equals(SvgColorCollection, value))
                    return;

                SetValue(SvgColorCollectionProperty, value);
                OnPropertyChanged();
            }
        }

        static void HandleSvgColorCollectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var newMap = new Dictionary<string, string>();

            var control = (SvgImage)bindable;

            // A still-null list means the pair is incomplete, so the current map is left untouched
            // instead of failing.
            if (control.ColorToChangeCollection == null || control.SvgColorCollection == null)
                return;

            // Pairing is positional, so the counts must match: three colours to find need three
            // replacements.
            if (control.ColorToChangeCollection.Count() != control.SvgColorCollection.Count())
            {
                throw new InvalidOperationException("ColorToChangeCollection's count should match SvgColorCollection's count");
            }

            // Zips by index, e.g. ["#000", "#fff"] with ["#f00", "#0f0"] maps #000 to #f00 and
            // #fff to #0f0.
            for (int i = 0; i < control.ColorToChangeCollection.Count(); i++)
            {
                // Dictionary.Add throws ArgumentException when ColorToChangeCollection repeats a
                // value, so the strings to find must be distinct.
                newMap.Add(control.ColorToChangeCollection.ElementAt(i), control.SvgColorCollection.ElementAt(i));
            }

            control.ReplaceStringMap = newMap;
        }

        #endregion
    }
}
