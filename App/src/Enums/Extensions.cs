/*
 * Extension methods that turn a computed body-mass index, and values of the BMIUnitType,
 * CurrencyConverterUnit, HyperbolicFunctions and NumberSystemUnit enums, into display text,
 * colors, radixes and digit alphabets. GetBMIClass produces a label string that GetBMIClassColor
 * then matches by exact text, so the two must use the same spellings. The BMIUnitType helpers work
 * in pairs: for each listed unit type, a second-field label is empty exactly where the matching
 * visibility method returns false. GetRadix and GetBaseChars must agree, with each radix equal to
 * the length of its array. Every enum switch throws InvalidEnumArgumentException for a value it
 * does not list, such as an integer cast to the enum.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

using Extensions;

namespace Enums
{
    /// <summary>
    /// The class holds only static extension methods and no fields. The ToColor string extension it
    /// calls comes from the separately imported Extensions namespace, which shares this class's
    /// name.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// The thresholds are 18.5 and 25.0, and both boundaries fall outside Normal: 18.5 gives
        /// Underweight and 25.0 gives Overweight, while 24.99 stays Normal. For example, 70 kg at
        /// 1.75 m gives 70 / 3.0625 ≈ 22.86, which is Normal. Zero, negative values and negative
        /// infinity land in Underweight, and positive infinity lands in Overweight. Only NaN fails
        /// every comparison and reaches "Invalid".
        /// </summary>
        public static string GetBMIClass(this double bmi) =>
            bmi switch
            {
                var b when b <= 18.5 => "Underweight",
                var b when b > 18.5 && b < 25.0 => "Normal",
                var b when b >= 25.0 => "Overweight",
                var _ => "Invalid"
            };

        /// <summary>
        /// The label is matched by case-sensitive equality, so only "Normal" and "Overweight" get
        /// their own colors. "Underweight", "Invalid", a differently cased "normal", null and any
        /// other text all fall through to the third hex value. A null input does not throw, because
        /// the var patterns accept null and the equality tests simply fail. Each hex string becomes
        /// a Color through ToColor, so changing a color here means editing only its string.
        /// </summary>
        public static Color GetBMIClassColor(this string bmiClass) =>
            bmiClass switch
            {
                var c when c == "Normal" => "5AB900".ToColor(),
                var c when c == "Overweight" => "E75168".ToColor(),
                var _ => "4F90E3".ToColor()
            };

        /// <summary>
        /// Label for the first height input. Both imperial modes collect feet here and inches in
        /// the second field, so a height of 5 ft 9 in is entered as 5 and 9. Metric takes the whole
        /// height in centimeters in this single field.
        /// </summary>
        public static string GetFirstHeightUnit(this BMIUnitType bmiUnitType) =>
            bmiUnitType switch
            {
                BMIUnitType.ImperialPound => "Height in foot",
                BMIUnitType.ImperialStone => "Height in foot",
                BMIUnitType.Metric => "Height in centimeters",
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {bmiUnitType}")
            };

        /// <summary>
        /// Label for the first weight input, which differs in all three modes: pounds only, stones,
        /// or kilograms. With ImperialStone, a weight of 11 st 4 lb would be typed as 11 here and 4
        /// in the pounds field labelled by GetSecondWeightUnit.
        /// </summary>
        public static string GetFirstWeightUnit(this BMIUnitType bmiUnitType) =>
            bmiUnitType switch
            {
                BMIUnitType.ImperialPound => "Weight in pounds",
                BMIUnitType.ImperialStone => "Weight in stones",
                BMIUnitType.Metric => "Weight in kilograms",
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {bmiUnitType}")
            };

        /// <summary>
        /// Label for the second height input. Metric returns an empty string because its height is
        /// fully entered in centimeters, and IsSecondHeightFieldVisible reports false for it.
        /// </summary>
        public static string GetSecondHeightUnit(this BMIUnitType bmiUnitType) =>
            bmiUnitType switch
            {
                BMIUnitType.ImperialPound => "Height in inches",
                BMIUnitType.ImperialStone => "Height in inches",
                BMIUnitType.Metric => string.Empty,
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {bmiUnitType}")
            };

        /// <summary>
        /// Only ImperialStone uses a second weight field, for the pounds left over after whole
        /// stones. ImperialPound returns empty because its first field already holds pounds. Unlike
        /// IsSecondWeightFieldVisible, which returns false for an unlisted value, this method
        /// throws for one.
        /// </summary>
        public static string GetSecondWeightUnit(this BMIUnitType bmiUnitType) =>
            bmiUnitType switch
            {
                BMIUnitType.ImperialPound => string.Empty,
                BMIUnitType.ImperialStone => "Weight in pounds",
                BMIUnitType.Metric => string.Empty,
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {bmiUnitType}")
            };

        /// <summary>
        /// Returns true for both imperial modes and false for Metric and for any value not named
        /// here. Keep it in step with GetSecondHeightUnit, which returns non-empty text in exactly
        /// the true cases.
        /// </summary>
        public static bool IsSecondHeightFieldVisible(this BMIUnitType bmiUnitType) =>
            bmiUnitType == BMIUnitType.ImperialPound || bmiUnitType == BMIUnitType.ImperialStone;
        
        /// <summary>
        /// Only ImperialStone shows the second weight field. ImperialPound, Metric and any unlisted
        /// value return false, which matches the empty labels from GetSecondWeightUnit.
        /// </summary>
        public static bool IsSecondWeightFieldVisible(this BMIUnitType bmiUnitType) =>
            bmiUnitType == BMIUnitType.ImperialStone;

        /// <summary>
        /// Short display name for each unit mode, with the weight unit in parentheses; for example,
        /// ImperialStone gives "Imperial (st/lb)". An unlisted value throws, so a new BMIUnitType
        /// member needs a case here, as in the other unit switches, and a decision in both
        /// visibility methods.
        /// </summary>
        public static string ToFriendlyString(this BMIUnitType bmiUnitType) =>
            bmiUnitType switch
            {
                BMIUnitType.ImperialPound => "Imperial (lb)",
                BMIUnitType.ImperialStone => "Imperial (st/lb)",
                BMIUnitType.Metric => "Metric (kg)",
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {bmiUnitType}")
            };

        /// <summary>
        /// Maps each currency code member to its English name. Two codes, STD and STN, share one
        /// name, and CNH and CNY are told apart as offshore and onshore. The list also covers units
        /// that are not national currencies, such as BTC, XDR and the metal ounces XAU, XAG, XPD
        /// and XPT. A member added to CurrencyConverterUnit without a case here makes this method
        /// throw InvalidEnumArgumentException when called with that member, so the enum and this
        /// switch must grow together.
        /// </summary>
        public static string GetCurrencyName(this CurrencyConverterUnit currencyConverterUnit) =>
            currencyConverterUnit switch
            {
                CurrencyConverterUnit.AED => "United Arab Emirates Dirham",
                CurrencyConverterUnit.AFN => "Afghan Afghani",
                CurrencyConverterUnit.ALL => "Albanian Lek",
                CurrencyConverterUnit.AMD => "Armenian Dram",
                CurrencyConverterUnit.ANG => "Netherlands Antillean Guilder",
                CurrencyConverterUnit.AOA => "Angolan Kwanza",
                CurrencyConverterUnit.ARS => "Argentine Peso",
                CurrencyConverterUnit.AUD => "Australian Dollar",
                CurrencyConverterUnit.AWG => "Aruban Florin",
                CurrencyConverterUnit.AZN => "Azerbaijani Manat",
                CurrencyConverterUnit.BAM => "Bosnia-Herzegovina Convertible Mark",
                CurrencyConverterUnit.BBD => "Barbadian Dollar",
                CurrencyConverterUnit.BDT => "Bangladeshi Taka",
                CurrencyConverterUnit.BGN => "Bulgarian Lev",
                CurrencyConverterUnit.BHD => "Bahraini Dinar",
                CurrencyConverterUnit.BIF => "Burundian Franc",
                CurrencyConverterUnit.BMD => "Bermudan Dollar",
                CurrencyConverterUnit.BND => "Brunei Dollar",
                CurrencyConverterUnit.BOB => "Bolivian Boliviano",
                CurrencyConverterUnit.BRL => "Brazilian Real",
                CurrencyConverterUnit.BSD => "Bahamian Dollar",
                CurrencyConverterUnit.BTC => "Bitcoin",
                CurrencyConverterUnit.BTN => "Bhutanese Ngultrum",
                CurrencyConverterUnit.BWP => "Botswanan Pula",
                CurrencyConverterUnit.BYN => "Belarusian Ruble",
                CurrencyConverterUnit.BZD => "Belize Dollar",
                CurrencyConverterUnit.CAD => "Canadian Dollar",
                CurrencyConverterUnit.CDF => "Congolese Franc",
                CurrencyConverterUnit.CHF => "Swiss Franc",
                CurrencyConverterUnit.CLF => "Chilean Unit of Account",
                CurrencyConverterUnit.CLP => "Chilean Peso",
                CurrencyConverterUnit.CNH => "Offshore Renminbi",
                CurrencyConverterUnit.CNY => "Onshore Renminbi",
                CurrencyConverterUnit.COP => "Colombian Peso",
                CurrencyConverterUnit.CRC => "Costa Rican Colón",
                CurrencyConverterUnit.CUC => "Cuban Convertible Peso",
                CurrencyConverterUnit.CUP => "Cuban Peso",
                CurrencyConverterUnit.CVE => "Cape Verdean Escudo",
                CurrencyConverterUnit.CZK => "Czech Koruna",
                CurrencyConverterUnit.DJF => "Djiboutian Franc",
                CurrencyConverterUnit.DKK => "Danish Krone",
                CurrencyConverterUnit.DOP => "Dominican Peso",
                CurrencyConverterUnit.DZD => "Algerian Dinar",
                CurrencyConverterUnit.EGP => "Egyptian Pound",
                CurrencyConverterUnit.ERN => "Eritrean Nakfa",
                CurrencyConverterUnit.ETB => "Ethiopian Birr",
                CurrencyConverterUnit.EUR => "Euro",
                CurrencyConverterUnit.FJD => "Fijian Dollar",
                CurrencyConverterUnit.FKP => "Falkland Islands Pound",
                CurrencyConverterUnit.GBP => "British Pound Sterling",
                CurrencyConverterUnit.GEL => "Georgian Lari",
                CurrencyConverterUnit.GGP => "Guernsey Pound",
                CurrencyConverterUnit.GHS => "Ghanaian Cedi",
                CurrencyConverterUnit.GIP => "Gibraltar Pound",
                CurrencyConverterUnit.GMD => "Gambian Dalasi",
                CurrencyConverterUnit.GNF => "Guinean Franc",
                CurrencyConverterUnit.GTQ => "Guatemalan Quetzal",
                CurrencyConverterUnit.GYD => "Guyanaese Dollar",
                CurrencyConverterUnit.HKD => "Hong Kong Dollar",
                CurrencyConverterUnit.HNL => "Honduran Lempira",
                CurrencyConverterUnit.HRK => "Croatian Kuna",
                CurrencyConverterUnit.HTG => "Haitian Gourde",
                CurrencyConverterUnit.HUF => "Hungarian Forint",
                CurrencyConverterUnit.IDR => "Indonesian Rupiah",
                CurrencyConverterUnit.ILS => "Israeli New Shekel",
                CurrencyConverterUnit.IMP => "Manx Pound",
                CurrencyConverterUnit.INR => "Indian Rupee",
                CurrencyConverterUnit.IQD => "Iraqi Dinar",
                CurrencyConverterUnit.IRR => "Iranian Rial",
                CurrencyConverterUnit.ISK => "Icelandic Króna",
                CurrencyConverterUnit.JEP => "Jersey Pound",
                CurrencyConverterUnit.JMD => "Jamaican Dollar",
                CurrencyConverterUnit.JOD => "Jordanian Dinar",
                CurrencyConverterUnit.JPY => "Japanese Yen",
                CurrencyConverterUnit.KES => "Kenyan Shilling",
                CurrencyConverterUnit.KGS => "Kyrgystani Som",
                CurrencyConverterUnit.KHR => "Cambodian Riel",
                CurrencyConverterUnit.KMF => "Comorian Franc",
                CurrencyConverterUnit.KPW => "North Korean Won",
                CurrencyConverterUnit.KRW => "South Korean Won",
                CurrencyConverterUnit.KWD => "Kuwaiti Dinar",
                CurrencyConverterUnit.KYD => "Cayman Islands Dollar",
                CurrencyConverterUnit.KZT => "Kazakhstani Tenge",
                CurrencyConverterUnit.LAK => "Laotian Kip",
                CurrencyConverterUnit.LBP => "Lebanese Pound",
                CurrencyConverterUnit.LKR => "Sri Lankan Rupee",
                CurrencyConverterUnit.LRD => "Liberian Dollar",
                CurrencyConverterUnit.LSL => "Lesotho Loti",
                CurrencyConverterUnit.LYD => "Libyan Dinar",
                CurrencyConverterUnit.MAD => "Moroccan Dirham",
                CurrencyConverterUnit.MDL => "Moldovan Leu",
                CurrencyConverterUnit.MGA => "Malagasy Ariary",
                CurrencyConverterUnit.MKD => "Macedonian Denar",
                CurrencyConverterUnit.MMK => "Myanmar Kyat",
                CurrencyConverterUnit.MNT => "Mongolian Tögrög",
                CurrencyConverterUnit.MOP => "Macanese Pataca",
                CurrencyConverterUnit.MRU => "Mauritanian Ouguiya",
                CurrencyConverterUnit.MUR => "Mauritian Rupee",
                CurrencyConverterUnit.MVR => "Maldivian Rufiyaa",
                CurrencyConverterUnit.MWK => "Malawian Kwacha",
                CurrencyConverterUnit.MXN => "Mexican Peso",
                CurrencyConverterUnit.MYR => "Malaysian Ringgit",
                CurrencyConverterUnit.MZN => "Mozambican Metical",
                CurrencyConverterUnit.NAD => "Namibian Dollar",
                CurrencyConverterUnit.NGN => "Nigerian Naira",
                CurrencyConverterUnit.NIO => "Nicaraguan Córdoba",
                CurrencyConverterUnit.NOK => "Norwegian Krone",
                CurrencyConverterUnit.NPR => "Nepalese Rupee",
                CurrencyConverterUnit.NZD => "New Zealand Dollar",
                CurrencyConverterUnit.OMR => "Omani Rial",
                CurrencyConverterUnit.PAB => "Panamanian Balboa",
                CurrencyConverterUnit.PEN => "Sol",
                CurrencyConverterUnit.PGK => "Papua New Guinean Kina",
                CurrencyConverterUnit.PHP => "Philippine Peso",
                CurrencyConverterUnit.PKR => "Pakistani Rupee",
                CurrencyConverterUnit.PLN => "Poland Złoty",
                CurrencyConverterUnit.PYG => "Paraguayan Guarani",
                CurrencyConverterUnit.QAR => "Qatari Rial",
                CurrencyConverterUnit.RON => "Romanian Leu",
                CurrencyConverterUnit.RSD => "Serbian Dinar",
                CurrencyConverterUnit.RUB => "Russian Ruble",
                CurrencyConverterUnit.RWF => "Rwandan Franc",
                CurrencyConverterUnit.SAR => "Saudi Riyal",
                CurrencyConverterUnit.SBD => "Solomon Islands Dollar",
                CurrencyConverterUnit.SCR => "Seychellois Rupee",
                CurrencyConverterUnit.SDG => "Sudanese Pound",
                CurrencyConverterUnit.SEK => "Swedish Krona",
                CurrencyConverterUnit.SGD => "Singapore Dollar",
                CurrencyConverterUnit.SHP => "Helena Pound",
                CurrencyConverterUnit.SLL => "Sierra Leonean Leone",
                CurrencyConverterUnit.SOS => "Somali Shilling",
                CurrencyConverterUnit.SRD => "Surinamese Dollar",
                CurrencyConverterUnit.SSP => "South Sudanese Pound",
                CurrencyConverterUnit.STD => "São Tomé and Príncipe Dobra",
                CurrencyConverterUnit.STN => "São Tomé and Príncipe Dobra",
                CurrencyConverterUnit.SVC => "Salvadoran Colón",
                CurrencyConverterUnit.SYP => "Syrian Pound",
                CurrencyConverterUnit.SZL => "Swazi Lilangeni",
                CurrencyConverterUnit.THB => "Thai Baht",
                CurrencyConverterUnit.TJS => "Tajikistani Somoni",
                CurrencyConverterUnit.TMT => "Turkmenistani Manat",
                CurrencyConverterUnit.TND => "Tunisian Dinar",
                CurrencyConverterUnit.TOP => "Tongan Paʻanga",
                CurrencyConverterUnit.TRY => "Turkish Lira",
                CurrencyConverterUnit.TTD => "Trinidad & Tobago Dollar",
                CurrencyConverterUnit.TWD => "New Taiwan Dollar",
                CurrencyConverterUnit.TZS => "Tanzanian Shilling",
                CurrencyConverterUnit.UAH => "Ukrainian Hryvnia",
                CurrencyConverterUnit.UGX => "Ugandan Shilling",
                CurrencyConverterUnit.USD => "United States Dollar",
                CurrencyConverterUnit.UYU => "Uruguayan Peso",
                CurrencyConverterUnit.UZS => "Uzbekistani Som",
                CurrencyConverterUnit.VES => "Venezuelan Bolívar",
                CurrencyConverterUnit.VND => "Vietnamese Dong",
                CurrencyConverterUnit.VUV => "Vanuatu Vatu",
                CurrencyConverterUnit.WST => "Samoan Tālā",
                CurrencyConverterUnit.XAF => "Central African CFA Franc",
                CurrencyConverterUnit.XAG => "Silver Ounce",
                CurrencyConverterUnit.XAU => "Gold Ounce",
                CurrencyConverterUnit.XCD => "Eastern Caribbean Dollar",
                CurrencyConverterUnit.XDR => "Special Drawing Rights",
                CurrencyConverterUnit.XOF => "West African CFA Franc",
                CurrencyConverterUnit.XPD => "Palladium Ounce",
                CurrencyConverterUnit.XPF => "CFP Franc",
                CurrencyConverterUnit.XPT => "Platinum Ounce",
                CurrencyConverterUnit.YER => "Yemeni Rial",
                CurrencyConverterUnit.ZAR => "South African Rand",
                CurrencyConverterUnit.ZMW => "Zambian Kwacha",
                CurrencyConverterUnit.ZWL => "Zimbabwean Dollar",
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {currencyConverterUnit}")
            };

        /// <summary>
        /// Label made of an abbreviation, a dash and a description; for example, InverseTangent
        /// gives "ArcTanh - Inverse hyperbolic tangent". The six inverse members mirror the six
        /// direct ones and add an "Arc" prefix to the abbreviation. The strings are returned
        /// exactly as written, so any change to their text appears verbatim wherever the label is
        /// used.
        /// </summary>
        public static string GetHyperbolicFunctionName(this HyperbolicFunctions hyperbolicFunctions) =>
            hyperbolicFunctions switch
            {
                HyperbolicFunctions.Sine => "Sinh - Hyperbolic sine",
                HyperbolicFunctions.Cosine => "Cosh - Hyperbolic cosine",
                HyperbolicFunctions.Tangent => "Tanh - Hyperbolic tangent",
                HyperbolicFunctions.Cotangent => "Coth - Hyperbolic cotangent",
                HyperbolicFunctions.Secant => "Sech - Hyperbolic secant",
                HyperbolicFunctions.Cosecant => "Csch - Hyperbolic cosecant",
                HyperbolicFunctions.InverseSine => "ArcSinh - Inverse hypebolic sine",
                HyperbolicFunctions.InverseCosine => "ArcCosh - Inverrse hyperbolic cosine",
                HyperbolicFunctions.InverseTangent => "ArcTanh - Inverse hyperbolic tangent",
                HyperbolicFunctions.InverseCotangent => "ArcCoth - Inverse hyperbolic cotangent",
                HyperbolicFunctions.InverseSecant => "ArcSech - Inverse hyperbolic secant",
                HyperbolicFunctions.InverseCosecant => "ArcCsch - Inverse hyperbolic cosecant",
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {hyperbolicFunctions}")
            };

        /// <summary>
        /// Returns the lowercase function name followed by an opening parenthesis, with no argument
        /// and no closing parenthesis; for example, Secant gives "sech(" and InverseCosecant gives
        /// "arccsch(". Whatever consumes this text must supply the argument and the closing
        /// parenthesis itself. The abbreviations match those in GetHyperbolicFunctionName apart
        /// from letter case.
        /// </summary>
        public static string GetHyperbolicFunctionSyntax(this HyperbolicFunctions hyperbolicFunctions) =>
            hyperbolicFunctions switch
            {
                HyperbolicFunctions.Sine => "sinh(",
                HyperbolicFunctions.Cosine => "cosh(",
                HyperbolicFunctions.Tangent => "tanh(",
                HyperbolicFunctions.Cotangent => "coth(",
                HyperbolicFunctions.Secant => "sech(",
                HyperbolicFunctions.Cosecant => "csch(",
                HyperbolicFunctions.InverseSine => "arcsinh(",
                HyperbolicFunctions.InverseCosine => "arccosh(",
                HyperbolicFunctions.InverseTangent => "arctanh(",
                HyperbolicFunctions.InverseCotangent => "arccoth(",
                HyperbolicFunctions.InverseSecant => "arcsech(",
                HyperbolicFunctions.InverseCosecant => "arccsch(",
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {hyperbolicFunctions}")
            };

        /// <summary>
        /// Radix for each number system, running consecutively from Binary at 2 to Vigesimal at 20;
        /// for example, Duodecimal gives 12. The value must equal the length of the array from
        /// GetBaseChars for the same member, so that the array holds exactly one character for each
        /// digit value from 0 to radix minus 1.
        /// </summary>
        public static int GetRadix(this NumberSystemUnit numberSystemUnit) =>
            numberSystemUnit switch
            {
                NumberSystemUnit.Binary => 2,
                NumberSystemUnit.Ternary => 3,
                NumberSystemUnit.Quaternary => 4,
                NumberSystemUnit.Quinary => 5,
                NumberSystemUnit.Senary => 6,
                NumberSystemUnit.Septernary => 7,
                NumberSystemUnit.Octal => 8,
                NumberSystemUnit.Nonary => 9,
                NumberSystemUnit.Decimal => 10,
                NumberSystemUnit.Undecimal => 11,
                NumberSystemUnit.Duodecimal => 12,
                NumberSystemUnit.Tridecimal => 13,
                NumberSystemUnit.Tetradecimal => 14,
                NumberSystemUnit.Pentadecimal => 15,
                NumberSystemUnit.Hexadecimal => 16,
                NumberSystemUnit.Heptadecimal => 17,
                NumberSystemUnit.Octodecimal => 18,
                NumberSystemUnit.Enneadecimal => 19,
                NumberSystemUnit.Vigesimal => 20,
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {numberSystemUnit}")
            };

        /// <summary>
        /// Digit alphabet for each system: '0' to '9', then uppercase letters, so each character's
        /// array index equals its digit value. For example, Vigesimal has 20 entries, with 'A' at
        /// index 10 and 'J' at index 19, and systems up to Decimal use only numerals. The arrays
        /// hold only uppercase letters, so a lowercase 'a' matches no entry under exact char
        /// comparison. Each call allocates a fresh array, so a caller can change its copy without
        /// affecting later calls.
        /// </summary>
        public static char[] GetBaseChars(this NumberSystemUnit numberSystemUnit) =>
            numberSystemUnit switch
            {
                NumberSystemUnit.Binary => new char[] { '0', '1' },
                NumberSystemUnit.Ternary => new char[] { '0', '1', '2' },
                NumberSystemUnit.Quaternary => new char[] { '0', '1', '2', '3' },
                NumberSystemUnit.Quinary => new char[] { '0', '1', '2', '3', '4' },
                NumberSystemUnit.Senary => new char[] { '0', '1', '2', '3', '4', '5' },
                NumberSystemUnit.Septernary => new char[] { '0', '1', '2', '3', '4', '5', '6' },
                NumberSystemUnit.Octal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7' },
                NumberSystemUnit.Nonary => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8' },
                NumberSystemUnit.Decimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' },
                NumberSystemUnit.Undecimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A' },
                NumberSystemUnit.Duodecimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B' },
                NumberSystemUnit.Tridecimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C' },
                NumberSystemUnit.Tetradecimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D' },
                NumberSystemUnit.Pentadecimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E' },
                NumberSystemUnit.Hexadecimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' },
                NumberSystemUnit.Heptadecimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G' },
                NumberSystemUnit.Octodecimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H' },
                NumberSystemUnit.Enneadecimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I' },
                NumberSystemUnit.Vigesimal => new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J' },
                _ => throw new InvalidEnumArgumentException($"Unhandled value: {numberSystemUnit}")
            };
    }
}
