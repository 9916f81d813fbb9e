/*
 * A padded two-column row that shows a bullet character beside a text label. Its Text property
 * forwards each change to the right-hand label through the property-changed callback.
 */
using System;

using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Cyvirex.Templates.Labels
{
	public class ContentBlockBulletLabel : Grid
	{
		public ContentBlockBulletLabel()
		{
			this.DynamicResource(View.MarginProperty, Constants.BaseLayouts.ContentBlockBulletLabelMargin);
			this.Padding(0, 5);

			// Star widths of 1 and 14 give the bullet one fifteenth of the row and the text the
			// rest.
			ColumnDefinitions = Columns.Define(Stars(1), Stars(14));
			RowDefinitions = Rows.Define(Auto);

			symbolLabel.Text = "\u2022";

			// Here Text is still its default "Default". Later changes reach textLabel only
			// through TextPropertyChanged.
			textLabel.Text = Text;

			Children.Add(symbolLabel, 0, 0);
			Children.Add(textLabel, 1, 0);
		}

		/// <summary>
		/// Field initializers run before the constructor body, so both labels already exist when
		/// the constructor fills and adds them.
		/// </summary>
		public InfoLabel symbolLabel = new InfoLabel();
		public InfoLabel textLabel = new InfoLabel();

		public static readonly BindableProperty TextProperty =
			BindableProperty.Create(
				nameof(Text),
				typeof(string),
				typeof(ContentBlockBulletLabel),
				"Default",
				BindingMode.TwoWay,
				null,
				TextPropertyChanged);

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set
			{
				// The comparison is ordinal, so a change of case alone still counts as a change.
				if (string.Equals(Text, value, StringComparison.Ordinal))
					return;

				SetValue(TextProperty, value);
				OnPropertyChanged();
			}
		}

		static void TextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			if (bindable is ContentBlockBulletLabel bulletLabel)
				bulletLabel.textLabel.Text = newValue?.ToString();
		}
	}
}
