/*
 * Holds the inputs of a side rails wall (bays, cladding, deflection limit, wind, normal force and
 * rail geometry), packs them into a SideRailsData2 for saving and calculation, and shows the
 * results and the report. Each property setter passes through OnPropertyChanged, which clears
 * Results for nearly every input change and then applies knock-on effects, such as resizing or
 * converting the geometry. Geometry changes come back through OnSideRailsGeometryChanged, which
 * copies width and row heights into the view model and revalidates. The wall can be linked to a
 * purlins eaves beam module through SideRailsOnlineLinkData. While linked, a PropertyBinder
 * mirrors the shared inputs, an event bus carries save, close and cladding editor events, and a
 * shared SideRailsEavesBeamProjectItem replaces the wall's own project item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using PrideZa.Diagnostics;
using Prism.Commands;
using Prism.Events;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.SideRails;
using Pelvilor.Common;
using Pelvilor.Common.Combinations;
using Pelvilor.Common.Events;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Report;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.Validation;
using Pelvilor.Common.Wind;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.SideRails;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using Pelvilor.SideRails.Services;
using Pelvilor.SideRails.ViewModels.Validation;

namespace Pelvilor.SideRails.ViewModels
{
	/// <summary>
	/// Tab page view model for the wall module; OnEvent is the ITabEventHandler entry point,
	/// through which a partner module can open the link.
	/// </summary>
	internal class WallModuleViewModel : AbstractSideRailsViewModel, ITabPageViewModel, ITabEventHandler, INotifyDataErrorInfo
	{
		#region Members

		/// <summary>
		/// Receives the errors caught in the wind load and report commands.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("pelvilor.siderails.wallmoduleviewmodel");

		private readonly IEventAggregator _eventAggregator;
		private readonly ISideRailsGeometryValidator _geometryValidator;

		/// <summary>
		/// Passed to each WallReportProvider built in OnReport.
		/// </summary>
		private readonly ISideRailsSceneProvider _sideRailsSceneProvider;

		/// <summary>
		/// Both subscription tokens are kept only so that KillLink can unsubscribe from the link
		/// event bus.
		/// </summary>
		private SubscriptionToken _claddingEditorSubToken;
		private CountryCode _countryCode;

		/// <summary>
		/// Set once the cladding editor has applied a geometry; from then on InitGeometry no longer
		/// overwrites the stiffening flags the user chose.
		/// </summary>
		private bool _geometryEdited;
		/// <summary>
		/// Set true by InitializeLink and by SetSavedModel for a linked project item; it decides
		/// whether saving goes through the shared link project item.
		/// </summary>
		private bool _isLinked;

		/// <summary>
		/// Non-null once a link has been created or received; Close and Save notify the partner
		/// only when it is set.
		/// </summary>
		private SideRailsOnlineLinkData _linkData;
		private SubscriptionToken _linkDataEventSubToken;
		private SideRailsEavesBeamProjectItem _linkProjectItem;

		private PropertyBinder _propertyBinder;
		/// <summary>
		/// Re-entry guard for OnSideRailsGeometryChanged, whose own property writes can trigger
		/// further geometry change events.
		/// </summary>
		private bool _sideRailsGeometryUpdating;

		/// <summary>
		/// Last validator result, kept so the report can show the same geometry messages that set
		/// GeometryHasErrors.
		/// </summary>
		private SideRailsGeometryValidatorResult _sideRailsGeometryValidatorResult;

		private int bayCount;
		private double bayLength;
		private Prism.Commands.DelegateCommand claddingEditorCommand;
		private WallCladdingType claddingType;
		private double claddingWeight;
		private double deflectionLimit;
		private double distanceToSideRails;
		private SideRailsGeometry geometry;
		private bool geometryHasErrors;
		private bool isLinkedToPurlinsEavesBeam;
		private bool isNormalForceEnabled;
		private TalvedexSystem talvedexSystem;
		private double normalForce;
		private StabilityRestriction outerFlangeStability;
		private Prism.Commands.DelegateCommand purlinsEavesBeamLinkCommand;
		private SideRailsResults results;
		private double wallLoadingHeight;
		private Prism.Commands.DelegateCommand windLoadCommand;
		private ProfilesLayoutModel profilesLayout = new ProfilesLayoutModel();
		private IEnumerable<ListItemData> windZones = new List<ListItemData>();

		#endregion

		#region Constructors

		/// <summary>
		/// Dependencies are stored before the commands are built, because the command delegates and
		/// the binder read them later.
		/// </summary>
		public WallModuleViewModel(IProjectController projectController, IDialogService dialogService,
			IEventAggregator eventAggregator, ISideRailsGeometryValidator geometryValidator,
			ISideRailsSceneProvider sideRailsSceneProvider)
			: base(dialogService)
		{
			ProjectController = projectController;
			_eventAggregator = eventAggregator;
			_geometryValidator = geometryValidator;
			_sideRailsSceneProvider = sideRailsSceneProvider;

			// The command parameter must be a EvlatraZoneResult. Anything else arrives as null.
			ApplyWindZoneCommand =
				new DelegateCommand<object>(commandParameter => ApplyWindZone(commandParameter as EvlatraZoneResult));
			CladdingEditorCommand = new Prism.Commands.DelegateCommand(OnCladdingEditor);
			// The wind load dialog is disabled for CountryCode.CL; ObservesProperty re-queries the
			// condition whenever CountryCode raises a change.
			WindLoadCommand = new Prism.Commands.DelegateCommand(OnWindLoad,
				() => CountryCode != CountryCode.CL).ObservesProperty(() => CountryCode);

			PurlinsEavesBeamLinkCommand = new Prism.Commands.DelegateCommand(OnPurlinsEavesBeamLinkCommand);
			// A report can only be made after a calculation, because CanReport needs Results and
			// any input change clears them.
			ReportCommand = new Prism.Commands.DelegateCommand(OnReport, CanReport).ObservesProperty(() => Results);

			// Pairs BayLength and TalvedexSystem with the same-named properties of ProfilesLayout;
			// linking later replaces this binder with one tied to the link data.
			_propertyBinder = new PropertyBinder(this, ProfilesLayout, true)
				.Bind("BayLength", "BayLength")
				.Bind("TalvedexSystem", "TalvedexSystem");
		}

		#endregion

		#region Overrides

		protected override string EventCategory => "Side rails wall";
		protected override string Subtitle => Resources.Properties.Resources.SR_Wall;

		/// <summary>
		/// When linked, the current wall model is written into the shared project item before
		/// TabClosing is published, so the partner receives the final wall data before the
		/// subscriptions are removed.
		/// </summary>
		public override void Close()
		{
			if (_linkData != null)
			{
				_linkProjectItem.SideRailsWall = GetModel();
				_linkData.EventBus.Publish(new SideRailsEavesBeamDataEvent
				{
					Reason = SideRailsEavesBeamDataEvent.ReasonType.TabClosing
				});
				KillLink();
                _propertyBinder.Kill();
            }

            base.Close();
        }

        /// <summary>
        /// Builds a fresh snapshot from the current properties; Geometry must be set because its
        /// data model is read here.
        /// </summary>
        public override SideRailsData2 GetModel()
        {
            return new SideRailsData2
            {
                Version = 4,
				BayCount = BayCount,
                BayLength = BayLength,
                CalculationSettings = CalculationSettings,
                CountryCode = _countryCode,
                CladdingType = CladdingType,
                CladdingWeight = CladdingWeight,
                DeflectionLimit = DeflectionLimit,
                IsExtendedInput = IsExtendedInput,
                IsNormalForceEnabled = IsNormalForceEnabled,
                TalvedexSystem = TalvedexSystem,
                NormalForce = NormalForce,
                OuterFlangeStability = OuterFlangeStability,
                WindData = WindData,
                WindPressure = WindPressure,
                WindUplift = WindUplift,
                Geometry = Geometry.GetDataModel(),
                ProjectNote = ProjectNote,
                ExtendedData = GetExtendedData(),
                CombinationsAndLoadCases = CombinationsAndLoadCases
			};
        }

        public override ICheckResults GetResults()
        {
            return Results;
        }

        /// <summary>
        /// Anything that is not a SideRailsResults becomes null; the extra notification is raised
        /// even when the value did not change.
        /// </summary>
        public override void SetResults(ICheckResults results)
        {
            Results = results as SideRailsResults;
            RaisePropertyChanged("Results");
        }

        /// <summary>
        /// Sets defaults for a new wall. Each setter clears Results and applies its side effects,
        /// and Geometry is built only after the profiles have been initialised.
        /// </summary>
        public override void InitializeViewModel(CountryCode countryCode)
        {
            InitializeProfiles(countryCode);
            _countryCode = countryCode;
            // The default bay count depends on talvedexUser: 5 bays or 2.
            BayCount = talvedexUser ? 5 : 2;
            BayLength = 6.0;
            CladdingWeight = 150;
            // AU gets 200 and every other country, Latin American ones included, gets 250; with
            // the default 6.0 bay length, AU gives LimitDeflection 6.0 / 200 = 0.03.
            DeflectionLimit = countryCode.IsLatinAmer() ? 250 :
                countryCode == CountryCode.AU ? 200 : 250;
            WindUplift = 800;
            WindPressure = 800;
            Geometry = new SideRailsGeometry(TalvedexSystem);
            // Applies the cladding-dependent stiffening to the geometry that was just built.
            InitGeometry();
            // The country is stored in the field directly, so the wind command's enabled state is
            // refreshed by hand.
            WindLoadCommand.RaiseCanExecuteChanged();

            CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(
                countryCode, CombinationStructure.Wall);
            // Removes the optional-opening accidental combinations from the generated defaults.
            PostCreateDefaulAction(CombinationsAndLoadCases);
            RaisePropertyChanged("UserCombinationUsed");
        }

        /// <summary>
        /// Only link requests are handled; any other argument is ignored.
        /// </summary>
        public void OnEvent(object arg)
        {
            if (arg is OnlineModuleLinkEventArgs args)
                OnOnlineModuleLinkEvent(args);
        }

        /// <summary>
        /// After a successful save, a linked partner is told so it can refresh its tab state.
        /// </summary>
        public override bool Save(bool saveAs)
        {
            if (base.Save(saveAs))
            {
				if (_linkData != null)
				{
					_linkData.EventBus.Publish(new SideRailsEavesBeamDataEvent
					{
						Reason = SideRailsEavesBeamDataEvent.ReasonType.Saved
					});
				}
				return true;
            }

            return false;
        }

        /// <summary>
        /// TalvedexSystem is assigned before Geometry is rebuilt so the new geometry uses the loaded
        /// system. Each setter here also clears Results. Wind zones are derived from the loaded
        /// WindData.
        /// </summary>
        public override void SetModel(SideRailsData2 model)
        {
            // Older or incomplete models without settings fall back to the default calculation
            // settings.
            CalculationSettings = model.CalculationSettings ?? SideRailsCalculationSettings.Default;
			_countryCode = model.CountryCode;
            BayCount = model.BayCount;
            CladdingType = model.CladdingType;
            CladdingWeight = model.CladdingWeight;
            DeflectionLimit = model.DeflectionLimit;
            IsExtendedInput = model.IsExtendedInput;
            IsNormalForceEnabled = model.IsNormalForceEnabled;
            TalvedexSystem = model.TalvedexSystem;
            NormalForce = model.NormalForce;
            OuterFlangeStability = model.OuterFlangeStability;
            WindData = model.WindData;
            WindPressure = model.WindPressure;
            WindUplift = model.WindUplift;
            // Built from the loaded system so the geometry's rows match TalvedexSystem, which was
            // assigned a few lines earlier.
            Geometry = new SideRailsGeometry(TalvedexSystem, model.Geometry);
            ProjectNote = model.ProjectNote;
            SetExtendedData(model.ExtendedData);
            // Rebuilds the zone list from the loaded wind data; null wind data gives an empty
            // list.
            InitializeWindZones(WindData);
            CombinationsAndLoadCases = model.CombinationsAndLoadCases;
        }

        /// <summary>
        /// While linked, the shared eaves beam project item is used so both modules save into one
        /// item.
        /// </summary>
        protected override ProjectItemBase CreateProjectItem()
        {
            if (_isLinked)
            {
                return _linkProjectItem;
            }
            return new SideRailsProjectItem
            {
                Module = Modules.Wall
            };
        }

        /// <summary>
        /// While linked, the wall part of the shared item is refreshed and SaveModel is published
        /// so the partner can write its part, and the combined ModelToSave is returned.
        /// </summary>
        protected override object GetModelToSave()
        {
            if (_isLinked)
            {
                _linkProjectItem.SideRailsWall = GetModel();
                var integrationEvent = new SideRailsEavesBeamDataEvent
                {
					Reason = SideRailsEavesBeamDataEvent.ReasonType.SaveModel
                };
                _linkData.EventBus.Publish(integrationEvent);
                return _linkProjectItem.ModelToSave;
            }
            return GetModel();
        }

		/// <summary>
		/// Calculates from a model snapshot and stores the results; Results is exempt from the
		/// clearing in OnPropertyChanged, so it survives its own assignment.
		/// </summary>
		protected override void OnCalculate()
        {
			var model = GetModel();
			using (var tokenSource = new CancellationTokenSource())
			using (var calculation = new SideRailsCalculation(tokenSource.Token))
			{
                // The token source is never cancelled here; it only supplies the token the
                // calculation requires.
                var calculationResults = calculation.CalculateWall(model, Geometry);

                foreach (var resultsData in calculationResults.Data)
                {
                    // No best profile yet
                    resultsData.SelectedProfileResults = -1;
                }
                // Reference height -1 pairs with the -1 profile selection set above.
                calculationResults.RefProfileHeight = -1;
                this.Results = calculationResults;
            }

            //----- c-log communication
            if (model.FireResistanceData != null)
            {
                CLogEventInformationCombination cLogEventInformationCombination = CombinationHelper.GetCLogEventInformationCombination(model.CountryCode, model.CombinationsAndLoadCases);
                CLogEventInformation eventInformation = new CLogEventInformation
                {
                    EventAction = "Calculate",
                    EventLabel = this.TalvedexSystem.ToString(),
                    StabilityRestriction = model.OuterFlangeStability,
                    FireResistanceType = model.FireResistanceData?.FireResistanceType,
                    FireResistanceMethod = model.FireResistanceData?.FireResistanceMethod,
                    ExtendedInput = this.IsExtendedInput,
                    CLogEventInformationCombination = cLogEventInformationCombination
                };
                LogEventInformationC(eventInformation);
            }
            else
            {
                CLogEventInformationCombination cLogEventInformationCombination = CombinationHelper.GetCLogEventInformationCombination(model.CountryCode, model.CombinationsAndLoadCases);
                CLogEventInformation eventInformation = new CLogEventInformation
                {
                    EventAction = "Calculate",
                    EventLabel = this.TalvedexSystem.ToString(),
                    StabilityRestriction = model.OuterFlangeStability,
                    ExtendedInput = this.IsExtendedInput,
                    CLogEventInformationCombination = cLogEventInformationCombination
                };
                LogEventInformationC(eventInformation);
            }
            //----- end c-log communication
        }

		protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
        {
			ctx.HelpTopic = "stena.html";
        }

        /// <summary>
        /// A reopened linked item re-runs the link command, so the partner module is opened and the
        /// event bus subscriptions are made again.
        /// </summary>
        protected override void OnOpened()
        {
            base.OnOpened();

            if (_isLinked)
            {
                OnPurlinsEavesBeamLinkCommand();
            }
        }

        /// <summary>
        /// Central hook for every property setter: it clears Results, applies cross-property
        /// effects, and raises the UI notification last, so bindings see the adjusted values.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName, object before, object after)
		{
            base.OnPropertyChanged(propertyName, before, after);

			// Every input change makes existing results stale; only Results itself,
			// IsExtendedInput and ProjectNote leave them.
			if (propertyName != nameof(Results) && propertyName != nameof(IsExtendedInput) && propertyName != "ProjectNote")
            {
                Results = null;
            }

            switch (propertyName)
            {
                case nameof(BayLength):
                    // Only a positive bay length is pushed into the geometry; the resulting
                    // geometry change event writes Width back to BayLength, which is then
                    // unchanged and stops there.
                    if (Geometry != null && BayLength > 0)
                    {
                        Geometry.Width = BayLength;
                    }

                    break;
                case nameof(DistanceToSideRails):
                    // Shifts the first row so its height equals the new distance, for example
                    // height 1.2 and distance 1.5 give diff 0.3 and a new height of 1.5. It needs
                    // a geometry with at least one row.
                    var diff = DistanceToSideRails - Geometry.Rows[0].Height;
                    Geometry.Rows[0].Height += diff;
                    break;
                case nameof(Geometry):
                    // The change event handler is moved from the old geometry to the new one, so
                    // only the current geometry drives the view model; the new value must not be
                    // null.
                    if (before != null)
                    {
                        ((SideRailsGeometry)before).GeometryChangedEvent -= OnSideRailsGeometryChanged;
                    }
                    ((SideRailsGeometry)after).GeometryChangedEvent += OnSideRailsGeometryChanged;
                    OnSideRailsGeometryChanged();
                    break;
                case nameof(WallLoadingHeight):
                    // The geometry may adjust the requested height; writing the adjusted value
                    // back re-enters this case, which stops once the value no longer changes.
                    WallLoadingHeight = Geometry.SetLoadingHeight(WallLoadingHeight);
                    DistanceToSideRails = Geometry.Rows[0].Height;
                    break;
                case nameof(TalvedexSystem):
                    // A new system converts the existing geometry instead of rebuilding it, then
                    // the stiffening is reapplied.
                    Geometry = Geometry.Convert(TalvedexSystem);
                    InitGeometry();
                    break;
                case nameof(CladdingWeight):
                    // The validator checks the geometry against cladding weight and type, so a new
                    // weight needs revalidation.
                    ValidateGeometry();
                    break;
                case nameof(CladdingType):
                    InitGeometry();
                    break;
                case nameof(OuterFlangeStability):
                    // Distortion is calculated only for a non-restrained outer flange, as on the member screen.
                    if (OuterFlangeStability == StabilityRestriction.NonRestrained)
                    {
                        CalculationSettings.Distorsion = true;
                    }
                    else
                    {
                        CalculationSettings.Distorsion = false;
                    }
                    
                    break;
            }

            RaisePropertyChanged(propertyName);
        }

        protected override void SetSavedModel(object model)
        {
            // A linked project item carries the wall data inside it, so the wall part is loaded
            // from there and the tab is marked linked.
            var linkedProjectItem = ProjectItem as SideRailsEavesBeamProjectItem;
            if (linkedProjectItem != null)
            {
                _isLinked = true;
                _linkProjectItem = linkedProjectItem;
                SetModel(_linkProjectItem.SideRailsWall);
            }
            else
            {
                SetModel((SideRailsData2)model);
            }
        }

		/// <summary>
		/// Returns an empty PropertyError for every property name and index.
		/// </summary>
		protected override PropertyError ValidateProperty(string propertyName, int index = -1)
		{
            return new PropertyError();
		}

        #endregion
        #region Commands

		#region ApplyWindZone Command

		public ICommand ApplyWindZoneCommand { get; }

		/// <summary>
		/// Uses the zone's magnitudes and rounds them to the nearest 10 (with
		/// MidpointRounding.ToEven), for example pressure -734 gives 73.4, then 73, then 730. The
		/// zone must not be null.
		/// </summary>
		private void ApplyWindZone(EvlatraZoneResult zone)
        {
            WindPressure = Math.Round(Math.Abs(zone.Pressure) * 0.1, 0) / 0.1;
            WindUplift = Math.Round(Math.Abs(zone.Sucction) * 0.1, 0) / 0.1;
        }

        #endregion
        #region WindLoad Command

        /// <summary>
        /// Opens the wind dialog with the current WindData; on acceptance it applies the first wall
        /// zone, rebuilds the zone list and stores the new wind data last. A failure is logged and
        /// reported, but values set before it stay in place.
        /// </summary>
        private void OnWindLoad()
        {
            try
            {
                var project = GetProjectItem();
                var model = DialogService.ShowWindModuleDialog(ViewState.GustCoefficient, project, CountryCode, WindData, 5, false);
                if (model != null)
                {
                    var cLogEventInformation = new CLogEventInformation
                    {
                        EventAction = "Wind",
                        EventLabel = string.Empty
                    };
                    LogEventInformationC(cLogEventInformation);

                    this.SetWindLoadResults(model);
                    InitializeWindZones(model);
                    WindData = model;
                }
            }
            catch(Exception e)
            {
                ideaLogger.LogError("Wind load from wall module failed", e);
                DialogService.ShowMessageBox("An error occurred in wind module. Wind load was not apllied correctly.");
            }
        }

        private void SetWindLoadResults(WindLoad windLoad)
        {
            IList<EvlatraZoneResult> pickedWallZones;
            // The wind model's wall choice selects which zone list is used; any other choice
            // throws, and OnWindLoad catches it.
            switch(windLoad.Evlatra.EvlatraPickWall)
            {
                case EvlatraPickModel.Longitudinal:
                    pickedWallZones = windLoad.Evlatra.LongitudinalWallWind.AsReadOnly();
                    break;
                case EvlatraPickModel.Transverse:
                    pickedWallZones = windLoad.Evlatra.CrossWallWind.AsReadOnly();
                    break;
                default:
                    throw new NotImplementedException("OnRunWindLoad - not implemented EvlatraPickModel");
            }
            // Pressure and uplift come from the first zone of the chosen list, so an empty list
            // throws.
            ApplyWindZone(pickedWallZones[0]);
        }

        #endregion
        #region Report Command

		public ICommand ReportCommand { get; }

		private bool CanReport()
        {
            return Results != null;
        }

        /// <summary>
        /// Builds the first HTML without selected results and shows it. The callback rebuilds it
        /// after a comment, combination type or date action, with a fresh model and
        /// SelectedResults, while reusing the critical combinations and load cases worked out here.
        /// </summary>
        private void OnReport()
        {
            try
            {
                var provider = new WallReportProvider(Path.Combine(GetProjectItem().WorkingDir, "Report"), GetReportCulture(), Geometry, _sideRailsSceneProvider, _sideRailsGeometryValidatorResult);
                var projectInfo = GetProjectItem();
                var model = GetModel();
                var userInfo = projectInfo.GetUserInfo();
                var project = projectInfo.GetProjectInfo(ProjectController);
                var criticalCombinations = SideRailsCalculation.GetCriticalCombinations(model);
                var allowedLoadCases = GetAvailableLoadCases(true);
                string html =
                    provider.CreateReport(userInfo, allowedLoadCases, criticalCombinations, projectInfo.Info, project, model, Results, null);

                var cLogEventInformation = new CLogEventInformation
                {
                    EventAction = "Report",
                    EventLabel = this.TalvedexSystem.ToString(),
                    StabilityRestriction = model.OuterFlangeStability,
                    FireResistanceType = model.FireResistanceData?.FireResistanceType,
                    FireResistanceMethod = model.FireResistanceData?.FireResistanceMethod,
                    ExtendedInput = this.IsExtendedInput
                };
                LogEventInformationC(cLogEventInformation);
				// The callback captures and reassigns model, project, userInfo and html, so each
				// refresh starts from the state left by the previous one.
				Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>> onRefreshAndGenerateNeeded = (date, reportActionType, callback) =>
				{
					if(reportActionType == ReportBuilderBase.ReportActionType.Comment)
					{
						this.OnProjectNote();
					}
					else if(reportActionType == ReportBuilderBase.ReportActionType.CombinationType)
					{
						OnCombinationReportSettings(model.CombinationsAndLoadCases, true, false, false);
					}
					else
					{
						userInfo = UpdateInfo(date, projectInfo, userInfo);
					}

					// The project info is fetched again if it was null when the report opened.
					if (project == null)
					{
						project = projectInfo.GetProjectInfo(ProjectController);
					}

                    model = GetModel();
                    var streamWallReportProvider = new WallReportProvider(Path.Combine(GetProjectItem().WorkingDir, "Report"), GetReportCulture(), Geometry, _sideRailsSceneProvider, _sideRailsGeometryValidatorResult);
					html =
						streamWallReportProvider.CreateReport(userInfo, allowedLoadCases, criticalCombinations, projectInfo.Info, project,
							model, Results, SelectedResults);
					callback(html);
				};

				var currentDate = GetDateTimeForProject(projectInfo, userInfo, project);
				DialogService.ShowReport(html, currentDate, onRefreshAndGenerateNeeded, true);
            }
            catch (Exception e)
			{
                ideaLogger.LogError("Wall report failed", e);
                DialogService.ShowMessageBox(e.Message);
            }
        }

        #endregion
        #region ApplyCladding Command

		/// <summary>
		/// The command and zone list setters follow the same pattern as the data properties, so
		/// assigning them also passes through OnPropertyChanged and clears Results.
		/// </summary>
		public Prism.Commands.DelegateCommand CladdingEditorCommand {
			get => claddingEditorCommand;
			set {
				if (Equals(claddingEditorCommand, value)) {
					return;
				}
				var before = claddingEditorCommand;
				claddingEditorCommand = value;
				var after = claddingEditorCommand;
				OnPropertyChanged(nameof(CladdingEditorCommand), before, after);
			}
		}

		public Prism.Commands.DelegateCommand WindLoadCommand {
			get => windLoadCommand;
			set {
				if (Equals(windLoadCommand, value)) {
					return;
				}
				var before = windLoadCommand;
				windLoadCommand = value;
				var after = windLoadCommand;
				OnPropertyChanged(nameof(WindLoadCommand), before, after);
			}
		}

		public Prism.Commands.DelegateCommand PurlinsEavesBeamLinkCommand {
			get => purlinsEavesBeamLinkCommand;
			set {
				if (Equals(purlinsEavesBeamLinkCommand, value)) {
					return;
				}
				var before = purlinsEavesBeamLinkCommand;
				purlinsEavesBeamLinkCommand = value;
				var after = purlinsEavesBeamLinkCommand;
				OnPropertyChanged(nameof(PurlinsEavesBeamLinkCommand), before, after);
			}
		}

		public IEnumerable<ListItemData> WindZones {
			get => windZones;
			set {
				if (Equals(windZones, value)) {
					return;
				}
				var before = windZones;
				windZones = value;
				var after = windZones;
				OnPropertyChanged(nameof(WindZones), before, after);
			}
		}

		/// <summary>
		/// Opens the cladding designer for the current geometry; the source tells it whether the
		/// wall is linked to an eaves beam.
		/// </summary>
		private void OnCladdingEditor()
        {
            SideRailsDesignerResult dialogResult =
                DialogService.ShowSideRailsDesignerDialog(Geometry, CladdingWeight, CladdingType, IsLinkedToPurlinsEavesBeam ? SideRailsDesignerSource.PurlinsEavesBeam : SideRailsDesignerSource.SideRailsWall);
            if (dialogResult != null)
            {
				var cLogEventInformation = new CLogEventInformation
				{
					EventAction = "Cladding view",
					EventLabel = string.Empty
				};
				LogEventInformationC(cLogEventInformation);

				// Set before the assignments below, so the InitGeometry run triggered by a
				// CladdingType change keeps the stiffening chosen in the designer.
				_geometryEdited = true;
				Geometry = dialogResult.Geometry;
				CladdingWeight = dialogResult.CladdingWeight;
				CladdingType = dialogResult.CladdingType;
			}
        }

        /// <summary>
        /// Handles events from the linked module: Saved refreshes the tab and clears the changed
        /// flag, SaveOnline stores the current wall model in the shared item, and TabClosing drops
        /// the link. Other reasons are ignored.
        /// </summary>
        private void OnLinkDataEvent(SideRailsEavesBeamDataEvent e)
        {
            switch (e.Reason)
            {
                case SideRailsEavesBeamDataEvent.ReasonType.Saved:
                    UpdateTabContext();
                    IsChanged = false;
                    break;
                case SideRailsEavesBeamDataEvent.ReasonType.SaveOnline:
                    _linkProjectItem.SideRailsWall = GetModel();
                    break;
                case SideRailsEavesBeamDataEvent.ReasonType.TabClosing:
                    KillLink();
                    break;
            }
        }

        /// <summary>
        /// Runs when the partner module opens the link: wall data and geometry are taken from the
        /// link if present, and InitializeLink then finishes the setup.
        /// </summary>
        private void OnOnlineModuleLinkEvent(OnlineModuleLinkEventArgs args)
        {
            _linkData = (SideRailsOnlineLinkData)args.Data;
            _linkProjectItem = _linkData.ProjectItem;
            if (_linkProjectItem.SideRailsWall != null)
            {
                SetModel(_linkProjectItem.SideRailsWall);
            }

            if (_linkData.Geometry != null)
            {
                Geometry = _linkData.Geometry;
            }

            // Geometry-derived values belong to the wall, so these pairs are bound and copied from
            // the view model to the link data first.
            _propertyBinder = new PropertyBinder(this, _linkData, true)
                .Bind("DistanceToSideRails", "DistanceToSideRails")
                .Bind("WallLoadingHeight", "WallLoadingHeight")
                .Bind("GeometryHasErrors", "GeometryHasErrors")
                .Bind("Geometry", "Geometry");
            _propertyBinder.CopyFirstToSecond();

            // The shared inputs (system, span, cladding, wind) are added afterwards and copied
            // from the link data into the view model, so the partner's values win for them.
            _propertyBinder
                .Bind("TalvedexSystem", "TalvedexSystem")
                .Bind("BayLength", "Span")
                .Bind("CladdingWeight", "CladdingWeight")
                .Bind("CladdingType", "CladdingType")
                .Bind("WindData", "WindData")
                .Bind("WindUplift", "WindUplift")
                .Bind("WindPressure", "WindPressure");
            _propertyBinder.CopySecondToFirst();

            InitializeLink();
        }

        /// <summary>
        /// Starts a link from the wall side: the current project item is replaced by a new shared
        /// item, a binder copies all shared values to new link data, the partner is asked to open,
        /// and the tab is set to linked.
        /// </summary>
        private void OnPurlinsEavesBeamLinkCommand()
        {
            var cLogEventInformation = new CLogEventInformation
            {
                EventAction = "Connect to eaves beam",
                EventLabel = string.Empty
            };
            LogEventInformationC(cLogEventInformation);
			if (!_isLinked)
            {
                // The wall's own project item is detached so later saves go to the shared item and
                // not to the standalone wall file.
                ProjectItem = null;
                UpdateTabContext();
                _linkProjectItem = new SideRailsEavesBeamProjectItem();
            }

            if (_linkData == null)
            {
                _linkData = new SideRailsOnlineLinkData(_eventAggregator)
                {
                    ProjectItem = _linkProjectItem
                };
                _linkData.ProjectItem.Info.CreatedDate = DateTime.Now;
                _linkData.ProjectItem.Info.ModifiedDate = DateTime.Now;

				_propertyBinder = new PropertyBinder(this, _linkData, true)
					.Bind("TalvedexSystem", "TalvedexSystem")
					.Bind("BayLength", "Span")
					.Bind("CladdingWeight", "CladdingWeight")
					.Bind("CladdingType", "CladdingType")
					.Bind("WindData", "WindData")
					.Bind("WindUplift", "WindUplift")
					.Bind("WindPressure", "WindPressure")
					.Bind("DistanceToSideRails", "DistanceToSideRails")
					.Bind("WallLoadingHeight", "WallLoadingHeight")
					.Bind("GeometryHasErrors", "GeometryHasErrors")
					.Bind("Geometry", "Geometry");
				_propertyBinder.CopyFirstToSecond();
            }

            // A warning is shown when user combinations are used or when the ULS formula does not
            // match the country (ANZ for AU, EuropeEnglish otherwise, US unchecked); the link
            // still proceeds after the warning.
            bool cbError = false;
            if(CombinationsAndLoadCases.UserCombinations)
            {
                cbError = true;
            }

			if (GetCountryCode() != CountryCode.US)
            {
                if (CountryCode == CountryCode.AU)
                {
                    if(CombinationsAndLoadCases.CombinationsULS.CombinationsFormula != CombinationsFormula.ANZ)
                    {
                        cbError = true;
                    }
                }
                else
                {
                    if (CombinationsAndLoadCases.CombinationsULS.CombinationsFormula != CombinationsFormula.EuropeEnglish)
                    {
                        cbError = true;
                    }
                }
            }

            if (cbError == true)
            {
                Common.MessageBox.Show(Resources.Properties.Resources.COMBI_SRToEaves);
            }

            var model =
                new OnlineModuleLinkEventArgs
                {
                    Target = LinkModules.PurlinsEavesBeam,
                    CountryCode = _countryCode,
                    Data = _linkData
                };
            _eventAggregator.GetEvent<OnlineModuleLinkEvent>().Publish(model);
            InitializeLink();
        }

        /// <summary>
        /// Marks the tab as linked, colours it, flags the eaves beam in the geometry, subscribes to
        /// the link bus and makes the shared item the project item; _linkData must already be set.
        /// </summary>
        private void InitializeLink()
        {
            _isLinked = true;
            IsLinkedToPurlinsEavesBeam = true;
            TabPageContext.Color = _linkData.GetLinkColor();
            Geometry.HasEavesBeam = true;
            _claddingEditorSubToken = _linkData.EventBus.Subscribe<StartCladdingEditorEvent>(OnStartCladdingEditorEvent);
            _linkDataEventSubToken = _linkData.EventBus.Subscribe<SideRailsEavesBeamDataEvent>(OnLinkDataEvent);
            ProjectItem = _linkProjectItem;
            UpdateTabContext();
        }

		/// <summary>
		/// Picks the wall zone list the same way as SetWindLoadResults and formats it for display;
		/// an unknown pick throws.
		/// </summary>
		private void InitializeWindZones(WindLoad windLoad)
        {
            if (windLoad == null)
            {
                WindZones = Enumerable.Empty<ListItemData>();
                return;
            }
            IList<EvlatraZoneResult> pickedWallZones;
            switch (windLoad.Evlatra.EvlatraPickWall)
            {
                case EvlatraPickModel.Longitudinal:
                    pickedWallZones = windLoad.Evlatra.LongitudinalWallWind.AsReadOnly();
                    break;
                case EvlatraPickModel.Transverse:
                    pickedWallZones = windLoad.Evlatra.CrossWallWind.AsReadOnly();
                    break;
                default:
                    throw new NotImplementedException("OnRunWindLoad - not implemented EvlatraPickModel");
            }
            WindZones = WindZonesHelper.GetWindZonesForPresentation(pickedWallZones);
        }

        /// <summary>
        /// Resets the linked flag and tab colour and unsubscribes; _linkData and _isLinked are left
        /// as they are.
        /// </summary>
        private void KillLink()
        {
            IsLinkedToPurlinsEavesBeam = false;
            TabPageContext.Color = Colors.White;

            _linkData.EventBus.Unsubscribe(_claddingEditorSubToken);
            _linkData.EventBus.Unsubscribe(_linkDataEventSubToken);
        }

        #endregion
        #endregion
        #region Geometry

		/// <summary>
		/// Pulls width, first row height and loading height from the geometry, mirrors them into a
		/// linked eaves beam, clamps the column count and revalidates. The guard stops the nested
		/// changes these writes trigger from running this again.
		/// </summary>
		private void OnSideRailsGeometryChanged()
        {
            if (_sideRailsGeometryUpdating)
            {
                return;
            }
            _sideRailsGeometryUpdating = true;

            try
            {
                BayLength =  Geometry.Width;
                if (Geometry.Rows != null)
                {
                    DistanceToSideRails = Geometry.Rows[0].Height;
                    WallLoadingHeight = Geometry.WallLoadingHeight;
                    if (_linkProjectItem?.EavesBeam != null)
                    {
                        _linkProjectItem.EavesBeam.DistanceToSideRails = DistanceToSideRails;
                        _linkProjectItem.EavesBeam.WallLoadingHeight = WallLoadingHeight;
                    }
                }

                SideRailsHelpers.GetStrutsNumberRange(Geometry.Width, out int min, out int max);
                // The clamp works on ColumnCount - 1, for example min 1, max 3 and 6 columns give
                // min(max(5, 1), 3) + 1 = 4 columns.
                Geometry.ColumnCount = Math.Min(Math.Max(Geometry.ColumnCount - 1, min), max) + 1;
                ValidateGeometry();
            }
            finally
            { 
                // Reset in finally, so an exception inside does not block later geometry updates.
                _sideRailsGeometryUpdating = false;
            }
        }

        /// <summary>
        /// Until the cladding editor has been used, the third sub-row (index 2) of each
        /// sub-geometry is stiffened unless the cladding is Wbs; each sub-geometry needs at least
        /// three sub-rows.
        /// </summary>
        private void InitGeometry()
        {
            if (!_geometryEdited)
            {
                foreach (var subGeometry in Geometry.SubGeometries)
                {
                    subGeometry.SubRows[2].IsStiffened =
                        CladdingType != WallCladdingType.Wbs;
                }
            }
        }

        /// <summary>
        /// Lets the linked module open this wall's cladding editor through the event bus.
        /// </summary>
        private void OnStartCladdingEditorEvent(StartCladdingEditorEvent e)
        {
            OnCladdingEditor();
        }

        /// <summary>
        /// Skipped while Geometry is null, which leaves the previous result and error flag in
        /// place.
        /// </summary>
        private void ValidateGeometry()
        {
			if (Geometry != null) 
			{
				_sideRailsGeometryValidatorResult = _geometryValidator.Validate(Geometry, CladdingWeight, CladdingType);
				GeometryHasErrors = _sideRailsGeometryValidatorResult.GetErrorMessages().Any();
			}
        }

        #endregion

        #region Properties

        
		[ValidateMinAttribute(0.0)]
		public double CladdingWeight
        {
            get => claddingWeight;
            set
            {
                if (claddingWeight == value)
                {
                    return;
                }
                var beforeValue = claddingWeight;
                claddingWeight = value;
                var afterValue = claddingWeight;
                OnPropertyChanged(nameof(CladdingWeight), beforeValue, afterValue);
            }
        }

		[ValidateMinAttribute(10.0)]
		public double DeflectionLimit
        {
            get => deflectionLimit;
            set
            {
                if (deflectionLimit == value)
                {
                    return;
                }
                var beforeValue = deflectionLimit;
                var limitDeflectionBefore = LimitDeflection;
                deflectionLimit = value;
                var afterValue = deflectionLimit;
                OnPropertyChanged(nameof(LimitDeflection), limitDeflectionBefore, LimitDeflection);
                OnPropertyChanged(nameof(DeflectionLimit), beforeValue, afterValue);
            }
        }

        [ValidateMinAttribute(0.0)]
        public double NormalForce
        {
            get => normalForce;
            set
            {
                if (normalForce == value)
                {
                    return;
                }
                var beforeValue = normalForce;
                normalForce = value;
                var afterValue = normalForce;
                OnPropertyChanged(nameof(NormalForce), beforeValue, afterValue);
            }
        }

        
		/// <summary>
		/// The minimum bay count comes from GetBayCountMin, so it follows TalvedexSystem.
		/// </summary>
		[ValidateDelegateMinBayCount("GetBayCountMin", double.Epsilon)]
		public int BayCount
        {
            get => bayCount;
            set
            {
                if (bayCount == value)
                {
                    return;
                }
                var beforeValue = bayCount;
                bayCount = value;
                var afterValue = bayCount;
                OnPropertyChanged(nameof(BayCount), beforeValue, afterValue);
            }
        }

        /// <summary>
        /// Exposes the system-dependent minimum for binding; the TalvedexSystem setter re-announces
        /// it.
        /// </summary>
        public double BayCountMinimum => GetBayCountMin();

        /// <summary>
        /// The minimum bay count depends on TalvedexSystem. The BayCount validation attribute calls
        /// this by name.
        /// </summary>
        private double GetBayCountMin()
        {
            return BayCountMin(TalvedexSystem);
        }

		[ValidateDelegateMinMaxAttribute("GetBayLength", 0.001)]
		public double BayLength
        {
            get => bayLength;
            set
            {
                if (bayLength == value)
                {
                    return;
                }
                var beforeValue = bayLength;
                var limitDeflectionBefore = LimitDeflection;
                bayLength = value;
                var afterValue = bayLength;
                OnPropertyChanged(nameof(LimitDeflection), limitDeflectionBefore, LimitDeflection);
                OnPropertyChanged(nameof(BayLength), beforeValue, afterValue);
            }
        }

        /// <summary>
        /// Allowed bay length is 3 to 14 normally, and 0.05 to 30 when "talvedex" is on the command
        /// line.
        /// </summary>
        private void GetBayLength(out double min, out double max)
        {
            if (CommandLineArgs.Contains("talvedex"))
            {
                min = 0.05;
                max = 30;
            }
            else
            {
                max = 14;
                min = 3;
            }
        }

        /// <summary>
        /// Span divided by the deflection limit, for example 6.0 / 250 = 0.024. The setter does not
        /// enforce the validation minimum, so a limit of 0 would give infinity.
        /// </summary>
        public double LimitDeflection => BayLength / DeflectionLimit;

        /// <summary>
        /// Changing this moves the first geometry row in OnPropertyChanged; geometry changes write
        /// it back from that row.
        /// </summary>
        public double DistanceToSideRails
        {
            get => distanceToSideRails;
            set
            {
                if (distanceToSideRails == value)
                {
                    return;
                }
                var beforeValue = distanceToSideRails;
                distanceToSideRails = value;
                var afterValue = distanceToSideRails;
                OnPropertyChanged(nameof(DistanceToSideRails), beforeValue, afterValue);
            }
        }

		/// <summary>
		/// Assigning a new geometry moves the change handler and runs OnSideRailsGeometryChanged to
		/// sync the derived values.
		/// </summary>
		public SideRailsGeometry Geometry
        {
            get => geometry;
            set
            {
                if (Equals(geometry, value))
                {
                    return;
                }
                var beforeValue = geometry;
                geometry = value;
                var afterValue = geometry;
                OnPropertyChanged(nameof(Geometry), beforeValue, afterValue);
            }
        }

		public ProfilesLayoutModel ProfilesLayout
        {
            get => profilesLayout;
            set
            {
                if (Equals(profilesLayout, value))
                {
                    return;
                }
                var beforeValue = profilesLayout;
                profilesLayout = value;
                var afterValue = profilesLayout;
                OnPropertyChanged(nameof(ProfilesLayout), beforeValue, afterValue);
            }
        }

		public TalvedexSystem TalvedexSystem
        {
            get => talvedexSystem;
            set
            {
                if (talvedexSystem == value)
                {
                    return;
                }
                var beforeValue = talvedexSystem;
                // Capture every value that depends on the system before changing it, so each
                // dependent notification carries a correct before/after pair. BayCount and
                // BayLength are re-announced with unchanged values so bindings and checks that
                // read the system refresh. OnPropertyChanged for TalvedexSystem then converts the
                // geometry.
                var limitDeflectionBefore = LimitDeflection;
                var bayLengthBefore = BayLength;
                var bayCountBefore = BayCount;
                var bayCountMinimumBefore = BayCountMinimum;
                talvedexSystem = value;
                var afterValue = talvedexSystem;
                OnPropertyChanged(nameof(BayCountMinimum), bayCountMinimumBefore, BayCountMinimum);
                OnPropertyChanged(nameof(BayCount), bayCountBefore, BayCount);
                OnPropertyChanged(nameof(BayLength), bayLengthBefore, BayLength);
                OnPropertyChanged(nameof(LimitDeflection), limitDeflectionBefore, LimitDeflection);
                OnPropertyChanged(nameof(TalvedexSystem), beforeValue, afterValue);
            }
        }

		/// <summary>
		/// Setting this also switches the Distorsion calculation setting in OnPropertyChanged.
		/// </summary>
		public StabilityRestriction OuterFlangeStability
		{
			get => outerFlangeStability;
			set
			{
				if (outerFlangeStability == value)
				{
					return;
				}
				var beforeValue = outerFlangeStability;
				outerFlangeStability = value;
				var afterValue = outerFlangeStability;
				OnPropertyChanged(nameof(OuterFlangeStability), beforeValue, afterValue);
			}
		}

        public WallCladdingType CladdingType
        {
            get => claddingType;
            set
            {
                if (claddingType == value)
                {
                    return;
                }
                var beforeValue = claddingType;
                claddingType = value;
                var afterValue = claddingType;
                OnPropertyChanged(nameof(CladdingType), beforeValue, afterValue);
            }
        }


		/// <summary>
		/// Set by ValidateGeometry; it is one of the values shared with a linked eaves beam.
		/// </summary>
		public bool GeometryHasErrors
		{
			get => geometryHasErrors;
			set
			{
				if (geometryHasErrors == value)
				{
					return;
				}
				var beforeValue = geometryHasErrors;
				geometryHasErrors = value;
				var afterValue = geometryHasErrors;
				OnPropertyChanged(nameof(GeometryHasErrors), beforeValue, afterValue);
			}
		}

		/// <summary>
		/// Null means no valid results; the Report command's enabled state follows this property.
		/// </summary>
		public SideRailsResults Results
		{
			get => results;
			set
			{
				if (Equals(results, value))
				{
					return;
				}
				var beforeValue = results;
				results = value;
				var afterValue = results;
				OnPropertyChanged(nameof(Results), beforeValue, afterValue);
			}
		}

		/// <summary>
		/// The geometry may correct a requested height, and OnPropertyChanged then writes the
		/// corrected value back.
		/// </summary>
		public double WallLoadingHeight
		{
			get => wallLoadingHeight;
			set
			{
				if (wallLoadingHeight == value)
				{
					return;
				}
				var beforeValue = wallLoadingHeight;
				wallLoadingHeight = value;
				var afterValue = wallLoadingHeight;
				OnPropertyChanged(nameof(WallLoadingHeight), beforeValue, afterValue);
			}
		}

		public bool IsNormalForceEnabled
		{
			get => isNormalForceEnabled;
			set
			{
				if (isNormalForceEnabled == value)
				{
					return;
				}
				var beforeValue = isNormalForceEnabled;
				isNormalForceEnabled = value;
				var afterValue = isNormalForceEnabled;
				OnPropertyChanged(nameof(IsNormalForceEnabled), beforeValue, afterValue);
			}
		}

		/// <summary>
		/// Tells the cladding designer whether it was opened from a linked eaves beam or a
		/// standalone wall.
		/// </summary>
		public bool IsLinkedToPurlinsEavesBeam
		{
			get => isLinkedToPurlinsEavesBeam;
			set
			{
				if (isLinkedToPurlinsEavesBeam == value)
				{
					return;
				}
				var beforeValue = isLinkedToPurlinsEavesBeam;
				isLinkedToPurlinsEavesBeam = value;
				var afterValue = isLinkedToPurlinsEavesBeam;
				OnPropertyChanged(nameof(IsLinkedToPurlinsEavesBeam), beforeValue, afterValue);
			}
		}

		#endregion

		public override CombinationsAndLoadCases GetCombinationData()
        {
            return this.CombinationsAndLoadCases;
        }

        /// <summary>
        /// Opens the combination dialog for the wall's combinations. On confirmation it clears
        /// Results and copies the SK settings from the dialog into the combinations object taken
        /// from the model snapshot.
        /// </summary>
        public override void CombinationSettings()
        {
            var model = GetModel();

            IDictionary<CombinationStructure, CombinationsAndLoadCases> combDictionary = new Dictionary<CombinationStructure, CombinationsAndLoadCases>(); 

            combDictionary.Add(CombinationStructure.Wall, this.CombinationsAndLoadCases);

            LoadCaseSettings settings = new LoadCaseSettings
            {
                Altitude = 0,
                OneRoofBuilding_SK = model.CombinationsAndLoadCases.OneRoofBuilding_SK,
                Psi1AndPsi2_SK = model.CombinationsAndLoadCases.Psi1AndPsi2_SK,
                DeflectionDirection = DeflectionDirection.Positive,
                CombinationStructure = CombinationStructure.Wall,
                IsVisibleAccidental = false
            };

            var availableLoadCases = GetAvailableLoadCases(false);
            // The callback passed to the dialog strips the optional-opening accidental
            // combinations from any defaults the dialog creates.
            if (DialogService.ShowCombinationDialog(model.CountryCode, "SideRails", ref settings, availableLoadCases, combDictionary, CombinationStructure.Wall, (m) => { PostCreateDefaulAction(m); }))
            {
                this.Results = null;
                model.CombinationsAndLoadCases.OneRoofBuilding_SK = settings.OneRoofBuilding_SK;
                model.CombinationsAndLoadCases.Psi1AndPsi2_SK = settings.Psi1AndPsi2_SK;

                RaisePropertyChanged(nameof(UserCombinationUsed));
            }
        }

        /// <summary>
        /// Removes the accidental combinations for optional leeward and vertical wall openings;
        /// they are collected first because removing items from the list while its Where query is
        /// still enumerating would throw.
        /// </summary>
        private static void PostCreateDefaulAction(CombinationsAndLoadCases combinationsAndLoadCases)
        {
            List<Combination> combination = new List<Combination>();

            foreach(Combination c in combinationsAndLoadCases.CombinationsAccidental.Combinations.Where(c => c.LoadSituation == LoadSituationType.Accidental_OptionalOpeningLeeward || c.LoadSituation == LoadSituationType.Accidental_OptionalOpeningVertWall))
            {
                combination.Add(c);
            }

            foreach(Combination combinationToRemove in combination)
            {
                combinationsAndLoadCases.CombinationsAccidental.Combinations.Remove(combinationToRemove);
            }
        }

        /// <summary>
        /// Shows a notice when user-defined combinations are in use; gives an empty text otherwise,
        /// and when there are no combinations.
        /// </summary>
        public string UserCombinationUsed
        {
            get
            {
                if (this.CombinationsAndLoadCases == null)
                    return string.Empty;

                if (this.CombinationsAndLoadCases.UserCombinations)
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
        /// Returns the same four wall load cases whether or not it is called for a report.
        /// </summary>
        private static IList<TypeOfLoadCase> GetAvailableLoadCases(bool report)
        {
            return new List<TypeOfLoadCase>
                   {
                       TypeOfLoadCase.SW,
                       TypeOfLoadCase.DLw,
                       TypeOfLoadCase.WPw,
                       TypeOfLoadCase.WUw
                   };
        }
    }
}
