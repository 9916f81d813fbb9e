/*
 * Contract with one call that shows or hides the status bar.
 */
namespace Cyvirex.Interfaces
{
    public interface IStatusBarVisibility
    {
        void SetStatusBarVisibility(bool isVisible);
    }
}
