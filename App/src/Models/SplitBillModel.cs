/*
 * Holds three bindable text values, a name, a contribution and a contribution summary, none of
 * which is parsed or checked here. Each setter skips a value ordinally equal to the current one,
 * and otherwise stores it and raises PropertyChanged for that property.
 */
using System;
using Xamarin.CommunityToolkit.ObjectModel;

namespace Models
{
    public class SplitBillModel : ObservableObject
    {
        private string _Contribution;

        public string Contribution
        {
            get => _Contribution;
            set
            {
                // Null and empty differ under this check, so setting "" over null still notifies.
                if (String.Equals(_Contribution, value, StringComparison.Ordinal))
                {
                    return;
                }

                _Contribution = value;
                OnPropertyChanged();
            }
        }

        private string _ContributionSummary;

        public string ContributionSummary
        {
            get => _ContributionSummary;
            set
            {
                if (String.Equals(_ContributionSummary, value, StringComparison.Ordinal))
                {
                    return;
                }

                _ContributionSummary = value;
                OnPropertyChanged();
            }
        }

        private string _Name;

        public string Name
        {
            get => _Name;
            set
            {
                if (String.Equals(_Name, value, StringComparison.Ordinal))
                {
                    return;
                }

                _Name = value;
                OnPropertyChanged();
            }
        }
    }

}
