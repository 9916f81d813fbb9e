// Stands in for mXparser (org.mariuszgromada.math.mxparser): evaluates the calculator's expression
// text with a small recursive-descent parser. + - * / ^, brackets, unary minus, the prefix √,
// sin cos tan asin acos atan (radians), implied multiplication such as 2(3) or 2√9. NaN when the
// text is not a valid expression or a division by zero occurs. Like mXparser, + - * / work on the
// shortest decimal form of their operands and near-integer results are rounded, so 0.1+0.2 is 0.3.
using System;
using System.Globalization;

namespace org.mariuszgromada.math.mxparser
{
    public class Expression
    {
        readonly string _expressionString;
        int _pos;

        public Expression(string expressionString) => _expressionString = expressionString ?? string.Empty;

        public double calculate()
        {
            _pos = 0;
            try
            {
                SkipSpaces();
                if (_pos == _expressionString.Length) return double.NaN;
                var value = ParseSum();
                SkipSpaces();
                return _pos == _expressionString.Length ? AlmostIntRounding(value) : double.NaN;
            }
            catch (FormatException)
            {
                return double.NaN;
            }
        }

        double ParseSum()
        {
            var value = ParseProduct();
            while (true)
            {
                SkipSpaces();
                if (Accept('+')) value = Apply(value, '+', ParseProduct());
                else if (Accept('-')) value = Apply(value, '-', ParseProduct());
                else return value;
            }
        }

        double ParseProduct()
        {
            var value = ParseUnary();
            while (true)
            {
                SkipSpaces();
                if (Accept('*')) value = Apply(value, '*', ParseUnary());
                else if (Accept('/'))
                {
                    var divisor = ParseUnary();
                    value = divisor == 0 ? double.NaN : Apply(value, '/', divisor);
                }
                else if (StartsOperand()) value = Apply(value, '*', ParsePower());
                else return value;
            }
        }

        double ParseUnary()
        {
            SkipSpaces();
            if (Accept('-')) return -ParseUnary();
            if (Accept('+')) return ParseUnary();
            return ParsePower();
        }

        double ParsePower()
        {
            var value = ParseOperand();
            SkipSpaces();
            return Accept('^') ? Math.Pow(value, ParseUnary()) : value;
        }

        double ParseOperand()
        {
            SkipSpaces();
            if (_pos >= _expressionString.Length) throw new FormatException();
            var c = _expressionString[_pos];
            if (Accept('('))
            {
                var value = ParseSum();
                SkipSpaces();
                if (!Accept(')')) throw new FormatException();
                return value;
            }
            if (Accept('√')) return Math.Sqrt(ParsePower());
            if (char.IsDigit(c) || c == '.') return ParseNumber();
            if (char.IsLetter(c)) return ParseFunction();
            throw new FormatException();
        }

        double ParseNumber()
        {
            var start = _pos;
            while (_pos < _expressionString.Length && (char.IsDigit(_expressionString[_pos]) || _expressionString[_pos] == '.')) _pos++;
            return double.Parse(_expressionString.Substring(start, _pos - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only the six names below are known, so any other word, including the constants pi and e
        /// that mXparser defines, throws here and calculate returns NaN.
        /// </summary>
        double ParseFunction()
        {
            var start = _pos;
            while (_pos < _expressionString.Length && char.IsLetter(_expressionString[_pos])) _pos++;
            Func<double, double> function = _expressionString.Substring(start, _pos - start) switch
            {
                "sin" => Math.Sin,
                "cos" => Math.Cos,
                "tan" => Math.Tan,
                "asin" => Math.Asin,
                "acos" => Math.Acos,
                "atan" => Math.Atan,
                _ => throw new FormatException()
            };
            SkipSpaces();
            if (!Accept('(')) throw new FormatException();
            var argument = ParseSum();
            SkipSpaces();
            if (!Accept(')')) throw new FormatException();
            return function(argument);
        }

        bool StartsOperand()
        {
            if (_pos >= _expressionString.Length) return false;
            var c = _expressionString[_pos];
            return c == '(' || c == '√' || c == '.' || char.IsDigit(c) || char.IsLetter(c);
        }

        bool Accept(char c)
        {
            if (_pos < _expressionString.Length && _expressionString[_pos] == c) { _pos++; return true; }
            return false;
        }

        void SkipSpaces()
        {
            while (_pos < _expressionString.Length && char.IsWhiteSpace(_expressionString[_pos])) _pos++;
        }

        /// <summary>Applies the operation to the operands' shortest decimal forms, on doubles outside decimal's range.</summary>
        static double Apply(double a, char operation, double b)
        {
            try
            {
                if (IsTiny(a) || IsTiny(b)) throw new OverflowException();
                var x = decimal.Parse(a.ToString("R", CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture);
                var y = decimal.Parse(b.ToString("R", CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture);
                return (double)(operation switch { '+' => x + y, '-' => x - y, '*' => x * y, _ => x / y });
            }
            catch (Exception e) when (e is OverflowException || e is FormatException)
            {
                return operation switch { '+' => a + b, '-' => a - b, '*' => a * b, _ => a / b };
            }
        }

        static bool IsTiny(double value) => value != 0 && Math.Abs(value) < 1e-12;

        static double AlmostIntRounding(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value)) return value;
            var rounded = Math.Round(value);
            return Math.Abs(value - rounded) <= 1e-14 * Math.Max(1, Math.Abs(value)) ? rounded : value;
        }
    }
}
