/*
 * Empty view model giving the terms page a BaseViewModel instance.
 */
using Cyvirex.ViewModels.Base;

namespace Cyvirex.Views.About.Terms;

public class TermsPageViewModel : BaseViewModel
{
    public TermsPageViewModel()
    {
    }
}
