/*
 * Exposes the About screen's actions as async commands. Four of them open pages through the
 * navigation service, one asks the running app to start a review, and one builds a store link for
 * the current platform and hands it to the share service. Each command is created once in the
 * constructor and held in a get-only property, so bindings always see the same instance.
 */
using Cyvirex.App;
using Cyvirex.Views.About.Details;
using Cyvirex.Views.About.FB;
using Cyvirex.Views.About.Privacy;
using Cyvirex.Views.About.Terms;

namespace Cyvirex.Views.About;

public class AboutPageViewModel : BaseViewModel
{
    private readonly IAppInfo _appInfo;
    private readonly IShare _share;

    public AboutPageViewModel(IAppInfo appInfo, IShare share)
    {
        _appInfo = appInfo;
        _share = share;

        OpenDetailsPageCmd = new AsyncSingleCommand(() => NavigationService.OpenPageAsync<DetailsPage>());
        OpenPrivacyPageCmd = new AsyncSingleCommand(() => NavigationService.OpenPageAsync<PrivacyPage>());
        OpenTermsPageCmd = new AsyncSingleCommand(() => NavigationService.OpenPageAsync<TermsPage>());
        // Assumes the current application is a CyvirexApp; any other Application type makes the
        // cast throw.
        ReviewAppCmd = new AsyncSingleCommand(() => ((CyvirexApp)Application.Current).ReviewAppAsync(0));
        ShareWithFriendsCmd = new AsyncSingleCommand(ShareWithFriends);
        TalkToUsCmd = new AsyncSingleCommand(() => NavigationService.OpenPageAsync<FBPage>());
    }

    private async Task ShareWithFriends()
    {
        var theApp = ((CyvirexApp)Application.Current);
        // Only the exact platform string "Android" gets the Play Store link; every other platform
        // gets the App Store link.
        var uri = Device.RuntimePlatform == "Android" ? $"https://play.google.com/store/apps/details?id={theApp.AndroidAppId}" : $"https://apps.apple.com/us/app/{theApp.IosAppId}";
        
        // The message text takes the app name from IAppInfo, while the link uses the store ids
        // held by the running app object.
        await _share.RequestAsync(new ShareTextRequest
        {
            Text = $"Share {_appInfo.Name} with your friends!",
            Title = "Share application",
            Uri = uri
        });
    }

    public IAsyncCommand OpenDetailsPageCmd { get; }
    public IAsyncCommand OpenPrivacyPageCmd { get; }
    public IAsyncCommand OpenTermsPageCmd { get; }
    public IAsyncCommand ReviewAppCmd { get; }
    public IAsyncCommand ShareWithFriendsCmd { get; }
    public IAsyncCommand TalkToUsCmd { get; }
}
