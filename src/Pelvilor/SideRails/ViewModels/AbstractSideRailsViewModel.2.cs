namespace Pelvilor.SideRails.ViewModels
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using CalcController;
	using CalcController.Checks;
	using CalcController.Results;
	using Common;
	using Common.Validation;
	using DataModel;
	using DataModel.Interfaces;
	using DataModel.Profiles;
	using DataModel.SideRails;
	using DataModel.Wind;
	using Prism.Commands;
	using Prism.Mvvm;
	using Resources.Properties;
	using Views;

	/// <summary>
	/// Represents a view model for side rails UI
	/// </summary>
	internal abstract class AbstractSideRailsViewModel : ModuleViewModel<SideRailsData2>, INotifyDataErrorInfo
	{
		/// <summary>
		/// The current data version
		/// </summary>
		protected const int CurrentDataVersion = 3;
		private readonly Validator _validator;

		private IEnumerable<string> _profiles;
		private DelegateCommand _calculateCommand;
		private ExtendedDataModel[] _extendedData;
		private bool _hasErrors;
		private bool _isExtendedInput;
		private string _profileDepth;
		private string _projectNote;
		private int _strutsCountMax;
		private int _strutsCountMin;
		private WindLoad _windData;
		private double _windPressure;
		private double _windUplift;
		private SideRailsCalculationSettings _options = SideRailsCalculationSettings.Default;

		/// <summary>
		/// Initializes a new instance of the <see cref="AbstractSideRailsViewModel"/> class.
		/// </summary>
		/// <param name="dialogService">Instance of the IDialogService</param>
		protected AbstractSideRailsViewModel(IDialogService dialogService) : base(dialogService)
		{
			DialogService = dialogService;

			_validator = new Validator(this);
			_validator.ErrorsChanged += OnErrorsChanged;
			CalculateCommand = new DelegateCommand(OnCalculate, CanCalculate);

			// initialize at least 3 rows extended input
			ExtendedData = Enumerable.Range(0, 3)
				.Select(_ => new ExtendedDataModel(this))
				.ToArray();

			foreach (var item in ExtendedData)
			{
				item.ErrorsChanged += OnExtendedDataErrorsChanged;
				item.PropertyChanged += OnExtendedDataPropertyChanged;
			}
		}

		/// <inheritdoc />
		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		/// <summary>
		/// Property calculate
		/// </summary>
		public DelegateCommand CalculateCommand
		{
			get => _calculateCommand;
			set => SetProperty(ref _calculateCommand, value);
		}

		/// <summary>
		/// Property extended data
		/// </summary>
		public ExtendedDataModel[] ExtendedData
		{
			get => _extendedData;
			set => SetProperty(ref _extendedData, value);
		}

		/// <summary>
		/// Property has errors
		/// </summary>
		public bool HasErrors
		{
			get => _hasErrors;
			private set => SetValueAndNotify(ref _hasErrors, value);
		}

		/// <summary>
		/// Property is extended input
		/// </summary>
		public bool IsExtendedInput
		{
			get => _isExtendedInput;
			set => SetValueAndNotify(ref _isExtendedInput, value);
		}

		/// <summary>
		/// Gets or sets the profile depth
		/// </summary>
		[ValidateNotEmpty(nameof(ProfileEmptyError))]
		public string ProfileDepth
		{
			get => _profileDepth;
			set
			{
				// Setting the same depth again returns early, so the rows are not reset to the
				// first profile.
				if (string.Equals(_profileDepth, value, StringComparison.Ordinal))
				{
					return;
				}

				// The old lists are captured before the field changes because both are computed
				// from it.
				var oldProfileDepth = _profileDepth;
				var oldProfileDepths = ProfileDepths;
				var oldProfiles = Profiles;
				_profileDepth = value;
				OnPropertyChanged(nameof(Profiles), oldProfiles, Profiles);
				OnPropertyChanged(nameof(ProfileDepths), oldProfileDepths, ProfileDepths);
				OnPropertyChanged(nameof(ProfileDepth), oldProfileDepth, _profileDepth);
			}
		}

		/// <summary>
		/// Gets the available profile depths
		/// </summary>
		public IEnumerable<string> ProfileDepths
		{
			// The depth is the first three characters of each key, so every key needs at least
			// three characters. Keys that share those characters collapse into one depth. This
			// throws until InitProfiles has filled _profiles.
			get => _profiles.Select(p => p.Substring(0, 3)).Distinct().ToList();
		}

		/// <summary>
		/// Gets the message shown when no profile is given
		/// </summary>
		public string ProfileEmptyError => Resources.SS_ProfileValidationMessage;

		/// <summary>
		/// Gets the profiles matching the selected profile depth
		/// </summary>
		public IEnumerable<string> Profiles
		{
			get
			{
				if (ProfileDepth != null)
				{
					// With no depth selected there is no list at all, rather than an empty one.
					return _profiles.Where(x => x.StartsWith(ProfileDepth)).ToList();
				}

				return null;
			}
		}

		/// <summary>
		/// Property project note
		/// </summary>
		public string ProjectNote
		{
			get => _projectNote;
			set => SetProperty(ref _projectNote, value);
		}

		/// <summary>
		/// Gets the selected results provider
		/// </summary>
		public ISelectedResultsProvider SelectedResults { get; } = new SelectedResultsProvider();

		/// <summary>
		/// Gets the maximum number of struts
		/// </summary>
		public int StrutsCountMax
		{
			get => _strutsCountMax;
			protected set => SetValueAndNotify(ref _strutsCountMax, value);
		}

		/// <summary>
		/// Gets the minimum number of struts
		/// </summary>
		public int StrutsCountMin
		{
			get => _strutsCountMin;
			protected set => SetValueAndNotify(ref _strutsCountMin, value);
		}

		/// <summary>
		/// Property wind data
		/// </summary>
		public WindLoad WindData
		{
			get => _windData;
			set => SetProperty(ref _windData, value);
		}

		/// <summary>
		/// Property wind pressure
		/// </summary>
		[ValidateMin(0)]
		public double WindPressure
		{
			get => _windPressure;
			set => SetValueAndNotify(ref _windPressure, value);
		}

		/// <summary>
		/// Property wind uplift
		/// </summary>
		[ValidateMin(0)]
		public double WindUplift
		{
			get => _windUplift;
			set => SetValueAndNotify(ref _windUplift, value);
		}

		/// <summary>
		/// Gets or sets the calculation settings
		/// </summary>
		protected SideRailsCalculationSettings CalculationSettings
		{
			get => _options;
			set => SetProperty(ref _options, value);
		}

		/// <summary>
		/// Gets the dialog service
		/// </summary>
		protected IDialogService DialogService { get; }

		/// <inheritdoc />
		protected override string Title => Resources.SideRails;

		/// <inheritdoc />
		public override bool CanOptions()
		{
			// Options are available only when the command-line arguments contain this switch.
			return CommandLineArgs.Contains("talvedex");
		}

		/// <inheritdoc />
		public IEnumerable GetErrors(string propertyName)
		{
			return _validator.GetErrors(propertyName);
		}

		/// <inheritdoc />
		public override void Options()
		{
			// Any result that is not a settings object, such as a cancel, leaves the current
			// settings unchanged.
			if (DialogService.ShowDialogWindow(new OptionsView(), CalculationSettings, MessageBoxButton.OKCancel) is SideRailsCalculationSettings result)
			{
				CalculationSettings = result;
				return;
			}
		}

		/// <summary>
		/// Calculates the min bay count in according to the system
		/// </summary>
		/// <param name="system"></param>
		/// <returns></returns>
		protected static double BayCountMin(TalvedexSystem system)
		{
			// Any system other than Quattro or Sigma needs at least one bay.
			switch (system)
			{
				case TalvedexSystem.Quattro:
					return 2d;

				case TalvedexSystem.Sigma:
					return 5d;

				default:
					return 1d;
			}
		}

		/// <summary>
		/// Determines whether this instance can enter the calculation.
		/// </summary>
		protected bool CanCalculate()
		{
			if (HasErrors)
			{
				return false;
			}

			if (IsExtendedInput)
			{
				// Row errors block calculation only while the rows are in use.
				if (ExtendedData.Any(x => x.HasErrors))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets the extended data
		/// </summary>
		/// <returns>Extended data</returns>
		protected SideRailsExtendedData[] GetExtendedData()
		{
			return ExtendedData.Select(x => new SideRailsExtendedData
			{
				Profile = x.Profile,
				StrutsCount = x.StrutsCount,
				WindPressure = x.WindPressure,
				WindUplift = x.WindUplift
			}).ToArray();
		}

		/// <summary>
		/// Initializes the profiles list
		/// </summary>
		/// <param name="countryCode">The country of the profile</param>
		/// <param name="talvedexSystem">MS type</param>
		protected void InitProfiles(CountryCode countryCode, TalvedexSystem talvedexSystem)
		{
			var cProfilesKeys = ProfilesC.GetInstance(countryCode).Keys;
			var zProfilesKeys = ProfilesZ.GetInstance(countryCode).Keys;
			var cpProfilesKeys = ProfilesCp.GetInstance(countryCode).Keys;

			var profiles = cProfilesKeys.Union(zProfilesKeys);

			// CP profiles are offered only for systems other than Sigma and Quattro. The union
			// drops keys that appear in more than one family.
			if (talvedexSystem != TalvedexSystem.Sigma && talvedexSystem != TalvedexSystem.Quattro)
			{
				profiles = profiles.Union(cpProfilesKeys);
			}

			_profiles = profiles.ToList();
			// Only Profiles is announced here, not ProfileDepths.
			RaisePropertyChanged(nameof(Profiles));
		}

		/// <summary>
		/// Initializes the profiles.
		/// </summary>
		/// <param name="countryCode">The profiles country.</param>
		protected void InitializeProfiles(CountryCode countryCode)
		{
			var messageC = ProfilesHelper.InitializeProfiles(ProfilesC.GetInstance(countryCode), ProfileType.CSigma, true);
			var messageCp = ProfilesHelper.InitializeProfiles(ProfilesCp.GetInstance(countryCode), ProfileType.CQuattro, true);
			var messageZ = ProfilesHelper.InitializeProfiles(ProfilesZ.GetInstance(countryCode), ProfileType.Z, true);

			// show hints
			if (!string.IsNullOrEmpty(messageC))
			{
				DialogService.ShowError(messageC);
			}

			if (!string.IsNullOrEmpty(messageCp))
			{
				DialogService.ShowError(messageCp);
			}

			if (!string.IsNullOrEmpty(messageZ))
			{
				DialogService.ShowError(messageZ);
			}
		}

		/// <summary>
		/// Runs the calculation
		/// </summary>
		protected abstract void OnCalculate();

		/// <summary>
		/// Called when extended data row property changed
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">Additional args.</param>
		protected virtual void OnExtendedDataPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Called when a property value changed
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		/// <param name="before">The value before the change.</param>
		/// <param name="after">The value after the change.</param>
		protected virtual void OnPropertyChanged(string propertyName, object before, object after)
		{
			switch (propertyName)
			{
				case nameof(IsExtendedInput):
					if (IsExtendedInput)
					{
						// Entering extended input prefills the rows from the selected results.
						// Leaving it keeps the rows as they are.
						SetSelectedProfiles();
					}

					// CanCalculate checks row errors only in extended mode, so its result depends
					// on this flag.
					CalculateCommand.RaiseCanExecuteChanged();
					break;
				case nameof(WindPressure):
					// A change to the global value overwrites every row, discarding any per-row
					// edits.
					foreach (var value in ExtendedData)
					{
						value.WindPressure = WindPressure;
					}

					break;
				case nameof(WindUplift):
					foreach (var value in ExtendedData)
					{
						value.WindUplift = WindUplift;
					}

					break;
				case nameof(ProfileDepth):
					// A null previous depth means this is the first selection, so rows that were
					// already loaded keep their profiles. Otherwise every row gets the profile
					// with the lowest number suffix. If no profile matches, every row gets null
					// and fails its not-empty rule.
					if (before != null && Profiles is IEnumerable<string> profiles)
					{
						var first = profiles
							.Cast<string>()
							.OrderBy(x => x.GetNumberSuffix())
							.FirstOrDefault();

						foreach (var value in ExtendedData)
						{
							value.Profile = first;
						}
					}

					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Sets the extended data
		/// </summary>
		/// <param name="extendedData">Extended data</param>
		protected void SetExtendedData(SideRailsExtendedData[] extendedData)
		{
			// Detaching from the old rows stops replaced rows from still triggering the parent.
			foreach (var item in ExtendedData)
			{
				item.ErrorsChanged -= OnExtendedDataErrorsChanged;
				item.PropertyChanged -= OnExtendedDataPropertyChanged;
			}

			// The row count follows the given array, which can be fewer than three.
			// SetSelectedProfiles writes to row 0, so an empty array makes that call throw.
			// Properties are set before the handlers are attached, so loading raises no row
			// events.
			ExtendedData = extendedData.Select(x => new ExtendedDataModel(this)
			{
				Profile = x.Profile,
				StrutsCount = x.StrutsCount,
				WindPressure = x.WindPressure,
				WindUplift = x.WindUplift
			}).ToArray();

			foreach (var item in ExtendedData)
			{
				item.ErrorsChanged += OnExtendedDataErrorsChanged;
				item.PropertyChanged += OnExtendedDataPropertyChanged;
			}
		}

		/// <summary>
		/// Sets the selected profiles
		/// </summary>
		protected void SetSelectedProfiles()
		{
			if (SelectedResults == null || SelectedResults.GetBayResult == null)
			{
				return;
			}

			// Without an edge-bay result nothing is prefilled.
			if (!(SelectedResults.GetBayResult(BayType.Edge) is ProfileResult edge))
			{
				return;
			}

			var inner = SelectedResults.GetBayResult(BayType.Inner) as ProfileResult;

			// The depth must be set before the rows. Changing it resets every row's profile, so
			// setting it afterwards would overwrite the values below. A height of 0.2 gives "200".
			ProfileDepth = (edge.ProfileHeight * 1000).ToString();
			// Row 0 is the edge bay. All other rows take the inner bay, or the edge bay when there
			// is no inner result.
			ExtendedData[0].Profile = edge.Profile;
			ExtendedData[0].StrutsCount = edge.StrutsCount;

			var profile = inner == null ? edge.Profile : inner.Profile;
			var strutsCount = inner == null ? edge.StrutsCount : inner.StrutsCount;

			for (var index = 1; index < ExtendedData.Length; index++)
			{
				ExtendedData[index].Profile = profile;
				ExtendedData[index].StrutsCount = strutsCount;
			}
		}

		private void OnErrorsChanged(object sender, string propertyName)
		{
			// HasErrors is recomputed across all properties before the command is re-evaluated,
			// because CanCalculate reads it.
			HasErrors = _validator.HasErrors();
			ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
			CalculateCommand.RaiseCanExecuteChanged();
		}

		private void OnExtendedDataErrorsChanged(object sender, DataErrorsChangedEventArgs e)
		{
			CalculateCommand.RaiseCanExecuteChanged();
		}

		private void SetValueAndNotify<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			// Equal values raise nothing. The old value is passed on so overrides can compare
			// before and after.
			if (EqualityComparer<T>.Default.Equals(field, value))
			{
				return;
			}

			var before = field;
			field = value;
			OnPropertyChanged(propertyName, before, field);
		}

		/// <summary>
		/// Represents the extended rows
		/// </summary>
		/// <seealso cref="Prism.Mvvm.BindableBase" />
		/// <seealso cref="System.ComponentModel.INotifyDataErrorInfo" />
		public class ExtendedDataModel : BindableBase, INotifyDataErrorInfo
		{
			private readonly AbstractSideRailsViewModel _parent;
			private readonly Validator _validator;
			private bool _hasErrors;
			private string _profile;
			private int _strutsCount;
			private double _windPressure;
			private double _windUplift;

			/// <summary>
			/// Initializes a new instance of the <see cref="ExtendedDataModel"/> class.
			/// </summary>
			public ExtendedDataModel(AbstractSideRailsViewModel vm)
			{
				_validator = new Validator(this);
				_validator.ErrorsChanged += OnErrorsChanged;
				_parent = vm;
			}

			/// <inheritdoc />
			public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

			/// <inheritdoc />
			public bool HasErrors
			{
				get => _hasErrors;
				private set => SetProperty(ref _hasErrors, value);
			}

			/// <summary>
			/// Gets or sets the profile
			/// </summary>
			[ValidateNotEmpty(nameof(ProfileEmptyError))]
			public string Profile
			{
				get => _profile;
				set => SetProperty(ref _profile, value);
			}

			/// <summary>
			/// Gets the message shown when no profile is given
			/// </summary>
			public string ProfileEmptyError => Resources.SS_ProfileValidationMessage;

			/// <summary>
			/// Struts count
			/// </summary>
			[ValidateDelegateMinMax(nameof(StrutCountMinMax))]
			public int StrutsCount
			{
				get => _strutsCount;
				set => SetProperty(ref _strutsCount, value);
			}

			/// <summary>
			/// Gets or sets the wind pressure.
			/// </summary>
			public double WindPressure
			{
				get => _windPressure;
				set => SetProperty(ref _windPressure, value);
			}

			/// <summary>
			/// Gets or sets the wind uplift.
			/// </summary>
			public double WindUplift
			{
				get => _windUplift;
				set => SetProperty(ref _windUplift, value);
			}

			/// <inheritdoc />
			public IEnumerable GetErrors(string propertyName)
			{
				return _validator.GetErrors(propertyName);
			}

			/// <summary>
			/// Raised when struts count refreshed
			/// </summary>
			public void OnStrutsRefreshed()
			{
				// This raises a change for StrutsCount without changing its value, so listeners
				// re-read it.
				RaisePropertyChanged(nameof(StrutsCount));
			}

			private void OnErrorsChanged(object sender, string propertyName)
			{
				// The row's HasErrors is recomputed from all its properties, not just the one that
				// changed.
				HasErrors = _validator.HasErrors();
				ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
			}

			private void StrutCountMinMax(out double min, out double max)
			{
				// The bounds are read from the parent each time the rule is evaluated, so they
				// reflect its current limits.
				min = _parent.StrutsCountMin;
				max = _parent.StrutsCountMax;
			}
		}
	}
}
