/*
 * Span for informational text whose colour, font family and size follow dynamic resources, so they
 * update whenever those resources change.
 */
using System;
using Cyvirex.Constants;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Markup;

namespace Cyvirex.Templates.Spans
{
    public class SpanLabel : Span
	{
		public SpanLabel() : base()
		{
            this.DynamicResources
            (
                (Label.TextColorProperty, BaseColorResources.InfoLabelColor),
                (Label.FontFamilyProperty, BaseFonts.DefaultRegular),
                (Label.FontSizeProperty, BaseFonts.InfoTextFontSize)
            );
        }
    }
}
