/*
 * Bindable state for a generic popup: heading, three header lines, message and info text with
 * their alignments and visibility flags, button captions, the OK, cancel and delete commands, and
 * whether OK is enabled. Every setter skips equal values and raises PropertyChanged, so bound
 * views refresh only on real changes; strings compare ordinally, so case-only edits still notify.
 * The protected constructor allows use only through subclasses, which inherit the crash and
 * navigation services from BaseViewModel and get the config service resolved here.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Cyvirex.DependencyInjection;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.NavigationServices;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace Cyvirex.ViewModels.Base
{
    public class PopupViewModel : BaseViewModel
    {
        /// <summary>
        /// Set once in the constructor; the private setter keeps subclasses from swapping it.
        /// </summary>
        BaseConfigService appConfigService;
        protected BaseConfigService AppConfigService
        {
            get => appConfigService;
            private set
            {
                if (Equals(appConfigService, value))
                    return;

                appConfigService = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Commands are plain settable properties that stay null until a subclass assigns them.
        /// </summary>
        IAsyncCommand cancelCmd;
        public IAsyncCommand CancelCmd
        {
            get => cancelCmd;
            set
            {
                if (Equals(cancelCmd, value))
                    return;

                cancelCmd = value;

                OnPropertyChanged();
            }
        }
        private string cancelText;
        /// <summary>
        /// The cancel button's text
        /// </summary>
        public string CancelText
        {
            get => cancelText;
            set
            {
                if (string.Equals(cancelText, value, StringComparison.Ordinal))
                    return;

                cancelText = value;

                OnPropertyChanged();
            }
        }

        IAsyncCommand deleteCmd;
        /// <summary>
        /// The command to perform when deleting an item
        /// </summary>
        public IAsyncCommand DeleteCmd
        {
            get => deleteCmd;
            set
            {
                if (Equals(deleteCmd, value))
                    return;

                deleteCmd = value;

                OnPropertyChanged();
            }
        }

        string heading;
        /// <summary>
        /// The heading of the popup
        /// </summary>
        public string Heading
        {
            get => heading;
            set
            {
                if (string.Equals(heading, value, StringComparison.Ordinal))
                    return;

                heading = value;

                OnPropertyChanged();
            }
        }

        private string info;
        public string Info
        {
            get => info;
            set
            {
                if (string.Equals(info, value, StringComparison.Ordinal))
                    return;

                info = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Not derived from InfoVisible; the two are separate fields, so a subclass must set both
        /// to keep them opposite, and setting only one can leave both true.
        /// </summary>
        bool infoNotVisible;
        /// <summary>
        /// Helps to toggle the hiding of the margin above the ok / cancel buttons
        /// </summary>
        public bool InfoNotVisible
        {
            get => infoNotVisible;
            set
            {
                if (infoNotVisible == value)
                    return;

                infoNotVisible = value;

                OnPropertyChanged();
            }
        }

        bool infoVisible;
        /// <summary>
        /// Helps to toggle the show info label
        /// </summary>
        public bool InfoVisible
        {
            get => infoVisible;
            set
            {
                if (infoVisible == value)
                    return;

                infoVisible = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Info defaults to centred, while Message defaults to Start alignment.
        /// </summary>
        TextAlignment infoAlignment = TextAlignment.Center;
        public TextAlignment InfoAlignment
        {
            get => infoAlignment;
            set
            {
                if (infoAlignment == value)
                    return;

                infoAlignment = value;

                OnPropertyChanged();
            }
        }

        private string okText;
        public string OKText
        {
            get => okText;
            set
            {
                if (string.Equals(okText, value, StringComparison.Ordinal))
                    return;

                okText = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as one space, unlike HeaderMessage2 and HeaderMessage3 which start null, so
        /// setting it to null or empty still counts as a change and notifies.
        /// </summary>
        private string headerMessage1 = " ";
        public string HeaderMessage1
        {
            get => headerMessage1;
            set
            {
                if (string.Equals(headerMessage1, value, StringComparison.Ordinal))
                    return;

                headerMessage1 = value;

                OnPropertyChanged();
            }
        }

        private string headerMessage2;
        public string HeaderMessage2
        {
            get => headerMessage2;
            set
            {
                if (string.Equals(headerMessage2, value, StringComparison.Ordinal))
                    return;

                headerMessage2 = value;

                OnPropertyChanged();
            }
        }

        private string headerMessage3;
        public string HeaderMessage3
        {
            get => headerMessage3;
            set
            {
                if (string.Equals(headerMessage3, value, StringComparison.Ordinal))
                    return;

                headerMessage3 = value;

                OnPropertyChanged();
            }
        }




        private string message;
        /// <summary>
        /// The message of the popup page
        /// </summary>
        public string Message
        {
            get => message;
            set
            {
                if (string.Equals(message, value, StringComparison.Ordinal))
                    return;

                message = value;

                OnPropertyChanged();
            }
        }

        TextAlignment messageAlignment = TextAlignment.Start;
        public TextAlignment MessageAlignment
        {
            get => messageAlignment;
            set
            {
                if (messageAlignment == value)
                    return;

                messageAlignment = value;

                OnPropertyChanged();
            }
        }



        IAsyncCommand okCmd;
        /// <summary>
        /// The command to perform when saving
        /// </summary>
        public IAsyncCommand OKCmd
        {
            get => okCmd;
            set
            {
                if (Equals(okCmd, value))
                    return;

                okCmd = value;

                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Starts false and nothing here sets it true, so a subclass must enable OK itself.
        /// </summary>
        bool okEnabled;
        public bool OKEnabled
        {
            get => okEnabled;
            set
            {
                if (okEnabled == value)
                    return;

                okEnabled = value;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        protected PopupViewModel() : base()
        {
            // base() has already resolved the crash and navigation services by now; the ! only
            // silences the nullable warning.
            AppConfigService = Startup.GetService<BaseConfigService>()!;

        }

    }
}
