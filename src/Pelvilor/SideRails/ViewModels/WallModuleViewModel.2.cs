/*
 * Holds the input for a side-rails wall: bays, cladding, deflection limit, normal force, wind and
 * a SideRailsGeometry. It turns that input into a SideRailsData2 model, runs the wall calculation
 * and writes a report. Every property setter goes through the OnPropertyChanged override, which
 * clears stale Results and pushes scalar changes into the geometry. OnSideRailsGeometryChanged
 * copies geometry values back and re-validates, and the _sideRailsGeometryUpdating flag stops it
 * from re-entering itself. The wall can also be linked with the eaves beam module through a shared
 * SideRailsOnlineLinkData. PropertyBinder keeps bound values in step with that object, and
 * SideRailsEavesBeamDataEvent messages on its event bus coordinate saving and closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.Validation;
using Pelvilor.Common.Wind;
using Pelvilor.CalcController;
using Pelvilor.CalcController.SideRails;
using Pelvilor.DataModel;
using Pelvilor.DataModel.SideRails;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources.Properties;
using Pelvilor.SideRails.Services;
using Pelvilor.SideRails.ViewModels.Validation;

namespace Pelvilor.SideRails.ViewModels
{
    internal class WallModuleViewModel : AbstractSideRailsViewModel, ITabPageViewModel, ITabEventHandler, INotifyDataErrorInfo
    {
        /// <summary>
        /// One logger shared by all instances; the report and wind-load handlers write their caught
        /// exceptions to it.
        /// </summary>
        static readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("pelvilor.siderails.wallmoduleviewmodel");

        /// <summary>
        /// The dependencies are stored for later use: the event aggregator for link messages, the
        /// validator for geometry checks and the scene provider for reports.
        /// </summary>
        public WallModuleViewModel(IProjectController projectController, IDialogService dialogService, IEventAggregator eventAggregator, ISideRailsGeometryValidator geometryValidator, ISideRailsSceneProvider sideRailsSceneProvider) : base(dialogService)
        {
            ProjectController = projectController;
            _eventAggregator = eventAggregator;
            _geometryValidator = geometryValidator;
            _sideRailsSceneProvider = sideRailsSceneProvider;

            // The command parameter is cast with "as", so any argument that is not an
            // EvlatraZoneResult reaches ApplyWindZone as null.
            ApplyWindZoneCommand = new Pelvilor.Common.DelegateCommand<object>(obj =>
            {
                ApplyWindZone(obj as EvlatraZoneResult);
            });

            CladdingEditorCommand = new DelegateCommand(OnCladdingEditor);

            // Wind load is unavailable when CountryCode is VietNam. ObservesProperty re-evaluates
            // this whenever CountryCode raises a change.
            WindLoadCommand = new DelegateCommand(OnWindLoad, () => CountryCode != Pelvilor.DataModel.CountryCode.VietNam)
                .ObservesProperty(() => CountryCode);
            PurlinsEavesBeamLinkCommand = new DelegateCommand(OnPurlinsEavesBeamLinkCommand);
            // Reporting is enabled only while Results is non-null. Because the command observes
            // Results, clearing Results on any input edit also disables the report button.
            ReportCommand = new DelegateCommand(OnReport, CanReport).ObservesProperty(() => this.Results);

            // BayLength and TalvedexSystem are kept in step with the profile layout model.
            new PropertyBinder(this, ProfilesLayout, true)
                .Bind(nameof(BayLength), nameof(ProfilesLayoutModel.BayLength))
                .Bind(nameof(TalvedexSystem), nameof(ProfilesLayoutModel.TalvedexSystem));
        }

        public ICommand ApplyWindZoneCommand { get; }

        /// <summary>
        /// The lower bound comes from GetBayCountMin, so it follows the current TalvedexSystem.
        /// </summary>
        [ValidateDelegateMinBayCount(nameof(GetBayCountMin))]
        public int BayCount
        {
            get => _bayCount;
            // Like every setter here, this returns early on an equal value and otherwise routes
            // through the OnPropertyChanged override. That override resets Results and then raises
            // the binding notification.
            set
            {
                if (_bayCount == value)
                {
                    return;
                }

                var before = this.BayCount;
                _bayCount = value;

                var after = this.BayCount;
                OnPropertyChanged(nameof(BayCount), before, after);
            }
        }

        /// <summary>
        /// This value is computed on each read, so the TalvedexSystem setter raises a change for it
        /// explicitly.
        /// </summary>
        public double BayCountMinimum => GetBayCountMin();

        [ValidateDelegateMinMax(nameof(GetBayLength), 0.001)]
        public double BayLength
        {
            get => _bayLength;
            // LimitDeflection is derived from BayLength, so its old value is read before the field
            // changes and notified before BayLength itself. The BayLength notification then pushes
            // the new value into Geometry.Width.
            set
            {
                if (_bayLength == value)
                {
                    return;
                }

                double before_LimitDeflection, after_LimitDeflection;

                var before = this.BayLength;
                before_LimitDeflection = this.LimitDeflection;

                _bayLength = value;

                after_LimitDeflection = this.LimitDeflection;
                OnPropertyChanged(nameof(LimitDeflection), before_LimitDeflection, after_LimitDeflection);

                var after = this.BayLength;
                OnPropertyChanged(nameof(BayLength), before, after);
            }
        }

        /// <summary>
        /// The backing field is assigned once in the constructor, but the setter still follows the
        /// same change-notification pattern as the other properties.
        /// </summary>
        public DelegateCommand CladdingEditorCommand
        {
            get => _cladingEditorCommand;
            set
            {
                if (Equals(_cladingEditorCommand, value))
                {
                    return;
                }

                var before = this.CladdingEditorCommand;
                _cladingEditorCommand = value;

                var after = this.CladdingEditorCommand;
                OnPropertyChanged(nameof(CladdingEditorCommand), before, after);
            }
        }

        public WallCladdingType CladdingType
        {
            get => _claddingType;
            set
            {
                if (_claddingType == value)
                {
                    return;
                }

                var before = this.CladdingType;
                _claddingType = value;

                var after = this.CladdingType;
                OnPropertyChanged(nameof(CladdingType), before, after);
            }
        }

        /// <summary>
        /// A negative weight is flagged by validation. Each accepted change re-runs the geometry
        /// validator through the CladdingWeight case of OnPropertyChanged.
        /// </summary>
        [ValidateMin(0)]
        public double CladdingWeight
        {
            get => _claddingWeight;
            set
            {
                if (_claddingWeight == value)
                {
                    return;
                }

                var before = this.CladdingWeight;
                _claddingWeight = value;

                var after = this.CladdingWeight;
                OnPropertyChanged(nameof(CladdingWeight), before, after);
            }
        }

        /// <summary>
        /// This is the divisor of LimitDeflection. For example, a 6 m bay with a limit of 250 gives
        /// 0.024.
        /// </summary>
        [ValidateMin(10)]
        public double DeflectionLimit
        {
            get => _deflectionLimit;
            // As with BayLength, LimitDeflection is notified first, because it changes whenever
            // this divisor changes.
            set
            {
                if (_deflectionLimit == value)
                {
                    return;
                }

                double before_LimitDeflection, after_LimitDeflection;

                var before = this.DeflectionLimit;
                before_LimitDeflection = this.LimitDeflection;

                _deflectionLimit = value;

                after_LimitDeflection = this.LimitDeflection;
                OnPropertyChanged(nameof(LimitDeflection), before_LimitDeflection, after_LimitDeflection);

                var after = this.DeflectionLimit;
                OnPropertyChanged(nameof(DeflectionLimit), before, after);
            }
        }

        /// <summary>
        /// Changes are pushed into Geometry.Rows[0].Height by OnPropertyChanged. Geometry must
        /// therefore exist and have at least one row before this is set.
        /// </summary>
        public double DistanceToSideRails
        {
            get => _distanceToSideRails;
            set
            {
                if (_distanceToSideRails == value)
                {
                    return;
                }

                var before = this.DistanceToSideRails;
                _distanceToSideRails = value;

                var after = this.DistanceToSideRails;
                OnPropertyChanged(nameof(DistanceToSideRails), before, after);
            }
        }

        /// <summary>
        /// Assigning a new geometry moves the GeometryChangedEvent subscription from the old object
        /// to the new one, then syncs the scalar properties from it.
        /// </summary>
        public SideRailsGeometry Geometry
        {
            get => _geometry;
            set
            {
                if (Equals(_geometry, value))
                {
                    return;
                }

                var before = this.Geometry;
                _geometry = value;

                var after = this.Geometry;
                OnPropertyChanged(nameof(Geometry), before, after);
            }
        }

        /// <summary>
        /// This value is set by ValidateGeometry and is bound to the link data when the wall is
        /// linked with the eaves beam module.
        /// </summary>
        public bool GeometryHasErrors
        {
            get => _geometryHasErrors;
            set
            {
                if (_geometryHasErrors == value)
                {
                    return;
                }

                var before = this.GeometryHasErrors;
                _geometryHasErrors = value;

                var after = this.GeometryHasErrors;
                OnPropertyChanged(nameof(GeometryHasErrors), before, after);
            }
        }

        /// <summary>
        /// This flag is true only between InitializeLink and KillLink. It also selects the Eaves
        /// source for the cladding designer dialog.
        /// </summary>
        public bool IsLinkedToPurlinsEavesBeam
        {
            get => _isLinkedToPurlinsEavesBeam;
            set
            {
                if (_isLinkedToPurlinsEavesBeam == value)
                {
                    return;
                }

                var before = this.IsLinkedToPurlinsEavesBeam;
                _isLinkedToPurlinsEavesBeam = value;

                var after = this.IsLinkedToPurlinsEavesBeam;
                OnPropertyChanged(nameof(IsLinkedToPurlinsEavesBeam), before, after);
            }
        }

        public bool IsNormalForceEnabled
        {
            get => _isNormalForceEnabled;
            set
            {
                if (_isNormalForceEnabled == value)
                {
                    return;
                }

                var before = this.IsNormalForceEnabled;
                _isNormalForceEnabled = value;

                var after = this.IsNormalForceEnabled;
                OnPropertyChanged(nameof(IsNormalForceEnabled), before, after);
            }
        }

        /// <summary>
        /// Worked example: BayLength 6 and DeflectionLimit 250 give 0.024. Nothing stops a zero
        /// DeflectionLimit from reaching this division; only the validation attribute flags it.
        /// </summary>
        public double LimitDeflection => BayLength / DeflectionLimit;

        public TalvedexSystem TalvedexSystem
        {
            get => _talvedexSystem;
            set
            {
                if (_talvedexSystem == value)
                {
                    return;
                }

                // The dependent values are read before and after the change and are raised before
                // TalvedexSystem itself. Each notification passes through OnPropertyChanged, so the
                // BayLength case updates Geometry.Width while the old geometry is still in place.
                double before_BayCountMinimum, after_BayCountMinimum;
                double before_BayCount, after_BayCount;
                double before_BayLength, after_BayLength;
                double before_LimitDeflection, after_LimitDeflection;

                var before = this.TalvedexSystem;
                before_LimitDeflection = this.LimitDeflection;
                before_BayLength = this.BayLength;
                before_BayCount = this.BayCount;
                before_BayCountMinimum = this.BayCountMinimum;

                _talvedexSystem = value;

                after_BayCountMinimum = this.BayCountMinimum;
                OnPropertyChanged(nameof(BayCountMinimum), before_BayCountMinimum, after_BayCountMinimum);

                after_BayCount = this.BayCount;
                OnPropertyChanged(nameof(BayCount), before_BayCount, after_BayCount);

                after_BayLength = this.BayLength;
                OnPropertyChanged(nameof(BayLength), before_BayLength, after_BayLength);

                after_LimitDeflection = this.LimitDeflection;
                OnPropertyChanged(nameof(LimitDeflection), before_LimitDeflection, after_LimitDeflection);

                var after = this.TalvedexSystem;
                OnPropertyChanged(nameof(TalvedexSystem), before, after);
            }
        }

        [ValidateMin(0)]
        public double NormalForce
        {
            get => _normalForce;
            set
            {
                if (_normalForce == value)
                {
                    return;
                }

                var before = this.NormalForce;
                _normalForce = value;

                var after = this.NormalForce;
                OnPropertyChanged(nameof(NormalForce), before, after);
            }
        }

        public StabilityRestriction OuterFlangeStability
        {
            get => _outerFlangeStability;
            set
            {
                if (_outerFlangeStability == value)
                {
                    return;
                }

                var before = this.OuterFlangeStability;
                _outerFlangeStability = value;

                var after = this.OuterFlangeStability;
                OnPropertyChanged(nameof(OuterFlangeStability), before, after);
            }
        }

        /// <summary>
        /// The field is created at declaration, so the constructor's PropertyBinder always has an
        /// object to bind to.
        /// </summary>
        public ProfilesLayoutModel ProfilesLayout
        {
            get => _profilesLayout;
            set
            {
                if (Equals(_profilesLayout, value))
                {
                    return;
                }

                var before = this.ProfilesLayout;
                _profilesLayout = value;

                var after = this.ProfilesLayout;
                OnPropertyChanged(nameof(ProfilesLayout), before, after);
            }
        }

        public DelegateCommand PurlinsEavesBeamLinkCommand
        {
            get => _purlinsEavesBeamLinkCommand;
            set
            {
                if (Equals(_purlinsEavesBeamLinkCommand, value))
                {
                    return;
                }

                var before = this.PurlinsEavesBeamLinkCommand;
                _purlinsEavesBeamLinkCommand = value;

                var after = this.PurlinsEavesBeamLinkCommand;
                OnPropertyChanged(nameof(PurlinsEavesBeamLinkCommand), before, after);
            }
        }

        public ICommand ReportCommand { get; }

        /// <summary>
        /// Any input change sets this to null through OnPropertyChanged. It is filled again only by
        /// OnCalculate or SetResults.
        /// </summary>
        public SideRailsResults Results
        {
            get => _checkResults;
            set
            {
                if (Equals(_checkResults, value))
                {
                    return;
                }

                var before = this.Results;
                _checkResults = value;

                var after = this.Results;
                OnPropertyChanged(nameof(Results), before, after);
            }
        }

        /// <summary>
        /// Setting this passes the value through Geometry.SetLoadingHeight. The stored value
        /// therefore ends up as whatever the geometry accepts, not necessarily what was typed.
        /// </summary>
        public double WallLoadingHeight
        {
            get => _wallLoadingHeight;
            set
            {
                if (_wallLoadingHeight == value)
                {
                    return;
                }

                var before = this.WallLoadingHeight;
                _wallLoadingHeight = value;

                var after = this.WallLoadingHeight;
                OnPropertyChanged(nameof(WallLoadingHeight), before, after);
            }
        }

        public DelegateCommand WindLoadCommand
        {
            get => _windLoadCommand;
            set
            {
                if (Equals(_windLoadCommand, value))
                {
                    return;
                }

                var before = this.WindLoadCommand;
                _windLoadCommand = value;

                var after = this.WindLoadCommand;
                OnPropertyChanged(nameof(WindLoadCommand), before, after);
            }
        }

        /// <summary>
        /// This list feeds the wind-zone picker. It is rebuilt by InitializeWindZones from the
        /// current wind data.
        /// </summary>
        public IEnumerable<ListItemData> WindZones
        {
            get => _windZones;
            set
            {
                if (Equals(_windZones, value))
                {
                    return;
                }

                var before = this.WindZones;
                _windZones = value;

                var after = this.WindZones;
                OnPropertyChanged(nameof(WindZones), before, after);
            }
        }

        protected override string EventCategory => "Side rails wall";

        protected override string Subtitle => Resources.SR_Wall;

        /// <summary>
        /// When linked, the wall model is written into the shared project item and a Closing event
        /// is published before the link subscriptions and bindings are torn down. The eaves beam
        /// side can then keep the wall data.
        /// </summary>
        public override void Close()
        {
            if (_linkData != null)
            {
                _linkProjectItem.SideRailsWall = this.GetModel();
                _linkData.EventBus.Publish(new SideRailsEavesBeamDataEvent
                {
                    Reason = SideRailsEavesBeamDataEvent.ReasonType.Closing
                });
                KillLink();
                _propertyBinder.Kill();
            }

            base.Close();
        }

        /// <summary>
        /// The snapshot takes CountryCode from the _countryCode field and flattens Geometry through
        /// GetDataModel, so Geometry must be non-null. BayLength is written here even though
        /// SetModel derives it from the geometry instead.
        /// </summary>
        public override SideRailsData2 GetModel()
        {
            return new SideRailsData2
            {
                Version = 3,
                BayCount = this.BayCount,
                BayLength = this.BayLength,
                CalculationSettings = this.CalculationSettings,
                CountryCode = _countryCode,
                CladdingType = this.CladdingType,
                CladdingWeight = this.CladdingWeight,
                DeflectionLimit = this.DeflectionLimit,
                IsExtendedInput = this.IsExtendedInput,
                IsNormalForceEnabled = this.IsNormalForceEnabled,
                TalvedexSystem = this.TalvedexSystem,
                NormalForce = this.NormalForce,
                OuterFlangeStability = this.OuterFlangeStability,
                WindData = this.WindData,
                WindPressure = this.WindPressure,
                WindUplift = this.WindUplift,
                Geometry = this.Geometry.GetDataModel(),
                ProjectNote = this.ProjectNote,
                ExtendedData = GetExtendedData()
            };
        }

        public override ICheckResults GetResults()
        {
            return this.Results;
        }

        /// <summary>
        /// A result of any other type becomes null. RaisePropertyChanged is called directly because
        /// the setter stays silent when the same instance is assigned again.
        /// </summary>
        public override void SetResults(ICheckResults results)
        {
            this.Results = results as SideRailsResults;
            this.RaisePropertyChanged(nameof(Results));
        }

        /// <summary>
        /// Profiles are initialised before any input is set. Defaults follow: five bays when
        /// talvedexUser is set, otherwise two. The deflection limit is 120 for Latin American
        /// countries, 200 for Ukraine and 250 elsewhere.
        /// </summary>
        public override void InitializeViewModel(CountryCode countryCode)
        {
            InitializeProfiles(countryCode);

            _countryCode = countryCode;

            BayCount = talvedexUser ? 5 : 2;
            // At this point Geometry is still null on a fresh instance, so the BayLength case of
            // OnPropertyChanged skips writing Geometry.Width.
            BayLength = 6;
            CladdingWeight = 150;
            DeflectionLimit = countryCode.IsLatinAmer() ? 120 : countryCode == CountryCode.Ukraine ? 200 : 250;
            WindUplift = 800;
            WindPressure = 800;

            // Geometry is created after the defaults and takes the current TalvedexSystem. Assigning
            // it raises the Geometry change, which syncs BayLength from the geometry's width.
            Geometry = new SideRailsGeometry(TalvedexSystem);
            // Applies the cassette stiffening to the new geometry unless the user has already
            // edited it in the designer.
            InitGeometry();
            // Availability is refreshed explicitly after initialisation, in addition to the
            // CountryCode observation set up in the constructor.
            WindLoadCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Only link arguments are handled; every other argument is ignored.
        /// </summary>
        public void OnEvent(object arg)
        {
            if (arg is OnlineModuleLinkEventArgs args)
            {
                OnOnlineModuleLinkEvent(args);
            }
        }

        /// <summary>
        /// The Saved event is published only after a successful base save. The linked module then
        /// uses it to refresh its tab and clear its changed flag.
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
        /// Every changed setter here clears Results through OnPropertyChanged, so results must be
        /// restored with SetResults after this call.
        /// </summary>
        public override void SetModel(SideRailsData2 model)
        {
            // A model without calculation settings falls back to the defaults.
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
            // Geometry is built after TalvedexSystem is set, so it replaces the converted geometry
            // from the TalvedexSystem handler. Setting Geometry runs OnSideRailsGeometryChanged,
            // which takes BayLength from Geometry.Width; model.BayLength is not read here.
            Geometry = new SideRailsGeometry(TalvedexSystem, model.Geometry);
            ProjectNote = model.ProjectNote;

            SetExtendedData(model.ExtendedData);

            // Wind zones are rebuilt last, from the WindData just loaded.
            InitializeWindZones(WindData);
        }

        /// <summary>
        /// A linked wall shares the combined eaves beam project item; a standalone wall gets its
        /// own item marked as the Wall module.
        /// </summary>
        protected override ProjectItemBase CreateProjectItem()
        {
            if (_isLinked)
            {
                return _linkProjectItem;
            }

            return new SideRailsProjectItem { Module = Modules.Wall };
        }

        protected override object GetModelToSave()
        {
            // When linked, the wall model is stored in the shared item and Saving is published
            // before ModelToSave is read. The method returns that shared save model, not the wall
            // model alone.
            if (_isLinked)
            {
                _linkProjectItem.SideRailsWall = this.GetModel();
                var saveEvent = new SideRailsEavesBeamDataEvent
                {
                    Reason = SideRailsEavesBeamDataEvent.ReasonType.Saving
                };
                _linkData.EventBus.Publish(saveEvent);

                return _linkProjectItem.ModelToSave;
            }

            return this.GetModel();
        }

        protected override void OnCalculate()
        {
            // A token source is created locally and never cancelled, so the calculation runs to
            // completion. The source is disposed afterwards.
            using (var cts = new CancellationTokenSource())
            using (var calculation = new SideRailsCalculation(cts.Token, null))
            {
                var results = calculation.CalculateWall(this.GetModel(), Geometry);

                // Each result row starts with no profile selected (-1). RefProfileHeight is reset
                // the same way before the results are published.
                foreach(var item in results.Data)
                {
                    item.SelectedProfileResults = -1;
                }
                results.RefProfileHeight = -1;

                // Assigned last, so bindings and the report command see results that are already
                // fully prepared.
                Results = results;
            }
            LogEventInformation(nameof(ViewActions.Calculate), TalvedexSystem.ToString());
        }

        protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
        {
            ctx.HelpTopic = "stena.html";
        }

        /// <summary>
        /// A wall loaded from a combined eaves beam project item already has _isLinked set by
        /// SetSavedModel. On opening, the link to the eaves beam module is re-established.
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
        /// Central change handler for all setters. The base is called first, then stale results are
        /// cleared, then the change is propagated between inputs and geometry, and the binding
        /// notification is raised last.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName, object before, object after)
        {
            base.OnPropertyChanged(propertyName, before, after);

            // Result assignments, the extended-input toggle and the project note keep the current
            // results. Clearing Results re-enters this method with Results, which does not clear
            // again.
            if (propertyName != nameof(Results) && propertyName != nameof(IsExtendedInput) && propertyName != nameof(ProjectNote))
            {
                // Reset Results, if some property was modified
                this.Results = null;
            }

            switch (propertyName)
            {
                case nameof(BayLength):
                    // The BayLength > 0 check keeps a zero or negative length out of the geometry.
                    // Any change the geometry raises back through OnSideRailsGeometryChanged is
                    // stopped by that handler's re-entry flag.
                    if (Geometry != null && BayLength > 0)
                    {
                        Geometry.Width = BayLength;
                    }
                    break;
                case nameof(DistanceToSideRails):
                    // The first row is shifted by the difference, so its height ends equal to
                    // DistanceToSideRails. For example, a height of 1.2 and a distance of 1.5 add
                    // 0.3, giving 1.5.
                    var height = DistanceToSideRails - Geometry.Rows[0].Height;
                    Geometry.Rows[0].Height += height;
                    break;
                case (nameof(Geometry)):
                    // before is null only on the first assignment. Unhooking the old geometry
                    // prevents stale objects from driving this view model.
                    if (before != null)
                    {
                        ((SideRailsGeometry)before).GeometryChangedEvent -= OnSideRailsGeometryChanged;
                    }

                    ((SideRailsGeometry)after).GeometryChangedEvent += OnSideRailsGeometryChanged;
                    // The handler is called directly so the scalars match the new geometry
                    // immediately, without waiting for the geometry to raise its event.
                    OnSideRailsGeometryChanged();
                    break;
                case nameof(WallLoadingHeight):
                    // The assignment re-enters this case with the adjusted value until
                    // SetLoadingHeight returns the value already stored, where the setter stops.
                    // The first row height is then copied back.
                    WallLoadingHeight = Geometry.SetLoadingHeight(WallLoadingHeight);
                    DistanceToSideRails = Geometry.Rows[0].Height;
                    break;
                case nameof(TalvedexSystem):
                    // This is the last notification raised by the TalvedexSystem setter. The
                    // existing geometry is converted to the new system, and the cladding-based
                    // stiffening is then reapplied.
                    Geometry = Geometry.Convert(TalvedexSystem);
                    InitGeometry();
                    break;
                case nameof(CladdingWeight):
                    // Cladding weight affects validation only; the geometry itself is unchanged.
                    ValidateGeometry();
                    break;
                case nameof(CladdingType):
                    // Changing cladding type re-applies the cassette stiffening, but only while
                    // the geometry has not been edited in the designer.
                    InitGeometry();
                    break;
            }

            // Raised after all propagation, so listeners read values that are already consistent.
            RaisePropertyChanged(propertyName);
        }

        protected override void SetSavedModel(object model)
        {
            // A project item of the combined eaves beam type means this wall was saved together
            // with an eaves beam. Its wall part is loaded and the link state is restored.
            if (base.ProjectItem is SideRailsEavesBeamProjectItem eavesBeamProjectItem)
            {
                _isLinked = true;
                _linkProjectItem = eavesBeamProjectItem;
                SetModel(_linkProjectItem.SideRailsWall);
            }
            else
            {
                SetModel((SideRailsData2)model);
            }
        }

        /// <summary>
        /// No property-specific checks are made here; every property gets an empty PropertyError.
        /// </summary>
        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            var currentError = new PropertyError();

            return currentError;
        }

        /// <summary>
        /// Pressure and suction are taken as absolute values and rounded to the nearest ten. For
        /// example, -823 becomes 82.3, then 82, then 820. Math.Round rounds halves to even, so 825
        /// gives 820.
        /// </summary>
        private void ApplyWindZone(EvlatraZoneResult zone)
        {
            this.WindPressure = Math.Round(Math.Abs(zone.Pressure) * 0.1, 0) / 0.1;
            this.WindUplift = Math.Round(Math.Abs(zone.Sucction) * 0.1, 0) / 0.1;
        }

        private bool CanReport()
        {
            return this.Results != null;
        }

        private double GetBayCountMin()
        {
            return BayCountMin(TalvedexSystem);
        }

        /// <summary>
        /// The range is 3 to 14 for every TalvedexSystem, since the switch has only a default
        /// branch.
        /// </summary>
        private void GetBayLength(out double min, out double max)
        {
            max = 14;
            switch (TalvedexSystem)
            {
                default:
                    min = 3;
                    break;
            }
        }

        /// <summary>
        /// Once the user has edited the geometry in the designer, this step is skipped so their
        /// stiffening is kept. Each sub-geometry must have at least three sub-rows.
        /// </summary>
        private void InitGeometry()
        {
            if (!_geometryEdited)
            {
                foreach (var sg in Geometry.SubGeometries)
                {
                    sg.SubRows[2].IsStiffened = CladdingType == WallCladdingType.Cassette;
                }
            }
        }

        /// <summary>
        /// The two subscription tokens are stored so KillLink can remove exactly these handlers.
        /// ProjectItem is switched to the shared combined item so saves go through it.
        /// </summary>
        private void InitializeLink()
        {
            _isLinked = true;
            IsLinkedToPurlinsEavesBeam = true;
            TabPageContext.Color = _linkData.GetLinkColor();
            Geometry.HasEavesBeam = true;
            _claddingEditorSubToken = _linkData.EventBus
                .Subscribe<StartCladdingEditorEvent>(OnStartCladdingEditorEvent);
            _linkDataEventSubToken = _linkData.EventBus.Subscribe<SideRailsEavesBeamDataEvent>(OnLinkDataEvent);
            ProjectItem = _linkProjectItem;
            UpdateTabContext();
        }

        /// <summary>
        /// Without wind data the picker is emptied. Only the Longitudinal and Cross picks are
        /// supported; any other pick throws.
        /// </summary>
        private void InitializeWindZones(WindLoad windLoad)
        {
            if (windLoad == null)
            {
                WindZones = Enumerable.Empty<ListItemData>();
                return;
            }

            IList<EvlatraZoneResult> zonesListSource;
            switch (windLoad.Evlatra.EvlatraPick)
            {
                case EvlatraPickModel.Longitudinal:
                    zonesListSource = windLoad.Evlatra.LongitudinalWallWind.AsReadOnly();
                    break;
                case EvlatraPickModel.Cross:
                    zonesListSource = windLoad.Evlatra.CrossWallWind.AsReadOnly();
                    break;
                default:
                    throw new NotImplementedException("OnRunWindLoad - not implemented EvlatraPickModel");
            }

            // Zones without a display name are dropped. The Select/Where query is deferred, so it
            // is evaluated again each time WindZones is enumerated.
            WindZones = zonesListSource.Select(z =>
                new ListItemData(z, WindZonesHelper.GetZoneDisplayName(this.CountryCode, z, ViewState.WallSideRails, windLoad.Evlatra.EvlatraPick))).Where(z => z.DisplayValue != null);
        }

        /// <summary>
        /// Only the visual link state and the event subscriptions are removed; _isLinked, _linkData
        /// and _linkProjectItem keep their values.
        /// </summary>
        private void KillLink()
        {
            IsLinkedToPurlinsEavesBeam = false;
            TabPageContext.Color = System.Windows.Media.Colors.White;
            _linkData.EventBus.Unsubscribe(_claddingEditorSubToken);
            _linkData.EventBus.Unsubscribe(_linkDataEventSubToken);
        }

        /// <summary>
        /// The designer opens on the current geometry and cladding. A null result means the dialog
        /// was cancelled, and nothing changes.
        /// </summary>
        private void OnCladdingEditor()
        {
            var designResult = DialogService.ShowSideRailsDesignerDialog(
                Geometry,
                CladdingWeight,
                CladdingType,
                IsLinkedToPurlinsEavesBeam ? SideRailsDesignerSource.Eaves : SideRailsDesignerSource.Wall);

            if (designResult == null)
            {
                return;
            }

            // The flag is set before CladdingType is assigned, so the InitGeometry call triggered
            // by that change keeps the designer's stiffening.
            _geometryEdited = true;
            Geometry = designResult.Geometry;
            CladdingWeight = designResult.CladdingWeight;
            CladdingType = designResult.CladdingType;
        }

        /// <summary>
        /// Reacts to messages from the linked module. Closing drops the link; Saved marks this wall
        /// as unchanged; ModelKilled stores the current wall model in the shared item.
        /// </summary>
        private void OnLinkDataEvent(SideRailsEavesBeamDataEvent e)
        {
            switch (e.Reason)
            {
                case SideRailsEavesBeamDataEvent.ReasonType.Closing:
                    KillLink();
                    break;
                case SideRailsEavesBeamDataEvent.ReasonType.Saved:
                    UpdateTabContext();
                    IsChanged = false;
                    break;
                case SideRailsEavesBeamDataEvent.ReasonType.ModelKilled:
                    _linkProjectItem.SideRailsWall = GetModel();
                    break;
            }
        }

        /// <summary>
        /// Runs when another module starts the link and passes its link data. Wall data and
        /// geometry from the shared item are loaded first if present.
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

            // Geometry, distance, loading height and error state are bound first and copied from
            // this wall to the link data, because the wall owns them.
            _propertyBinder = new PropertyBinder(this, _linkData, true)
                .Bind(nameof(DistanceToSideRails), nameof(DistanceToSideRails))
                .Bind(nameof(WallLoadingHeight), nameof(WallLoadingHeight))
                .Bind(nameof(GeometryHasErrors), nameof(GeometryHasErrors))
                .Bind(nameof(Geometry), nameof(Geometry));

            _propertyBinder.CopyFirstToSecond();

            // System, span, cladding and wind values are bound afterwards and copied from the link
            // data into this wall, so the other module's values win for these.
            _propertyBinder
                .Bind(nameof(TalvedexSystem), nameof(TalvedexSystem))
                .Bind(nameof(BayLength), nameof(SideRailsOnlineLinkData.Span))
                .Bind(nameof(CladdingWeight), nameof(CladdingWeight))
                .Bind(nameof(CladdingType), nameof(CladdingType))
                .Bind(nameof(WindData), nameof(WindData))
                .Bind(nameof(WindUplift), nameof(WindUplift))
                .Bind(nameof(WindPressure), nameof(WindPressure));

            _propertyBinder.CopySecondToFirst();

            InitializeLink();
        }

        /// <summary>
        /// Starts the link from the wall side. A standalone wall drops its project item and gets a
        /// new combined item. Fresh link data is created only once, with every property copied from
        /// this wall.
        /// </summary>
        private void OnPurlinsEavesBeamLinkCommand()
        {
            if (!_isLinked)
            {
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
                _propertyBinder = new PropertyBinder(this, _linkData, true)
                    .Bind(nameof(TalvedexSystem), nameof(TalvedexSystem))
                    .Bind(nameof(BayLength), nameof(SideRailsOnlineLinkData.Span))
                    .Bind(nameof(CladdingWeight), nameof(CladdingWeight))
                    .Bind(nameof(CladdingType), nameof(CladdingType))
                    .Bind(nameof(WindData), nameof(WindData))
                    .Bind(nameof(WindUplift), nameof(WindUplift))
                    .Bind(nameof(WindPressure), nameof(WindPressure))
                    .Bind(nameof(DistanceToSideRails), nameof(DistanceToSideRails))
                    .Bind(nameof(WallLoadingHeight), nameof(WallLoadingHeight))
                    .Bind(nameof(GeometryHasErrors), nameof(GeometryHasErrors))
                    .Bind(nameof(Geometry), nameof(Geometry));
                _propertyBinder.CopyFirstToSecond();

            }

            var args = new OnlineModuleLinkEventArgs
            {
                Target = LinkModules.SideRailsEavesBeam,
                CountryCode = _countryCode,
                Data = _linkData
            };

            // Announces the link to the eaves beam module with this wall's country and shared
            // data; InitializeLink then finishes the local side.
            _eventAggregator.GetEvent<OnlineModuleLinkEvent>().Publish(args);

            InitializeLink();
        }

        /// <summary>
        /// The report goes into a "Report" subfolder of the project item's working directory and
        /// includes the last validation result. Any failure is logged and its message is shown
        /// instead of being thrown.
        /// </summary>
        private void OnReport()
        {
            try
            {
                var reportProvider = new WallReportProvider(
                    Path.Combine(GetProjectItem().WorkingDir, "Report"),
                    GetReportCulture(),
                    Geometry,
                    _sideRailsSceneProvider,
                    _sideRailsGeometryValidatorResult);

                var projectItem = GetProjectItem();
                var path = reportProvider.CreateReport(
                    projectItem.GetUserInfo(),
                    projectItem.Info,
                    ProjectController.Project,
                    this.GetModel(), this.Results,
                    null);

                LogEventInformation(nameof(ViewActions.Report), TalvedexSystem.ToString());

                DialogService.ShowReport(path);
            }
            catch (Exception e)
            {
                ideaLogger.LogError("Wall report failed", e);
                DialogService.ShowMessageBox(e.Message);
            }
        }

        /// <summary>
        /// Copies geometry values back into the scalar properties. Those setters feed changes into
        /// the geometry again, which could loop; the flag blocks that loop and is always cleared in
        /// the finally block.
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
                BayLength = Geometry.Width;
                if (Geometry.Rows != null)
                {
                    DistanceToSideRails = Geometry.Rows[0].Height;
                    WallLoadingHeight = Geometry.WallLoadingHeight;
                    // When linked, the eaves beam data in the shared item receives the same
                    // distance and loading height.
                    if (_linkProjectItem?.EavesBeam != null)
                    {
                        _linkProjectItem.EavesBeam.DistanceToSideRails = DistanceToSideRails;
                        _linkProjectItem.EavesBeam.WallLoadingHeight = WallLoadingHeight;
                    }
                }

                // The column count is one more than the strut count, and the strut count is
                // clamped into the range allowed for the width. For example, with a range of 1 to
                // 3 and 6 columns, 5 struts clamp to 3, giving 4 columns.
                SideRailsHelpers.GetStrutsNumberRange(Geometry.Width, out var min, out var max);
                Geometry.ColumnCount = Math.Min(Math.Max(Geometry.ColumnCount - 1, min), max) + 1;

                ValidateGeometry();
            }
            finally
            {
                _sideRailsGeometryUpdating = false;
            }
        }

        private void OnStartCladdingEditorEvent(StartCladdingEditorEvent e)
        {
            OnCladdingEditor();
        }

        /// <summary>
        /// Only a non-null dialog result is applied: the first zone sets the pressures, the zone
        /// list is rebuilt, and then WindData is stored. Errors are logged and reported to the
        /// user.
        /// </summary>
        private void OnWindLoad()
        {
            try
            {
                var windLoad = DialogService.ShowWindModuleDialog(ViewState.WallSideRails, this.CountryCode, WindData, 5);
                if (windLoad != null)
                {
                    SetWindLoadResults(windLoad);
                    InitializeWindZones(windLoad);
                    WindData = windLoad;
                }
            }
            catch (Exception e)
            {
                ideaLogger.LogError("Wind load from wall module failed", e);
                DialogService.ShowMessageBox(
                    "An error occurred in wind module. Wind load was not apllied correctly.");
            }
        }

        /// <summary>
        /// The first zone of the chosen wall-wind list sets pressure and uplift, so the list must
        /// contain at least one zone. Any pick other than Longitudinal or Cross throws.
        /// </summary>
        private void SetWindLoadResults(WindLoad windLoad)
        {
            IList<EvlatraZoneResult> zonesListSource;

            switch (windLoad.Evlatra.EvlatraPick)
            {
                case EvlatraPickModel.Longitudinal:
                    zonesListSource = windLoad.Evlatra.LongitudinalWallWind.AsReadOnly();
                    break;
                case EvlatraPickModel.Cross:
                    zonesListSource = windLoad.Evlatra.CrossWallWind.AsReadOnly();
                    break;
                default:
                    throw new NotImplementedException("OnRunWindLoad - not implemented EvlatraPickModel");
            }

            ApplyWindZone(zonesListSource[0]);
        }

        /// <summary>
        /// The validator result is kept because the report needs it. GeometryHasErrors is true when
        /// the result has any error message.
        /// </summary>
        private void ValidateGeometry()
        {
            if (Geometry != null)
            {
                _sideRailsGeometryValidatorResult = _geometryValidator.Validate(Geometry, CladdingWeight, CladdingType);
                GeometryHasErrors = _sideRailsGeometryValidatorResult.GetErrorMessages().Any();
            }
        }

        readonly IEventAggregator _eventAggregator;
        readonly ISideRailsGeometryValidator _geometryValidator;
        readonly ISideRailsSceneProvider _sideRailsSceneProvider;
        SubscriptionToken _claddingEditorSubToken;
        CountryCode _countryCode;
        /// <summary>
        /// This is set once the cladding designer returns a result and is never reset here;
        /// InitGeometry checks it.
        /// </summary>
        bool _geometryEdited;
        /// <summary>
        /// True while this wall uses the combined eaves beam project item. It decides how project
        /// items are created and saved.
        /// </summary>
        bool _isLinked;
        SideRailsOnlineLinkData _linkData;
        SubscriptionToken _linkDataEventSubToken;
        SideRailsEavesBeamProjectItem _linkProjectItem;
        PropertyBinder _propertyBinder;
        /// <summary>
        /// This is the re-entry guard for OnSideRailsGeometryChanged.
        /// </summary>
        bool _sideRailsGeometryUpdating;
        SideRailsGeometryValidatorResult _sideRailsGeometryValidatorResult;

        int _bayCount;
        double _bayLength;
        DelegateCommand _cladingEditorCommand;
        WallCladdingType _claddingType;
        double _claddingWeight;
        double _deflectionLimit;
        double _distanceToSideRails;
        SideRailsGeometry _geometry;
        bool _geometryHasErrors;
        bool _isLinkedToPurlinsEavesBeam;
        bool _isNormalForceEnabled;
        TalvedexSystem _talvedexSystem;
        double _normalForce;
        StabilityRestriction _outerFlangeStability;
        ProfilesLayoutModel _profilesLayout = new ProfilesLayoutModel();
        DelegateCommand _purlinsEavesBeamLinkCommand;
        SideRailsResults _checkResults;
        double _wallLoadingHeight;
        DelegateCommand _windLoadCommand;
        /// <summary>
        /// The list starts empty so the picker has something to enumerate before any wind data is
        /// loaded.
        /// </summary>
        IEnumerable<ListItemData> _windZones = new List<ListItemData>();
    }
}
