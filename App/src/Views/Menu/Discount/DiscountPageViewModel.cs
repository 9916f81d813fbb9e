/*
 * Runs a discount calculator on the shared keypad base class. The keypad edits SelectedValue,
 * which this class routes to the original price, the discount or the added tax, and it
 * recalculates after every write. Calculate takes saved = price · discount / 100 and final =
 * (price − saved) · (1 + tax / 100), so the tax is applied after the discount. SelectField records
 * which field the keypad targets and colours that field orange and the others with the label
 * colour. All inputs start as "0" and AllClear puts them back.
 */
using System;
using System.Windows.Input;
using Constants;
using Cyvirex.DependencyInjection;
using Enums;
using Extensions;
using Services.AppConfigServices;
using Xamarin.Forms;
using MenuItem = Enums.MenuItem;

namespace Views.Menu.Discount
{
    /// <summary>
    /// The keypad types into the selected field; amount saved and final price follow every key.
    /// </summary>
    public class DiscountPageViewModel : KeypadFieldViewModel
    {
        private readonly AppConfigService _appConfigService;
        /// <summary>
        /// The constructor sets this to OriginalPrice, so the keypad always has a target from the
        /// start.
        /// </summary>
        private DiscountEntity _selectedField;

        private string _addedTax = "0";
        private Color _addedTaxColor;
        private string _amountSaved = "0";
        private string _discount = "0";
        private Color _discountColor;
        private Color _favoriteBtnTextColor;
        private string _finalPrice = "0";
        private string _originalPrice = "0";
        private Color _originalPriceColor;

        #region private methods

        /// <summary>
        /// Looks the colour up on every selection, so the resources in effect at that moment are
        /// used.
        /// </summary>
        private static Color ResourceColor(string key) => (Color)Application.Current.Resources[key];

        protected override string SelectedValue
        {
            // Any field other than OriginalPrice or Discount reads AddedTax.
            get => _selectedField switch
            {
                DiscountEntity.OriginalPrice => OriginalPrice,
                DiscountEntity.Discount => Discount,
                _ => AddedTax
            };
            set
            {
                switch (_selectedField)
                {
                    case DiscountEntity.OriginalPrice: OriginalPrice = value; break;
                    case DiscountEntity.Discount: Discount = value; break;
                    default: AddedTax = value; break;
                }
                // Recalculates after every keypad write, even when the text did not change.
                Calculate();
            }
        }

        private void Calculate()
        {
            var price = Parse(OriginalPrice);
            // With price 200 and discount 15, saved is 200 · 15 / 100 = 30.
            var saved = price * Parse(Discount) / 100;

            AmountSaved = Format(saved);
            // Continuing the example with an 8 % tax gives (200 − 30) · 1.08 = 183.6.
            FinalPrice = Format((price - saved) * (1 + Parse(AddedTax) / 100));
        }

        private void SelectField(DiscountEntity discountEntity)
        {
            _selectedField = discountEntity;

            var selected = ResourceColor(AppColorResources.AdaptiveOrange);
            var other = ResourceColor(AppColorResources.AdaptiveLabelColor);
            // Exactly one field is orange, because each colour is set from the same comparison.
            OriginalPriceColor = discountEntity == DiscountEntity.OriginalPrice ? selected : other;
            DiscountColor = discountEntity == DiscountEntity.Discount ? selected : other;
            AddedTaxColor = discountEntity == DiscountEntity.AddedTax ? selected : other;
        }

        private void AllClear()
        {
            // The chained assignment notifies each field, and Calculate brings the saved amount
            // and the final price back to zero; the selected field stays as it was.
            OriginalPrice = Discount = AddedTax = "0";
            Calculate();
        }

        /// <summary>
        /// The returned value of the toggle is turned into the favourite button's colour.
        /// </summary>
        private void ManipulateFavorite() =>
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.Discount).ToFavoriteColor();

        #endregion private methods

        #region commands

        public ICommand AllClearCmd { get; }

        public ICommand ManipulateFavoriteCmd { get; }

        public ICommand SelectFieldCmd { get; }

        #endregion commands

        #region props

        public string AddedTax
        {
            get => _addedTax;
            set
            {
                if (string.Equals(_addedTax, value, StringComparison.Ordinal))
                    return;
                _addedTax = value;
                OnPropertyChanged();
            }
        }

        public Color AddedTaxColor
        {
            get => _addedTaxColor;
            set
            {
                if (_addedTaxColor == value)
                    return;
                _addedTaxColor = value;
                OnPropertyChanged();
            }
        }

        public string AmountSaved
        {
            get => _amountSaved;
            set
            {
                if (string.Equals(_amountSaved, value, StringComparison.Ordinal))
                    return;
                _amountSaved = value;
                OnPropertyChanged();
            }
        }

        public string Discount
        {
            get => _discount;
            set
            {
                if (string.Equals(_discount, value, StringComparison.Ordinal))
                    return;
                _discount = value;
                OnPropertyChanged();
            }
        }

        public Color DiscountColor
        {
            get => _discountColor;
            set
            {
                if (_discountColor == value)
                    return;
                _discountColor = value;
                OnPropertyChanged();
            }
        }

        public Color FavoriteBtnTextColor
        {
            get => _favoriteBtnTextColor;
            set
            {
                if (_favoriteBtnTextColor == value)
                    return;
                _favoriteBtnTextColor = value;
                OnPropertyChanged();
            }
        }

        public string FinalPrice
        {
            get => _finalPrice;
            set
            {
                if (string.Equals(_finalPrice, value, StringComparison.Ordinal))
                    return;
                _finalPrice = value;
                OnPropertyChanged();
            }
        }

        public string OriginalPrice
        {
            get => _originalPrice;
            set
            {
                if (string.Equals(_originalPrice, value, StringComparison.Ordinal))
                    return;
                _originalPrice = value;
                OnPropertyChanged();
            }
        }

        public Color OriginalPriceColor
        {
            get => _originalPriceColor;
            set
            {
                if (_originalPriceColor == value)
                    return;
                _originalPriceColor = value;
                OnPropertyChanged();
            }
        }

        #endregion props

        #region constructor

        public DiscountPageViewModel()
        {
            _appConfigService = Startup.GetService<AppConfigService>();

            AllClearCmd = new Command(AllClear);
            ManipulateFavoriteCmd = new Command(ManipulateFavorite);
            SelectFieldCmd = new Command<DiscountEntity>(SelectField);

            // Selecting a field here also sets all three field colours; without it they would keep
            // their defaults.
            SelectField(DiscountEntity.OriginalPrice);
            // Called with checkIfFavorite: true, so the button starts in the stored favourite
            // state.
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.Discount, checkIfFavorite: true).ToFavoriteColor();
        }

        #endregion constructor
    }
}
