/*
 * View model of the calculator tab. Each key press appends its token to one StringBuilder, which
 * is reformatted for display and copied into Equation. Delete and clear also work on that builder.
 * Evaluating hands a copy to BasicCalculatorService and shows the result in Answer. The favourite
 * star colour is read at construction and at each appearance, and the star command flips it.
 */
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Constants;
using Cyvirex.DependencyInjection;
using Cyvirex.Helpers.Command;
using Cyvirex.ViewModels.Base;
using Extensions;
using Services.AppConfigServices;
using Services.CalculatorServices;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using MenuItem = Enums.MenuItem;

namespace Views.ArithmeticCalculator
{
    /// <summary>
    /// Keys append to the equation, which is shown with thousands separators; "=" evaluates it.
    /// </summary>
    public class ArithmeticCalculatorPageViewModel : BaseViewModel
    {
        private readonly AppConfigService _appConfigService;
        private readonly BasicCalculatorService _basicCalculatorService;
        /// <summary>
        /// The display text is read back from this builder after EquationPrettier runs on it, so
        /// edits and evaluation both see that formatted text.
        /// </summary>
        private readonly StringBuilder _equation = new StringBuilder();

        private string _answer;
        /// <summary>
        /// Starting size; GetAnswer sets 35 or 50 depending on the answer's length.
        /// </summary>
        private double _answerFontSize = 50;
        private string _equationText;
        private Color _favoriteBtnTextColor;

        #region private methods

        private void CalculatorButtonTapped(string token)
        {
            // A second decimal point in the current number is ignored: the last separator before
            // the caret is then the number's own ".".
            if (token == ".")
            {
                var text = _equation.ToString();
                // With '+' and '.' among the separators, "12.5+3" has '+' as its last match, so a
                // point is added. In "12.5" the last match is the '.', so the tap is dropped.
                var lastSeparator = text.LastIndexOfAny(_basicCalculatorService.ArithmeticSeparators);
                if (lastSeparator >= 0 && text[lastSeparator] == '.')
                    return;
            }

            _equation.Append(token);
            ShowEquation();
        }

        private void DeleteEquation()
        {
            // Delete on an empty equation does nothing, so Length never goes below zero.
            if (_equation.Length == 0)
                return;

            _equation.Length--;
            ShowEquation();
        }

        private void AllClear()
        {
            _equation.Clear();
            Equation = string.Empty;
            Answer = string.Empty;
        }

        private async Task GetAnswer()
        {
            // Calculate rewrites the builder it gets into mXparser syntax, so it gets a copy.
            var answer = await _basicCalculatorService.Calculate(new StringBuilder(_equation.ToString()));

            // An answer longer than 12 characters shrinks the font: a 13-character answer shows at
            // 35, a 12-character one at 50.
            AnswerFontSize = answer.Length > 12 ? 35 : 50;
            Answer = answer;
        }

        private void ShowEquation()
        {
            _basicCalculatorService.EquationPrettier(_equation);
            Equation = _equation.ToString();
        }

        /// <summary>
        /// The star press; the returned flag becomes the star colour through ToFavoriteColor.
        /// </summary>
        private void ManipulateFavorite() =>
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.ArithmeticCalculator).ToFavoriteColor();

        /// <summary>
        /// The page is a kept tab, so the star is refreshed each time it shows.
        /// </summary>
        public override void OnAppearing() =>
            FavoriteBtnTextColor = _appConfigService.ManipulateFavoriteCalculators(MenuItem.ArithmeticCalculator, checkIfFavorite: true).ToFavoriteColor();

        #endregion private methods

        #region commands

        public ICommand AllClearCmd { get; }

        public ICommand CalculatorButtonTappedCmd { get; }

        public ICommand DeleteEquationCmd { get; }

        public IAsyncCommand GetAnswerCmd { get; }

        public ICommand ManipulateFavoriteCmd { get; }

        #endregion commands

        #region props

        public string Answer
        {
            get => _answer;
            set
            {
                // Ordinal comparison: only a different text raises PropertyChanged.
                if (string.Equals(_answer, value, System.StringComparison.Ordinal))
                    return;
                _answer = value;
                OnPropertyChanged();
            }
        }

        public double AnswerFontSize
        {
            get => _answerFontSize;
            set
            {
                if (_answerFontSize == value)
                    return;
                _answerFontSize = value;
                OnPropertyChanged();
            }
        }

        public string Equation
        {
            get => _equationText;
            set
            {
                if (string.Equals(_equationText, value, System.StringComparison.Ordinal))
                    return;
                _equationText = value;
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

        #endregion props

        #region constructor

        /// <summary>
        /// Services come from Startup's container instead of constructor parameters. Calling
        /// OnAppearing at the end sets the star colour before the page first shows.
        /// </summary>
        public ArithmeticCalculatorPageViewModel()
        {
            _appConfigService = Startup.GetService<AppConfigService>();
            _basicCalculatorService = Startup.GetService<BasicCalculatorService>();

            AllClearCmd = new Command(AllClear);
            CalculatorButtonTappedCmd = new Command<string>(CalculatorButtonTapped);
            DeleteEquationCmd = new Command(DeleteEquation);
            // GetAnswer awaits the calculator service, so it needs an asynchronous command.
            GetAnswerCmd = new AsyncSingleCommand(GetAnswer);
            ManipulateFavoriteCmd = new Command(ManipulateFavorite);

            OnAppearing();
        }

        #endregion constructor
    }
}
