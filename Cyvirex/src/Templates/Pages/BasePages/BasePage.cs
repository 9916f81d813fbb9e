/*
 * A generic ContentPage base that ties a page to its view model. The constructor makes the view
 * model the binding context, applies the iOS safe-area and home-indicator settings, hides the
 * navigation bar, calls Init and then the virtual Build, and sets the background resource.
 * Appearing and disappearing events are forwarded to the view model, and TitleXct supplies a
 * localized title.
 */
using Cyvirex.ViewModels.Base;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Cyvirex.Templates.Pages.BasePages
{
	public abstract class BasePage<TViewModel> : BasePage where TViewModel : BaseViewModel
	{
		public static readonly BindableProperty TitleXctProperty =
			BindableProperty.Create(
				nameof(TitleXct),
				typeof(string),
				typeof(BasePage<>),
				"N/A",
				BindingMode.TwoWay,
				null,
				TitleXctPropertyChanged);

		protected TViewModel ViewModel { get; }

		protected BasePage(in TViewModel viewModel)
		{
			BindingContext = ViewModel = viewModel;

			On<iOS>().SetPrefersHomeIndicatorAutoHidden(true).SetUseSafeArea(true);
			Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

			// Init runs before Build, and Build is called from this base constructor, so a derived
			// page's Build runs before that page's own constructor body.
			viewModel.Init();
			Build();
			this.SetDynamicResource(Xamarin.Forms.VisualElement.BackgroundColorProperty, Constants.BaseColorResources.PageBackgroundColor);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			ViewModel.OnAppearing();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			ViewModel.OnDisappearing();
		}

		public string TitleXct
		{
			get { return (string)GetValue(TitleXctProperty); }
			set
			{
				if (string.Equals(TitleXct, value, StringComparison.Ordinal))
					return;

				SetValue(TitleXctProperty, value);
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Binds Title to the localization manager's indexer with the new key, so a TitleXct of
		/// Home gives the binding path [Home].
		/// </summary>
		static void TitleXctPropertyChanged(BindableObject bindable, object oldValue, object newValue)
			=> (bindable as ContentPage)?.Bind(Xamarin.Forms.Page.TitleProperty, source: LocalizationResourceManager.Current, path: "[" + (string)newValue + "]");
	}

	public class BasePage : ContentPage
	{
		public virtual void Build() { }
	}
}
