using Cyvirex.Renderers;

namespace Cyvirex.Templates.Entries
{
    /// <summary>
    /// Borderless text entry used inside grid rows.
    /// </summary>
    public class TextEntry : BorderlessEntry
    {
    }
}
