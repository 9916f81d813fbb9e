/*
 * Entry that, each time it loses focus, parses its text as an int and passes it to the
 * EntryValidationService resolved from Startup, together with its bounds, id and name. MinVal and
 * MaxVal default to -1 and, like EntryId and EntryName, reach the service unchanged. The handler
 * is attached once in the constructor and stays attached for the instance's lifetime.
 */
using Cyvirex.DependencyInjection;
using Cyvirex.Renderers;
using Cyvirex.Services.EntryValidationServices;
using Xamarin.Forms;

namespace Cyvirex.Templates.Entries.NumberEntries
{
    /// <summary>
    /// Number entry that, when it loses focus, has its value checked against MinVal and MaxVal;
    /// the check runs only while IsValidatable is true.
    /// </summary>
    public class NumberEntry : BorderlessEntry
    {
        public static readonly BindableProperty EntryIdProperty =
            BindableProperty.Create(nameof(EntryId), typeof(string), typeof(NumberEntry));

        public static readonly BindableProperty EntryNameProperty =
            BindableProperty.Create(nameof(EntryName), typeof(string), typeof(NumberEntry));

        public static readonly BindableProperty IsValidatableProperty =
            BindableProperty.Create(nameof(IsValidatable), typeof(bool), typeof(NumberEntry), false);

        public static readonly BindableProperty MaxValProperty =
            BindableProperty.Create(nameof(MaxVal), typeof(int), typeof(NumberEntry), -1);

        public static readonly BindableProperty MinValProperty =
            BindableProperty.Create(nameof(MinVal), typeof(int), typeof(NumberEntry), -1);

        public NumberEntry()
        {
            Unfocused += OnUnfocused;
        }

        /// <summary>
        /// Each property here is a bindable property whose setter returns early on an equal value,
        /// then stores the value and raises PropertyChanged under the property's own name.
        /// </summary>
        public string EntryId
        {
            get => (string)GetValue(EntryIdProperty);
            set
            {
                if (string.Equals(EntryId, value)) return;
                SetValue(EntryIdProperty, value);
                OnPropertyChanged();
            }
        }

        public string EntryName
        {
            get => (string)GetValue(EntryNameProperty);
            set
            {
                if (string.Equals(EntryName, value)) return;
                SetValue(EntryNameProperty, value);
                OnPropertyChanged();
            }
        }

        public bool IsValidatable
        {
            get => (bool)GetValue(IsValidatableProperty);
            set
            {
                if (IsValidatable == value) return;
                SetValue(IsValidatableProperty, value);
                OnPropertyChanged();
            }
        }

        public int MaxVal
        {
            get => (int)GetValue(MaxValProperty);
            set
            {
                if (MaxVal == value) return;
                SetValue(MaxValProperty, value);
                OnPropertyChanged();
            }
        }

        public int MinVal
        {
            get => (int)GetValue(MinValProperty);
            set
            {
                if (MinVal == value) return;
                SetValue(MinValProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The service skips its checks when told the value is already validated, so a row that is
        /// not validatable passes true. Blank or non-numeric text is checked as 0.
        /// </summary>
        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            // The bool result is ignored, so text that int.TryParse rejects, such as "12.5" or a
            // number past int.MaxValue, is checked as 0.
            int.TryParse(Text, out var value);
            // The service is looked up on every unfocus, and the returned task is not awaited, so
            // the handler returns before the check completes.
            Startup.GetService<EntryValidationService>()
                .CheckValueAsync(!IsValidatable, EntryId, MinVal, MaxVal, value, EntryName);
        }
    }
}
