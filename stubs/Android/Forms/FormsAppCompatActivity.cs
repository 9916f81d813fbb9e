// Stands in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity: the activity that hosts
// the Xamarin.Forms application on the phone. The phone prints the pages it shows; showing and
// leaving a page sends its appearing and disappearing, as Android's page renderers do.
using System.ComponentModel;
using System.Linq;
using Android.OS;
using AndroidX.AppCompat.App;
using Stubs;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AppCompatActivity
    {
        Xamarin.Forms.Application _application;
        Page _shown;

        protected override void OnCreate(Bundle savedInstanceState) => base.OnCreate(savedInstanceState);

        /// <summary>
        /// Makes the app current; once OnCreate has returned the app starts (OnStart) and its main
        /// page appears.
        /// </summary>
        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            _application = application;
            Xamarin.Forms.Application.SetCurrentApplication(application);
            application.PropertyChanged += OnApplicationPropertyChanged;
            PhoneHost.Loop.BeginInvoke(() =>
            {
                application.SendStart();
                Show(application.MainPage);
            });
        }

        void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Xamarin.Forms.Application.MainPage))
                Show(_application.MainPage);
        }

        void Show(Page page)
        {
            if (page == _shown) return;
            if (_shown is NavigationPage oldNavigation)
            {
                oldNavigation.Pushed -= OnPushed;
                oldNavigation.Popped -= OnPopped;
                oldNavigation.PoppedToRoot -= OnPoppedToRoot;
            }
            _shown?.SendDisappearing();
            _shown = page;
            if (page is NavigationPage navigation)
            {
                navigation.Pushed += OnPushed;
                navigation.Popped += OnPopped;
                navigation.PoppedToRoot += OnPoppedToRoot;
            }
            page?.SendAppearing();
        }

        // The page left behind disappears and the new top page appears.
        void OnPushed(object sender, NavigationEventArgs e)
        {
            var stack = ((NavigationPage)sender).Navigation.NavigationStack;
            if (stack.Count > 1) stack[stack.Count - 2].SendDisappearing();
            e.Page.SendAppearing();
        }

        void OnPopped(object sender, NavigationEventArgs e)
        {
            e.Page.SendDisappearing();
            ((NavigationPage)sender).CurrentPage.SendAppearing();
        }

        void OnPoppedToRoot(object sender, NavigationEventArgs e)
        {
            ((PoppedToRootEventArgs)e).PoppedPages.LastOrDefault()?.SendDisappearing();
            ((NavigationPage)sender).CurrentPage.SendAppearing();
        }

        /// <summary>The back key goes to the top modal page, else the main page; if neither takes it the activity finishes.</summary>
        public override void OnBackPressed()
        {
            var page = _application?.NavigationProxy.ModalStack.LastOrDefault() ?? _application?.MainPage;
            if (page?.SendBackButtonPressed() == true) return;
            base.OnBackPressed();
        }
    }
}
