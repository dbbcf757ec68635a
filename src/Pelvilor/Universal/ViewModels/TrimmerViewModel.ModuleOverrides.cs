/*
 * Builds, switches and restores the editable state of a trimmer design for a roof, wall or floor
 * system, and converts between its child view models and a UniversalData snapshot.
 * InitializeViewModelSystem creates the child view models and picks profile types and load
 * combinations for the system. It then loads a template and round-trips it through GetModel and
 * SetModel; OnRunRoof, OnRunFloor and OnRunWall re-run it with another template. Each time
 * SetModel replaces Geometry, Other, Load or Load2, the change handlers must be subscribed again,
 * because the new instances carry no subscriptions. Scene drags, size changes and option changes
 * go through DeleteResultsRedrawScene, while Calculate and SetResults obtain calculation data
 * through UniversalModuleController.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Report;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.Universal;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Pelvilor.Universal.Views;

namespace Pelvilor.Universal.ViewModels
{
    internal partial class TrimmerViewModel : AbstractUniversalViewModel, IProfileTypeSettings
    {
        #region Initialization

        /// <summary>
        /// Resets every editable part of the view model for one system. The child view models are
        /// created first so that GetModel can read them. The template's data is then applied to
        /// that snapshot, Load and Load2 receive country defaults, and SetModel rebuilds all child
        /// view models and Scene2DSettings from the merged snapshot, replacing the instances
        /// created here. A null template is read from a file in UniversalModuleTemplates beside the
        /// calling assembly.
        /// </summary>
        private void InitializeViewModelSystem(CountryCode countryCode, UniversalModuleDataTemplate template = null, UniversalDataSystem universalDataSystem = UniversalDataSystem.Roof)
        {
            CountryCode = countryCode;
            UniversalDataSystem = universalDataSystem;
            Geometry = new GeometryViewModel();
            Load = new LoadViewModel(countryCode);
            Load.LoadChangedEvent += OnLoadUpdated;
            Load2 = new LoadViewModel(countryCode);
            Load2.LoadChangedEvent += OnLoadUpdated;
            // The second load set starts inactive, so CanAction ignores Load2 errors until
            // IsLoads2 is turned on.
            IsLoads2 = false;
            Other = new OtherViewModel(countryCode, universalDataSystem);
            Other.OtherChangedEvent += OnOtherUpdated;
            // These are delegate assignments rather than subscriptions, so assigning them again
            // replaces the callback instead of adding a second one.
            Other.DeflectionLimitChanged = DeflectionLimitChanged;
            Other.DeflectionLimitChanged2 = DeflectionLimitChanged2;
            LoadAreas = new List<LoadArea>();
            Connections = new List<Connection>();
            Supports = new List<Support>();
            Geometry.GeometryChangedEvent += OnGeometryUpdated;
            // Initial layer flags for the 2D scene. SetModel below replaces this object with one
            // built from the merged snapshot's scene settings.
            Scene2DSettings = new UM_Scene2DSettingsViewModel
            {
                Dimensions = true,
                LoadArea = false,
                LoadWidth = true,
                Struts = false,
                Symbols = true,
                ConnectionsRec = true,
                NonConfirmStruts = true
            };
            Scene2DSettings.Scene2DSettingsChangedEvent += OnScene2DSettingsUpdated;
            Load.LoadChangedEvent += OnLoadUpdated;
            Load2.LoadChangedEvent += OnLoadUpdated;
            Other.OtherChangedEvent += OnOtherUpdated;
            Other.DeflectionLimitChanged = DeflectionLimitChanged;
            Other.DeflectionLimitChanged2 = DeflectionLimitChanged2;

            // Roof and wall get the same five profile types and the same default Z|Sigma flag
            // combination; they differ only in the combination structure passed to the generator.
            if (universalDataSystem == UniversalDataSystem.Roof)
            {
                ProfileTypes = new List<ProfileType>() { ProfileType.C, ProfileType.Z, ProfileType.Sigma, ProfileType.SHS, ProfileType.Hat };
                ProfileType = ProfileType.Z | ProfileType.Sigma;
                ProfileTypeSecondary = ProfileType.Z | ProfileType.Sigma;
                CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(countryCode, CombinationStructure.Roof);
            }
            if (universalDataSystem == UniversalDataSystem.Wall)
            {
                ProfileTypes = new List<ProfileType>() { ProfileType.C, ProfileType.Z, ProfileType.Sigma, ProfileType.SHS, ProfileType.Hat };
                ProfileType = ProfileType.Z | ProfileType.Sigma;
                ProfileTypeSecondary = ProfileType.Z | ProfileType.Sigma;
                CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(countryCode, CombinationStructure.Wall);
            }
            if (universalDataSystem == UniversalDataSystem.Floor)
            {
                // The floor list gains SHS and Hat only when the process was started with the
                // "talvedex" argument. The same argument enables Options through CanOptions.
                if (CommandLineArgs.Contains("talvedex"))
                    ProfileTypes = new List<ProfileType>() { ProfileType.Joist, ProfileType.Sigma, ProfileType.SHS, ProfileType.Hat };
                else
                    ProfileTypes = new List<ProfileType>() { ProfileType.Joist, ProfileType.Sigma };
                ProfileType = ProfileType.Joist | ProfileType.Sigma;
                ProfileTypeSecondary = ProfileType.Joist | ProfileType.Sigma;
                CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(countryCode, CombinationStructure.Floor);
            }

            LoadingArea = LoadingArea.LivingArea;
            PointForces = new List<PointForce>();

            if (template == null)
            {
                template = ModuleSerializer.DeSerializeObject(Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "UniversalModuleTemplates", "2. RoofTemplate H2.xml"), typeof(UniversalModuleDataTemplate)) as UniversalModuleDataTemplate;
            }

            // Geometry and Load were created just above, so GetModel returns a snapshot here
            // rather than null.
            var data = GetModel();
            // The template data is applied before the load defaults, so SetDefault acts on the
            // merged loads and not on the bare snapshot.
            UpdateUniversalData(data, template.Data);
            Load.SetDefault(data.Load, countryCode, universalDataSystem);
            Load2.SetDefault(data.Load2, countryCode, universalDataSystem);
            SetModel(data);

            // Assigned after SetModel, which copies CalculationSettings and FireResistanceData
            // from the snapshot. These lines therefore override whatever the template carried.
            CalculationSettings = CalculationSettingsUniversalModel.Default;
            CalculationSettings.StiffForDefl = StiffnessesType.Mean;
            // Floors compute deflection with gross stiffness; roof and wall keep the mean
            // stiffness set above.
            if (universalDataSystem == UniversalDataSystem.Floor)
                CalculationSettings.StiffForDefl = StiffnessesType.Gross;

            // Dropping the scene2D field and raising Scene2D makes the bound view ask for a scene
            // built from the new geometry.
            scene2D = null;
            RaisePropertiesChanged("Scene2D");
            FireResistanceData = FireResistanceViewModel.GetDefault(countryCode);
        }

        /// <summary>
        /// Used by Options as the fallback when no settings exist yet.
        /// </summary>
        private static CalculationSettingsUniversalModel InitializeCalculationSettings()
        {
            return CalculationSettingsUniversalModel.Default;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// After the base opening, rebuilds wind zones and wind load results from the wind data
        /// that SetModel took from Load.WindData. Wall systems use the wall wind state and return
        /// early; every other system uses the roof wind state. Nothing happens when no wind data
        /// was captured.
        /// </summary>
        protected override void OnOpened()
        {
            base.OnOpened();
            if (ReferencedWindData != null)
            {
                if (UniversalDataSystem == UniversalDataSystem.Wall)
                {
                    InitializeWindZones(ViewState.WindWall, ReferencedWindData);
                    SetWindLoadResults(ViewState.WindWall, ReferencedWindData);
                    return;
                }
                InitializeWindZones(ViewState.WindRoof, ReferencedWindData);
                SetWindLoadResults(ViewState.WindRoof, ReferencedWindData);
            }
        }

        /// <summary>
        /// Options is offered only when the process was started with the "talvedex" command-line
        /// argument.
        /// </summary>
        public override bool CanOptions()
        {
            return CommandLineArgs.Contains("talvedex");
        }

        /// <summary>
        /// Opens a modal OK/Cancel dialog that is seeded with the current calculation settings.
        /// Only when the dialog returns true are the settings replaced by the dialog's model.
        /// Existing results are then cleared and hidden, because they were computed with the old
        /// settings.
        /// </summary>
        public override void Options()
        {
            base.Options();
            if (CalculationSettings == null)
                CalculationSettings = InitializeCalculationSettings();

            var optionsViewModel = new UniversalOptionsViewModel(CalculationSettings)
            {
                Distorsion = CalculationSettings.Distorsion,
                StiffForDefl = CalculationSettings.StiffForDefl,
                CheckedConditions = CalculationSettings.CheckedConditions,
                C1 = CalculationSettings.C1,
                C2 = CalculationSettings.C2,
                C3 = CalculationSettings.C3,
                CustomMcrCoef = CalculationSettings.CustomMcrCoef,
                AlphaZg = CalculationSettings.AlphaZg,
                Comparing_Lcr_L = CalculationSettings.Comparing_Lcr_L
            };
            var dialog = new DialogWindow(true, false) { Button = MessageBoxButton.OKCancel };
            dialog.Content = new UniversalOptionsView() { DataContext = optionsViewModel };
            if (dialog.ShowDialog().GetValueOrDefault())
            {
                CalculationSettings = optionsViewModel.GetModel();
                results = null;
                ResultsVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Builds a new UniversalData from the child view models, or returns null when Geometry or
        /// Load is missing. Geometry, Other, Load and Load2 are produced by their view models.
        /// LoadAreas, Connections, Supports, PointForces, ProfileTypes and the combinations are
        /// assigned by reference, so code that edits these collections in the snapshot also edits
        /// the view model's state.
        /// </summary>
        public override UniversalData GetModel()
        {
            if (Geometry == null)
                return null;
            if (Load == null)
                return null;

            var data = new UniversalData()
            {
                Geometry = new Geometry(),
                Load = new Load(),
                Load2 = new Load()
            };
            // Every snapshot built here is stamped with version 5.
            data.Version = 5;
            data.UniversalDataSystem = UniversalDataSystem;
            data.CountryCode = CountryCode;
            data.ProfileType = ProfileType;
            data.ProfileTypeSecondary = ProfileTypeSecondary;
            data.ProfileTypes = ProfileTypes;
            data.Geometry = Geometry.GetGeometry();
            data.Other = Other.GetOther();
            data.Load = Load.GetLoad();
            data.Load2 = Load2.GetLoad();
            data.IsLoads2 = IsLoads2;
            data.LoadAreas = LoadAreas;
            data.Connections = Connections;
            data.Supports = Supports;
            data.CalculationSettings = CalculationSettings;
            data.FireResistanceData = FireResistanceData;
            data.LoadingArea = LoadingArea;
            data.PointForces = PointForces;
            data.IsLoadForces = IsLoadForces;
            data.ProjectNote = ProjectNote;
            // Without scene settings, the snapshot keeps whatever UM_Scene2DSettings value
            // UniversalData starts with.
            if (Scene2DSettings != null)
                data.UM_Scene2DSettings = Scene2DSettings.GetData();
            data.CombinationsAndLoadCases = CombinationsAndLoadCases;
            return data;
        }

        /// <summary>
        /// Rebuilds the view model from a snapshot. Geometry, Other, Load, Load2 and
        /// Scene2DSettings are new instances, so their handlers and deflection callbacks are
        /// attached again here. value.Load and value.ProfileTypes are dereferenced and must not be
        /// null. value.Load.WindData is kept as ReferencedWindData for OnOpened.
        /// </summary>
        public override void SetModel(UniversalData value)
        {
            Geometry = new GeometryViewModel(value.Geometry);
            Geometry.GeometryChangedEvent += OnGeometryUpdated;
            Other = new OtherViewModel(value.Other);
            Other.OtherChangedEvent += OnOtherUpdated;
            Other.DeflectionLimitChanged = DeflectionLimitChanged;
            Other.DeflectionLimitChanged2 = DeflectionLimitChanged2;
            Load = new LoadViewModel(value.Load);
            Load.LoadChangedEvent += OnLoadUpdated;
            Load2 = new LoadViewModel(value.Load2);
            Load2.LoadChangedEvent += OnLoadUpdated;
            ReferencedWindData = value.Load.WindData;
            CalculationSettings = value.CalculationSettings;
            FireResistanceData = value.FireResistanceData;
            // The helpers fill the lists in place, so a missing list is created first.
            if (value.LoadAreas == null)
            {
                value.LoadAreas = new List<LoadArea>();
                UniversalDataHelper.GenerateLoadAreas(value);
            }
            if (value.Connections == null)
            {
                value.Connections = new List<Connection>();
                UniversalDataHelper.GenerateConnections(value);
            }
            // The lists are taken from value as they are, so the view model and the snapshot share
            // the same list instances.
            LoadAreas = value.LoadAreas;
            Connections = value.Connections;
            Supports = value.Supports;
            IsLoads2 = value.IsLoads2;
            LoadingArea = value.LoadingArea;
            PointForces = value.PointForces;
            IsLoadForces = value.IsLoadForces;
            UniversalDataSystem = value.UniversalDataSystem;
            ProfileType = value.ProfileType;
            ProfileTypeSecondary = value.ProfileTypeSecondary;
            // An empty list in the data leaves the current list in place, for example the
            // per-system list chosen in InitializeViewModelSystem.
            if (value.ProfileTypes.Any())
                ProfileTypes = value.ProfileTypes;
            CombinationsAndLoadCases = value.CombinationsAndLoadCases;
            // The backing field is set directly, so no ProjectNote notification is raised here.
            // The empty-name notification below covers it.
            projectNote = value.ProjectNote;
            Scene2DSettings = new UM_Scene2DSettingsViewModel(value.UM_Scene2DSettings);
            Scene2DSettings.Scene2DSettingsChangedEvent += OnScene2DSettingsUpdated;
            scene2D = null;
            // Under the INotifyPropertyChanged convention, an empty property name tells bindings
            // that every property may have changed.
            RaisePropertyChanged("");
        }

        /// <summary>
        /// Attaches results that were computed elsewhere. It rebuilds
        /// calculationUniversalModuleData for the current snapshot through a controller that has no
        /// cancellation and no progress reporter. It then stores the results and this view model on
        /// that data, keeps the results and makes them visible.
        /// </summary>
        public override void SetResults(ICheckResults results)
        {
            var data = GetModel();
            // Members are grouped by LevelOfCalculation. For example, members on levels 1, 1 and 2
            // give two groups, one holding two members and one holding a single member.
            var levels = data.Geometry.Members.GroupBy(member => member.LevelOfCalculation).ToList();
            var projectItem = GetProjectItem();
            // The using block disposes the controller once the calculation data has been produced,
            // even if GetCalculationData throws.
            using (var controller = new UniversalModuleController(CancellationToken.None, null, projectItem.WorkingDir))
            {
                controller.SetServices(new UniversalModelStructuralModelBuilder(), new FemService(), femResultsService.Value, null);
                controller.GetCalculationData(data, levels, out calculationUniversalModuleData);
            }
            calculationUniversalModuleData.Results = results;
            calculationUniversalModuleData.ViewModel = this;
            RaisePropertyChanged("CalculationUniversalModuleData");
            this.results = results;
            ResultsVisibility = Visibility.Visible;
            ProfileType = data.ProfileType;
            ProfileTypeSecondary = data.ProfileTypeSecondary;
            RaisePropertyChanged("ResultsVisibility");
        }

        protected override ProjectItemBase CreateProjectItem()
        {
            // Tags the project item with the Trimmer module name.
            return new UniversalProjectItem(Modules.Trimmer.ToString());
        }

        /// <summary>
        /// Only a change of UniversalDataSystem has an effect: it switches the help page to the new
        /// system. Every other property is ignored.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName, object before, object after)
        {
            if (propertyName == "UniversalDataSystem")
                SetHelpTopic(UniversalDataSystem);
        }

        /// <summary>
        /// The registered action runs only when propertyName is "DeadLoad". It checks Load.DeadLoad
        /// against bounds of 0 and positive infinity, and a non-empty message becomes a
        /// PropertyError. Every other property name leaves result empty, so the method returns
        /// null.
        /// </summary>
        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            bool presentInList = false;
            string result = string.Empty;
            Validator.GetEmpty()
                .AddAction("DeadLoad", () => { result = Validator.ValidateSurfaceLoad(Load.DeadLoad, 0d, double.PositiveInfinity); })
                .TriggerActionOnProperty(propertyName);

            if (!string.IsNullOrEmpty(result))
                return new PropertyError() { PropertyName = propertyName, Error = result, PresentInList = presentInList };

            return null;
        }

        protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
        {
            // A new tab starts on the roof help page. OnPropertyChanged changes the page later
            // when the system changes.
            SetHelpTopic(UniversalDataSystem.Roof);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a member's span from its two end points. X and Y are stored as relative
        /// positions and scaled by the plan's Width and Length.
        /// </summary>
        internal static double GetBayLength(UniversalData data, MemberData memberData)
        {
            var start = new System.Windows.Point()
            {
                X = memberData.X1.Position * data.Geometry.Width,
                Y = memberData.Y1.Position * data.Geometry.Length
            };
            var end = new System.Windows.Point()
            {
                X = memberData.X2.Position * data.Geometry.Width,
                Y = memberData.Y2.Position * data.Geometry.Length
            };
            // Subtracting two points gives a vector, and its Length is the Euclidean distance. For
            // example, with Width 6 and Length 4, a member from (0, 0.5) to (1, 0.5) maps to (0,
            // 2) and (6, 2), which gives 6.
            return (start - end).Length;
        }

        private void SetHelpTopic(UniversalDataSystem system)
        {
            // Before the tab context exists there is nowhere to set a help topic, so the call does
            // nothing. An unknown system also leaves the topic unchanged.
            if (TabPageContext == null)
                return;

            switch (system)
            {
                case UniversalDataSystem.Roof:
                    TabPageContext.HelpTopic = "vymeny_strecha.html";
                    return;
                case UniversalDataSystem.Wall:
                    TabPageContext.HelpTopic = "vymeny_stena.html";
                    return;
                case UniversalDataSystem.Floor:
                    TabPageContext.HelpTopic = "vymeny_podlaha.html";
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Runs the full calculation with the caller's cancellation token and progress reporter.
        /// The using block disposes the controller after CalculateUM returns or throws.
        /// </summary>
        private (ICheckResults, CalculationUniversalModuleData) Calculate(object model, CancellationToken ct, IProgress<ProgressChangedEventArgs> progress)
        {
            var projectItem = GetProjectItem();
            using (var controller = new UniversalModuleController(ct, progress, projectItem.WorkingDir))
            {
                controller.SetServices(new UniversalModelStructuralModelBuilder(), new FemService(), femResultsService.Value, null);
                return controller.CalculateUM(model);
            }
        }

        /// <summary>
        /// Calculate needs no errors on this view model or on Load, and checks Load2 only when the
        /// second load set is active. BriefReport needs results that are present and visible.
        /// WindLoad is unavailable for GB. Every other listed action is allowed, and unlisted
        /// actions are refused.
        /// </summary>
        private bool CanAction(ActionType action)
        {
            switch (action)
            {
                case ActionType.Calculate:
                    if (HasErrors)
                        return false;
                    if (Load != null && Load.HasErrors)
                        return false;
                    if (IsLoads2 && Load2.HasErrors)
                        return false;
                    return true;

                case ActionType.BriefReport:
                    if (Results == null || ResultsVisibility == Visibility.Collapsed)
                        return false;
                    return true;

                case ActionType.WindLoad:
                    if (CountryCode == CountryCode.GB)
                        return false;
                    return true;

                case ActionType.FireResistance:
                    return true;

                case ActionType.SnowLoad:
                case ActionType.SnowLoadBasic:
                case ActionType.PointLoad:
                    return true;

                case ActionType.MemberEdit:
                    return true;

                case ActionType.Roof:
                    return true;

                case ActionType.Floor:
                    return true;

                case ActionType.Wall:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Template selection and template saving are always allowed, whatever the argument.
        /// </summary>
        private bool CanRunSelectTemplateCommand(string p)
        {
            return true;
        }

        private bool CanRunSaveTemplateCommand(string p)
        {
            return true;
        }

        /// <summary>
        /// Builds the drag handler for one member position pos, placed between its neighbours pos0
        /// and pos1. newValue is a distance along a member of the given length, and 0.15 is the
        /// smallest gap the handler accepts. Below that minimum the scene is only redrawn. Without
        /// pos0 the positions stay as they are, but results are still cleared.
        /// </summary>
        private PositionHandler CreateHandlerdata(double length, int i, List<Positions> positions, Positions pos0, Positions pos, Positions pos1)
        {
            return new PositionHandler()
            {
                Handler = newValue =>
                {
                    scene2D = null;
                    if (newValue < 0.15)
                    {
                        RaisePropertiesChanged("Scene2D");
                        return;
                    }

                    if (pos0 != null)
                    {
                        if (positions == null)
                            return;

                        // pos has no following neighbour, so newValue is treated as the distance
                        // from pos0 to the end. When that fits, pos0 moves so that it ends
                        // newValue before position 1. For example, with length 10, pos0 at 0.6 and
                        // newValue 3, pos0 becomes 0.7.
                        if (pos1 == null)
                        {
                            double previousPosition = pos0.Position;
                            double newPosition = newValue / length + pos0.Position;
                            // The requested distance runs past the end, so pos0 is pulled back by
                            // the overflow, and only if it stays at or beyond positions[i - 2].
                            // For example, with length 10, pos0 at 0.8 and newValue 3, newPosition
                            // is 1.1 and pos0 becomes 0.7. A gap to positions[i - 2] below 0.15
                            // restores pos0; otherwise pos is pinned to 1.
                            if (newPosition > 1d)
                            {
                                if (positions[i - 2].Position <= pos0.Position - (newPosition - 1d))
                                {
                                    pos0.Position -= newPosition - 1d;
                                    if ((pos0.Position - positions[i - 2].Position) * length < 0.15)
                                        pos0.Position = previousPosition;
                                    else
                                        pos.Position = 1d;
                                }
                            }
                            else
                            {
                                pos0.Position += 1d - newPosition;
                            }
                        }
                        else
                        {
                            // With both neighbours present, pos is placed newValue after pos0. For
                            // example, with length 10, pos0 at 0.2 and newValue 5, pos becomes
                            // 0.7. The move is undone when it comes within 0.15 of pos1 or passes
                            // it.
                            double previousPosition = pos.Position;
                            pos.Position = newValue / length + pos0.Position;
                            if ((pos1.Position - pos.Position) * length < 0.15)
                                pos.Position = previousPosition;
                            if (pos.Position > pos1.Position)
                                pos.Position = previousPosition;
                        }
                    }

                    DeleteResultsRedrawScene();
                },
                Pos = pos
            };
        }

        /// <summary>
        /// Invalidates everything derived from the model. It drops results and the cached scene,
        /// hides results and returns the view to the Whole mode. trimmerViewModelEnum is set
        /// through its field, so its notification is raised by hand. The connections layer is also
        /// turned off.
        /// </summary>
        public void DeleteResultsRedrawScene()
        {
            scene2D = null;
            results = null;
            ResultsVisibility = Visibility.Collapsed;
            RaisePropertiesChanged("Scene2D");
            RaisePropertiesChanged("Results");
            RaisePropertiesChanged("ResultsVisibility");
            trimmerViewModelEnum = TrimmerViewModelEnum.Whole;
            Scene2DSettings.Connections = false;
            RaisePropertiesChanged("TrimmerViewModelEnum");
            Scene2DSettings.Connections = false;
            RaisePropertiesChanged("Scene2D");
        }

        /// <summary>
        /// Builds the handler that resizes the plan. dir 1 changes Length and any other value
        /// changes Width. Sizes below 0.15 or above 16 are rejected with only a redraw, so dragging
        /// to 20 keeps the old size. An accepted size clears results and notifies both dimensions.
        /// </summary>
        private PositionHandler CreateHandlerdataSize(int dir)
        {
            return new PositionHandler()
            {
                Handler = newValue =>
                {
                    if (newValue < 0.15)
                    {
                        scene2D = null;
                        RaisePropertiesChanged("Scene2D");
                        return;
                    }
                    if (newValue > 16d)
                    {
                        scene2D = null;
                        RaisePropertiesChanged("Scene2D");
                        return;
                    }

                    if (dir == 1)
                        Length = newValue;
                    else
                        Width = newValue;

                    DeleteResultsRedrawScene();
                    RaisePropertiesChanged("Length");
                    RaisePropertiesChanged("Width");
                }
            };
        }

        /// <summary>
        /// Routes toolbar actions to their handlers. MemberEdit and PointLoad open the same member
        /// editor with a first argument of 0 or 1.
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
                case ActionType.WindLoad:
                    OnRunWindLoad();
                    break;
                case ActionType.FireResistance:
                    OnRunFireResistance();
                    break;
                case ActionType.MemberEdit:
                    OnRunMemberEdit(0, 0);
                    break;
                case ActionType.PointLoad:
                    OnRunMemberEdit(1, 0);
                    break;
                case ActionType.SnowLoadBasic:
                    OnRunSnowLoad(action);
                    break;
                case ActionType.Roof:
                    OnRunRoof();
                    break;
                case ActionType.Floor:
                    OnRunFloor();
                    break;
                case ActionType.Wall:
                    OnRunWall();
                    break;
                case ActionType.SnowLoad:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Switches the design to a floor by re-initializing from the floor template file.
        /// DeleteResultsRedrawScene runs afterwards, so its Connections reset applies to the
        /// Scene2DSettings that SetModel has just created. Wind zones, point forces and fire
        /// resistance are then reset, and notifications are raised for the properties that the view
        /// derives from them.
        /// </summary>
        private void OnRunFloor()
        {
            var template = ModuleSerializer.DeSerializeObject(Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "UniversalModuleTemplates", "5. MezzanineTemplate Mezzanine.xml"), typeof(UniversalModuleDataTemplate)) as UniversalModuleDataTemplate;
            InitializeViewModelSystem(CountryCode, template, UniversalDataSystem.Floor);
            DeleteResultsRedrawScene();
            RoofWindZones = null;
            WallWindZones = null;
            PointForces = new List<PointForce>();
            FireResistanceData = FireResistanceViewModel.GetDefault(CountryCode);
            RaisePropertyChanged("FireResistanceVisible");
            RaisePropertyChanged("FireResistanceInfo");
            RaisePropertyChanged("RoofWindZones");
            RaisePropertyChanged("WallWindZones");
            RaisePropertyChanged("SnowModuleVisible");
        }

        /// <summary>
        /// Runs the same sequence as OnRunFloor, with the roof system and the roof template file.
        /// </summary>
        private void OnRunRoof()
        {
            var template = ModuleSerializer.DeSerializeObject(Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "UniversalModuleTemplates", "2. RoofTemplate H2.xml"), typeof(UniversalModuleDataTemplate)) as UniversalModuleDataTemplate;
            InitializeViewModelSystem(CountryCode, template, UniversalDataSystem.Roof);
            DeleteResultsRedrawScene();
            RoofWindZones = null;
            WallWindZones = null;
            PointForces = new List<PointForce>();
            FireResistanceData = FireResistanceViewModel.GetDefault(CountryCode);
            RaisePropertyChanged("FireResistanceVisible");
            RaisePropertyChanged("FireResistanceInfo");
            RaisePropertyChanged("RoofWindZones");
            RaisePropertyChanged("WallWindZones");
            RaisePropertyChanged("SnowModuleVisible");
        }

        /// <summary>
        /// Runs the same sequence as OnRunFloor, with the wall system and the wall template file.
        /// </summary>
        private void OnRunWall()
        {
            var template = ModuleSerializer.DeSerializeObject(Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "UniversalModuleTemplates", "7. WallTemplate_X3.xml"), typeof(UniversalModuleDataTemplate)) as UniversalModuleDataTemplate;
            InitializeViewModelSystem(CountryCode, template, UniversalDataSystem.Wall);
            DeleteResultsRedrawScene();
            RoofWindZones = null;
            WallWindZones = null;
            PointForces = new List<PointForce>();
            FireResistanceData = FireResistanceViewModel.GetDefault(CountryCode);
            RaisePropertyChanged("FireResistanceVisible");
            RaisePropertyChanged("FireResistanceInfo");
            RaisePropertyChanged("RoofWindZones");
            RaisePropertyChanged("WallWindZones");
            RaisePropertyChanged("SnowModuleVisible");
        }

        private void OnBriefReport()
        {
            // The end-bay result is null when nothing is selected or when the bay result is not a
            // LevelResults.
            var endBayResult = SelectedResults?.GetBayResult(BayType.End) as LevelResults;
            var reportDir = Path.Combine(GetProjectItem().WorkingDir, "Report");
            var reportBuilder = new UniversalModelReportBuilder(reportDir, GetReportCulture());
            var projectItem = GetProjectItem();
            var model = GetModel();
            var userInfo = projectItem.GetUserInfo();
            var project = projectItem.GetProjectInfo(ProjectController);
            // Critical combinations and available load cases are computed once here and captured
            // by the callback, which reuses them on every rebuild.
            IList<CombinationCritical> combinations = UniversalModuleController.GetCriticalCombinations(model);
            IList<TypeOfLoadCase> availableLoadCases = GetAvailableLoadCases(true, model);
            var html = reportBuilder.CreateReport(model, availableLoadCases, combinations, calculationUniversalModuleData,
                userInfo, projectItem.Info, project, results, endBayResult);

            // Logs the report event with the stability restriction taken from the members, the
            // fire resistance settings (null when absent) and the system name.
            var eventInfo = new CLogEventInformation()
            {
                EventAction = "Report",
                EventLabel = UniversalModuleType,
                StabilityRestriction = GetStabilityRestriction(model.Geometry.Members),
                FireResistanceType = model.FireResistanceData?.FireResistanceType,
                FireResistanceMethod = model.FireResistanceData?.FireResistanceMethod,
                UniversalModuleSubType = UniversalDataSystem.ToString()
            };
            LogEventInformationC(eventInfo);

            // Called by the report window. A Note action opens the project note, a
            // SettingsCombination action opens the combination settings, and any other action
            // refreshes the user info for the chosen date. The model, user info and project info
            // are then read again and the HTML is rebuilt and passed back through callback.
            Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>> updateHtml = (date, reportActionType, callback) =>
            {
                if (reportActionType == ReportBuilderBase.ReportActionType.Note)
                {
                    OnProjectNote();
                }
                else if (reportActionType == ReportBuilderBase.ReportActionType.SettingsCombination)
                {
                    OnCombinationReportSettings(model.CombinationsAndLoadCases, true, true, true);
                }
                else
                    userInfo = UpdateInfo(date, projectItem, userInfo);

                // Project info that was not available when the report first opened is fetched
                // again here.
                if (project == null)
                {
                    project = projectItem.GetProjectInfo(ProjectController);
                }

                model = GetModel();
                var builder = new UniversalModelReportBuilder(reportDir, GetReportCulture());
                html = builder.CreateReport(model, availableLoadCases, combinations, calculationUniversalModuleData,
                    projectItem.GetUserInfo(), projectItem.Info, projectItem.GetProjectInfo(ProjectController), results, endBayResult);

                callback(html);
            };

            // The date shown on the report comes from the project item, the user info and the
            // project info.
            var reportDate = ModuleViewModel<UniversalData>.GetDateTimeForProject(projectItem, userInfo, project);
            ShowReport(html, reportDate, updateHtml);
        }

        /// <summary>
        /// Returns nine load values whose index carries their meaning: dead load at 1,
        /// supplementary load at 2, imposed load at 3, snow load at 5 and wind pressure at 6. Slots
        /// 0, 4, 7 and 8 are always zero. Reordering the entries changes which load each slot
        /// holds.
        /// </summary>
        private static IList<double> GetLoadingsForSnow(UniversalData data)
        {
            return new double[]
            {
                0d,
                data.Load.DeadLoad,
                data.Load.SupplementaryLoad,
                data.Load.ImposedLoad,
                0d,
                data.Load.SnowLoad,
                data.Load.WindPressure,
                0d,
                0d
            };
        }

        #endregion
    }
}
