/*
 * Backs the side-rail member input screen. It holds the design inputs, builds a SideRailsData2
 * model from them in GetModel and restores them in SetModel, runs SideRailsCalculation in
 * OnCalculate, and caches the outcome in _results. Each setter declared here reports through
 * OnPropertyChanged, which treats most property changes as input edits and clears the cached
 * results. Two flags, _extendedInputIsChanging and _windInfoIsChanging, stop that clearing during
 * an extended-input toggle or a wind-dialog batch. A BayLength change recomputes the allowed strut
 * range and reapplies stored wind loads, and a TalvedexSystem change switches extended input off
 * and reloads profiles. Commands open the report, wind, fire resistance and combination dialogs,
 * and the export writes inputs, combinations and the selected bay's results into a spreadsheet
 * file.
 */
using CI;
using CI.Common;
using Pelvilor.Common;
using Pelvilor.Common.Combinations;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.Validation;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Common;
using Pelvilor.CalcController.Results;
using Pelvilor.CalcController.SideRails;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.SideRails;
using Pelvilor.Resources.Properties;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Pelvilor.Common.Wind;
using Pelvilor.Spreadsheet;
using Pelvilor.Spreadsheet.OpenXml;
using Pelvilor.DataModel.Wind;
using CI.Geometry3D;
using System.IO;
using Pelvilor.SideRails.ViewModels.Validation;
using Pelvilor.DataModel.Profiles;
using Pelvilor.CalcController.Purlins;
using Pelvilor.SideRails.Services;
using System.Diagnostics;
using Pelvilor.Common.Report;
using System.Threading;
using System.Windows.Data;

namespace Pelvilor.SideRails.ViewModels
{
    /// <summary>
    /// GetModel combines the inputs declared in this class with inherited state such as
    /// ExtendedData, WindData, CalculationSettings and CombinationsAndLoadCases.
    /// </summary>
    internal class MemberModuleViewModel : AbstractSideRailsViewModel, ITabPageViewModel
    {
        /// <summary>
        /// Opens the fire resistance dialog. Both the execute and can-execute delegates ignore
        /// their string parameter.
        /// </summary>
        public ICommand FireResistanceCommand { get; }

        private int bayCount;
        private double bayLength;
        private double centres;
        private WallCladdingType claddingType;
        private double claddingWeight;
        private double deflectionLimit;
        private bool isNormalForceEnabled;
        private TalvedexSystem talvedexSystem;
        private double normalForce;
        private StabilityRestriction outerFlangeStability;
        private Prism.Commands.DelegateCommand reportCommand;
        /// <summary>
        /// Bit flags of the chosen strut counts. RefreshStruts combines members with |= and
        /// compares the selection with the available counts by subset.
        /// </summary>
        private Struts struts;
        private Prism.Commands.DelegateCommand windLoadCommand;

        /// <summary>
        /// One slot per strut count 0 to 4; RefreshStruts replaces the array as a whole.
        /// </summary>
        private bool[] isStrutEnabled = new bool[5];


        /// <summary>
        /// Created with the instance, so the constructor's PropertyBinder has an object to bind to.
        /// The ProfilesLayout setter creates no new binder, so the constructor's binding stays on
        /// the instance passed to it there.
        /// </summary>
        private ProfilesLayoutModel profilesLayout = new ProfilesLayoutModel();
        /// <summary>
        /// Profile type pinned for GetProfilesFilter. OnCalculate and the extended-input toggle set
        /// it from results, and a TalvedexSystem change sets it to null. Null or empty means
        /// nothing is pinned.
        /// </summary>
        private string profilesFilter = string.Empty;

        /// <summary>
        /// Each command is created once here. Prism's ObservesProperty re-queries CanReport when
        /// Results or IsExtendedInput is announced, and CanWindLoad when Results is announced, so
        /// each RaisePropertyChanged("Results") in this class also refreshes those buttons.
        /// </summary>
        public MemberModuleViewModel(IProjectController projectController, IDialogService dialogService)
            : base(dialogService)
        {
            // Kept for OnReport, which passes it to GetProjectInfo when building the report
            // header.
            ProjectController = projectController;

            // The command parameter gives the bay type whose results are exported. Its integer
            // value is also written to the input sheet.
            ExportResultsCommand = new DelegateCommand<BayType>(OnExportResults);
            ReportCommand = new Prism.Commands.DelegateCommand(OnReport, CanReport)
                .ObservesProperty(() => Results)
                .ObservesProperty(() => IsExtendedInput);
            WindLoadCommand = new Prism.Commands.DelegateCommand(OnWindLoad, CanWindLoad)
                .ObservesProperty(() => Results);
            // The lambda discards its argument, and CanRunFireResistance returns true for any
            // argument, so the command can always run.
            FireResistanceCommand = new DelegateCommand<string>((p) => { OnRunFireResistance(); }, CanRunFireResistance);

            // One-way binding: BayLength and TalvedexSystem of this view model are pushed to the
            // profiles layout.
            new PropertyBinder(this, (object)ProfilesLayout)
                .Bind("BayLength", "BayLength")
                .Bind("TalvedexSystem", "TalvedexSystem");
        }

        private bool CanRunFireResistance(string p)
        {
            return true;
        }

        /// <summary>
        /// The minimum depends on TalvedexSystem through GetBayCountMin.
        /// </summary>
        [ValidateDelegateMinBayCount(nameof(GetBayCountMin), double.Epsilon)]
        public int BayCount
        {
            get => this.bayCount; set
            {
                if (this.bayCount == value) return;
                var before = this.BayCount;
                this.bayCount = value;
                var after = this.BayCount;
                // This reaches OnPropertyChanged, which clears cached results unless an
                // extended-input toggle or a wind batch is in progress. Most setters below behave
                // the same way.
                OnPropertyChanged("BayCount", before, after); 
            }
        }

        /// <summary>
        /// Has no backing field and is recomputed on each read, so the TalvedexSystem setter
        /// announces it by hand when the system changes.
        /// </summary>
        public double BayCountMinimum => GetBayCountMin();

        /// <summary>
        /// The range comes from GetBayLength, which is widened when the talvedex argument is
        /// present.
        /// </summary>
        [ValidateDelegateMinMax(nameof(GetBayLength), 0.001)]
        public double BayLength
        {
            get => this.bayLength; set
            {
                if (this.bayLength == value) return;
                var before = this.BayLength;
                // LimitDeflection is derived from BayLength, so its old value must be read before
                // the field changes, or the notification would carry the new value as "before".
                var limitdef = this.LimitDeflection;
                this.bayLength = value;
                // Announced before BayLength itself. Listeners see the new limit before the
                // BayLength case of OnPropertyChanged refreshes struts and wind loads.
                OnPropertyChanged("LimitDeflection", limitdef, this.LimitDeflection);
                var after = this.BayLength;
                // Runs the BayLength case in OnPropertyChanged. That case calls RefreshStruts and,
                // when WindData exists, recomputes the wind load on every extended row from the
                // new length.
                OnPropertyChanged("BayLength", before, after);
            }
        }

        /// <summary>
        /// The attribute gives validation a range of 0.2 to 4.0. The setter itself accepts any
        /// value.
        /// </summary>
        [ValidateMinMax(0.2, 4.0, double.Epsilon)]
        public double Centres
        {
            get => this.centres; set
            {
                if (this.centres == value) return;
                var before = this.Centres;
                this.centres = value;
                var after = this.Centres;
                OnPropertyChanged("Centres", before, after);
            }
        }

        /// <summary>
        /// The export writes 0 for InsulatedLight and 1 for any other cladding type.
        /// </summary>
        public WallCladdingType CladdingType
        {
            get => this.claddingType; set
            {
                if (this.claddingType == value) return;
                var before = this.CladdingType;
                this.claddingType = value;
                var after = this.CladdingType;
                OnPropertyChanged("CladdingType", before, after);
            }
        }

        /// <summary>
        /// Defaults to 150 in InitializeViewModel. The export writes it through the surface-load
        /// converter on the input sheet, and as its absolute value divided by 1000 on the
        /// combinations sheet.
        /// </summary>
        [ValidateMin(0, double.Epsilon)]
        public double CladdingWeight
        {
            get => this.claddingWeight; set
            {
                if (this.claddingWeight == value) return;
                var before = this.CladdingWeight;
                this.claddingWeight = value;
                var after = this.CladdingWeight;
                OnPropertyChanged("CladdingWeight", before, after);
            }
        }

        /// <summary>
        /// The minimum of 10 is only a validation attribute, and the setter takes any value. A
        /// value of 0 would make LimitDeflection infinite, or NaN when BayLength is also 0.
        /// </summary>
        [ValidateMin(10, double.Epsilon)]
        public double DeflectionLimit
        {
            get => this.deflectionLimit; set
            {
                if (this.deflectionLimit == value) return;
                var before = this.DeflectionLimit;
                // LimitDeflection also depends on DeflectionLimit, so it is captured before the
                // assignment.
                var limitDeflection = this.LimitDeflection;
                this.deflectionLimit = value;
                OnPropertyChanged("LimitDeflection", limitDeflection, this.LimitDeflection);
                var after = this.DeflectionLimit;
                OnPropertyChanged("DeflectionLimit", before, after);
            }
        }

        /// <summary>
        /// When false, the export writes 0 for the normal force instead of converting NormalForce.
        /// </summary>
        public bool IsNormalForceEnabled
        {
            get => this.isNormalForceEnabled; set
            {
                if (this.isNormalForceEnabled == value) return;
                Boolean before = this.IsNormalForceEnabled;
                this.isNormalForceEnabled = value;
                var after = this.IsNormalForceEnabled;
                OnPropertyChanged("IsNormalForceEnabled", before, after);
            }
        }

        /// <summary>
        /// object.Equals compares arrays by reference, so assigning a new array with the same
        /// contents still raises a change. RefreshStruts therefore compares contents with
        /// SequenceEqual before assigning.
        /// </summary>
        public bool[] IsStrutEnabled
        {
            get => this.isStrutEnabled; set
            {
                if (object.Equals(isStrutEnabled, value)) return;
                var before = (object)this.IsStrutEnabled;
                this.isStrutEnabled = value;
                var after = (object)this.IsStrutEnabled;
                OnPropertyChanged("IsStrutEnabled", before, after);
            }
        }

        /// <summary>
        /// Allowed deflection in BayLength units. For example, a bay of 6 with DeflectionLimit 200
        /// gives 0.03.
        /// </summary>
        public double LimitDeflection => this.BayLength / this.DeflectionLimit;


        /// <summary>
        /// A system change leaves the BayCount and BayLength values as they are. It only
        /// re-announces them, so validation re-reads the limits that depend on the system.
        /// </summary>
        public TalvedexSystem TalvedexSystem
        {
            get => this.talvedexSystem; set
            {
                if (this.talvedexSystem == value) return;
                var beforeSystem = this.TalvedexSystem;
                var beforeLimitDeflection = this.LimitDeflection;
                var beforeBayLength = this.BayLength;
                var beforeBayCount = this.BayCount;
                var beforeBayCountMinimum = this.BayCountMinimum;
                // Bay count minimum and bay length range both depend on the system. The dependent
                // properties are re-announced before TalvedexSystem itself so listeners re-read
                // them under the new system. The final TalvedexSystem notification then turns
                // extended input off and reloads profiles.
                this.talvedexSystem = value;
                var afterBayCountMinimum = this.BayCountMinimum;
                OnPropertyChanged("BayCountMinimum", beforeBayCountMinimum, afterBayCountMinimum);
                var afterBayCount = this.BayCount;
                OnPropertyChanged("BayCount", beforeBayCount, afterBayCount);
                var afterBayLength = this.BayLength;
                // Re-announcing BayLength also runs the BayLength case of OnPropertyChanged. A
                // system change therefore recomputes struts and reapplies stored wind loads before
                // TalvedexSystem is announced.
                OnPropertyChanged("BayLength", beforeBayLength, afterBayLength);
                var afterLimitDeflection = this.LimitDeflection;
                OnPropertyChanged("LimitDeflection", beforeLimitDeflection, afterLimitDeflection);
                var afterSystem = this.TalvedexSystem;
                OnPropertyChanged("TalvedexSystem", beforeSystem, afterSystem);
            }
        }

        /// <summary>
        /// Exported through ForceConverter only while IsNormalForceEnabled is set.
        /// </summary>
        [ValidateMin(0, double.Epsilon)]
        public double NormalForce
        {
            get => this.normalForce; set
            {
                if (this.normalForce == value) return;
                var before = this.NormalForce;
                this.normalForce = value;
                var after = this.NormalForce;
                OnPropertyChanged("NormalForce", before, after);
            }
        }

        /// <summary>
        /// When the value changes, OnPropertyChanged writes CalculationSettings.Distorsion from it.
        /// SetModel assigns this before CalculationSettings, and that later assignment replaces the
        /// settings object written here.
        /// </summary>
        public StabilityRestriction OuterFlangeStability
        {
            get => this.outerFlangeStability; set
            {
                if (this.outerFlangeStability == value) return;
                var before = this.OuterFlangeStability;
                this.outerFlangeStability = value;
                var after = this.OuterFlangeStability;
                OnPropertyChanged("OuterFlangeStability", before, after);
            }
        }

        public ProfilesLayoutModel ProfilesLayout
        {
            get => this.profilesLayout; set
            {
                if (object.Equals(profilesLayout, value)) return;
                var before = (object)this.ProfilesLayout;
                this.profilesLayout = value;
                var after = (object)this.ProfilesLayout;
                OnPropertyChanged("ProfilesLayout", before, after);
            }
        }

        public Prism.Commands.DelegateCommand ReportCommand
        {
            get => this.reportCommand; set
            {
                if (object.Equals(reportCommand, value)) return;
                var before = (object)this.ReportCommand;
                this.reportCommand = value;
                var after = (object)this.ReportCommand;
                OnPropertyChanged("ReportCommand", before, after);
            }
        }

        /// <summary>
        /// Read-only view of the private _results field. SetResults, OnCalculate,
        /// CombinationSettings, OnPropertyChanged and OnExtendedDataPropertyChanged are its only
        /// writers, and each path announces Results afterwards.
        /// </summary>
        public ICheckResults Results => this._results;

        protected override string GetProfilesFilter()
        {
            // A filter pinned by a calculation or by switching extended input on wins. Without
            // one, TalveDex falls back to the type selected in the results; null means no filter.
            if(!string.IsNullOrEmpty(this.profilesFilter))
            {
                return this.profilesFilter;
            }

            if (this.Results != null && this.TalvedexSystem == TalvedexSystem.TalveDex)
            {
                // For TalveDex the results must be ISameSpanResults, otherwise this cast throws.
                return ((ISameSpanResults)this.Results).SelectedProfileType.ToString();
            }
            return null;
        }

        /// <summary>
        /// Struts.Nil makes OnCalculate show an error instead of calculating. RefreshStruts may
        /// replace the selection after a bay length change.
        /// </summary>
        public Struts Struts
        {
            get => this.struts; set
            {
                if (this.struts == value) return;
                var before = this.Struts;
                this.struts = value;
                var after = this.Struts;
                OnPropertyChanged("Struts", before, after);
            }
        }

        public Prism.Commands.DelegateCommand WindLoadCommand
        {
            get => this.windLoadCommand; set
            {
                if (object.Equals(this.windLoadCommand, value)) return;
                var before = this.WindLoadCommand;
                this.windLoadCommand = value;
                var after = this.WindLoadCommand;
                OnPropertyChanged("WindLoadCommand", before, after);
            }
        }

        public Prism.Commands.DelegateCommand FireCommand
        {
            get;
        }

        /// <summary>
        /// Module label for events from this view model. The actions logged here are Calculate,
        /// Report, Fire resistance and Wind.
        /// </summary>
        protected override string EventCategory => "Side rails member";

        protected override string Subtitle => Resources.Properties.Resources.SR_Item;

        public bool CanWindLoad()
        {
            // Never offered for RU; elsewhere it needs extended input or existing results.
            return CountryCode != CountryCode.RU && (IsExtendedInput || this.Results != null);
        }

        /// <summary>
        /// Builds a fresh snapshot of the current inputs on every call. OnCalculate, OnReport,
        /// CombinationSettings and the export each take their own snapshot.
        /// </summary>
        public override SideRailsData2 GetModel()
        {
            // The IsStrutEnabled array is passed by reference, so the model shares it with this
            // view model. ExtendedData is rebuilt by GetExtendedData on each call.
            return new SideRailsData2()
            {
                Version = 4,
                CountryCode = CountryCode,
                BayLength = BayLength,
                BayCount = BayCount,
                Centres = Centres,
                CladdingType = CladdingType,
                CladdingWeight = CladdingWeight,
                DeflectionLimit = DeflectionLimit,
                IsExtendedInput = IsExtendedInput,
                IsNormalForceEnabled = IsNormalForceEnabled,
                IsStrutEnabled = IsStrutEnabled,
                TalvedexSystem = TalvedexSystem,
                NormalForce = NormalForce,
                OuterFlangeStability = OuterFlangeStability,
                Struts = Struts,
                WindData = WindData,
                WindPressure = WindPressure,
                WindUplift = WindUplift,
                CalculationSettings = CalculationSettings,
                ProjectNote = ProjectNote,
                ExtendedData = GetExtendedData(),
                FireResistanceData = FireResistanceData,
                CombinationsAndLoadCases = CombinationsAndLoadCases,
            };
        }

        public override ICheckResults GetResults()
        {
            return this.Results;
        }

        public override void SetResults(ICheckResults results)
        {
            // Only SameSpanResultsExtended switches extended input on. Other result types leave
            // IsExtendedInput as it is.
            if (results is SameSpanResultsExtended)
            {
                IsExtendedInput = true;
                // Requires at least one extended row whose Profile has three or more characters;
                // otherwise Substring throws.
                ProfileDepth = ExtendedData[0].Profile.Substring(0, 3);
            }

            // Results are stored only after IsExtendedInput and ProfileDepth have been set. Those
            // changes run OnPropertyChanged, which can null _results, so setting the results first
            // would lose them.
            this._results = results;
            RaisePropertyChanged("Results");
            CalculateCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Sets defaults for a new item. Profiles are set up twice: InitializeProfiles runs before
        /// CountryCode is assigned, and InitProfiles runs afterwards with the current
        /// TalvedexSystem. Every default below goes through its setter, so each one drops results.
        /// </summary>
        public override void InitializeViewModel(CountryCode countryCode)
        {
            InitializeProfiles(countryCode);

            this.CountryCode = countryCode;
            // FireResistanceVisible is computed from CountryCode, so it is re-announced straight
            // after the assignment.
            this.RaisePropertyChanged("FireResistanceVisible");

            InitProfiles(countryCode, TalvedexSystem);

            BayCount = 5;
            // Setting the bay to 6 runs RefreshStruts, so the strut range and IsStrutEnabled
            // follow this default length.
            BayLength = 6;
            Centres = 1;
            CladdingWeight = 150;
            // Only EU gets 200; Latin American and all other countries get 250.
            DeflectionLimit =
                countryCode.IsLatinAmer() ? 250 :
                countryCode == CountryCode.CEN ? 200 :
                250;
            // The loop below copies these two values into every extended row, so it has to come
            // after both assignments.
            WindPressure = 800;
            WindUplift = 800;
            // The fire defaults depend on the country. Assigning them clears the purlin stability
            // list, so it is rebuilt for the new data on the next read.
            FireResistanceData = FireResistanceViewModel.GetDefault(countryCode);

            // Every extended row starts with the same default wind values as the simple input.
            foreach (var ed in ExtendedData)
            {
                ed.WindPressure = this.WindPressure;
                ed.WindUplift = this.WindUplift;
            }

            // Replaces any previous combinations with the wall set generated for this country.
            CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(countryCode, CombinationStructure.Wall);
            // UserCombinationUsed is derived from CombinationsAndLoadCases, so it is announced
            // after that is replaced.
            RaisePropertyChanged("UserCombinationUsed");
        }

        /// <summary>
        /// Restores a stored model. TalvedexSystem is assigned before IsExtendedInput because a
        /// system change forces extended input off. Assigning IsExtendedInput afterwards brings
        /// back the stored flag.
        /// </summary>
        public override void SetModel(SideRailsData2 model)
        {
            this.CountryCode = model.CountryCode;
            this.RaisePropertyChanged("FireResistanceVisible");

            // BayLength runs RefreshStruts, and so does the BayLength re-announcement inside a
            // TalvedexSystem change; both can replace IsStrutEnabled. Struts is assigned after
            // both, so the stored strut selection is the one kept.
            BayLength = model.BayLength;
            BayCount = model.BayCount;
            Centres = model.Centres;
            CladdingType = model.CladdingType;
            CladdingWeight = model.CladdingWeight;
            DeflectionLimit = model.DeflectionLimit;
            IsNormalForceEnabled = model.IsNormalForceEnabled;
            IsStrutEnabled = model.IsStrutEnabled;
            TalvedexSystem = model.TalvedexSystem;
            IsExtendedInput = model.IsExtendedInput;
            NormalForce = model.NormalForce;
            OuterFlangeStability = model.OuterFlangeStability;
            Struts = model.Struts;
            WindData = model.WindData;
            WindPressure = model.WindPressure;
            WindUplift = model.WindUplift;
            // A model without calculation settings gets the defaults, so OuterFlangeStability
            // changes can write to CalculationSettings.
            CalculationSettings = model.CalculationSettings ?? SideRailsCalculationSettings.Default;
            ProjectNote = model.ProjectNote;
            SetExtendedData(model.ExtendedData);

            FireResistanceData = model.FireResistanceData;

            CombinationsAndLoadCases = model.CombinationsAndLoadCases;
        }

        /// <summary>
        /// New project items created from this view model are tagged with the Member module.
        /// </summary>
        protected override Common.ProjectItemBase CreateProjectItem()
        {
            return new SideRailsProjectItem() { Module = Modules.Member };
        }

        /// <summary>
        /// Runs synchronously on the calling thread. The cancellation source is never cancelled
        /// here and is disposed together with the calculation.
        /// </summary>
        protected override void OnCalculate()
        {
            // Struts.Nil means no strut count is selected, and the calculation is refused.
            if (this.Struts == Struts.Nil)
            {
                ShowError(Resources.Properties.Resources.SR_InvalidStrutCount);
                return;
            }

            // One snapshot serves both the calculation and the log entry, so the logged stability,
            // fire and combination values match what was calculated.
            var data = GetModel();

            using (var token = new CancellationTokenSource())
            using (var test = new SideRailsCalculation(token.Token))
            {
                // There is no catch here. If Calculate throws, the exception leaves OnCalculate,
                // _results keeps its previous value and nothing is logged.
                var results = test.Calculate(data);
                if (IsExtendedInput)
                {
                    // _results is written directly rather than through a property, so no
                    // input-change reset runs before Results is announced.
                    this._results = results;
                }
                else
                {
                    // Carries the profile type chosen on the previous results into the new ones,
                    // so recalculating keeps the user's selection.
                    if (this._results is ISameSpanResults oldres && results is ISameSpanResults newres)
                    {
                        newres.SelectedProfileType = oldres.SelectedProfileType;
                    }

                    // For TalveDex the chosen type becomes the profile filter, which
                    // GetProfilesFilter prefers over the results.
                    if(this.TalvedexSystem == TalvedexSystem.TalveDex && results is ISameSpanResults res)
                    {
                        this.profilesFilter = res.SelectedProfileType.ToString();
                    }

                    this._results = results;
                }
            }
            // Announced once after either branch. This also makes ReportCommand and
            // WindLoadCommand re-evaluate whether they can run.
            RaisePropertyChanged("Results");
            
            // Condenses the country and combination set into the combination part of the log
            // entry.
            var combiItem = CombinationHelper.GetCLogEventInformationCombination(data.CountryCode, data.CombinationsAndLoadCases);
            var i = new CLogEventInformation()
            {
                EventAction = "Calculate",
                EventLabel = TalvedexSystem.ToString(),
                StabilityRestriction = data.OuterFlangeStability,
                FireResistanceType = data.FireResistanceData?.FireResistanceType,
                FireResistanceMethod = data.FireResistanceData?.FireResistanceMethod,
                ExtendedInput = IsExtendedInput,
                CLogEventInformationCombination = combiItem
            };
            LogEventInformationC(i);
        }

        /// <summary>
        /// RU, TH, ID and MY always get Hidden, whatever entry 6 holds. Other countries depend on
        /// that entry.
        /// </summary>
        public Visibility FireResistanceVisible
        {
            get
            {
                if (CountryCode == CountryCode.RU
                || CountryCode == CountryCode.TH
                || CountryCode == CountryCode.ID
                || CountryCode == CountryCode.MY)
                {
                    return Visibility.Hidden;
                }
                else
                {
                    // Visible only when entry 6 exists and is non-zero. The unboxing cast needs
                    // the stored value to be a boxed uint. Hidden keeps the layout space,
                    // Collapsed gives it up.
                    if (DE.Instance.Data.ContainsKey(6))
                    {
                        DE.Instance.Data.TryGetValue(6, out var fr);
                        return fr is null || (uint)fr == 0 ? Visibility.Collapsed : Visibility.Visible;
                    }

                    return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Outside a toggle, any edit to an extended row drops the results, just as edits to the
        /// simple inputs do in OnPropertyChanged.
        /// </summary>
        protected override void OnExtendedDataPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Extended rows are rewritten while extended input toggles; that must not discard
            // results.
            if (this._extendedInputIsChanging) return;

            this._results = null;
            RaisePropertyChanged("Results");
        }

        /// <summary>
        /// Sets the help page that is opened from this tab.
        /// </summary>
        protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
        {
            ctx.HelpTopic = "prvek.html";
        }

        /// <summary>
        /// True only while OnPropertyChanged handles an IsExtendedInput change.
        /// OnExtendedDataPropertyChanged also reads it.
        /// </summary>
        private bool _extendedInputIsChanging;
        /// <summary>
        /// Cached calculation results. Null means nothing has been calculated or an input change
        /// has invalidated them.
        /// </summary>
        private ICheckResults _results;

        /// <summary>
        /// Central change hub. While IsExtendedInput is toggling, the flag set here stays on for
        /// the whole call, including every nested notification raised below. That stops them from
        /// discarding results that belong to the new mode.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            if (propertyName == nameof(IsExtendedInput))
            {
                this._extendedInputIsChanging = true;

                if (IsExtendedInput == false)
                {
                    // Released --> reset the results (results use extended data if selected, not model)
                    if (this._results is SameSpanResultsExtended)
                    {
                        // Leaving extended input drops only extended results. Results from the
                        // simple input survive the switch back.
                        this._results = null;
                    }
                }
                else
                {
                    // Used --> init the correct model for selected system
                    if (TalvedexSystem == TalvedexSystem.TalveDex)
                    {
                        // Pins the profile type of the current results as the filter before the
                        // profiles are reloaded.
                        if (this.Results is ISameSpanResults sameSpanResults)
                        {
                            this.profilesFilter = sameSpanResults.SelectedProfileType.ToString();
                        }

                        this.InitProfiles(this.CountryCode, this.TalvedexSystem);
                    }
                }

                // Announced even when nothing was cleared, so bound views and observing commands
                // re-read after every toggle.
                RaisePropertyChanged("Results");
            }

            // The base handling runs first, before results are dropped and before this property is
            // announced again at the end.
            base.OnPropertyChanged(propertyName, before, after);

            // Skip action when extendedData or wind data changed
            if (!this._extendedInputIsChanging && !this._windInfoIsChanging)
                if (propertyName != nameof(Results) &&
                    propertyName != nameof(IsExtendedInput) &&
                    propertyName != nameof(ProjectNote))
                {
                    // Any other property counts as an input change and drops the cached results.
                    // Results, IsExtendedInput and ProjectNote are exempt, as are batch updates
                    // from the wind dialog or an extended-input toggle.
                    this._results = null;
                    RaisePropertyChanged("Results");
                }

            // Nulling the list makes PurlinStabilityItems rebuild its enabled states on the next
            // read. OuterFlangeStability is re-announced so its selector re-reads against them.
            if (propertyName == nameof(FireResistanceData))
            {
                RaisePropertyChanged("FireResistanceInfo");
                purlinStabilityItems = null;
                RaisePropertyChanged("PurlinStabilityItems");
                RaisePropertyChanged("OuterFlangeStability");
            }

            switch (propertyName)
            {
                // Struts are recomputed for the new length. The stored wind model is then
                // reapplied, because SameSpanWindHelper.GetWindLoad takes BayLength as an input.
                case nameof(BayLength):
                    // update struts
                    RefreshStruts();

                    if (WindData != null)
                    {
                        SetWindLoadResults(WindData);
                    }
                    break;
                case nameof(TalvedexSystem):
                    // Extended rows belong to one system, so a system change drops extended input
                    // and the pinned filter, then reloads profiles.
                    IsExtendedInput = false;
                    this.profilesFilter = null;

                    // The reload runs with the filter cleared, so GetProfilesFilter falls back to
                    // the type selected in the results, or to null.
                    this.InitProfiles(this.CountryCode, this.TalvedexSystem);
                    break;
            }

            if (propertyName == nameof(CountryCode))
            {
                // FireResistanceVisible depends on CountryCode, so a country change re-announces
                // it.
                RaisePropertyChanged("FireResistanceVisible");
            }

            if (propertyName == nameof(OuterFlangeStability))
            {
                // Distortion is checked exactly when the outer flange is non-restrained.
                if (OuterFlangeStability == StabilityRestriction.NonRestrained)
                {
                    CalculationSettings.Distorsion = true;
                }
                else
                {
                    CalculationSettings.Distorsion = false;
                }
            }

            // Every property that passes through here is announced by name once more, after all
            // the side effects above.
            RaisePropertyChanged(propertyName);

            if (propertyName == nameof(IsExtendedInput))
            {
                // The flag is cleared only at the very end, so every notification raised above
                // still sees the toggle in progress.
                this._extendedInputIsChanging = false;
            }
        }

        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            return new PropertyError();
        }

        private bool CanReport()
        {
            return this.Results != null;
        }
        /// <summary>
        /// Named in the BayCount validation attribute. It forwards the current system to the static
        /// BayCountMin.
        /// </summary>
        private double GetBayCountMin()
        {
            return AbstractSideRailsViewModel.BayCountMin(TalvedexSystem);
        }

        /// <summary>
        /// Talvedex allows 0.05 to 30. Otherwise the maximum is 14 and the minimum is 0.2 for
        /// ClassLiner, else 3.
        /// </summary>
        private void GetBayLength(out double min, out double max) //Minimum and Maximum bay length
        {
            // The talvedex argument is checked before the system, so it overrides the ClassLiner
            // range as well. For example, ClassLiner with the argument gets 0.05 to 30, not 0.2 to
            // 14.
            if (CommandLineArgs.Contains("talvedex"))
            {
                min = 0.05;
                max = 30;
                return;
            }

            // Both remaining branches share the maximum of 14 and differ only in the minimum.
            max = 14;
            if (TalvedexSystem == TalvedexSystem.ClassLiner)
            {
                min = 0.2;
                return;
            }

            min = 3;
            return;
        }

        #region FIRE RESISTANCE
        /// <summary>
        /// Null means the list must be rebuilt on the next read.
        /// </summary>
        private IList<ListItemData> purlinStabilityItems;

        /// <summary>
        /// Built on first read and cached until the FireResistanceData branch of OnPropertyChanged
        /// sets the field to null.
        /// </summary>
        public IEnumerable<ListItemData> PurlinStabilityItems
        {
            get
            {
                if (this.purlinStabilityItems == null)
                {
                    InitPurlinStabilityItems();
                }
                return this.purlinStabilityItems;
            }
        }

        /// <summary>
        /// Restrained is added without setting IsEnabled. Only NonRestrained gets a computed flag.
        /// </summary>
        private void InitPurlinStabilityItems()
        {
            this.purlinStabilityItems = new List<ListItemData>();
            this.purlinStabilityItems.Add(new ListItemData()
            {
                DisplayValue = Resources.Properties.Resources.Restrained,
                ToolTip = Resources.Properties.Resources.VS_PurlinStabilityRestrainedTT,
                Value = StabilityRestriction.Restrained
            });

            // Non-restrained is disabled while fire resistance uses the critical-temperature method, unless
            // talvedex is present.
            bool isEnabled = true;
            if (!CommandLineArgs.Contains("talvedex"))
            {
                // Null fire data, or a type of None, keeps NonRestrained enabled whatever the
                // method is.
                if (this.FireResistanceData is not null
                    && this.FireResistanceData.FireResistanceType != FireResistanceType.None
                    && this.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                {
                    isEnabled = false;
                }
            }

            this.purlinStabilityItems.Add(new ListItemData()
            {
                DisplayValue = Resources.Properties.Resources.NonRestrained,
                ToolTip = Resources.Properties.Resources.VS_PurlinStabilityNonRestrainedTT,
                Value = StabilityRestriction.NonRestrained,
                IsEnabled = isEnabled
            });
        }
        #endregion


        /// <summary>
        /// Any exception raised while building the first report or opening the window is caught and
        /// shown as a message box.
        /// </summary>
        private void OnReport()
        {

            try
            {
                // The report is built once for the window. The callback below rebuilds it from a
                // fresh model each time the window asks.
                var provider = new MemberReportProvider(Path.Combine(GetProjectItem().WorkingDir, "Report"), GetReportCulture());
                var projectItem = GetProjectItem();

                var data = GetModel();
                var userInfo = projectItem.GetUserInfo();
                var project = projectItem.GetProjectInfo(this.ProjectController);
                // Critical combinations and available load cases are computed once here. Every
                // rebuild in the callback below reuses them unchanged.
                var criticalCombis = SideRailsCalculation.GetCriticalCombinations(data);
                var availableLoadCases = GetAvailableLoadCases(true);
                var html = provider.CreateReport(userInfo, availableLoadCases, criticalCombis, projectItem.Info, project, data, this.Results, SelectedResults);

                var logEvent = new CLogEventInformation()
                {
                    EventAction = "Report",
                    EventLabel = TalvedexSystem.ToString(),
                    StabilityRestriction = data.OuterFlangeStability,
                    FireResistanceType = data.FireResistanceData?.FireResistanceType,
                    FireResistanceMethod = data.FireResistanceData?.FireResistanceMethod,
                    ExtendedInput = IsExtendedInput,
                };
                LogEventInformationC(logEvent);

                // The project note and combination settings dialogs can change the model; any
                // other action updates the user info with the chosen date. The html is then
                // rebuilt and handed back through callback.
                var reportCallBack = new Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>>((DateTime date, ReportBuilderBase.ReportActionType reportActionType, Action<string> callback) =>
                {
                    // bulid and return html to report window

                    if (reportActionType == ReportBuilderBase.ReportActionType.Comment)
                    {
                        OnProjectNote();
                    }
                    else if (reportActionType == ReportBuilderBase.ReportActionType.CombinationType)
                    {
                        OnCombinationReportSettings(data.CombinationsAndLoadCases, true, false, false);
                    }
                    else
                    {
                        // UpdateInfo returns user info for the chosen date. The captured variable
                        // is replaced, so later rebuilds keep that date.
                        userInfo = UpdateInfo(date, projectItem, userInfo);
                    }

                    // Project info may be missing on the first build, so it is fetched again here.
                    if (project is null)
                    {
                        project = projectItem.GetProjectInfo(this.ProjectController);
                    }

                    // The model is read again, so a changed project note or combination setting
                    // reaches the rebuilt html.
                    data = GetModel();
                    var provider = new MemberReportProvider(Path.Combine(GetProjectItem().WorkingDir, "Report"), GetReportCulture());

                    html = provider.CreateReport(userInfo, availableLoadCases, criticalCombis, projectItem.Info, project, data, this.Results, SelectedResults);
                    callback.Invoke(html);
                });

                // The date first shown in the report window is derived from the project item, the
                // user info and the project info.
                var date = GetDateTimeForProject(projectItem, userInfo, project);
                DialogService.ShowReport(html, date, reportCallBack, showSettingsButtom: true);

            }
            catch (Exception ex)
            {
                DialogService.ShowMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Recomputed from the current fire data on each read. The FireResistanceData setter
        /// announces it with old and new text.
        /// </summary>
        public string FireResistanceInfo => FireResistanceHelper.FireResistanceInfo(this.FireResistanceData);

        private FireResistanceData fireResistanceData;
        public FireResistanceData FireResistanceData
        {
            get => this.fireResistanceData;
            set
            {
                if (object.Equals(this.fireResistanceData, value)) return;
                // The old values of the dependent properties are read before Set, so each
                // notification below carries a real before value.
                var fireResistanceData = this.FireResistanceData;
                var fireResistanceInfo = this.FireResistanceInfo;
                var purlinStabilityItems = this.PurlinStabilityItems;
                // The stability list is invalidated only by the FireResistanceData branch of
                // OnPropertyChanged, which runs last here. Until then PurlinStabilityItems returns
                // the cached list.
                Set(nameof(this.FireResistanceData), ref this.fireResistanceData, value);
                var newPurlinStabilityItems = this.PurlinStabilityItems;
                // This passes through OnPropertyChanged like any other name, so it also counts as
                // an input change and clears cached results.
                OnPropertyChanged("PurlinStabilityItems", purlinStabilityItems, newPurlinStabilityItems);
                var newFireResistanceInfo = this.FireResistanceInfo;
                OnPropertyChanged("FireResistanceInfo", fireResistanceInfo, newFireResistanceInfo);
                var resistanceData = this.FireResistanceData;
                OnPropertyChanged("FireResistanceData", fireResistanceData, resistanceData);
            }
        }

        private void OnRunFireResistance()
        {
            // Validation is off while the dialog is open. A null return means the dialog was
            // cancelled, and the data is kept.
            DisableErrorsValidation();

            FireResistanceData fireResistance = FireResistanceData;

            FireResistanceData retResData = DialogService.ShowFireResistanceDialog(fireResistance, OuterFlangeStability, CountryCode);

            if (retResData != null)
            {
                // Accepted data drops the results and rebuilds the stability list. A cancelled
                // dialog changes nothing and logs nothing.
                FireResistanceData = retResData;
                var cLog = new CLogEventInformation()
                {
                    EventAction = "Fire resistance",
                    EventLabel = TalvedexSystem.ToString(),
                    FireResistanceType = FireResistanceData?.FireResistanceType,
                    FireResistanceMethod = FireResistanceData?.FireResistanceMethod
                };
                LogEventInformationC(cLog);
            }

            EnableErrorsValidation();
        }
        #region Wind Load
        /// <summary>
        /// True while OnWindLoad applies a confirmed wind model. OnPropertyChanged skips clearing
        /// results while it is set.
        /// </summary>
        private bool _windInfoIsChanging;

        private void OnWindLoad()
        {
            try
            {
                var project = GetProjectItem();
                var windModel = DialogService.ShowWindModuleDialog(ViewState.SideRailsMember, project, CountryCode, WindData, 5.0, false);
                // A null return means the dialog closed without a model, and then no input
                // changes.
                if (windModel != null)
                {
                    var cLog = new CLogEventInformation()
                    {
                        EventAction = "Wind",
                        EventLabel = string.Empty
                    };
                    LogEventInformationC(cLog);

                    // The flag keeps the batch of writes below from clearing results; finally
                    // always resets it. Extended input goes on first, then per-row loads, then
                    // WindData.
                    this._windInfoIsChanging = true;
                    IsExtendedInput = true;
                    SetWindLoadResults(windModel);
                    WindData = windModel;
                }
            }
            catch (Exception)
            {
                DialogService.ShowMessageBox("An error occurred in wind module. Wind load was not apllied correctly.", null);
                // On any failure in the wind dialog, extended input is switched back off.
                IsExtendedInput = false;
            }
            finally
            {
                this._windInfoIsChanging = false;
            }
        }

        /// <summary>
        /// Talvedex allows 0 to 4 struts regardless of bay length; otherwise the range comes from
        /// BayLength.
        /// </summary>
        private void RefreshStruts()
        {
            bool isTalveDex = CommandLineArgs.Contains("talvedex");
            int minStrut = 0;
            int maxStrut = 4;
            if (!isTalveDex)
            {
                SideRailsHelpers.GetStrutsNumberRange(BayLength, out minStrut, out maxStrut);
            }

            // The new range is stored first, and every extended row is then told to refresh.
            StrutsCountMin = minStrut;
            StrutsCountMax = maxStrut;

            foreach (var ed in ExtendedData)
            {
                ed.OnStrutsRefreshed();
            }

            var availableStruts = Struts.Nil;
            var isStrutEnabled = new bool[5];
            for (int i = minStrut; i <= maxStrut; i++)
            {
                // Requires Struts members named S0 to S4, and a maximum of at most 4 because
                // isStrutEnabled has five slots. For example, range 1 to 3 gives S1|S2|S3 and
                // [false, true, true, true, false].
                availableStruts |= (Struts)Enum.Parse(typeof(Struts), $"S{i}");
                isStrutEnabled[i] = true;
            }

            if (!isStrutEnabled.SequenceEqual(IsStrutEnabled))
            {
                // Assigning a new array raises IsStrutEnabled, which is not exempt in
                // OnPropertyChanged, so the cached results are cleared.
                IsStrutEnabled = isStrutEnabled;
                var selectdStrut = Struts.GetStrutsCount();
                var availableStrutLong = availableStruts.GetStrutsCount();
                // The selection is widened to every available count only when the enabled set
                // changed and the current selection is not inside it.
                if (!selectdStrut.IsSubsetOf(availableStrutLong))
                {
                    Struts = availableStruts;
                }
            }

            // Row strut counts are checked only in extended input. Outside it, the rows keep
            // whatever counts they hold.
            if (IsExtendedInput)
            {
                foreach (var ed in ExtendedData)
                {
                    // Extended rows outside the new range fall back to the minimum count.
                    if (ed.StrutsCount < minStrut || ed.StrutsCount > maxStrut)
                    {
                        ed.StrutsCount = minStrut;
                        ed.OnStrutsRefreshed();
                    }
                }
            }
        }

        /// <summary>
        /// Gets per-row pairs for the current system, country and bay length. Item1 goes to
        /// pressure and Item2 to uplift on the extended row with the same index.
        /// </summary>
        private void SetWindLoad(IList<EvlatraZoneResult> windResults, RadioButtonsRoofType roofType)
        {
            var value = SameSpanWindHelper.GetWindLoad(ViewState.SideRailsMember, windResults, roofType, TalvedexSystem, CountryCode, BayLength);
            int i = 0;
            // Rows beyond the returned list get zero wind. For example, three values and five rows
            // leave rows 3 and 4 at 0.
            for (; i < Math.Min(value.Count, ExtendedData.Length); i++)
            {
                ExtendedData[i].WindPressure = value[i].Item1;
                ExtendedData[i].WindUplift = value[i].Item2;
            }
            for (; i < ExtendedData.Length; i++)
            {
                ExtendedData[i].WindPressure = 0;
                ExtendedData[i].WindUplift = 0;
            }
            // A single ExtendedData notification follows the whole batch of row writes.
            RaisePropertyChanged(nameof(ExtendedData));
        }

        /// <summary>
        /// Called by OnWindLoad for a newly confirmed model and by the BayLength case for the
        /// stored WindData. Row wind loads are therefore recomputed after every bay length change.
        /// </summary>
        private void SetWindLoadResults(WindLoad windLoad)
        {
            IList<EvlatraZoneResult> windResults;

            // Only the wall picked in the wind model is used; any other pick value throws.
            switch (windLoad.Evlatra.EvlatraPickWall)
            {
                case EvlatraPickModel.Longitudinal:
                    windResults = windLoad.Evlatra.LongitudinalWallWind.AsReadOnly();
                    break;
                case EvlatraPickModel.Transverse:
                    windResults = windLoad.Evlatra.CrossWallWind.AsReadOnly();
                    break;
                default:
                    throw new NotImplementedException("OnRunWindLoad - not implemented EvlatraPickModel");
            }

            SetWindLoad(windResults, windLoad.RoofType);
        }

        public override CombinationsAndLoadCases GetCombinationData()
        {
            return CombinationsAndLoadCases;
        }

        public override void CombinationSettings()
        {
            var model = GetModel();
            // The dialog receives only the Wall entry, keyed by its structure.
            var dataCombi = new Dictionary<CombinationStructure, CombinationsAndLoadCases>()
            {
                { CombinationStructure.Wall, model.CombinationsAndLoadCases }
            };
            var combi = new LoadCaseSettings()
            {
                Altitude = 0,
                OneRoofBuilding_SK = model.CombinationsAndLoadCases.OneRoofBuilding_SK,
                Psi1AndPsi2_SK = model.CombinationsAndLoadCases.Psi1AndPsi2_SK,
                DeflectionDirection = DeflectionDirection.Vertical,
                CombinationStructure = CombinationStructure.Wall,
            };

            var availableLoadCases = GetAvailableLoadCases(false);
            // Only the one-roof structure is offered, with altitude 0 and Z deflection. On
            // confirmation the results are dropped and the two flags copied back.
            if (DialogService.ShowCombinationDialog(model.CountryCode, "SideRails", ref combi, availableLoadCases, dataCombi, CombinationStructure.Wall))
            {
                // Results are cleared on the field directly, which bypasses OnPropertyChanged, and
                // are then announced by hand.
                this._results = null;
                model.CombinationsAndLoadCases.OneRoofBuilding_SK = combi.OneRoofBuilding_SK;
                model.CombinationsAndLoadCases.Psi1AndPsi2_SK = combi.Psi1AndPsi2_SK;
                RaisePropertyChanged("Results");
                RaisePropertyChanged("UserCombinationUsed");
            }
        }

        /// <summary>
        /// Announced after InitializeViewModel replaces the combinations and after the combination
        /// dialog is confirmed.
        /// </summary>
        public string UserCombinationUsed
        {
            get
            {
                if (CombinationsAndLoadCases is null)
                {
                    return string.Empty;
                }

                if (CombinationsAndLoadCases.UserCombinations)
                {
                    return Resources.Properties.Resources.COMBI_UserCombinationUsed;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The same four load cases serve the dialog and the report.
        /// </summary>
        private static IList<TypeOfLoadCase> GetAvailableLoadCases(bool report)
        {
            return new List<TypeOfLoadCase>
            {
                TypeOfLoadCase.SW,
                TypeOfLoadCase.DLw,
                TypeOfLoadCase.WPw,
                TypeOfLoadCase.WUw,
            };
        }
        #endregion

        #region Export
        public ICommand ExportResultsCommand { get; }

        /// <summary>
        /// Exceptions from opening, writing, saving or launching the file are caught and shown in a
        /// message box titled Export to XLS. A missing file is skipped without any message.
        /// </summary>
        private void OnExportResults(BayType bayType)
        {
            try
            {
                // Export runs only when the spreadsheet at AppSettings.SideRailsExcelTestFile
                // exists. It writes into that file in place and then opens it through the shell.
                if (File.Exists(AppSettings.SideRailsExcelTestFile))
                {
                    string path = AppSettings.SideRailsExcelTestFile;

                    var data = GetModel();
                    var engine = new OpenXmlSpreadsheetEngine();
                    // The workbook is disposed when this block ends, after the save and the shell
                    // launch.
                    using (var book = engine.Open(path))
                    {
                        // Input values go to the first sheet. The second sheet is filled by
                        // FillCombinationsToExcel.
                        var sheetZadani = book.GetWorksheet("Zadání");
                        var sheetKombinace = book.GetWorksheet("Kombinace");

                        // Static local function. The converter is passed by ref but never
                        // reassigned, and the result is unboxed, so the converter has to return a
                        // boxed double.
                        static double ToSurfaceLoad(double value, ref IValueConverter surfaceLoadConv)
                        {
                            return (double)surfaceLoadConv.Convert(value, typeof(double), "double", null);
                        }

                        // Surface loads and the normal force go through the UI unit converters, so
                        // the sheet receives display units.
                        IValueConverter surfaceLoadConv = UnitConverters.SurfaceLoadConverter;

                        // Writes 0 for NonRestrained and 1 for any other stability value.
                        sheetZadani.SetNumber(3, 4, data.OuterFlangeStability == StabilityRestriction.NonRestrained ? 0 : 1);
                        sheetZadani.SetNumber(5, 4, (int)data.CountryCode);
                        // The system name is written in upper case, so TalveDex becomes TALVEDEX.
                        sheetZadani.SetValue(6, 4, data.TalvedexSystem.ToString().ToUpper());
                        sheetZadani.SetNumber(7, 4, (int)bayType);
                        sheetZadani.SetNumber(9, 4, data.DeflectionLimit);
                        sheetZadani.SetNumber(10, 4, data.CladdingType == WallCladdingType.InsulatedLight ? 0 : 1);
                        sheetZadani.SetNumber(14, 5, data.Centres);
                        sheetZadani.SetNumber(15, 5, data.BayLength);
                        sheetZadani.SetNumber(21, 5, ToSurfaceLoad(data.CladdingWeight, ref surfaceLoadConv));
                        sheetZadani.SetNumber(23, 5, ToSurfaceLoad(data.WindPressure, ref surfaceLoadConv));
                        sheetZadani.SetNumber(24, 5, ToSurfaceLoad(data.WindUplift, ref surfaceLoadConv));

                        // Fy comes from the country-level ProfilesZ instance, not from the profile
                        // of the exported bay.
                        var profileZ = ProfilesZ.GetInstance(data.CountryCode);
                        // Divided by 1e6; for example, 350000000 is written as 350.
                        sheetZadani.SetNumber(11, 4, profileZ.Fy / 1e6);
                        // Fire cells default to 0 and are overwritten below only for the two
                        // heating types. NormalForce/1000 turns 12000 into 12.
                        sheetZadani.SetNumber(12, 4, 0);
                        sheetZadani.SetNumber(22, 10, 0);

                        // Each calculation-setting flag is written as 1 when set and 0 otherwise.
                        sheetZadani.SetNumber(1, 16, data.CalculationSettings.Distorsion ? 1 : 0);
                        sheetZadani.SetNumber(1, 13, data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C1) ? 1 : 0);
                        sheetZadani.SetNumber(2, 13, data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C2) ? 1 : 0);
                        sheetZadani.SetNumber(3, 13, data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C3) ? 1 : 0);
                        sheetZadani.SetNumber(2, 16, data.CalculationSettings.SimpleButtBeam ? 1 : 0);
                        sheetZadani.SetNumber(3, 16, data.CalculationSettings.StiffForDefl.HasFlag(StiffnessesType.WithFixtureDeflection) ? 1 : 0);

                        // Unloaded leaves the zeros written above in place. Only the two heating
                        // types overwrite them.
                        if (data.FireResistanceData is not null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                        {
                            switch (data.FireResistanceData.FireResistanceType)
                            {
                                case FireResistanceType.Unloaded:
                                    break;
                                case FireResistanceType.HeatingToDecayTemperature:
                                    sheetZadani.SetNumber(12, 4, 1);
                                    sheetZadani.SetNumber(22, 10, data.FireResistanceData.NormalForce / 1000);
                                    break;
                                case FireResistanceType.HeatingToCollapse:
                                    sheetZadani.SetNumber(12, 4, 2);
                                    sheetZadani.SetNumber(22, 10, data.FireResistanceData.NormalForce / 1000);
                                    break;
                            }
                        }
                        // vstupy ke kombinacím
                        FillCombinationsToExcel(data, sheetKombinace);

                        // The normal force goes through ForceConverter, so the sheet gets display
                        // units. When the normal force is disabled, 0 is written.
                        sheetZadani.SetNumber(21, 10, data.IsNormalForceEnabled ? (double)UnitConverters.ForceConverter.Convert(data.NormalForce, typeof(double), "double", null) : 0);

                        // Result blocks are cleared first so values from an earlier export do not
                        // remain.
                        sheetZadani.ClearContent(7, 27, 14, 40);
                        sheetZadani.ClearContent(18, 27, 25, 41);
                        sheetZadani.ClearContent(31, 27, 38, 40);
                        sheetZadani.ClearContent(42, 27, 49, 41);

                        ProfileResult bay = null;
                        if (this.Results is ISameSpanResults)
                        {
                            // Bay results are read only from same-span results; otherwise the
                            // message below is written instead.
                            bay = SelectedResults?.GetBayResult(bayType) as ProfileResult;
                        }

                        if (bay != null)
                        {
                            // The profile name and strut count come from the selected bay result,
                            // not from the inputs.
                            sheetZadani.SetValue(4, 4, bay.Profile);
                            sheetZadani.SetNumber(8, 4, bay.StrutsCount);

                            // With no struts on the bay, the stress cell carries the StressAmong
                            // flag instead.
                            if (data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C1) && bay.StrutsCount == 0)
                            {
                                sheetZadani.SetNumber(1, 13, data.CalculationSettings.CheckedConditions.HasFlag(CheckedCond.C1_0Struct) ? 1 : 0);
                            }

                            // Result values are written as stored on the result, without unit
                            // conversion.
                            sheetZadani.SetNumber(12, 16, bay.C1D);
                            sheetZadani.SetNumber(12, 17, bay.C2D);
                            sheetZadani.SetNumber(12, 18, bay.C3D);
                            sheetZadani.SetNumber(12, 19, bay.C4D);
                            // Ratio of deflection to its limit. For example, -0.024 / 0.03 is
                            // written as 0.8.
                            sheetZadani.SetNumber(12, 20, Math.Abs(bay.DeflectionD / bay.LimitDeflectionD));
                            sheetZadani.SetNumber(17, 16, bay.C1U);
                            sheetZadani.SetNumber(17, 17, bay.C2U);
                            sheetZadani.SetNumber(17, 18, bay.C3U);
                            sheetZadani.SetNumber(17, 19, bay.C4U);
                            sheetZadani.SetNumber(17, 20, Math.Abs(bay.DeflectionU / bay.LimitDeflectionU));

                            // fire resistance results
                            if (bay.FireResistance != null)
                            {
                                // The critical-temperature method fills its own block with critical temperature,
                                // θ_m and a time divided by 60, so 1800 becomes 30.
                                if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                                {
                                    // C downloading
                                    sheetZadani.SetNumber(23, 16, bay.FireResistance.ProfileResult.C1D);
                                    sheetZadani.SetNumber(23, 17, bay.FireResistance.ProfileResult.C2D);
                                    sheetZadani.SetNumber(23, 18, bay.FireResistance.ProfileResult.C4D);
                                    sheetZadani.SetNumber(23, 19, bay.FireResistance.θ_critDownLoad);
                                    sheetZadani.SetNumber(23, 20, bay.FireResistance.θ_m);
                                    // Timing
                                    sheetZadani.SetNumber(23, 21, bay.FireResistance.FR_timeDownLoad / 60);

                                    // C uplifting
                                    sheetZadani.SetNumber(28, 16, bay.FireResistance.ProfileResult.C1U);
                                    sheetZadani.SetNumber(28, 17, bay.FireResistance.ProfileResult.C2U);
                                    sheetZadani.SetNumber(28, 18, bay.FireResistance.ProfileResult.C4U);
                                    sheetZadani.SetNumber(28, 19, bay.FireResistance.θ_critUplift);
                                    sheetZadani.SetNumber(28, 20, bay.FireResistance.θ_m);
                                    // Timing
                                    sheetZadani.SetNumber(28, 21, bay.FireResistance.FR_timeUplift / 60);
                                }
                                else
                                {
                                    // C downloading
                                    sheetZadani.SetNumber(34, 16, bay.FireResistance.ProfileResult.C1D);
                                    // This method's block writes all four C values in each
                                    // direction and no temperatures or times. The
                                    // critical-temperature block skips C3.
                                    sheetZadani.SetNumber(34, 17, bay.FireResistance.ProfileResult.C2D);
                                    sheetZadani.SetNumber(34, 18, bay.FireResistance.ProfileResult.C3D);
                                    sheetZadani.SetNumber(34, 19, bay.FireResistance.ProfileResult.C4D);

                                    // C uplifting
                                    sheetZadani.SetNumber(39, 16, bay.FireResistance.ProfileResult.C1U);
                                    sheetZadani.SetNumber(39, 17, bay.FireResistance.ProfileResult.C2U);
                                    sheetZadani.SetNumber(39, 18, bay.FireResistance.ProfileResult.C3U);
                                    sheetZadani.SetNumber(39, 19, bay.FireResistance.ProfileResult.C4U);
                                }
                            }
                        }
                        else
                        {
                            // Written to the input sheet when no same-span bay result is available
                            // for the requested type.
                            sheetZadani.SetValue(1, 26, "Nenašel jsem žádné výsledky. Je příklad spočítaný?");
                        }

                        book.SaveAs(path);
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = path,
                            UseShellExecute = true
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Common.MessageBox.Show(ex.Message, "Export to XLS");
            }
        }

        /// <summary>
        /// Loads are written as absolute values divided by 1000. Each block is cleared before it is
        /// filled, so a shorter list leaves no stale rows.
        /// </summary>
        private static void FillCombinationsToExcel(SideRailsData2 data, ISpreadsheetWorksheet sheetKombinace)
        {
            sheetKombinace.ClearContent(6, 42, 19, 42);
            sheetKombinace.SetNumber(6, 42, Math.Abs(data.CladdingWeight / 1000));
            sheetKombinace.SetNumber(17, 42, Math.Abs(data.WindPressure / 1000));
            sheetKombinace.SetNumber(19, 42, Math.Abs(data.WindUplift / 1000));

            var countryCode = data.CountryCode;
            var userCombi = data.CombinationsAndLoadCases.UserCombinations;

            // Writes 2 for user combinations and 0 for generated ones.
            sheetKombinace.SetNumber(8, 52, userCombi ? 2 : 0);
            // Only CZ writes the Psi flag; other countries zero these cells.
            if (countryCode == CountryCode.CZ)
            {
                sheetKombinace.SetNumber(4, 52, data.CombinationsAndLoadCases.Psi1AndPsi2_SK ? 1 : 0);
                sheetKombinace.SetNumber(5, 52, 0);
            }
            else
            {
                // For countries other than CZ, row 3 is zeroed as well. The CZ branch leaves row 3
                // as it was.
                sheetKombinace.SetNumber(3, 52, 0);
                sheetKombinace.SetNumber(4, 52, 0);
                sheetKombinace.SetNumber(5, 52, 0);
            }

            sheetKombinace.ClearContent(6, 3, 15, 6);
            sheetKombinace.ClearContent(6, 9, 15, 9);
            // Each critical item pairs a Z combination in Item1 with a Y combination in Item2. The
            // Z and Y lists keep that pairing by index.
            var criticalCombis = SideRailsCalculation.GetCriticalCombinations(data);
            var criticalCombisY = criticalCombis.Select(c => c.Item2).ToList();
            var criticalCombisZ = criticalCombis.Select(c => c.Item1).ToList();

            // Design input parameters for each axis. Their Qdd and Qud values fill rows 14 and 15
            // below.
            var inpectY = SideRailsCalculation.GetInputParams(data, Axis.Y, criticalCombisY);
            var inpectZ = SideRailsCalculation.GetInputParams(data, Axis.Z, criticalCombisZ);

            var loadingZ = SideRailsCalculation.GetLoadingsZ(data);
            var loadingY = SideRailsCalculation.GetLoadingsY(data);

            // positive momentum
            var positiveCombZ = criticalCombis
                .Where(c => c.Item1.CombinationFormula == CombinationFormula.Standard).ToList();
            // Each Standard pair fills one row: load situations, descriptions, and separately
            // evaluated Z and Y loads. Loads are absolute values divided by 1000, so a total of
            // -1500 is written as 1.5.
            for (int i = 0; i < positiveCombZ.Count; i++)
            {
                var item = positiveCombZ[i];
                var critCombis = new List<CombinationCritical> { item.Item1 };
                var result = CombiProvider.EvaluateNew(loadingZ, critCombis);
                sheetKombinace.SetValue(6 + MoveAccId(i, item.Item1, userCombi), 4, item.Item1.LoadSituation.ToString() + " & "
                    + item.Item2.LoadSituation.ToString());
                sheetKombinace.SetValue(6 + MoveAccId(i, item.Item1, userCombi), 5, item.Item1.Description + " & " + item.Item2.Description);
                sheetKombinace.SetNumber(6 + MoveAccId(i, item.Item1, userCombi), 6, Math.Abs(result.Item3 / 1000));

                result = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical> { item.Item2 });
                sheetKombinace.SetNumber(6 + MoveAccId(i, item.Item1, userCombi), 9, Math.Abs(result.Item3 / 1000));
            }

            // A description is written only when a design combination exists. The load values are
            // written in either case.
            if (inpectZ.CombiDownloadDesignNew != null)
            {
                sheetKombinace.SetValue(14, 5, inpectZ.CombiDownloadDesignNew.Description);
            }

            sheetKombinace.SetNumber(14, 6, Math.Abs(inpectZ.Qdd / 1000));
            if (inpectZ.CombiUpliftDesignNew != null)
            {
                sheetKombinace.SetValue(15, 5, inpectZ.CombiUpliftDesignNew.Description);
            }

            sheetKombinace.SetNumber(15, 6, Math.Abs(inpectZ.Qud / 1000));
            sheetKombinace.SetNumber(14, 9, Math.Abs(inpectY.Qdd / 1000));

            sheetKombinace.SetNumber(15, 9, Math.Abs(inpectY.Qud / 1000));

            sheetKombinace.ClearContent(19, 3, 21, 6);
            sheetKombinace.ClearContent(19, 9, 21, 9);

            // The LifeTime, P1P2, SLS and PD blocks below follow the same pattern at their own
            // start rows, and each block is cleared before it is filled.
            var lifeTimeCombis = criticalCombis.Where(c => c.Item1.CombinationFormula == CombinationFormula.LifeTime).ToList();
            for (int i = 0; i < lifeTimeCombis.Count; i++)
            {
                var item = lifeTimeCombis[i];
                var result = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical> { item.Item1 });
                sheetKombinace.SetValue(19 + MoveAccId(i, item.Item1, userCombi), 5, item.Item1.Description + " & " + item.Item2.Description);
                sheetKombinace.SetNumber(19 + MoveAccId(i, item.Item1, userCombi), 6, Math.Abs(result.Item3 / 1000));
                result = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical> { item.Item2 });
                sheetKombinace.SetNumber(19 + MoveAccId(i, item.Item1, userCombi), 9, Math.Abs(result.Item3 / 1000));
            }

            sheetKombinace.ClearContent(26, 3, 33, 6);
            sheetKombinace.ClearContent(26, 9, 33, 9);

            var kP1P2 = criticalCombis.Where(c => c.Item1.CombinationFormula == CombinationFormula.P1P2).ToList();
            for (int i = 0; i < kP1P2.Count; i++)
            {
                var item = kP1P2[i];
                var result = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical> { item.Item1 });
                sheetKombinace.SetValue(26 + MoveAccId(i, item.Item1, userCombi), 5, item.Item1.Description + " & " + item.Item2.Description);
                sheetKombinace.SetNumber(26 + MoveAccId(i, item.Item1, userCombi), 6, Math.Abs(result.Item3 / 1000));
                result = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical> { item.Item2 });
                sheetKombinace.SetNumber(26 + MoveAccId(i, item.Item1, userCombi), 9, Math.Abs(result.Item3 / 1000));
            }

            sheetKombinace.ClearContent(38, 3, 44, 6);
            sheetKombinace.ClearContent(38, 9, 44, 9);

            var kSLSdown = criticalCombis.Where(c => c.Item1.CombinationFormula == CombinationFormula.SLS
                    && c.Item1.DeflectionDirection == DeflectionDirection.Horizontal).ToList();
            // Horizontal SLS combinations fill the block from row 38, and the Vertical ones fill
            // the block from row 48.
            for (int i = 0; i < kSLSdown.Count; i++)
            {
                var item = kSLSdown[i];
                var result = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical> { item.Item1 });
                sheetKombinace.SetValue(38 + MoveAccId(i, item.Item1, userCombi), 5, item.Item1.Description + " & " + item.Item2.Description);
                sheetKombinace.SetNumber(38 + MoveAccId(i, item.Item1, userCombi), 6, Math.Abs(result.Item3 / 1000));
                result = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical> { item.Item2 });
                sheetKombinace.SetNumber(38 + MoveAccId(i, item.Item1, userCombi), 9, Math.Abs(result.Item3 / 1000));
            }

            sheetKombinace.ClearContent(48, 3, 49, 6);
            sheetKombinace.ClearContent(48, 9, 49, 9);

            var kSLSup = criticalCombis.Where(c => c.Item1.CombinationFormula == CombinationFormula.SLS
                    && c.Item1.DeflectionDirection == DeflectionDirection.Vertical).ToList();
            for (int i = 0; i < kSLSup.Count; i++)
            {
                var item = kSLSup[i];
                var result = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical> { item.Item1 });
                sheetKombinace.SetValue(48 + MoveAccId(i, item.Item1, userCombi), 5, item.Item1.Description + " & " + item.Item2.Description);
                sheetKombinace.SetNumber(48 + MoveAccId(i, item.Item1, userCombi), 6, Math.Abs(result.Item3 / 1000));
                result = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical> { item.Item2 });
                sheetKombinace.SetNumber(48 + MoveAccId(i, item.Item1, userCombi), 9, Math.Abs(result.Item3 / 1000));
            }

            sheetKombinace.ClearContent(53, 3, 61, 6);
            sheetKombinace.ClearContent(53, 9, 61, 9);

            //požár
            if (data.FireResistanceData is not null && data.FireResistanceData.IsFireResistance())
            {
                // Z 
                var inpectFRZ = SideRailsCalculation.GetInputParamsFR(data, Axis.Z, criticalCombisZ);
                // PD rows are written only when fire resistance is active. Their block is cleared
                // either way.
                var kFR = criticalCombis.Where(c => c.Item1.CombinationFormula == CombinationFormula.PD).ToList();
                for (int i = 0; i < kFR.Count; i++)
                {
                    var item = kFR[i];
                    var result = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical> { item.Item1 });
                    sheetKombinace.SetValue(53 + MoveAccId(i, item.Item1, userCombi), 5, item.Item1.Description + " & " + item.Item2.Description);
                    sheetKombinace.SetNumber(53 + MoveAccId(i, item.Item1, userCombi), 6, Math.Abs(result.Item3 / 1000));
                    result = CombiProvider.EvaluateNew(loadingY, new List<CombinationCritical> { item.Item2 });
                    sheetKombinace.SetNumber(53 + MoveAccId(i, item.Item1, userCombi), 9, Math.Abs(result.Item3 / 1000));
                }

                if (inpectFRZ.CombiDownloadDesignNew != null)
                {
                    sheetKombinace.SetValue(58, 5, inpectFRZ.CombiDownloadDesignNew.Description);
                }

                // Row 60 gets Qdd in both columns 6 and 9. Row 61 gets Qud only in column 9.
                sheetKombinace.SetNumber(60, 6, Math.Abs(inpectFRZ.Qdd / 1000));
                sheetKombinace.SetNumber(60, 9, Math.Abs(inpectFRZ.Qdd / 1000));
                if (inpectFRZ.CombiUpliftDesignNew != null)
                {
                    sheetKombinace.SetValue(59, 5, inpectFRZ.CombiUpliftDesignNew.Description);
                }

                sheetKombinace.SetNumber(61, 9, Math.Abs(inpectFRZ.Qud / 1000));
            }

            // PD combinations in load situations P1 or P2 only.
            var kPDYd = criticalCombis.Where(c => c.Item1.CombinationFormula == CombinationFormula.PD
                    && (c.Item1.LoadSituation == LoadSituationType.P1 || c.Item1.LoadSituation == LoadSituationType.P2)).ToList();

            // Filled whatever the fire settings are. Column 9 here takes Item1 of the Z
            // evaluation, and no Y evaluation is made.
            sheetKombinace.ClearContent(65, 3, 68, 6);
            sheetKombinace.ClearContent(65, 9, 68, 9);

            for (int i = 0; i < kPDYd.Count; i++)
            {
                var item = kPDYd[i];
                var result = CombiProvider.EvaluateNew(loadingZ, new List<CombinationCritical> { item.Item1 });
                sheetKombinace.SetValue(65 + MoveAccId(i, item.Item1, userCombi), 5, item.Item1.Description + " & " + item.Item2.Description);
                sheetKombinace.SetNumber(65 + MoveAccId(i, item.Item1, userCombi), 6, Math.Abs(result.Item3 / 1000));

                sheetKombinace.SetNumber(65 + MoveAccId(i, item.Item1, userCombi), 9, Math.Abs(result.Item1 / 1000));
            }

            sheetKombinace.ClearContent(30, 43, 51, 47);
            // Rows 30 to 55 are indexed by the integer value of TypeOfLoadCase. NaN factors leave
            // the cell blank.
            for (int i = 0; i <= 25; i++)
            {
                // For example, a load case whose enum value is 3 is written on row 33.
                var myLoad = data.CombinationsAndLoadCases.LoadCases.FirstOrDefault(l => (int)l.TypeOfLoadCase == i);
                if (myLoad != null)
                {
                    if (!float.IsNaN(myLoad.Gamma)) sheetKombinace.SetNumber(30 + i, 43, myLoad.Gamma);
                    if (!float.IsNaN(myLoad.ξ)) sheetKombinace.SetNumber(30 + i, 44, myLoad.ξ);
                    if (!float.IsNaN(myLoad.Psi0)) sheetKombinace.SetNumber(30 + i, 45, myLoad.Psi0);
                    if (!float.IsNaN(myLoad.Psi1)) sheetKombinace.SetNumber(30 + i, 46, myLoad.Psi1);
                    if (!float.IsNaN(myLoad.Psi2)) sheetKombinace.SetNumber(30 + i, 47, myLoad.Psi2);
                }
            }

            sheetKombinace.ClearContent(59, 18, 76, 47);

            // At most six combinations, five columns each: name and Z value, then Y value. Each
            // load case takes three rows from 59, with its coefficient on the row below. Totals go
            // in row 77. For example, combination 0 uses columns 18 to 20 and combination 1 starts
            // at 23.
            int column = 18;
            for (int i = 0; i < criticalCombis.Count && i < 6; i++)
            {
                int row = 59;
                var item = criticalCombis[i];
                double combinedLoadZ = 0;
                double combinedLoadY = 0;

                // The combination type header goes on row 58, one row above the first load case.
                sheetKombinace.AddCombiType(row - 1, column, item.Item1);

                for (int j = 0; j < item.Item1.LoadCase.Count && i < 6; j++)
                {
                    var load = item.Item1.LoadCase[j];

                    // Load cases missing from the Z loadings are skipped without taking up rows.
                    if (loadingZ.ContainsKey(load.TypeOfLoadCase))
                    {
                        sheetKombinace.SetValue(row, column, load.TypeOfLoadCase.ToString());
                        sheetKombinace.SetNumber(row, column + 1, Math.Abs(loadingZ[load.TypeOfLoadCase] / 1000));
                        sheetKombinace.SetNumber(row + 1, column + 1, Math.Abs(load.Coeff));

                        // For example, loads of 1000 and 2000 with coefficients 1.35 and 1.5 add
                        // up to 4350, which is written as 4.35.
                        combinedLoadZ += loadingZ[load.TypeOfLoadCase] * load.Coeff;

                        row += 3;
                    }
                }

                sheetKombinace.SetNumber(77, column + 1, Math.Abs(combinedLoadZ / 1000));

                // The Y values start two columns to the right of the Z name column and reuse the
                // same rows.
                column += 2;
                row = 59;

                for (int j = 0; j < item.Item2.LoadCase.Count && i < 6; j++)
                {
                    var load = item.Item2.LoadCase[j];

                    if (loadingY.ContainsKey(load.TypeOfLoadCase))
                    {
                        sheetKombinace.SetNumber(row, column, Math.Abs(loadingY[load.TypeOfLoadCase] / 1000));
                        sheetKombinace.SetNumber(row + 1, column, Math.Abs(load.Coeff));

                        combinedLoadY += loadingY[load.TypeOfLoadCase] * load.Coeff;

                        row += 3;
                    }
                }

                sheetKombinace.SetNumber(77, column, Math.Abs(combinedLoadY / 1000));

                column += 3;
            }
        }

        /// <summary>
        /// With user combinations, rows follow list order. Otherwise the row is fixed by
        /// combination Id, so Id 3 lands two rows below the block start.
        /// </summary>
        private static int MoveAccId(int i, CombinationCritical combination, bool userCombi)
        {
            if (userCombi)
            {
                return i;
            }
            else
            {
                return combination.Id - 1;
            }
        }
        #endregion
    }
}
