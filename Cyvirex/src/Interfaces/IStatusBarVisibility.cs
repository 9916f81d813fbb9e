namespace Cyvirex.Interfaces
{
    public interface IStatusBarVisibility
    {
        void SetStatusBarVisiblity(bool isVisible);
    }
}
