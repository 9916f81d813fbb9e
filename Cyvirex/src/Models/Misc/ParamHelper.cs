using Xamarin.CommunityToolkit.ObjectModel;

namespace Cyvirex.Models.Misc
{
    /// <summary>
    /// One selectable row; Selected raises PropertyChanged because the row's check mark binds to it.
    /// </summary>
    public class ParamHelper : ObservableObject
    {
        private bool _selected;

        public int Id { get; set; }
        public string Text { get; set; }

        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    OnPropertyChanged();
                }
            }
        }
    }
}
