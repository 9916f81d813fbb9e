/*
 * Backs a popup that lists the unit names for one unit type and reports which unit the user picks.
 * `Init` builds the list, sizes it, and marks the originally selected unit. `OnAppearing` scrolls
 * the list to that unit. A tap marks the new unit, broadcasts the equation area and the unit's
 * index, and closes the popup. `_unit`, `_equationArea` and `OriginallySelectedUnitId` must be set
 * before `Init`.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Cyvirex.Constants;
using Cyvirex.Helpers.Command;
using Cyvirex.Helpers.State;
using Cyvirex.Models.Misc;
using Cyvirex.ViewModels.Base;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace Views.Menu.UnitsPopups
{
	public class UnitsPopupViewModel : PopupViewModel
	{
		private int _originallySelectedUnitId;
		private ObservableCollection<ParamHelper> _unitsCollection;
		private double _unitsCollectionHeight;
		private IAsyncCommand<ParamHelper> _unitTappedCmd;

		#region Commands
		public IAsyncCommand<ParamHelper> UnitTappedCmd
		{
			get => _unitTappedCmd;
			set
			{
				if (Equals(_unitTappedCmd, value)) return;
				_unitTappedCmd = value;
				OnPropertyChanged();
			}
		}
		#endregion

		#region Fields
		readonly Services.AppConfigServices.AppConfigService _appConfigService;
		internal Enums.EquationArea _equationArea;
		internal Type _unit;
		readonly Services.UnitConverterServices.UnitConverterService _unitConverterService;
		#endregion

		#region Props
		public int OriginallySelectedUnitId
		{
			get => _originallySelectedUnitId;
			set
			{
				if (_originallySelectedUnitId == value) return;
				_originallySelectedUnitId = value;
				OnPropertyChanged();
			}
		}

		public ObservableCollection<ParamHelper> UnitsCollection
		{
			get => _unitsCollection;
			set
			{
				if (Equals(_unitsCollection, value)) return;
				_unitsCollection = value;
				OnPropertyChanged();
			}
		}

		public double UnitsCollectionHeight
		{
			get => _unitsCollectionHeight;
			set
			{
				if (_unitsCollectionHeight == value) return;
				_unitsCollectionHeight = value;
				OnPropertyChanged();
			}
		}
		#endregion

		#region Constructor
		public UnitsPopupViewModel(Services.AppConfigServices.AppConfigService appConfigService, Services.UnitConverterServices.UnitConverterService unitConverterService) : base()
		{
			_appConfigService = appConfigService;
			_unitConverterService = unitConverterService;
			CancelCmd = new AsyncSingleCommand(NavigationService.ClosePopupAsync);
			UnitTappedCmd = new AsyncSingleCommand<ParamHelper>(SelectUnit);
		}
		#endregion

		#region Methods
		public override void Init()
		{
			// Each item's Id is its position in the service's list, so the Id sent on selection is
			// that index.
			UnitsCollection = new ObservableCollection<ParamHelper>(_unitConverterService.GetSIUnitAndNameById(_unit).Select((e, index) => new ParamHelper { Id = index, Text = e }));
			double maxSize = Application.Current.MainPage.Height * 0.65;
			// Each row counts as the `DefaultGridHeight` resource plus one. For example, 10 units
			// at height 40 give 410, which is kept unless it exceeds 65% of the page height.
			int calculatedSize = (UnitsCollection.Count) * (int.Parse(Application.Current.Resources[BaseLayouts.DefaultGridHeight].ToString()) + 1);
			UnitsCollectionHeight = calculatedSize > maxSize ? maxSize : calculatedSize;
			// `OriginallySelectedUnitId` is used as a list index, so it must be below
			// `UnitsCollection.Count`.
			Helper.SetState(UnitsCollection[OriginallySelectedUnitId].Text, UnitsCollection);
		}

		public override async void OnAppearing() 
		{
			// Takes the first popup on the stack as the `UnitsPopup` whose list is scrolled.
			var popup = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.First() as UnitsPopup;
			await Task.Delay(TimeSpan.FromSeconds(0.25));
			// Scrolls by index, which matches the item Ids assigned in `Init`.
			popup._unitsCollectionView.ScrollTo(OriginallySelectedUnitId, position: ScrollToPosition.Start, animate: true);
		}

		Task SelectUnit(ParamHelper selectedUnit) 
		{
			Helper.SetState(selectedUnit.Text, UnitsCollection);
			// A new object is the sender. Subscribers to `UnitChanged` get the equation area
			// paired with the chosen index.
			MessagingCenter.Send<object, Tuple<Enums.EquationArea, int>>(new object(), Constants.AppMessages.UnitChanged, Tuple.Create(_equationArea, selectedUnit.Id));
			return NavigationService.ClosePopupAsync();
		}
		#endregion
	}
}
