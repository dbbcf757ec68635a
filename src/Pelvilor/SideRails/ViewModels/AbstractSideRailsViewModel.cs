/*
 * Base view model for a side-rails calculation screen. It holds the profile depth and profile
 * choice, the wind pressure and uplift, the struts-count range and an array of per-row
 * ExtendedDataModel inputs, and it enables CalculateCommand only when validation passes. Edits go
 * through the OnPropertyChanged(name, before, after) hook: wind values are pushed into every row,
 * and a depth change resets every row's profile. InitProfiles must run before ProfileDepths or a
 * non-null ProfileDepth is read, because both read the key list it fills. Derived classes supply
 * OnCalculate and may override GetProfilesFilter and OnExtendedDataPropertyChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Prism.Commands;
using Prism.Mvvm;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.SideRails;
using Pelvilor.DataModel.Wind;
using Pelvilor.SideRails.Views;

namespace Pelvilor.SideRails.ViewModels
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    internal abstract class AbstractSideRailsViewModel : ModuleViewModel<SideRailsData2>, INotifyDataErrorInfo
    {
        public const int CurrentDataVersion = 4;

        /// <summary>
        /// Validates this view model's attributed properties (ProfileDepth, WindPressure,
        /// WindUplift); its ErrorsChanged event is the only thing that updates HasErrors.
        /// </summary>
        private readonly Pelvilor.Common.Validation.Validator _validator;
        /// <summary>
        /// Distinct profile keys from the C and Z families, plus Cp for some systems; null until
        /// InitProfiles runs.
        /// </summary>
        private IEnumerable<string> _profiles;

        protected AbstractSideRailsViewModel(IDialogService dialogService)
            : base(dialogService)
        {
            SelectedResults = new SelectedResultsProvider();
            CalculationSettings = SideRailsCalculationSettings.Default;
            DialogService = dialogService;
            _validator = new Pelvilor.Common.Validation.Validator(this);
            _validator.ErrorsChanged += OnErrorsChanged;
            // CanCalculate is re-queried whenever this model's or a row's errors change, and when
            // IsExtendedInput changes.
            CalculateCommand = new Prism.Commands.DelegateCommand(OnCalculate, CanCalculate);
            // Starts with three rows. SetSelectedProfiles fills row 0 from the end-bay result and
            // the remaining rows from the inner-bay result.
            ExtendedData = Enumerable.Range(0, 3).Select(_ => new ExtendedDataModel(this)).ToArray();
            // Each row's error and property events are subscribed here; SetExtendedData moves
            // these subscriptions to its replacement rows.
            foreach (var extendedDataModel in ExtendedData)
            {
                extendedDataModel.ErrorsChanged += OnExtendedDataErrorsChanged;
                extendedDataModel.PropertyChanged += OnExtendedDataPropertyChanged;
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public Prism.Commands.DelegateCommand CalculateCommand
        {
            get => field;
            set => this.Set(nameof(CalculateCommand), ref field, value);
        }

        public ExtendedDataModel[] ExtendedData
        {
            get => field;
            set => this.Set(
                propertyName: nameof(ExtendedData),
                currentValue: ref field,
                newValue: value);
        }

        /// <summary>
        /// Changed only through OnErrorsChanged. Like the other hand-written setters, it reports
        /// through the OnPropertyChanged hook below rather than through Set.
        /// </summary>
        public bool HasErrors
        {
            get => field;
            private set
            {
                if (field == value)
                {
                    return;
                }

                var before = HasErrors;
                field = value;
                OnPropertyChanged(nameof(HasErrors), before, HasErrors);
            }
        }

        public bool IsExtendedInput
        {
            get => field;
            set
            {
                if (field == value)
                {
                    return;
                }

                var before = IsExtendedInput;
                field = value;
                OnPropertyChanged(nameof(IsExtendedInput), before, IsExtendedInput);
            }
        }

        /// <summary>
        /// The validation attribute names ProfileEmptyError, the property that supplies the
        /// message.
        /// </summary>
        [ValidateNotEmpty("ProfileEmptyError")]
        public string ProfileDepth
        {
            get => field;
            set
            {
                if (string.Equals(field, value, StringComparison.Ordinal))
                {
                    return;
                }
               
                // Profiles and ProfileDepths are computed on each read, so their old values must
                // be captured before the field changes in order to pass a real before value.
                var oldProfiles = Profiles;
                var oldProfileDepths = ProfileDepths;
                var oldValue = ProfileDepth;

                field = value;
                // The derived lists are announced before ProfileDepth itself. The ProfileDepth
                // case of the hook then reads Profiles already filtered by the new depth.
                this.OnPropertyChanged(nameof(Profiles), oldProfiles, Profiles);
                this.OnPropertyChanged(nameof(ProfileDepths), oldProfileDepths, ProfileDepths);
                this.OnPropertyChanged(nameof(ProfileDepth), oldValue, ProfileDepth);
            }
        }

        /// <summary>
        /// The first three characters of each key, deduplicated in first-seen order: keys "ABC1",
        /// "ABC2" and "XYZ1" give "ABC" and "XYZ". Every key must be at least three characters
        /// long, or Substring throws.
        /// </summary>
        public IEnumerable<string> ProfileDepths =>
            _profiles
                .Select(p => p.Substring(0, 3))
                .Distinct()
                .ToList();

        public string ProfileEmptyError => Resources.SS_ProfileValidationMessage;

        /// <summary>
        /// Returns null while no depth is chosen. Otherwise it returns the keys starting with
        /// ProfileDepth, and when GetProfilesFilter returns a non-empty string, only those that
        /// also contain it.
        /// </summary>
        public IEnumerable<string> Profiles
        {
            get
            {
                if (ProfileDepth is null)
                {
                    return null;
                }

                var filter = GetProfilesFilter();
                if (string.IsNullOrEmpty(filter))
                {
                    return _profiles.Where(x => x.StartsWith(ProfileDepth)).ToList();
                }

                return _profiles.Where(x => x.StartsWith(ProfileDepth) && x.Contains(filter)).ToList();
            }
        }

        /// <summary>
        /// A null or empty result means no extra filtering.
        /// </summary>
        protected virtual string GetProfilesFilter() => null;

        public string ProjectNote
        {
            get => field;
            set => this.Set(nameof(ProjectNote), ref field, value);
        }

        public ISelectedResultsProvider SelectedResults { get; }

        /// <summary>
        /// Upper bound for each row's StrutsCount. Rows read it through StrutCountMinMax each time
        /// they validate.
        /// </summary>
        public int StrutsCountMax
        {
            get => field;
            protected set
            {
                if (field == value)
                {
                    return;
                }

                var before = StrutsCountMax;
                field = value;
                OnPropertyChanged(nameof(StrutsCountMax), before, StrutsCountMax);
            }
        }

        /// <summary>
        /// Lower bound for each row's StrutsCount, read in the same way as StrutsCountMax.
        /// </summary>
        public int StrutsCountMin
        {
            get => field;
            protected set
            {
                if (field == value)
                {
                    return;
                }

                var before = StrutsCountMin;
                field = value;
                OnPropertyChanged(nameof(StrutsCountMin), before, StrutsCountMin);
            }
        }

        public WindLoad WindData
        {
            get => field;
            set
            {
                this.Set(nameof(WindData), ref field, value);
            }
        }

        /// <summary>
        /// Changing this value copies it into every row through the hook.
        /// </summary>
        [ValidateMin(0, double.Epsilon)]
        public double WindPressure
        {
            get => field;
            set
            {
                if (field == value)
                {
                    return;
                }

                var before = WindPressure;
                field = value;
                OnPropertyChanged(nameof(WindPressure), before, WindPressure);
            }
        }

        /// <summary>
        /// Changing this value copies it into every row through the hook.
        /// </summary>
        [ValidateMin(0, double.Epsilon)]
        public double WindUplift
        {
            get => field;
            set
            {
                if (field == value)
                {
                    return;
                }

                var before = WindUplift;
                field = value;
                OnPropertyChanged(nameof(WindUplift), before, WindUplift);
            }
        }

        public CombinationsAndLoadCases CombinationsAndLoadCases
        {
            get => field;
            set
            {
                // Returns early on equal values, so Set and the hook run only for a real change.
                if (Equals(field, value))
                {
                    return;
                }

                // The before and after values are captured around Set so that the hook receives
                // both.
                var before = CombinationsAndLoadCases;
                this.Set(nameof(CombinationsAndLoadCases), ref field, value);
                var after = CombinationsAndLoadCases;

                OnPropertyChanged(nameof(CombinationsAndLoadCases), before, after);
            }
        }

        /// <summary>
        /// Gets or sets the calculation settings.
        /// </summary>
        protected SideRailsCalculationSettings CalculationSettings
        {
            get => field;
            set => this.Set(nameof(CalculationSettings), ref field, value);
        }

        protected IDialogService DialogService { get; }

        protected override string Title => Resources.SideRails;

        /// <summary>
        /// Options are offered only when the command-line arguments contain that literal.
        /// </summary>
        public override bool CanOptions()
        {
            return CommandLineArgs.Contains("talvedex");
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return _validator.GetErrors(propertyName);
        }

        public override void Options()
        {
            // The dialog edits the current settings. If the result is not a
            // SideRailsCalculationSettings, null included, the existing settings are kept.
            var newSettings = DialogService.ShowDialogWindow(new OptionsView(), CalculationSettings, MessageBoxButton.OKCancel) as SideRailsCalculationSettings;
            if (newSettings != null)
            {
                CalculationSettings = newSettings;
            }
        }

        /// <summary>
        /// Lowest bay count per system: CP65 gives 2, CP100 gives 5, and any other value gives 1.
        /// </summary>
        protected static double BayCountMin(TalvedexSystem system)
        {
            switch (system)
            {
                case TalvedexSystem.CP65:
                    return 2;
                case TalvedexSystem.CP100:
                    return 5;
                default:
                    return 1;
            }
        }

        protected abstract void OnCalculate();

        /// <summary>
        /// Row errors block calculation only in extended-input mode. In simple mode, only this
        /// model's own errors count.
        /// </summary>
        protected bool CanCalculate()
        {
            if (HasErrors)
            {
                return false;
            }

            if (IsExtendedInput)
            {
                if (ExtendedData.Any(x => x.HasErrors))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies each row into a new SideRailsExtendedData, keeping the row order and count.
        /// </summary>
        protected SideRailsExtendedData[] GetExtendedData()
        {
            return ExtendedData
                .Select(x => new SideRailsExtendedData
                             {
                                 Profile = x.Profile,
                                 StrutsCount = x.StrutsCount,
                                 WindPressure = x.WindPressure,
                                 WindUplift = x.WindUplift
                             })
                .ToArray();
        }

        protected void InitProfiles(CountryCode countryCode, TalvedexSystem talvedexSystem)
        {
            var keysC = ProfilesC.GetInstance(countryCode).Keys;
            var keysZ = ProfilesZ.GetInstance(countryCode).Keys;
            var keysCp = ProfilesCp.GetInstance(countryCode).Keys;
            var keysFU = ProfilesFU.GetInstance(countryCode).Keys;
            // C and Z keys are always offered. Cp keys are added for every system except CP100 and
            // CP65.
            var up = keysC.Concat(keysZ);
            if (talvedexSystem != TalvedexSystem.CP100 && talvedexSystem != TalvedexSystem.CP65)
            {
                up = up.Concat(keysCp);
            }
            // Distinct removes keys that appear in more than one family. Only Profiles is
            // announced afterwards.
            _profiles = up.Distinct().ToList();
            RaisePropertyChanged(nameof(Profiles));
        }

        /// <summary>
        /// Initialises all four profile families for the country before reporting anything. Each
        /// non-empty error text then gets its own dialog, in the order C, Cp, Z, FU.
        /// </summary>
        protected void InitializeProfiles(CountryCode countryCode)
        {
            var errorProfC = ProfilesHelper.InitializeProfiles(ProfilesC.GetInstance(countryCode), ProfileType.C, true);
            var errorProfCp = ProfilesHelper.InitializeProfiles(ProfilesCp.GetInstance(countryCode), ProfileType.Cp, true);
            var errorProfZ = ProfilesHelper.InitializeProfiles(ProfilesZ.GetInstance(countryCode), ProfileType.Z, true);
            var errorProfFU = ProfilesHelper.InitializeProfiles(ProfilesFU.GetInstance(countryCode), ProfileType.FU, true);

            if (!string.IsNullOrEmpty(errorProfC))
            {
                DialogService.ShowError(errorProfC);
            }

            if (!string.IsNullOrEmpty(errorProfCp))
            {
                DialogService.ShowError(errorProfCp);
            }

            if (!string.IsNullOrEmpty(errorProfZ))
            {
                DialogService.ShowError(errorProfZ);
            }

            if (!string.IsNullOrEmpty(errorProfFU))
            {
                DialogService.ShowError(errorProfFU);
            }
        }

        /// <summary>
        /// Does nothing by default; derived classes override it to react to edits in any row.
        /// </summary>
        protected virtual void OnExtendedDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Central reaction to changes in this model. Derived overrides should call it so that the
        /// row syncing below keeps working.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName, object before, object after)
        {
            switch (propertyName)
            {
                case nameof(IsExtendedInput):
                    // Switching into extended mode first copies the selected calculation results
                    // into the rows, then re-queries whether calculation is allowed.
                    if (IsExtendedInput)
                    {
                        SetSelectedProfiles();
                    }

                    CalculateCommand.RaiseCanExecuteChanged();
                    break;
                case nameof(WindPressure):
                    foreach (var extendedDataModel in ExtendedData)
                    {
                        extendedDataModel.WindPressure = WindPressure;
                    }

                    break;
                case nameof(WindUplift):
                    foreach (var extendedDataModel in ExtendedData)
                    {
                        extendedDataModel.WindUplift = WindUplift;
                    }

                    break;
                case nameof(ProfileDepth):
                    // The first assignment from null leaves the rows as they are. Later depth
                    // changes give every row the matching profile with the smallest
                    // GetNumberSuffix value, or null when no profile matches.
                    if (before != null)
                    {
                        var profiles = Profiles;
                        if (profiles != null)
                        {
                            var profile = profiles.Cast<string>().OrderBy(x => x.GetNumberSuffix()).FirstOrDefault();
                            foreach (var extendedDataModel in ExtendedData)
                            {
                                extendedDataModel.Profile = profile;
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Replaces the rows with one model per supplied entry, so the row count follows the input.
        /// </summary>
        protected void SetExtendedData(SideRailsExtendedData[] extendedData)
        {
            // Old rows are unsubscribed so that they no longer re-query the command or call the
            // row hook.
            foreach (var extendedDataModel in ExtendedData)
            {
                extendedDataModel.ErrorsChanged -= OnExtendedDataErrorsChanged;
                extendedDataModel.PropertyChanged -= OnExtendedDataPropertyChanged;
            }

            // Values are set through initialisers before the handlers are attached, so loading the
            // data does not call OnExtendedDataPropertyChanged.
            ExtendedData = extendedData
                .Select(x => new ExtendedDataModel(this)
                             {
                                 Profile = x.Profile,
                                 StrutsCount = x.StrutsCount,
                                 WindPressure = x.WindPressure,
                                 WindUplift = x.WindUplift
                             })
                .ToArray();

            foreach (var extendedDataModel in ExtendedData)
            {
                extendedDataModel.ErrorsChanged += OnExtendedDataErrorsChanged;
                extendedDataModel.PropertyChanged += OnExtendedDataPropertyChanged;
            }
        }

        protected void SetSelectedProfiles()
        {
            // Does nothing when there is no results provider or it has no bay-result accessor.
            if (SelectedResults is null || SelectedResults.GetBayResult is null)
            {
                return;
            }

            // Without an end-bay profile result, nothing is changed.
            if (SelectedResults.GetBayResult(BayType.End) is not ProfileResult r1)
            {
                return;
            }

            var r2 = SelectedResults.GetBayResult(BayType.Inner) as ProfileResult;

            // The depth is set before the row profiles because its change handler resets all rows.
            // Assigning the rows afterwards keeps the result's profiles. A height of 0.25 gives
            // "250". ExtendedData must hold at least one row.
            ProfileDepth = (r1.ProfileHeight * 1000).ToString();
            ExtendedData[0].Profile = r1.Profile;
            ExtendedData[0].StrutsCount = r1.StrutsCount;
            // The rows after the first use the inner-bay result and fall back to the end bay when there is none.
            var profile = r2 is null ? r1.Profile : r2.Profile;
            var strutsCount = r2 is null ? r1.StrutsCount : r2.StrutsCount;
            for (var i = 1; i < ExtendedData.Length; i++)
            {
                ExtendedData[i].Profile = profile;
                ExtendedData[i].StrutsCount = strutsCount;
            }
        }

        /// <summary>
        /// Recomputes the overall error state, forwards the notification to INotifyDataErrorInfo
        /// listeners, and then re-queries the calculate command.
        /// </summary>
        private void OnErrorsChanged(object sender, string propertyName)
        {
            HasErrors = _validator.HasErrors();
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            CalculateCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Row errors do not change this model's HasErrors; they only affect CanCalculate.
        /// </summary>
        private void OnExtendedDataErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            CalculateCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// One row of extended input. It has its own validator and reads its struts-count bounds
        /// from the parent view model.
        /// </summary>
        public class ExtendedDataModel : BindableBase, INotifyDataErrorInfo
        {
            private readonly AbstractSideRailsViewModel _parent;
            private readonly Pelvilor.Common.Validation.Validator _validator;
            
            public ExtendedDataModel(AbstractSideRailsViewModel vm)
            {
                _validator = new Pelvilor.Common.Validation.Validator(this);
                _validator.ErrorsChanged += OnErrorsChanged;
                _parent = vm;
            }

            public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

            /// <summary>
            /// Set only from the row validator's ErrorsChanged. CanCalculate reads it when extended
            /// input is on.
            /// </summary>
            public bool HasErrors
            {
                get => field;
                private set
                {
                    if (field == value)
                    {
                        return;
                    }

                    field = value;
                    RaisePropertyChanged(nameof(HasErrors));
                }
            }

            [ValidateNotEmpty("ProfileEmptyError")]
            public string Profile
            {
                get => field;
                set
                {
                    if (string.Equals(field, value, StringComparison.Ordinal))
                    {
                        return;
                    }

                    field = value;
                    RaisePropertyChanged(nameof(Profile));
                }
            }

            public string ProfileEmptyError => Resources.SS_ProfileValidationMessage;

            /// <summary>
            /// The bounds come from the StrutCountMinMax method, which reads the parent's current
            /// range.
            /// </summary>
            [ValidateDelegateMinMax("StrutCountMinMax")]
            public int StrutsCount
            {
                get => field;
                set
                {
                    if (field == value)
                    {
                        return;
                    }

                    field = value;
                    RaisePropertyChanged(nameof(StrutsCount));
                }
            }

            public double WindPressure
            {
                get => field;
                set
                {
                    if (field == value)
                    {
                        return;
                    }

                    field = value;
                    RaisePropertyChanged(nameof(WindPressure));
                }
            }

            public double WindUplift
            {
                get => field;
                set
                {
                    if (field == value)
                    {
                        return;
                    }

                    field = value;
                    RaisePropertyChanged(nameof(WindUplift));
                }
            }

            /// <summary>
            /// Re-raises StrutsCount without changing it, for use after the parent's struts range
            /// changes.
            /// </summary>
            public void OnStrutsRefreshed()
            {
                RaisePropertyChanged(nameof(StrutsCount));
            }

            public IEnumerable GetErrors(string propertyName)
            {
                return _validator.GetErrors(propertyName);
            }

            /// <summary>
            /// Refreshes HasErrors before forwarding, so the parent's handler re-queries
            /// CanCalculate with the updated state.
            /// </summary>
            private void OnErrorsChanged(object sender, string propertyName)
            {
                HasErrors = _validator.HasErrors();
                if (ErrorsChanged is not null)
                {
                    ErrorsChanged.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Both bounds are read when validation runs, so a new parent range applies from the
            /// next validation of this row.
            /// </summary>
            private void StrutCountMinMax(out double min, out double max)
            {
                min = _parent.StrutsCountMin;
                max = _parent.StrutsCountMax;
            }
        }
    }
}
