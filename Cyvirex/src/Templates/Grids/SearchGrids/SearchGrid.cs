/*
 * Builds a search bar around a text entry. The entry's text stays in two-way sync with EntryText,
 * and its placeholder comes from PlaceholderText. Its Search return key runs the command at
 * BtnCommandAsync with EntryText as the parameter. On iOS the entry is wrapped in a rounded,
 * bordered frame styled from dynamic resources; on other platforms the bare entry goes into the
 * grid. Each setter returns early on an equal value, so repeating a value raises no change
 * notification.
 */
using Cyvirex.Constants;
using Cyvirex.Templates.Buttons;
using Cyvirex.Templates.Buttons.BaseButtons;
using Cyvirex.Templates.Entries;
using Cyvirex.Templates.Grids.BaseGrids;
using System.Windows.Input;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;
using Xamarin.CommunityToolkit.Markup;
using Cyvirex.Extensions;
using Cyvirex.Templates.Frames;
using System;

namespace Cyvirex.Templates.Grids.SearchGrids
{
    public class SearchGrid : BaseGrid
    {
        public int DefaultValueInt
        {
            get
            {

                return (int)GetValue(DefaultValueIntProperty);
            }

            set
            {
                // Ints compare by value, and 0 is the registered default, so assigning 0 to a new
                // grid does nothing.
                if (DefaultValueInt == value) return;
                SetValue(DefaultValueIntProperty, value);
                OnPropertyChanged();
            }
        }

        public string EntryId
        {
            get
            {

                return (string)GetValue(EntryIdProperty);
            }

            set
            {
                // With two string operands, == compares contents ordinally, the same as the
                // explicit Ordinal checks in the other setters, and null equals null.
                if (EntryId == value) return;
                SetValue(EntryIdProperty, value);
                OnPropertyChanged();
            }
        }

        public string EntryName
        {
            get
            {

                return (string)GetValue(EntryNameProperty);
            }

            set
            {
                // The ordinal comparison is case-sensitive, so changing "abc" to "ABC" still
                // stores the new value and notifies.
                if (string.Equals(EntryName, value, StringComparison.Ordinal)) return;
                SetValue(EntryNameProperty, value);
                OnPropertyChanged();
            }
        }

        public string EntryText
        {
            get
            {

                return (string)GetValue(EntryTextProperty);
            }

            set
            {
                if (string.Equals(EntryText, value, StringComparison.Ordinal)) return;
                SetValue(EntryTextProperty, value);
                OnPropertyChanged();
            }
        }

        public string PlaceholderText
        {
            get
            {

                return (string)GetValue(PlaceholderTextProperty);
            }

            set
            {
                if (string.Equals(PlaceholderText, value, StringComparison.Ordinal)) return;
                SetValue(PlaceholderTextProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// These properties default to two-way binding, so a binding declared without a mode also
        /// pushes values set on the grid back to its source.
        /// </summary>
        public static readonly BindableProperty DefaultValueIntProperty =
            BindableProperty.Create(
                nameof(DefaultValueInt),
                typeof(int),
                typeof(SearchGrid),
                defaultValue:0,
               defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty EntryIdProperty =
            BindableProperty.Create(
                nameof(EntryId),
                typeof(string),
                typeof(SearchGrid),
               defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty EntryNameProperty =
            BindableProperty.Create(
                nameof(EntryName),
                typeof(string),
                typeof(SearchGrid),
               defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty EntryTextProperty =
            BindableProperty.Create(
                nameof(EntryText),
                typeof(string),
                typeof(SearchGrid),
               defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// This one is one-way because the placeholder only flows from the source into the entry.
        /// </summary>
        public static readonly BindableProperty PlaceholderTextProperty =
            BindableProperty.Create(
                nameof(PlaceholderText),
                typeof(string),
                typeof(SearchGrid),
               defaultBindingMode: BindingMode.OneWay);

        public SearchGrid()
        {
            // Column spacing, height and padding come from dynamic resources, so they follow later
            // changes to those resource entries.
            this.CenterExpandVertical()
                .DynamicResources(
                (Grid.ColumnSpacingProperty, BaseLayouts.GridTemplateColumnSpacing),
                (HeightRequestProperty, BaseLayouts.DefaultGridHeight),
                (PaddingProperty, BaseLayouts.BaseGridPadding)
                );

            // ReturnType.Search shows a search key, and pressing it executes ReturnCommand. Text
            // is two-way, so typing updates EntryText and assigning EntryText updates the entry.
            Entry searchEntry = new TextEntry()
            {
                BackgroundColor = Color.Transparent,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Keyboard = Keyboard.Text,
                ReturnType = ReturnType.Search,
                ClearButtonVisibility = ClearButtonVisibility.WhileEditing
            }.Bind(Entry.PlaceholderProperty, source: this, path: "PlaceholderText")
            .Bind(Entry.TextProperty, source: this, path: "EntryText", mode: BindingMode.TwoWay)
            .Bind(Entry.ReturnCommandProperty, source: this, path: "BtnCommandAsync")
            .Bind(Entry.ReturnCommandParameterProperty, source: this, path: "EntryText", mode: BindingMode.TwoWay);

            // Margin (0,8) leaves 8 units above and below the frame, and Padding (10,0) leaves 10
            // units left and right of the entry inside it.
            Frame entryFrame = new Frame()
            {
                Content = searchEntry,
                HasShadow = false,
                Margin = new Thickness(0,8),
                Padding = new Thickness(10,0)
            }.DynamicResources(
                (Frame.CornerRadiusProperty, BaseLayouts.EntryFrameCornerRadius),
                (VisualElement.BackgroundColorProperty,BaseColorResources.EntryFrameBackgroundColor),
                (Frame.BorderColorProperty,BaseColorResources.EntryFrameBorderColor));

            // A single column fixed at 300 units gives the search field that width whatever space
            // the grid has.
            ColumnDefinitions = Columns.Define(300);

            // Only one view is added: on iOS the frame, which already holds the entry as its
            // Content, and elsewhere the entry itself, so the entry is never given two parents.
            this.AddChild(Device.RuntimePlatform == Device.iOS ? (View)entryFrame : searchEntry, 0, 0, 1, 1);
        }
    }
}
