/*
 * Evaluates calculator equations typed in display notation and formats numbers for display.
 * Calculate rewrites the caller's builder into mXparser syntax, evaluates it, and formats the
 * result with thousands separators. A NaN result shows an alert and yields an empty string. The
 * formatting keeps as many decimal digits as each number was written with.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Cyvirex.Services.CrashServices;
using Cyvirex.Services.NavigationServices;
using org.mariuszgromada.math.mxparser;

namespace Services.CalculatorServices
{
    public class BasicCalculatorService
    {
        private readonly CrashService _crashService;
        private readonly NavigationService _navigationService;

        /// <summary>
        /// Static, so every instance shares the regex, and each constructor replaces it. It matches
        /// unsigned numbers such as 1234 or 1234.56.
        /// </summary>
        private static Regex _equationPrettierRegex;


        public BasicCalculatorService(CrashService crashService, NavigationService navigationService)
        {
            _crashService = crashService;
            _equationPrettierRegex = new Regex(@"[0-9]+(?:\.[0-9]+)?", RegexOptions.Compiled);
            _navigationService = navigationService;
            // The property is get-only and still null here, so ??= always assigns. The list holds
            // the display operators 'x' and '÷' as well as '/'.
            ArithmeticSeparators ??= new[] { '+', '-', 'x', '÷', '/', '.', '(', ')', '^', '√' };
        }


        public char[] ArithmeticSeparators { get; }


        public async Task<string> Calculate(StringBuilder dirtyEquation, int decimalPlacesShown = 0)
        {
            var equationToBeResolved =
                SanitizeEquation(dirtyEquation);

            var expression = new Expression(equationToBeResolved);
            // mXparser returns NaN for an expression it cannot parse or evaluate.
            var result = expression.calculate();

            if (!double.IsNaN(result))
            {
                // The result is turned into text with the invariant culture, the equation's own
                // format, before being reformatted.
                return EquationPrettier(result.ToString(CultureInfo.InvariantCulture));
            }

            await _navigationService.ShowAlertPopupAsync("Invalid equation", "The equation you entered is invalid. Please check it again", "OK", "");
            return string.Empty;
        }


        private string EquationPrettier(string equation)
        {
            try
            {
                // Existing commas are removed first so that already formatted text can be
                // formatted again.
                return _equationPrettierRegex.Replace(equation.Replace(",", ""),
                    match =>
                    {
                        var decimalValue = decimal.Parse(match.Value, CultureInfo.InvariantCulture);
                        // In decimal.GetBits, element 3 holds the scale in bits 16–23, and index 2
                        // of its low-first bytes is that scale. For example, "1234.50" has scale
                        // 2, which gives format "N2" and "1,234.50", while "1234567" gives
                        // "1,234,567".
                        var numberOfDecimalDigitsToShow = BitConverter.GetBytes(decimal.GetBits(decimalValue)[3])[2];
                        return decimalValue.ToString($"N{numberOfDecimalDigitsToShow}", CultureInfo.InvariantCulture);
                    });
            }
            catch (Exception e)
            {
                // The crash report is not awaited, and any formatting failure yields an empty
                // string.
                _crashService.RegisterCrash($"{nameof(BasicCalculatorService)}.{nameof(EquationPrettier)}()", e)
                    .ConfigureAwait(false);
                return "";
            }
        }

        /// <summary>
        ///     Make equation prettier to displayed in the equation screen
        ///     xxxxxxx.xx => x,xxx,xxx.xx
        /// </summary>
        /// <param name="equation"></param>
        public void EquationPrettier(StringBuilder equation)
        {
            // Rewrites the caller's builder in place with the formatted text.
            var formattedEquation = EquationPrettier(equation.ToString());
            equation.Clear();
            equation.Append(formattedEquation);
        }

        private string SanitizeEquation(StringBuilder dirtyEquation)
        {
            // Mutates the caller's builder as well as returning its text. For example, "1,200x3"
            // becomes "1200*3", and "sin⁻¹(1)" becomes "asin(1)".
            dirtyEquation.Replace(",", "");
            dirtyEquation.Replace('x', '*');
            dirtyEquation.Replace('÷', '/');
            dirtyEquation.Replace("sin⁻¹", "asin");
            dirtyEquation.Replace("cos⁻¹", "acos");
            dirtyEquation.Replace("tan⁻¹", "atan");
            return dirtyEquation.ToString();
        }
    }
}
