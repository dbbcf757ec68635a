/*
 * Holds the inputs for a stiffening member check in fields with change notification, turns them
 * into a StiffeningMemberData through GetModel and restores them through SetModel. ActionCommand
 * routes user actions. Calculate builds the model and runs a StiffeningMemberController on a task
 * with a fresh cancellation token, then stores the returned results and makes them visible; any
 * failure ends in an error message instead. The fire resistance action edits FireResistanceData
 * through a dialog, with validation switched off meanwhile, and SetResults can inject results that
 * are shown the same way.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MyToolkit.Mvvm;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using Prism.Commands;
using Prism.Events;

namespace Pelvilor.Universal.ViewModels
{
    internal class StiffeningMemberViewModel : AbstractStiffeningMemberModel
    {
        /// <summary>
        /// Replaced on each calculation. Its token is handed to the controller, and a cancellation
        /// surfaces in OnCalculate as OperationCanceledException.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Set only when a calculation finishes without error or through SetResults; a failed run
        /// keeps the previous results.
        /// </summary>
        private ICheckResults results;
        private ICommand actionCommand;
        private int version;
        private double bayLength;
        private string projectNote;
        private CalculationSettingsUniversalModel calculationSettings;
        private FireResistanceData fireResistanceData;
        private ProfileType profileType;
        private bool doubleProfile;
        private bool isBucklingLength;
        private double bucklingLength;
        private double normalForceNedc;
        private double normalForceNedt;
        private OrientationCss orientationCss;

        /// <summary>
        /// Stays collapsed until the first successful calculation or a SetResults call.
        /// </summary>
        private Visibility resultsVisibility = Visibility.Collapsed;

        public StiffeningMemberViewModel(IProjectController projectController, IEventAggregator eventAggregator,
            IDialogService dialogService)
           : base(dialogService)
        {
            ProjectController = projectController;
            // CanAction decides, for each ActionType, whether the command is enabled.
            ActionCommand = new DelegateCommand<ActionType>(OnAction, CanAction);
        }

        #region Commands and action

        public ICommand ActionCommand
        {
            get => actionCommand;
            private set
            {
                if (Equals(actionCommand, value)) return;
                actionCommand = value;
                this.RaisePropertyChanged(o => o.ActionCommand);
            }
        }

        /// <summary>
        /// Only Calculate, BriefReport and FireResistance are dispatched; any other action value
        /// does nothing here.
        /// </summary>
        private void OnAction(ActionType action)
        {
            switch (action)
            {
                case ActionType.Calculate:
                    OnCalculate();
                    break;
                case ActionType.BriefReport:
                    OnBriefReport();
                    break;

                case ActionType.FireResistance:
                    OnRunFireResistance();
                    return;
            }
        }

        /// <summary>
        /// Calculate is enabled only while HasError is false; the other listed actions are always
        /// enabled, and any unlisted value is disabled.
        /// </summary>
        private bool CanAction(ActionType action)
        {
            switch (action)
            {
                case ActionType.Calculate:
                    return !HasError;
                case ActionType.BriefReport:
                    return true;
                case ActionType.FireResistance:
                    return true;
                case ActionType.Single:
                    return true;
                case ActionType.Doubled:
                    return true;
                default:
                    return false;
            }
        }

        public ICheckResults Results => results;

        public Visibility ResultsVisibility
        {
            get => resultsVisibility;
            private set
            {
                if (resultsVisibility == value) return;
                this.Set(o => o.ResultsVisibility, ref resultsVisibility, value);
                this.RaisePropertyChanged(o => o.ResultsVisibility);
            }
        }


        #endregion Commands and action

        #region Validation
        /// <summary>
        /// An empty result lets OnCalculate go on; a non-empty message would be shown and would
        /// stop the calculation.
        /// </summary>
        private string ValidateViewModel()
        {
            return string.Empty;
        }

        protected override string EventCategory => "Universal module";
        protected override string Subtitle => Resources.Properties.Resources.UM_Trimmer;

        /// <summary>
        /// Used by OnCalculate only when no settings have been set.
        /// </summary>
        private static CalculationSettingsUniversalModel InitializeCalculationSettings()
        {
            return CalculationSettingsUniversalModel.Default;
        }

        #endregion Validation


        #region Calculation

        /// <summary>
        /// An async void method, so every exception is caught inside and shown as a message rather
        /// than escaping. The model is built before the task starts and the controller runs on the
        /// task. The code after the await updates visibility and bindings. For example, an
        /// ArgumentException with message "x" is shown as "ArgumentException: x".
        /// </summary>
        private async void OnCalculate()
        {
            string errorMessage = string.Empty;
            try
            {
                string viewModelErrorMessage = ValidateViewModel();
                if (!string.IsNullOrEmpty(viewModelErrorMessage))
                {
                    ShowError(viewModelErrorMessage);
                    return;
                }

                // Fills in missing settings before GetModel copies them into the model.
                if (CalculationSettings == null)
                {
                    CalculationSettings = InitializeCalculationSettings();
                }

                StiffeningMemberData data = GetModel();

                cancellationTokenSource = new CancellationTokenSource();


                results = await Task.Factory.StartNew(() =>
                {
                    return Calculate(data, cancellationTokenSource.Token, null);

                });

                // Runs only after the await has returned results. Results are stored first so that
                // bindings read the new values, and then WPF is asked to re-query command states.
                ResultsVisibility = Visibility.Visible;
                RaisePropertiesChanged("");
                CommandManager.InvalidateRequerySuggested();
            }
            catch (OperationCanceledException)
            {
                // A cancellation shows the localized interruption text instead of the exception's
                // own message.
                errorMessage = Resources.Properties.Resources.CalculationInterrupted;
            }
            catch (Exception ex)
            {
                errorMessage = ex.GetType().Name + ": " + ex.Message;
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                ShowError(errorMessage);
            }
        }

        /// <summary>
        /// The controller works in the project item's working directory and is disposed as soon as
        /// Calculate returns or throws. OnCalculate passes no progress reporter.
        /// </summary>
        private ICheckResults Calculate(object model, CancellationToken ct, IProgress<ProgressChangedEventArgs> progress)
        {
            IProjectItem prI = GetProjectItem();
            using (StiffeningMemberController controller = new StiffeningMemberController(ct, progress, prI.WorkingDir))
            {
                return controller.Calculate(model);
            }
        }

        private void OnBriefReport()
        {

        }

        private void OnRunFireResistance()
        {
            // Validation is off while the modal dialog runs and turned back on afterwards; a null
            // result leaves FireResistanceData unchanged.
            DisableErrorsValidation();
            FireResistanceData modelInfo = FireResistanceData;
            FireResistanceData result = DialogService.ShowFireResistanceDialog(modelInfo, StabilityRestriction.LatError, base.CountryCode);

            if (result != null)
            {
                // The setter already notifies FireResistanceData and FireResistanceInfo;
                // FireResistanceVisible is raised here as well.
                FireResistanceData = result;
                RaisePropertyChanged("FireResistanceVisible");
                RaisePropertyChanged("FireResistanceInfo");
            }
            EnableErrorsValidation();
        }
        #endregion


        #region Properties

        /// <summary>
        /// Each property below returns early on an equal value, then stores the value through Set
        /// and raises its own name again.
        /// </summary>
        public int Version
        {
            get => version;
            set
            {
                if (version == value) return;
                this.Set(o => o.Version, ref version, value);

                RaisePropertyChanged(nameof(Version));
            }
        }

        public double BayLength
        {
            get => bayLength;
            set
            {
                if (Math.Equals(bayLength, value)) return;
                this.Set(o => o.BayLength, ref bayLength, value);

                RaisePropertyChanged(nameof(BayLength));
            }
        }
        
        public string ProjectNote
        {
            get => projectNote;
            set
            {
                // Uses an ordinal comparison, so a change of letter case alone counts as a change.
                if (string.Equals(projectNote, value, StringComparison.Ordinal)) return;
                this.Set(o => o.ProjectNote, ref projectNote, value);
                RaisePropertyChanged(nameof(ProjectNote));
            }
        }

        public CalculationSettingsUniversalModel CalculationSettings
        {
            get => calculationSettings;
            set
            {
                if (Equals(calculationSettings, value)) return;
                this.Set(o => o.CalculationSettings, ref calculationSettings, value);
                RaisePropertyChanged(nameof(CalculationSettings));
            }
        }

        public FireResistanceData FireResistanceData
        {
            get => fireResistanceData;
            set
            {
                if (Equals(fireResistanceData, value)) return;
                this.Set(o => o.FireResistanceData, ref fireResistanceData, value);
                RaisePropertyChanged(nameof(FireResistanceInfo));
                RaisePropertyChanged(nameof(FireResistanceData));
            }
        }

        #endregion

        public ProfileType ProfileType
        {
            get => profileType;
            set
            {
                if (profileType == value) return;
                this.Set(o => o.ProfileType, ref profileType, value);
                RaisePropertyChanged(nameof(ProfileType));
            }
        }

        public bool DoubleProfile
        {
            get => doubleProfile;
            set
            {
                if (doubleProfile == value) return;
                this.Set(o => o.DoubleProfile, ref doubleProfile, value);
                RaisePropertyChanged(nameof(DoubleProfile));
            }
        }

        public bool IsBucklingLength
        {
            get => isBucklingLength;
            set
            {
                if (isBucklingLength == value) return;
                this.Set(o => o.IsBucklingLength, ref isBucklingLength, value);
                RaisePropertyChanged(nameof(IsBucklingLength));
            }
        }

        public double BucklingLength
        {
            get => bucklingLength;
            set
            {
                if (Math.Equals(bucklingLength, value)) return;
                this.Set(o => o.BucklingLength, ref bucklingLength, value);
                RaisePropertyChanged(nameof(BucklingLength));
            }
        }

        public double NormalForceNedc
        {
            get => normalForceNedc;
            set
            {
                if (Math.Equals(normalForceNedc, value)) return;
                this.Set(o => o.NormalForceNedc, ref normalForceNedc, value);
                RaisePropertyChanged(nameof(NormalForceNedc));
            }
        }

        public double NormalForceNedt
        {
            get => normalForceNedt;
            set
            {
                if (Math.Equals(normalForceNedt, value)) return;
                this.Set(o => o.NormalForceNedt, ref normalForceNedt, value);
                RaisePropertyChanged(nameof(NormalForceNedt));
            }
        }

        public OrientationCss OrientationCss
        {
            get => orientationCss;
            set
            {
                if (orientationCss == value) return;
                this.Set(o => o.OrientationCss, ref orientationCss, value);
                RaisePropertyChanged(nameof(OrientationCss));
            }
        }

        #region Methods

        /// <summary>
        /// IsBucklingLength is copied into the model with the other inputs; the model holds no BucklingLength.
        /// </summary>
        public override StiffeningMemberData GetModel()
        {

            // Version is written as 1 whatever the Version property holds, and CountryCode comes
            // from GetCountryCode rather than from a field of this class.
            StiffeningMemberData model = new StiffeningMemberData
            {
                Version = 1,
                BayLength = bayLength,
                ProjectNote = projectNote,
                CalculationSettings = calculationSettings,
                FireResistanceData = fireResistanceData,
                ProfileType = profileType,
                DoubleProfile = doubleProfile,
                IsBucklingLength = isBucklingLength,
                NormalForceNedc = normalForceNedc,
                NormalForceNedt = normalForceNedt,
                OrientationCss = orientationCss,
                CountryCode = GetCountryCode()
            };
            
            return model;
        }

        /// <summary>
        /// The country is set before the fire defaults are fetched for it. BayLength and
        /// FireResistanceData go through their setters, so bindings are notified.
        /// </summary>
        public override void InitializeViewModel(CountryCode countryCode)
        {
            base.CountryCode = countryCode;
            BayLength = 6;
            FireResistanceData = FireResistanceViewModel.GetDefault(countryCode);
        }

        /// <summary>
        /// Computed on each read; it is notified whenever FireResistanceData changes.
        /// </summary>
        public string FireResistanceInfo
        {
            get { return FireResistanceHelper.FireResistanceInfo(FireResistanceData); }
        }

        /// <summary>
        /// Writes the backing fields directly, so no change notifications are raised. Version
        /// is not restored, nor BucklingLength, which the model does not hold.
        /// </summary>
        public override void SetModel(StiffeningMemberData model)
        {
            // Results and ResultsVisibility are left as they were.
            bayLength = model.BayLength;
            projectNote = model.ProjectNote;
            calculationSettings = model.CalculationSettings;
            fireResistanceData = model.FireResistanceData;
            
            profileType = model.ProfileType;
            doubleProfile = model.DoubleProfile;
            isBucklingLength = model.IsBucklingLength;
            normalForceNedc = model.NormalForceNedc;
            normalForceNedt = model.NormalForceNedt;
            orientationCss = model.OrientationCss;
        }

        protected override ProjectItemBase CreateProjectItem()
        {
            // nameof passes the text StiffeningMember to the project item.
            return new UniversalProjectItem(nameof(Modules.StiffeningMember));
        }

        /// <summary>
        /// Null reports no error for any property or index.
        /// </summary>
        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            return null;
        }

        public override ICheckResults GetResults()
        {
            return results;
        }

        /// <summary>
        /// Makes the results visible without a calculation; command states are not re-queried here.
        /// </summary>
        public override void SetResults(ICheckResults results)
        {
            this.results = results;
            ResultsVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Callers get null; this view model provides no combination data.
        /// </summary>
        public override CombinationsAndLoadCases GetCombinationData()
        {
            return null;
        }

        public override void CombinationSettings()
        {
            return;
        }
        #endregion Methods
    }
}
