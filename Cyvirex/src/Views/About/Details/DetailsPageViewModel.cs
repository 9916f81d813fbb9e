using Cyvirex.ViewModels.Base;

namespace Cyvirex.Views.About.Details;

/// <summary>
/// The parameterless constructor; the version details and the constructor that reads them are in
/// DetailsPageViewModel.VersionInfo.cs.
/// </summary>
public partial class DetailsPageViewModel : BaseViewModel
{
    public DetailsPageViewModel()
    {
    }
}
