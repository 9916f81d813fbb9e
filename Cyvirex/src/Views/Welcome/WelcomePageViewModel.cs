/*
 * Holds the onboarding carousel's state. Init checks the header and footer arrays and builds one
 * Welcome item per pair. It then starts a five-second timer that advances the position, going back
 * to 0 after the last item. The arrow commands also move the position, and each change of current
 * item recomputes which arrows are visible. HeaderCollection and FooterCollection must be set
 * before Init, and ListOfItems must exist before CurrentWelcomeItem is set, because recomputing
 * the arrows reads its first and last items.
 */
#region

using Cyvirex.Models;
using Cyvirex.ViewModels.Base;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

#endregion Usings

namespace Cyvirex.Views.Welcome
{
    public class WelcomePageViewModel : BaseViewModel
    {
        /// <summary>
        /// Called by the skip command; if no handler is attached, a tap does nothing.
        /// </summary>
        public Action OnSkip;

        private Models.Welcome _currentWelcomeItem;

        private string[] _footerCollection;

        private string[] _headerCollection;

        private ObservableCollection<Models.Welcome> _listOfItems;

        private bool _nextBtnIsVisible;

        private bool _prevBtnIsVisible;

        private int _scrollingImagePos;

        private ICommand _skipBtnTappedCmd;

        public WelcomePageViewModel()
        {
            // These commands do not clamp the position; at the ends the arrows are hidden through
            // NextBtnIsVisible and PrevBtnIsVisible instead.
            NextBtnTappedCmd = new Command(() => ScrollingImagePos += 1);
            PrevBtnTappedCmd = new Command(() => ScrollingImagePos -= 1);

            SkipBtnTappedCmd = new Command(SkipBtnTapped);
        }

        public Models.Welcome CurrentWelcomeItem
        {
            get => _currentWelcomeItem;
            set
            {
                if (Equals(_currentWelcomeItem, value))
                    return;
                _currentWelcomeItem = value;
                // The arrow flags are updated before the change notice for CurrentWelcomeItem is
                // raised.
                OnCurrentWelcomeItemChanged();
                OnPropertyChanged();
            }
        }

        public string[] FooterCollection
        {
            get => _footerCollection;
            set
            {
                // For arrays, Equals compares references, so a new array with the same contents
                // still counts as a change and raises the notice.
                if (Equals(_footerCollection, value))
                    return;
                _footerCollection = value;
                OnPropertyChanged();
            }
        }

        public string[] HeaderCollection
        {
            get => _headerCollection;
            set
            {
                if (Equals(_headerCollection, value))
                    return;
                _headerCollection = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<Models.Welcome> ListOfItems
        {
            get => _listOfItems;
            set
            {
                if (Equals(_listOfItems, value))
                    return;
                _listOfItems = value;
                OnPropertyChanged();
            }
        }

        public bool NextBtnIsVisible
        {
            get => _nextBtnIsVisible;
            set
            {
                // Only the return depends on the if; the assignment on the same line runs whenever
                // the value differs.
                if (_nextBtnIsVisible == value)
                    return; _nextBtnIsVisible = value;
                OnPropertyChanged();
            }
        }

        public ICommand NextBtnTappedCmd { get; }

        public bool PrevBtnIsVisible
        {
            get => _prevBtnIsVisible;
            set
            {
                if (_prevBtnIsVisible == value)
                    return; _prevBtnIsVisible = value;
                OnPropertyChanged();
            }
        }

        public ICommand PrevBtnTappedCmd { get; }

        public int ScrollingImagePos
        {
            get => _scrollingImagePos;
            set
            {
                if (_scrollingImagePos == value)
                    return; _scrollingImagePos = value;
                OnPropertyChanged();
            }
        }

        public ICommand SkipBtnTappedCmd
        {
            get => _skipBtnTappedCmd;

            set
            {
                if (Equals(_skipBtnTappedCmd, value))
                    return;
                _skipBtnTappedCmd = value;
                OnPropertyChanged();
            }
        }

        public override void Init()
        {
            // For string[], default is null, so this catches either array being unset.
            if (HeaderCollection == default || FooterCollection == default)
            {
                throw new NullReferenceException("Headers or Footers is null and must have a value first!");
            }
            if (HeaderCollection.Length != FooterCollection.Length || FooterCollection.Length != HeaderCollection.Length)
            {
                throw new ArgumentException("Headers and Footers must have the same length!");
            }
            // Null, empty and whitespace-only entries such as "  " are all rejected. Two empty
            // arrays pass every check and give an empty ListOfItems.
            if (HeaderCollection.Any(b => string.IsNullOrWhiteSpace(b)) || FooterCollection.Any(b => string.IsNullOrWhiteSpace(b)))
            {
                throw new ArgumentException("Headers and Footers must not contain any empty values!");
            }

            ListOfItems = new ObservableCollection<Models.Welcome>();

            // Index i pairs header i with footer i and also sets the embedded SVG resource name.
            // An embedded resource must therefore exist for every index from 0 to length minus
            // one.
            for (var i = 0; i <= HeaderCollection.Length - 1; i++)
            {
                ListOfItems.Add(new Models.Welcome
                {
                    Footer = FooterCollection[i],
                    HeaderText = HeaderCollection[i],
                    ImageSource = new FFImageLoading.Forms.EmbeddedResourceImageSource(new Uri($"resource://App.Resources.Welcome.{i}_welcome.svg")),
                });
            }
            // Returning true keeps the timer repeating every five seconds. With three items the
            // position goes 0, 1, 2; once the current item is the last one, the next tick sets 0.
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                ScrollingImagePos = (ListOfItems.Last() == CurrentWelcomeItem) ? 0 : ScrollingImagePos + 1;
                return true;
            });
        }

        /// <summary>
        /// With a single item, that item is both first and last, so both arrows are hidden.
        /// </summary>
        private void OnCurrentWelcomeItemChanged()
        {
            NextBtnIsVisible = ListOfItems.Last() != CurrentWelcomeItem;
            PrevBtnIsVisible = ListOfItems.First() != CurrentWelcomeItem;
        }

        private void SkipBtnTapped() => OnSkip?.Invoke();
    }
}
