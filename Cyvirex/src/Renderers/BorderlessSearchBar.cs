/*
 * Extends the search bar with bindable background color, icon color and clear command properties,
 * and sets its keyboard in the constructor. Each setter returns early on an equal value; otherwise
 * it stores the value and raises a change notification.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Cyvirex.Renderers
{
    public class BorderlessSearchBar : SearchBar
    {
        /// <summary>
        /// Shares its name with the inherited VisualElement member, so a reference typed as the
        /// base class reaches that base property instead of this one.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(
            propertyName: nameof(BackgroundColor),
            returnType: typeof(Color),
            declaringType: typeof(BorderlessSearchBar),
            defaultValue: default(Color),
            propertyChanged: null);

        public BorderlessSearchBar()
        {
            // No flags enables none of capitalization, spellcheck or suggestions.
            Keyboard = Keyboard.Create(KeyboardFlags.None);
        }

        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set
            {
                // An equal value returns here, so no notification is raised.
                if (BackgroundColor == value)
                    return;

                SetValue(BackgroundColorProperty, value);
                OnPropertyChanged(nameof(BackgroundColor));
            }
        }

        /// <summary>
        /// With no default value given, the command is null until one is set.
        /// </summary>
        public static readonly BindableProperty ClearCmdProperty = BindableProperty.Create(
           propertyName: nameof(ClearCmd),
           returnType: typeof(ICommand),
           declaringType: typeof(BorderlessSearchBar),
           propertyChanged: null);

        public ICommand ClearCmd
        {
            get => (ICommand)GetValue(ClearCmdProperty);
            set
            {
                // object.Equals keeps the comparison working when either command is null.
                if (object.Equals(ClearCmd, value))
                    return;

                SetValue(ClearCmdProperty, value);
                OnPropertyChanged(nameof(ClearCmd));
            }
        }
        public static readonly BindableProperty SearchBarIconColorProperty = BindableProperty.Create(
            propertyName: nameof(SearchBarIconColor),
            returnType: typeof(Color),
            declaringType: typeof(BorderlessSearchBar),
            defaultValue: default(Color),
            propertyChanged: null);

        public Color SearchBarIconColor
        {
            get => (Color)GetValue(SearchBarIconColorProperty);
            set
            {
                if (SearchBarIconColor == value)
                    return;

                SetValue(SearchBarIconColorProperty, value);
                OnPropertyChanged(nameof(SearchBarIconColor));
            }
        }
    }
}
