/*
 * Holds one menu entry's icon, name, tap command, icon color and last-item flag for binding. Each
 * setter ignores a value equal to the current one and otherwise raises PropertyChanged for that
 * property. Two entries are equal when their names match ignoring case; other fields are not
 * compared.
 */
using System;
using Xamarin.CommunityToolkit.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Models
{
    public class MenuItemModel : ObservableObject
    {
        private string _Icon;

        public string Icon
        {
            get => _Icon;
            set
            {
                // Ordinal comparison, so a change of case alone, such as "Home" to "home", still
                // notifies.
                if (String.Equals(_Icon, value, StringComparison.Ordinal))
                {
                    return;
                }

                _Icon = value;
                OnPropertyChanged();
            }
        }

        private string _MenuName;

        public string MenuName
        {
            get => _MenuName;
            set
            {
                if (String.Equals(_MenuName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _MenuName = value;
                OnPropertyChanged();
            }
        }

        private ICommand _TapCmd;

        public ICommand TapCmd
        {
            get =>  _TapCmd;
            set
            {
                // Uses the static object.Equals, which treats two nulls as equal and otherwise
                // defers to the command's own Equals.
                if (Equals(_TapCmd, value))
                {
                    return;
                }

                _TapCmd = value;
                OnPropertyChanged();
            }
        }
        private Color _IconColor;

        public Color IconColor
        {
            get => _IconColor;
            set
            {
                if (_IconColor == value)
                {
                    return;
                }

                _IconColor = value;
                OnPropertyChanged();
            }
        }

        private bool isLastItem;

        public bool IsLastItem
        {
            get => isLastItem;
            set
            {
                if (isLastItem == value)
                {
                    return;
                }

                isLastItem = value;
                OnPropertyChanged();
            }
        }
        
        public override bool Equals(object obj)
        {
            // MenuName.Equals is called on this instance's name, so it must be set before
            // comparing; the other side's name may be null.
            return obj is MenuItemModel model &&
                   MenuName.Equals(model.MenuName, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Hashes the name ignoring case, as Equals compares it, so "Home" and "home" hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(MenuName?.ToUpperInvariant());
        }
    }

}
