/*
 * Key styles; BaseCalculatorButton picks its colour resources from this value.
 */
namespace Enums
{
    public enum CalculatorButtonType
    {
        Normal,
        Digits,
        Special1,
        Special2
    }
}
