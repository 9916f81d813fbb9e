using Cyvirex.Templates.Contents.ContentBlocks;

namespace Views.Menu
{
    public partial class MenuPage
    {
        // Set in Build; the view model searches and hides these blocks.
        internal ContentBlock _basicCalculatorBlock, _financeCalculatorBlock, _personalCalculatorBlock,
            _commonConverterBlock, _financeConverterBlock, _measurementConverterBlock, _physicsConverterBlock,
            _otherConverterBlock;
    }
}
