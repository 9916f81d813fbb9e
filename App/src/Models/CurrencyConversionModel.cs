/*
 * Holds a currency conversion's display message and its rate multiplier.
 */
namespace Models
{
    public class CurrencyConversionModel
    {
        public string Message { get; set; }
        public decimal Multiplier { get; set; }
    }
}
