/*
 * Backs the snow load dialog. The editable snow inputs live in private fields behind notifying
 * properties, and they are copied to and from a SnowLoad model. Whenever an input changes, the
 * snow calculation runs again, and the results feed the 2D drift scenes and the visibility flags
 * the view binds to. OnOpen must run first: it creates the region provider, fills the country's
 * region lists, loads or creates the model and builds the navigator pages. Only then does it set
 * _firstInicializationDone, which gates both recalculation and redrawing. After that,
 * OnPropertyChanged clamps dependent inputs and keeps the navigator and accidental choices
 * consistent. It then calls SetModelFromProperty, which passes the fields through GetModel, the
 * calculation service and SetModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Holders;
using Pelvilor.CalcController;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Snow;
using Pelvilor.Resources.Properties;

namespace Pelvilor.ClimaLoads.ViewModels.Snow {
    public partial class SnowViewModel : ModuleViewModel<SnowLoad>, IDialogWindowViewModel {

        /// <summary>
        /// Copied to and from the model like every other input field. OnOpen forces it to true when
        /// either accidental case is already on. While it is false, switching an accidental case on
        /// opens the detail rules dialog.
        /// </summary>
        private bool _exDriftsData;
        private SnowTypeLoading _snowTypeLoading;
        /// <summary>
        /// Region and Altitude together feed UpdateSk. RegionAcc feeds UpdateCesl. Both region
        /// numbers are the Value of an entry in Regions or RegionsAcc.
        /// </summary>
        private int _region;
        private int _regionAcc;
        private DiftsSituation _diftsSituation;
        private double _heightOfAttic;
        private RoofTypes _selectedRoofType;
        private double _roofAngle;
        /// <summary>
        /// Sk, Ce, Ct and mi_i go straight into the uniform load calculation. For constant snow the
        /// accidental cases use Sk multiplied by Cesl in place of Sk.
        /// </summary>
        private double _sk;
        private double _ce ;
        private double _cesl ;
        private double _ct ;
        private double _mi_i;
        private double _heightOfStructure;
        /// <summary>
        /// Geometry of the drift situation. OnPropertyChanged resets these to fixed defaults
        /// whenever DiftsSituation changes, and both OnPropertyChanged and ValidateProperty clamp
        /// them against each other.
        /// </summary>
        private double _width_b1;
        private double _width_b2;
        private double _heightComb_h1;
        private double _heightComb_h2;
        private double _positionOfRidge_1;
        private double _positionOfRidge_2;
        private double _widthOfStructure_b1_s;
        private double _altitude;
        private double _firstPurlinDistance;
        /// <summary>
        /// SnowLoadResults holds the permanent case and the two Acc fields hold the accidental
        /// cases. SetModelFromProperty replaces all three on each recalculation. With perpendicular
        /// snow, an accidental result stays null unless its flag is on.
        /// </summary>
        private SnowLoadResults _snowLoadResults;
        private SnowLoadResults _snowLoadResultsAcc_1;
        private SnowLoadResults _snowLoadResultsAcc_2;
        /// <summary>
        /// Accidental case switches. Setting either one re-routes AccidentalDriftsDrawing, locks
        /// IsSnowLoadAccidentalAvailableEnabled and can open the rules dialog.
        /// </summary>
        private bool _isSnowLoadAcc1;
        private bool _isSnowLoadAcc2;
        private AtticTypes _atticType;
        private AtticShapeTypes _atticShapeType;
        private double _positionOfBarrier; 
        private bool _isCanopyAcc2;
        private int _selectedIndex;
        private int _selectedMultispanRoofs;

        /// <summary>
        /// Built per instance rather than obtained from a container. SetModelFromProperty is its
        /// only user.
        /// </summary>
        private readonly ISnowCalculationService _calculationService = new SnowCalculationService();

        /// <summary>
        /// Set once from the dialog arguments. It is passed to the perpendicular calculation and
        /// caps FirstPurlinDistance.
        /// </summary>
        private double _loadWidth;

        /// <summary>
        /// Null until OnOpen creates it for the dialog's country.
        /// </summary>
        private ISnowRegionProvider         _snowRegionProvider;

        /// <summary>
        /// Currently shown wizard page. Its Id mirrors into _currentNavigatorViewModelId and drives
        /// PrevStepEnabled and NextStepEnabled.
        /// </summary>
        private NavigatorItemViewModel _currentNavigatorViewModel;
        private List<ListItemData > _selectBoxItems;
        private List<ListItemData> _atticBoxItems;
        private List<ListItemData> _atticShapeBoxItems;
        private int _currentNavigatorViewModelId;
        private IList<NavigatorItemViewModel> _navigatorViewModels;
        /// <summary>
        /// Chooses which accidental case, 1 or 2, is drawn and returned by SnowLoadResultsAcc.
        /// </summary>
        private AccidentalDriftsDrawing _accidentalDriftsDrawing;
        /// <summary>
        /// Filled per country in OnOpen. The Cz and Pl country codes fill only the first list, the
        /// Sk country code fills both, and any other country leaves both null.
        /// </summary>
        private IEnumerable<ListItemData> _regionCollection;
        private IEnumerable<ListItemData> _regionCollectionAcc;
        private bool _basicSnow;
        /// <summary>
        /// False until the end of OnOpen. While it is false, SetModelFromProperty returns at once
        /// and OnPropertyChanged skips redrawing, so property changes made during setup neither
        /// calculate nor draw.
        /// </summary>
        private bool _firstInicializationDone;
        /// <summary>
        /// Pairs permanent and accidental results per purlin. It is rebuilt by perpendicular
        /// recalculation, or lazily by SnowLoadResultsPermAccRes when still null.
        /// </summary>
        private SnowLoadResultsPermAcc _snowLoadResultsPermAcc;
        /// <summary>
        /// The availability flag is cleared by each constant-snow recalculation. The enabled flag
        /// starts true and goes false while any accidental case is on.
        /// </summary>
        private bool _IsSnowLoadAccidentalAvailable;
        private bool _IsSnowLoadAccidentalAvailableEnabled = true;

        /// <summary>
        /// Scene caches. The three icon fields of the constant, parallel and perpendicular views
        /// are created once on first read. The drift scene fields are replaced by
        /// SnowDriftsDrawingChanged. The attic, multispan and icon scenes are rebuilt on every read
        /// of their property.
        /// </summary>
        private ConstantSnowScene2D _constantSnowScene;
        private ParalellSnowScene2DIcon _paralellSnowScene2D;
        private PerpendicularSnowScene2DIcon _PerpendicularSnowScene2D;
        private ConnectedBuldingScene2D _ConnectedBuldingScene2D;
        private AtticScene2D _AtticScene2D;
        private MultispanRoofsScene2D _MultispanRoofsScene2D;
        private ConnectedBuildingSnowScene2DIcon _ConnectedBuildingSnowScene2DIcon;
        private AtticSnowScene2DIcon _AtticSnowScene2DIcon;
        private MultispanRoofsSnowScene2DIcon _MultispanRoofsSnowScene2DIcon;
        private SnowDriftsScene2D _SnowDriftsScene2D;
        private SnowDriftsScene2D _SnowDriftsScene2DAcc1;
        private SnowDriftsScene2D _SnowDriftsScene2DAcc2;
        private SnowDriftsScene2DPerpendicular _SnowDriftsScene2DP;
        private SnowDriftsScene2DPerpendicular _SnowDriftsScene2DPAcc;

        /// <summary>
        /// No model is passed to the base. The constructor only builds the fixed option lists and
        /// the commands, so the instance has no model, country or navigator until OnOpen runs.
        /// </summary>
        public SnowViewModel() : base(null) {
            // Roof type choices for the basic input page. Each entry's Value is the RoofTypes
            // member written into SelectedRoofType.
            RoofTypeItem                = new List<ListItemData> {
                                                            new ListItemData {
                                                                                 Value        = RoofTypes.Monopich,
                                                                                 DisplayValue = Resources.Properties.Resources.SM_Counter,
                                                                                 ToolTip      = Resources.Properties.Resources.SM_Counter
                                                                             },
                                                            new ListItemData {
                                                                                 Value        = RoofTypes.Duopich,
                                                                                 DisplayValue = Resources.Properties.Resources.SM_Saddle,
                                                                                 ToolTip      = Resources.Properties.Resources.SM_Saddle
                                                                             },
                                                            new ListItemData {
                                                                                 Value        = RoofTypes.FlatRoof,
                                                                                 DisplayValue = Resources.Properties.Resources.SM_FlatRoof,
                                                                                 ToolTip      = Resources.Properties.Resources.SM_FlatRoof
                                                                             }
                                                                }; 
            // Two attic kinds. Choosing Obstruction makes OnPropertyChanged cap HeightOfAttic at
            // 1, and choosing Attic keeps it between 0.2 and 5.
            AtticTypesItem              = new List<ListItemData> {
                                                            new ListItemData {
                                                                                 Value        = AtticTypes.Attic,
                                                                                 DisplayValue = Resources.Properties.Resources.SM_Attic,
                                                                                 ToolTip      = Resources.Properties.Resources.SM_Attic
                                                                             },
                                                            new ListItemData {
                                                                                 Value        = AtticTypes.Obstruction,
                                                                                 DisplayValue = Resources.Properties.Resources.SM_Barrier,
                                                                                 ToolTip      = Resources.Properties.Resources.SM_Barrier
                                                                             },
                                                                }; 
            // Shape of the attic or barrier. Duopich limits PositionOfBarrier against
            // PositionOfRidge_1, and FlatRoof limits it against Width_b1.
            AtticShapeTypesItem         = new List<ListItemData> {
                                                            new ListItemData {
                                                                                 Value        = AtticShapeTypes.Duopich,
                                                                                 DisplayValue = Resources.Properties.Resources.SM_Saddle,
                                                                                 ToolTip      = Resources.Properties.Resources.SM_Saddle
                                                                             },
                                                            new ListItemData {
                                                                                 Value        = AtticShapeTypes.FlatRoof,
                                                                                 DisplayValue = Resources.Properties.Resources.SM_FlatRoof,
                                                                                 ToolTip      = Resources.Properties.Resources.SM_FlatRoof
                                                                             },
                                                                }; 
            // The command parameter is a page offset such as +1 or -1. CanNextPrevStepCommand
            // always allows it, so the buttons are governed by PrevStepEnabled and NextStepEnabled
            // bindings instead.
            NextPrevStepCommand         = new Prism.Commands.DelegateCommand<int>(OnNextPrevStepCommand, CanNextPrevStepCommand);
            // OnAction does nothing, so this command only exposes CanAction, which disables the
            // low action types while validation reports errors.
            ActionCommand               = new Prism.Commands.DelegateCommand<ActionType>(OnAction, CanAction);
            // WindMapCommand shows the country's plain map image, and WindMapCommandSk shows the
            // image whose file name ends in Load.
            WindMapCommand              = new DelegateCommand(SetShowWindMapCommand);
            WindMapCommandSk            = new DelegateCommand(ShowWindMapCommandSk);
            // Opens the bay position settings in a modal OK/Cancel window. The title is the
            // calculation settings text with any three-dot ellipsis removed.
            ReCalaculateBayPossitions   = new DelegateCommand(()=> {
                DialogWindow dlg = new DialogWindow(true, false) {
                       Title   = Resources.Properties.Resources.MenuCalcSettings.Replace("...", string.Empty),
                                                        Button = MessageBoxButton.OKCancel
                                                    };
                // The dialog starts with factor 1 for h2 and factor 2 for h_1. This method does
                // not read the factors or the dialog result after the window closes.
                ReCalaculateBayPossitionsViewModel modelData = new ReCalaculateBayPossitionsViewModel() {
                                                                                                     Drifts_h2_Factor = 1,
                                                                                                     Drifts_h_1_Factor = 2
                                                                                                 };
                Views.Snow.CalaculateBayPossitions view = new Views.Snow.CalaculateBayPossitions {
                                                                         DataContext = modelData
                                                                     };
                dlg.Content = view;

                dlg.ShowDialog();
            });

            // Shows the accidental-code rule text for the current country.
            DetailRulesCommand          = new DelegateCommand(ShowDetailRules);
        }

        #region Model

        /// <summary>
        /// Every input setter follows this pattern. An equal value returns early, so no
        /// notification and no recalculation follow. Otherwise Set stores the value in the field
        /// passed by ref, and the extra RaisePropertyChanged calls refresh the properties derived
        /// from it.
        /// </summary>
        public bool ExDriftsData {
            get { return _exDriftsData; }
            set {
                if (_exDriftsData == value) {
                    return;
                }

                Set(nameof(ExDriftsData), ref _exDriftsData, value);
                RaisePropertyChanged();
            } 
        }

        /// <summary>
        /// Many derived flags read SnowTypeLoading: page visibility, step buttons and the attic
        /// views. Each is raised here so the view re-reads it. OnPropertyChanged also adds or
        /// removes navigator pages for this property.
        /// </summary>
        public SnowTypeLoading SnowTypeLoading {
            get { return _snowTypeLoading; }
            set {
                if (_snowTypeLoading == value) {
                    return;
                }
                Set(nameof(SnowTypeLoading), ref _snowTypeLoading, value); 
                RaisePropertyChanged(nameof(AccidentalSnowVisibility));
                RaisePropertyChanged(nameof(AccidentalSnowVisibilityRegion));
                RaisePropertyChanged(nameof(PrevStepEnabled));
                RaisePropertyChanged(nameof(NextStepEnabled));
                RaisePropertyChanged(nameof(SnowTypeLoadingConstant));
                RaisePropertyChanged(nameof(SnowTypeLoadingConstantInverse));
                RaisePropertyChanged(nameof(SnowTypeLoadingConstantAccidental));
                RaisePropertyChanged(nameof(SnowTypeLoadingParalelSnow));
                RaisePropertyChanged(nameof(SnowTypeLoadingPerpendicularSnow));
                RaisePropertyChanged(nameof(DiftsSituationAtticPerpendicularSnow));
                RaisePropertyChanged(nameof(DiftsSituationAtticParallelSnow));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// A change makes OnPropertyChanged call UpdateSk, which replaces any manually entered Sk
        /// value.
        /// </summary>
        public int Region {
            get { return _region; }
            set {
                if (_region == value) {
                    return;
                }
                Set(nameof(Region), ref _region, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// A change makes OnPropertyChanged call UpdateCesl. RegionAcc itself is not a calculation
        /// property; Cesl is.
        /// </summary>
        public int RegionAcc {
            get { return _regionAcc; }
            set
            {
                if (_regionAcc == value) {
                    return;
                }
                Set(nameof(RegionAcc), ref _regionAcc, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Raises the three situation-specific visibilities. A change also makes OnPropertyChanged
        /// reset the whole drift geometry to its defaults.
        /// </summary>
        public DiftsSituation DiftsSituation {
            get { return _diftsSituation; }
            set {
                if (_diftsSituation == value) {
                    return;
                }
                Set(nameof(DiftsSituation), ref _diftsSituation, value);
                RaisePropertyChanged(nameof(DiftsSituationConnectedBulding));
                RaisePropertyChanged(nameof(DiftsSituationMultispanRoofs));
                RaisePropertyChanged(nameof(DiftsSituationAtticPerpendicularSnow));
                RaisePropertyChanged(nameof(DiftsSituationAtticParallelSnow));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Bounded twice. ValidateProperty keeps it between 0.2 and 5, and OnPropertyChanged
        /// further caps it at 1 for an obstruction.
        /// </summary>
        public double HeightOfAttic {
            get { return _heightOfAttic; }
            set {
                if (_heightOfAttic == value) {
                    return;
                }
                Set(nameof(HeightOfAttic), ref _heightOfAttic, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// A flat roof hides the roof angle, and only Duopich shows WidthOfStructure_b1_s, so both
        /// visibilities are raised here.
        /// </summary>
        public RoofTypes SelectedRoofType {
            get { return _selectedRoofType; }
            set {
                if (_selectedRoofType == value) {
                    return;
                }
                Set(nameof(SelectedRoofType), ref _selectedRoofType, value);
                RaisePropertyChanged(nameof(RoofAngleVisibility));
                RaisePropertyChanged(nameof(WidthOfStructure_b1_sVisibility));
                RaisePropertyChanged();
            }
        }

        public double RoofAngle {
            get { return _roofAngle; }
            set {
                if (_roofAngle == value) {
                    return;
                }
                Set(nameof(RoofAngle), ref _roofAngle, value);
                RaisePropertyChanged();
            }
        }

       
        /// <summary>
        /// ValidateProperty raises any value below 500 to 500. UpdateSk overwrites it whenever
        /// Region or Altitude changes, so a typed value lasts only until the next such change.
        /// </summary>
        public double Sk {
            get { return _sk; }
            set
            {
                if (_sk == value)
                {
                    return;
                }
                Set(nameof(Sk), ref _sk, value);
                RaisePropertyChanged();
            }
        }

        public double Ce {
            get { return _ce; }
            set {
                if (_ce == value) {
                    return;
                }
                Set(nameof(Ce), ref _ce, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Multiplies Sk for both accidental cases in constant-snow mode. For example, an Sk value
        /// of 1000 with Cesl 2 feeds 2000 into each accidental uniform calculation.
        /// </summary>
        public double Cesl {
            get { return _cesl; }
            set {
                if (_cesl == value) {
                    return;
                }
                Set(nameof(Cesl), ref _cesl, value);
                RaisePropertyChanged();
            }
        }

        public double Ct {
            get { return _ct; }
            set {
                if (_ct == value) {
                    return;
                }
                Set(nameof(Ct), ref _ct, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Passed unchanged, with Ce and Ct, into all three constant-snow uniform calculations.
        /// </summary>
        public double mi_i {
            get { return _mi_i; }
            set {
                if (_mi_i == value) {
                    return;
                }
                Set(nameof(mi_i), ref _mi_i, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// ValidateProperty raises negative values to 0. There is no upper bound here.
        /// </summary>
        public double HeightOfStructure {
            get { return _heightOfStructure; }
            set
            {
                if (_heightOfStructure == value)
                {
                    return;
                }
                Set(nameof(HeightOfStructure), ref _heightOfStructure, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Kept between 0 and 150 by ValidateProperty. It is also the upper bound for
        /// PositionOfRidge_1 and WidthOfStructure_b1_s, and, one less, for PositionOfBarrier on a
        /// flat attic.
        /// </summary>
        public double Width_b1 {
            get { return _width_b1; }
            set {
                if (_width_b1 == value) {
                    return;
                }
                Set(nameof(Width_b1), ref _width_b1, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Kept between 0 and 150. With IsCanopyAcc2 on it is capped at 5, for example 8 becomes 5.
        /// On its own change that cap applies only for a connected building.
        /// </summary>
        public double Width_b2 {
            get { return _width_b2; }
            set {
                if (_width_b2 == value) {
                    return;
                }
                Set(nameof(Width_b2), ref _width_b2, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// ValidateProperty raises negative heights to 0. A DiftsSituation change resets h1 to 5
        /// and h2 to 7.
        /// </summary>
        public double HeightComb_h1 {
            get { return _heightComb_h1; }
            set
            {
                if (_heightComb_h1 == value)
                {
                    return;
                }
                Set(nameof(HeightComb_h1), ref _heightComb_h1, value);
                RaisePropertyChanged();
            }
        }

        public double HeightComb_h2 {
            get { return _heightComb_h2; }
            set {
                if (_heightComb_h2 == value) {
                    return;
                }
                Set(nameof(HeightComb_h2), ref _heightComb_h2, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// OnPropertyChanged keeps it at least 2, and ValidateProperty keeps it no greater than
        /// Width_b1. For an obstruction with a Duopich shape, each change also moves
        /// PositionOfBarrier to one less, so a ridge at 10 puts the barrier at 9.
        /// </summary>
        public double PositionOfRidge_1 {
            get { return _positionOfRidge_1; }
            set {
                if (_positionOfRidge_1 == value) {
                    return;
                }
                Set(nameof(PositionOfRidge_1), ref _positionOfRidge_1, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// ValidateProperty caps it at Width_b2.
        /// </summary>
        public double PositionOfRidge_2 {
            get { return _positionOfRidge_2; }
            set
            {
                if (_positionOfRidge_2 == value)
                {
                    return;
                }
                Set(nameof(PositionOfRidge_2), ref _positionOfRidge_2, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Shown only for Duopich roofs. ValidateProperty caps it at Width_b1.
        /// </summary>
        public double WidthOfStructure_b1_s {
            get { return _widthOfStructure_b1_s; }
            set {
                if (_widthOfStructure_b1_s == value) {
                    return;
                }
                Set(nameof(WidthOfStructure_b1_s), ref _widthOfStructure_b1_s, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// With Region, drives UpdateSk. AltitudeVisible shows the field only for the Sk and Pl
        /// country codes.
        /// </summary>
        public double Altitude {
            get { return _altitude; }
            set {
                if (_altitude == value) {
                    return;
                }
                Set(nameof(Altitude), ref _altitude, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Clamped by ValidateProperty to the range 0 to LoadWidth. For example, 12 with a
        /// LoadWidth of 10 becomes 10.
        /// </summary>
        public double FirstPurlinDistance {
            get { return _firstPurlinDistance; }
            set {
                if (_firstPurlinDistance == value) {
                    return;
                }

                Set(nameof(FirstPurlinDistance), ref _firstPurlinDistance, value);
                RaisePropertyChanged();
            }
        }

        

        /// <summary>
        /// Equals decides sameness here, so assigning an equal object raises nothing. The Drifts_
        /// properties read straight through this object and are raised with it, as is the purlin
        /// pairing.
        /// </summary>
        public SnowLoadResults SnowLoadResults {
            get { return _snowLoadResults; }
            set {
                if (Equals(_snowLoadResults, value)) {
                    return;
                }
                Set(nameof(SnowLoadResults), ref _snowLoadResults, value);
                RaisePropertyChanged(nameof(Drifts_μ1));
                RaisePropertyChanged(nameof(Drifts_μ2));
                RaisePropertyChanged(nameof(Drifts_Lc));
                RaisePropertyChanged(nameof(Drifts_s1));
                RaisePropertyChanged(nameof(Drifts_s2));
                RaisePropertyChanged(nameof(SnowLoadResultsPermAccRes));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Changing either accidental result refreshes the purlin pairing and SnowLoadResultsAcc,
        /// which returns one of the two depending on AccidentalDriftsDrawing.
        /// </summary>
        public SnowLoadResults SnowLoadResultsAcc_1 {
            get { return _snowLoadResultsAcc_1; }
            set
            {
                if (Equals(_snowLoadResultsAcc_1, value))
                {
                    return;
                }
                Set(nameof(SnowLoadResultsAcc_1), ref _snowLoadResultsAcc_1, value);
                RaisePropertyChanged(nameof(SnowLoadResultsPermAccRes));
                RaisePropertyChanged(nameof(SnowLoadResultsAcc));
                RaisePropertyChanged();
            }
        }


        public SnowLoadResults SnowLoadResultsAcc_2 {
            get { return _snowLoadResultsAcc_2; }
            set {
                if (Equals(_snowLoadResultsAcc_2, value)) {
                    return;
                }
                Set(nameof(SnowLoadResultsAcc_2), ref _snowLoadResultsAcc_2, value);
                RaisePropertyChanged(nameof(SnowLoadResultsPermAccRes));
                RaisePropertyChanged(nameof(SnowLoadResultsAcc));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Raises every visibility that tests this flag. OnPropertyChanged then re-routes the drawn
        /// accidental case, may open the rules dialog and updates the availability lock.
        /// </summary>
        public bool IsSnowLoadAcc1 {
            get { return _isSnowLoadAcc1; }
            set {
                if (_isSnowLoadAcc1 == value) {
                    return;
                }
                Set(nameof(IsSnowLoadAcc1), ref _isSnowLoadAcc1, value);
                RaisePropertyChanged(nameof(AccidentalSnowVisibility));
                RaisePropertyChanged(nameof(AccidentalSnowVisibilityAcc12));
                RaisePropertyChanged(nameof(AccidentalSnowVisibilityNoAcc1Acc2));
                RaisePropertyChanged(nameof(AccidentalSnowVisibilityAcc1));
                RaisePropertyChanged(nameof(AccidentalSnowVisibilityRegion));
                RaisePropertyChanged(nameof(SnowTypeLoadingConstantAccidental));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Besides the shared visibilities, this raises IsSnowLoadAcc2_Saddle, which also depends
        /// on AtticShapeType. Turning it on under parallel snow makes OnPropertyChanged switch a
        /// Duopich attic shape to FlatRoof.
        /// </summary>
        public bool IsSnowLoadAcc2 {
            get { return _isSnowLoadAcc2; }
            set {
                if (_isSnowLoadAcc2 == value) {
                    return;
                }
                Set(nameof(IsSnowLoadAcc2), ref _isSnowLoadAcc2, value);
                RaisePropertyChanged(nameof(AccidentalSnowVisibility));
                RaisePropertyChanged(nameof(AccidentalSnowVisibilityAcc12));
                RaisePropertyChanged(nameof(AccidentalSnowVisibilityNoAcc1Acc2));
                RaisePropertyChanged(nameof(AccidentalSnowVisibilityAcc2));
                RaisePropertyChanged(nameof(SnowTypeLoadingConstantAccidental));
                RaisePropertyChanged(nameof(IsSnowLoadAcc2_Saddle));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Changing it re-runs the HeightOfAttic limits in OnPropertyChanged, since the allowed
        /// range depends on the type.
        /// </summary>
        public AtticTypes AtticType {
            get { return _atticType; }
            set {
                if (_atticType == value) {
                    return;
                }
                Set(nameof(AtticType), ref _atticType, value);
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Changing it re-runs the PositionOfBarrier limit for the new shape. IsSnowLoadAcc2_Saddle
        /// is raised because it tests this value.
        /// </summary>
        public AtticShapeTypes AtticShapeType {
            get { return _atticShapeType; }
            set {
                if (_atticShapeType == value) {
                    return;
                }
                Set(nameof(AtticShapeType), ref _atticShapeType, value);
                RaisePropertyChanged(nameof(IsSnowLoadAcc2_Saddle));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Capped in OnPropertyChanged at PositionOfRidge_1 minus 1 for a Duopich shape, or at
        /// Width_b1 minus 1 for a flat shape. Width 20 allows at most 19.
        /// </summary>
        public double PositionOfBarrier {
            get { return _positionOfBarrier; }
            set {
                if (_positionOfBarrier == value) {
                    return;
                }
                Set(nameof(PositionOfBarrier), ref _positionOfBarrier, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// When switched on, OnPropertyChanged caps Width_b2 at 5.
        /// </summary>
        public bool IsCanopyAcc2 {
            get { return _isCanopyAcc2; }
            set {
                if (_isCanopyAcc2 == value) {
                    return;
                }
                Set(nameof(IsCanopyAcc2), ref _isCanopyAcc2, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// One-based position of the selected purlin result; 0 means none is selected yet.
        /// Perpendicular recalculation moves it to 1 when purlins exist and marks the matching
        /// entry as selected.
        /// </summary>
        public int SelectedIndex {
            get { return _selectedIndex; }
            set {
                if (_selectedIndex == value) {
                    return;
                }
                Set(nameof(SelectedIndex), ref _selectedIndex, value);
                RaisePropertyChanged();
            }
        }

        public int SelectedMultispanRoofs {
            get { return _selectedMultispanRoofs; }
            set {
                if (_selectedMultispanRoofs == value) {
                    return;
                }
                Set(nameof(SelectedMultispanRoofs), ref _selectedMultispanRoofs, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Writes the fields directly and skips the setters, so none of their equality checks or
        /// per-property notifications run while loading. A single RaiseAllPropertiesChanged
        /// refreshes the view at the end. The model reference is kept, so later GetModel calls
        /// write back into this same instance. A null model throws ArgumentNullException.
        /// </summary>
        public override void SetModel(SnowLoad model) {
            if (model == null) {
                throw new ArgumentNullException(nameof(model));
            }

            this.model = model;
            _exDriftsData                       = model.ExDriftsData;
            _snowTypeLoading                    = model.SnowTypeLoading;
            _region                             = model.Region;
            _regionAcc                          = model.RegionAcc;
            _diftsSituation                     = model.DiftsSituation;
            _heightOfAttic                      = model.HeightOfAttic;
            _selectedRoofType                   = model.SelectedRoofType;
            _roofAngle                          = model.RoofAngle;
            _sk                                 = model.Sk;
            _ce                                 = model.Ce;
            _cesl                               = model.Cesl;
            _ct                                 = model.Ct;
            _mi_i                               = model.mi_i;
            _heightOfStructure                  = model.HeightOfStructure;
            _width_b1                           = model.Width_b1;
            _width_b2                           = model.Width_b2;
            _heightComb_h1                      = model.HeightComb_h1;
            _heightComb_h2                      = model.HeightComb_h2;
            _positionOfRidge_1                  = model.PositionOfRidge_1;
            _positionOfRidge_2                  = model.PositionOfRidge_2;
            _widthOfStructure_b1_s              = model.WidthOfStructure_b1_s;
            _altitude                           = model.Altitude;
            _firstPurlinDistance                = model.FirstPurlinDistance;
            _snowLoadResults                    = model.SnowLoadResults;
            _snowLoadResultsAcc_1               = model.SnowLoadResultsAcc_1;
            _snowLoadResultsAcc_2               = model.SnowLoadResultsAcc_2;
            _isSnowLoadAcc1                     = model.IsSnowLoadAcc1;
            _isSnowLoadAcc2                     = model.IsSnowLoadAcc2;
            _atticType                          = model.AtticType;
            _atticShapeType                     = model.AtticShapeType;
            _positionOfBarrier                  = model.PositionOfBarrier;
            _isCanopyAcc2                       = model.IsCanopyAcc2;
            _selectedIndex                      = model.SelectedIndex;
            _selectedMultispanRoofs             = model.SelectedMultispanRoofs;    

            // The country is applied before the refresh so country-dependent visibilities read the
            // new value.
            SetCountryCode(model.CountryCode);
            RaiseAllPropertiesChanged();
        }
        
        /// <summary>
        /// Reuses the model set last and mutates it in place. Callers holding that object see the
        /// current field values, and the calculation in SetModelFromProperty works on it too. A new
        /// SnowLoad is created only when no model exists. CountryCode comes from GetCountryCode.
        /// </summary>
        public override SnowLoad GetModel() {
            if (model == null) {
                model = new SnowLoad();
            }
            model.ExDriftsData                   = _exDriftsData ;
            model.SnowTypeLoading                = _snowTypeLoading;
            model.Region                         = _region;
            model.RegionAcc                      = _regionAcc;
            model.DiftsSituation                 = _diftsSituation;
            model.HeightOfAttic                  = _heightOfAttic;
            model.SelectedRoofType               = _selectedRoofType;
            model.RoofAngle                      = _roofAngle;
            model.Sk                             = _sk;
            model.Ce                             = _ce;
            model.Cesl                           = _cesl;
            model.Ct                             = _ct;
            model.mi_i                           = _mi_i;
            model.HeightOfStructure              = _heightOfStructure;
            model.Width_b1                       = _width_b1;
            model.Width_b2                       = _width_b2;
            model.HeightComb_h1                  = _heightComb_h1;
            model.HeightComb_h2                  = _heightComb_h2;
            model.PositionOfRidge_1              = _positionOfRidge_1;
            model.PositionOfRidge_2              = _positionOfRidge_2;
            model.WidthOfStructure_b1_s          = _widthOfStructure_b1_s;
            model.Altitude                       = _altitude;
            model.FirstPurlinDistance            = _firstPurlinDistance;
            model.SnowLoadResults                = _snowLoadResults;
            model.SnowLoadResultsAcc_1           = _snowLoadResultsAcc_1;
            model.SnowLoadResultsAcc_2           = _snowLoadResultsAcc_2;
            model.IsSnowLoadAcc1                 = _isSnowLoadAcc1;
            model.IsSnowLoadAcc2                 = _isSnowLoadAcc2;
            model.AtticType                      = _atticType;
            model.AtticShapeType                 = _atticShapeType;
            model.PositionOfBarrier              = _positionOfBarrier;
            model.IsCanopyAcc2                   = _isCanopyAcc2;
            model.SelectedIndex                  = _selectedIndex;
            model.SelectedMultispanRoofs         = _selectedMultispanRoofs;

            model.CountryCode                    = GetCountryCode();

            return model;
        }

        #endregion

        /// <summary>
        /// Not Used in SnowViewModel
        /// </summary>
        protected override string Title => throw new NotSupportedException();

        /// <summary>
        /// Not Used in SnowViewModel
        /// </summary>
        protected override string Subtitle => throw new NotSupportedException();

        /// <summary>
        /// Category name used for this view model's events.
        /// </summary>
        protected override string EventCategory => nameof(SnowViewModel);

        /// <summary>
        /// The dialog window title, given only through the dialog interface; the base Title throws.
        /// </summary>
        string IDialogWindowViewModel.Title => Resources.Properties.Resources.VS_SnowLoad;

        /// <summary>
        /// Settable only inside the class, from the dialog arguments in OnOpen. It uses its own
        /// equality guard and notification and does not call Set.
        /// </summary>
        public double LoadWidth {
            get { return _loadWidth;  }
            private set {
                if (_loadWidth == value){ return; }
                _loadWidth = value;
                RaisePropertyChanged();
            }
        }

        public ICommand NextPrevStepCommand { get; }

        public ICommand ActionCommand { get; }

        public ICommand WindMapCommand { get; }

        public ICommand ReCalaculateBayPossitions { get; }

        public ICommand WindMapCommandSk { get; }

        public ICommand DetailRulesCommand { get; }

        /// <summary>
        /// Collects the rule text for the current country: the Cz and Pl country codes each add one
        /// entry, and any other country leaves the list empty. The list becomes the dialog's
        /// DataContext through a queued call on the current dispatcher, and the dialog is shown
        /// through the IDialogService from ServiceLocator.
        /// </summary>
        private void ShowDetailRules() {
            CladdingWarningsDIalog dlg = new CladdingWarningsDIalog();
            System.Collections.Generic.List<string> message = new System.Collections.Generic.List<string>();

            if (CountryCode == CountryCode.Cz) {
                message.Add(Resources.Properties.Resources.SM_AccidentalCodeCZ_Rule);
            }
            if (CountryCode == CountryCode.Pl) {
                message.Add(Resources.Properties.Resources.SM_AccidentalCodePL_Rule);
            }
            IDialogService dialogService = ServiceLocator.GetInstance<IDialogService>();
            Dispatcher.CurrentDispatcher.BeginInvoke(() =>
            {
                dlg.DataContext = message;
            });
            dialogService.ShowCladdingRulesViolationDialog(dlg);
        }

        #region List of enums

        /// <summary>
        /// Fixed option lists filled once in the constructor.
        /// </summary>
        public List<ListItemData> RoofTypeItem { get; }
        public List<ListItemData> AtticTypesItem { get; }
        public List<ListItemData> AtticShapeTypesItem { get; } 
        /// <summary>
        /// Raises the page and step flags, copies the new item's Id into
        /// CurrentNavigatorViewModelId, then raises them again. Reading Id means a null item throws
        /// here.
        /// </summary>
        public NavigatorItemViewModel CurrentNavigatorViewModel {
            get { return _currentNavigatorViewModel; }
            set {
                if (Equals(_currentNavigatorViewModel, value)) {
                    return;
                }
                Set(() => CurrentNavigatorViewModel, ref _currentNavigatorViewModel, value);
                RaisePropertyChanged(() => CurrentNavigatorViewModelPage);
                RaisePropertyChanged(() => PrevStepEnabled );
                RaisePropertyChanged(() => NextStepEnabled );

                CurrentNavigatorViewModelId = CurrentNavigatorViewModel.Id;

                RaisePropertyChanged(nameof(CurrentNavigatorViewModelPage));
                RaisePropertyChanged(nameof(PrevStepEnabled));
                RaisePropertyChanged(nameof(NextStepEnabled));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Dereferences the current item, so reading it before OnOpen picks a page throws.
        /// </summary>
        public object CurrentNavigatorViewModelPage {
            get {
                return _currentNavigatorViewModel.Page;
            }
        }

        #endregion

        /// <summary>
        /// This and the two attic lists below are ignored by OnPropertyChanged, so swapping them
        /// never triggers a recalculation.
        /// </summary>
        public List<ListItemData> SelectBoxItems {
            get { return _selectBoxItems; }
            set {
                if (Equals(_selectBoxItems, value)) {
                    return;
                }
                Set(nameof(SelectBoxItems), ref _selectBoxItems, value);
                RaisePropertyChanged();
            }
        }

        public List<ListItemData> AtticBoxItems {
            get { return _atticBoxItems; }
            set {
                if (Equals(_atticBoxItems, value)) {
                    return;
                }
                Set(nameof(AtticBoxItems), ref _atticBoxItems, value);
                RaisePropertyChanged();
            }
        }

        public List<ListItemData> AtticShapeBoxItems {
            get { return _atticShapeBoxItems; }
            set {
                if (Equals(_atticShapeBoxItems, value)) {
                    return;
                }
                Set(nameof(AtticShapeBoxItems), ref _atticShapeBoxItems, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Mirrors the current page's Id for binding. It is written by the
        /// CurrentNavigatorViewModel setter.
        /// </summary>
        public int CurrentNavigatorViewModelId {
            get {
                return _currentNavigatorViewModelId;
            }
            set {
                if (_currentNavigatorViewModelId == value) {
                    return;
                }
                Set(nameof(CurrentNavigatorViewModelId), ref _currentNavigatorViewModelId, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Always hidden for constant snow. Otherwise visible when at least one accidental case is
        /// on.
        /// </summary>
        public Visibility AccidentalSnowVisibility {
            get {
                if (SnowTypeLoading == SnowTypeLoading.ConstantSnow) {
                    return Visibility.Collapsed;
                }
                if (IsSnowLoadAcc1 || IsSnowLoadAcc2) {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Visible only when both accidental cases are on.
        /// </summary>
        public Visibility AccidentalSnowVisibilityAcc12 {
            get {
                if (IsSnowLoadAcc1 || IsSnowLoadAcc2) {
                    if (IsSnowLoadAcc1 && IsSnowLoadAcc2) {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The inverse of having any accidental case on: visible only when both are off.
        /// </summary>
        public Visibility AccidentalSnowVisibilityNoAcc1Acc2 {
            get {
                if (IsSnowLoadAcc1 || IsSnowLoadAcc2) {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Visible only when case 1 is on and is the one being drawn. The Acc2 property applies the
        /// same test to case 2.
        /// </summary>
        public Visibility AccidentalSnowVisibilityAcc1 {
            get {
                if (IsSnowLoadAcc1 ) {
                    if (AccidentalDriftsDrawing == AccidentalDriftsDrawing.Acc1) {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility AccidentalSnowVisibilityAcc2 {
            get {
                if (IsSnowLoadAcc2) {
                    if (AccidentalDriftsDrawing == AccidentalDriftsDrawing.Acc2) {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hidden for constant snow, when case 1 is off, and for the Pl and Cz country codes. For
        /// example, the Sk country code with case 1 on under parallel snow shows it.
        /// </summary>
        public Visibility AccidentalSnowVisibilityRegion {
            get {
                if (SnowTypeLoading == SnowTypeLoading.ConstantSnow)
                {
                    return Visibility.Collapsed;
                }
                if (!IsSnowLoadAcc1) { return Visibility.Collapsed;}
                if (CountryCode == CountryCode.Pl || CountryCode == CountryCode.Cz) {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }

        }

        /// <summary>
        /// Shows the accidental-code rule link only for the Pl and Cz country codes, matching the
        /// countries that give ShowDetailRules any text.
        /// </summary>
        public Visibility VisibilityAccidentalCodeCZPL_Rule
        {
            get
            {
                if (CountryCode == CountryCode.Pl || CountryCode == CountryCode.Cz)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Holds an ObservableCollection from OnOpen, so the page adds and removes done in
        /// OnPropertyChanged reach the view without a new assignment.
        /// </summary>
        public IList<NavigatorItemViewModel> NavigatorViewModel {
            get {
                return _navigatorViewModels;
            }
            set {
                if (Equals(_navigatorViewModels, value)) {
                    return;
                }
                _navigatorViewModels = value;
                RaisePropertyChanged(() => NavigatorViewModel);
            }
        }

        /// <summary>
        /// Refreshes the accidental visibilities, the selected accidental results and the
        /// perpendicular accidental scene binding. The setter itself does not rebuild that scene;
        /// SnowDriftsDrawingChanged does.
        /// </summary>
        public AccidentalDriftsDrawing AccidentalDriftsDrawing {
            get { return _accidentalDriftsDrawing; }
            set {
                if (_accidentalDriftsDrawing == value) { return; }
                _accidentalDriftsDrawing = value;

                RaisePropertyChanged(nameof(AccidentalSnowVisibilityAcc1));
                RaisePropertyChanged(nameof(AccidentalSnowVisibilityAcc2));
                RaisePropertyChanged(nameof(SnowLoadResultsAcc));
                RaisePropertyChanged();
                RaisePropertyChanged(() => AccidentalDriftsDrawing);
                RaisePropertyChanged(() => Scene2DSnowDriftsPerpendicularAcc);
                RaisePropertyChanged(() => SnowLoadResultsAcc);
                RaisePropertyChanged(() => AccidentalSnowVisibilityAcc1);
                RaisePropertyChanged(() => AccidentalSnowVisibilityAcc2);
                RaisePropertyChanged(() => SnowLoadResultsPermAccRes);
            }
        }

        /// <summary>
        /// Goes through the Sk setter, so an unchanged value raises nothing, while a changed one
        /// notifies like a user edit.
        /// </summary>
        private void UpdateSk() {
            Sk = _snowRegionProvider.GetSk(Region, Altitude);
        }

        /// <summary>
        /// Derives Cesl from the accidental region through the provider, again through the
        /// notifying setter.
        /// </summary>
        private void UpdateCesl() {
            Cesl = _snowRegionProvider.GetCesl(RegionAcc);
        }

        #region Drift Colecction
        /// <summary>
        /// Null for any country OnOpen has no list for. RegionsAcc is filled only for the Sk
        /// country code.
        /// </summary>
        public IEnumerable<ListItemData> Regions { get { return _regionCollection; } }
        public IEnumerable<ListItemData> RegionsAcc { get { return _regionCollectionAcc; } }
        /// <summary>
        /// Reads and writes straight through SnowLoadResults, so it throws while that is null. The
        /// setter compares against the current result value, runs the value through Set and stores
        /// it on the result object; the next recalculation replaces that object. The other Drifts_
        /// properties work the same way.
        /// </summary>
        public double Drifts_μ1 {
            get { return SnowLoadResults.Drifts_μ1; }
            set {
                if (Drifts_μ1 == value) return;
                double mu1 = 0;
                Set(nameof(Drifts_μ1), ref mu1, value);
                SnowLoadResults.Drifts_μ1 = mu1;
                RaisePropertyChanged();
            }
        }

        public double Drifts_μ2 {
            get { return SnowLoadResults.Drifts_μ2; }
            set {
                if (Drifts_μ2 == value) return;
                double mu2 = 0;
                Set(nameof(Drifts_μ2), ref mu2, value);
                SnowLoadResults.Drifts_μ2 = mu2;
                RaisePropertyChanged();
            }
        }

        public double Drifts_Lc {
            get { return SnowLoadResults.Drifts_Lc; }
            set {
                if (Drifts_Lc == value) return;
                double ls = 0;
                Set(nameof(Drifts_Lc), ref ls, value);
                SnowLoadResults.Drifts_Lc = ls;
                RaisePropertyChanged();
            }
        }

        public double Drifts_s1 {
            get { return SnowLoadResults.Drifts_s1; }
            set {
                if (Drifts_s1 == value) return;
                double s1 = 0;
                Set(nameof(Drifts_s1), ref s1, value);
                SnowLoadResults.Drifts_s1 = s1;
                RaisePropertyChanged();
            }
        }

        public double Drifts_s2 {
            get { return SnowLoadResults.Drifts_s2; }
            set {
                if (Drifts_s2 == value) return;
                double s2 = 0;
                Set(nameof(Drifts_s2), ref s2, value);
                SnowLoadResults.Drifts_s2 = s2;
                RaisePropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Uses its own guard and notification; nothing else in this class reads it.
        /// </summary>
        public bool BasicSnow {
            get { return _basicSnow; }
            set {
                if (_basicSnow == value) { return; }
                _basicSnow = value;
                RaisePropertyChanged(() => BasicSnow);
            }
        }

        /// <summary>
        /// The dialog's result is the model with the current field values written into it.
        /// </summary>
        public object GetResult() {
            return GetModel();
        }

        /// <summary>
        /// The snow dialog produces no check results.
        /// </summary>
        public override ICheckResults GetResults() {
            return null;
        }


        /// <summary>
        /// Country-based setup happens in OnOpen instead; this entry point throws.
        /// </summary>
        public override void InitializeViewModel(CountryCode countryCode) {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Entry point when the dialog opens. Anything other than SnowLoadDialogArgs throws
        /// NotSupportedException.
        /// </summary>
        public void OnOpen(object data) {
            SnowLoadDialogArgs args = data as SnowLoadDialogArgs;

            if (args == null) {
                throw new NotSupportedException();
            }

            // The region provider, for the dialog's country (nothing registers one), must be set
            // before anything calls UpdateSk or UpdateCesl, since both dereference it.
            _snowRegionProvider                         = new SnowRegionProvider(args.CountryCode);
            LoadWidth                                   = args.LoadWidth;
            switch (args.CountryCode) {
                case CountryCode.Cz:
                       { 
                            _regionCollection           = new List<ListItemData> {
                                                                                      new ListItemData {
                                                                                                           Value        = 1,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_I
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 2,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_II
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 3,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_III
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 4,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_IV
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 5,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_V
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 6,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_VI
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 7,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_VII
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 8,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_VIII

                                                                                                       }
                                                                                  };
                        break;
                       } 
                case CountryCode.Sk:
                       { 
                            _regionCollection           = new List<ListItemData> {
                                                                                      new ListItemData {
                                                                                                           Value        = 1,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_1
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 2,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_2
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 3,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_3
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 4,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_4
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 5,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_5
                                                                                                       }
                                                                                 };
                            _regionCollectionAcc        = new List<ListItemData> {
                                                                                      new ListItemData {
                                                                                                           Value        = 1,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_1
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 2,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_2
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 3,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_3
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 4,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_4
                                                                                                       }
                                                                                 };
                        break;                                                       
                       } 
                case CountryCode.Pl:
                       { 
                            _regionCollection           = new List<ListItemData> {
                                                                                      new ListItemData {
                                                                                                           Value        = 1,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_1
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 2,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_2
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 3,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_3
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 4,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_4
                                                                                                       },
                                                                                      new ListItemData {
                                                                                                           Value        = 5,
                                                                                                           DisplayValue = Resources.Properties.Resources.VS_SK_5
                                                                                                       }
                                                                                  };
                        break;                                                        
                       } 
            }

            // Assigned after the lists so the raised change sees them ready.
            CountryCode = args.CountryCode;
            RaisePropertyChanged(() => CountryCode);

            // An existing model is stamped with the dialog's country before loading, so SetModel
            // applies that country rather than the stored one.
            if (args.Model != null) {
                args.Model.CountryCode = CountryCode;
                SetModel(args.Model);
                RaisePropertyChanged(() => VisibilityAccidentalCodeCZPL_Rule);
            } else {
                // A fresh model gets its Sk and Cesl values from the provider right away. The
                // calculation flag is still false here, so none of these changes calculates yet.
                SnowLoad snowLoad = new SnowLoad();
                snowLoad.CountryCode = CountryCode;
                SetModel(snowLoad);
                UpdateSk();
                UpdateCesl();
                // New projects in the Sk country code start with accidental case 2 on.
                if (CountryCode == CountryCode.Sk) {
                    IsSnowLoadAcc2 = true;
                    RaisePropertyChanged(() => IsSnowLoadAcc2);
                    RaisePropertyChanged(() => VisibilityAccidentalCodeCZPL_Rule);
                }
            }

            // Constant snow needs only the basic input page. The other loadings get four pages
            // with Ids 0 to 3, which PrevStepEnabled and NextStepEnabled treat as first and last.
            if (SnowTypeLoading == SnowTypeLoading.ConstantSnow) {
                NavigatorViewModel = new ObservableCollection<NavigatorItemViewModel> {
                    new NavigatorItemViewModel {
                                                   Id                  = 0
                                                 , Header              = Resources.Properties.Resources.SM_BasicInput
                                                 , IsEnabled           = true
                                                 , Page                = new BasicInputNavigatorViewModel()
                                               }
                };
            } else {
                NavigatorViewModel = new ObservableCollection<NavigatorItemViewModel> {
                    new NavigatorItemViewModel {
                                                   Id                  = 0
                                                 , Header              = Resources.Properties.Resources.SM_BasicInput
                                                 , IsEnabled           = true
                                                 , Page                = new BasicInputNavigatorViewModel()
                                               },
                    new NavigatorItemViewModel {
                                                   Id                  = 1
                                                 , Header              = Resources.Properties.Resources.SM_TypeOfSituation
                                                 , IsEnabled           = true
                                                 , Page                = new TypeOfSituationNavigatorViewModel()
                                               },
                    new NavigatorItemViewModel {
                                                   Id                  = 2
                                                 , Header              = Resources.Properties.Resources.SM_DriftsSituation
                                                 , IsEnabled           = true
                                                 , Page                = new DriftsSituationNavigatorViewModel()
                                               },
                    new NavigatorItemViewModel {
                                                   Id                  = 3
                                                 , Header              = Resources.Properties.Resources.SM_Drift
                                                 , IsEnabled           = true
                                                 , Page                = new DriftNavigatorViewModel()
                                               }
                };
            }

            // A loaded model may point the drawing at case 1 while case 1 is off; it then falls
            // back to case 2.
            if (AccidentalDriftsDrawing == AccidentalDriftsDrawing.Acc1 && !IsSnowLoadAcc1){
                AccidentalDriftsDrawing  = AccidentalDriftsDrawing.Acc2;
            }

            // Perpendicular snow opens on the last page, index 3, which exists because that
            // loading always builds four pages.
            if (SnowTypeLoading != SnowTypeLoading.PerpendicularSnow){
                CurrentNavigatorViewModel = NavigatorViewModel[0];
            } else {
                CurrentNavigatorViewModel = NavigatorViewModel[3];
            }

            // Loading with an accidental case on counts as having drift data and locks the
            // availability switch.
            if (IsSnowLoadAcc1 || IsSnowLoadAcc2) {
                ExDriftsData                            = true;
                IsSnowLoadAccidentalAvailableEnabled    = false;
            }

            // The flag must be set first, because SetModelFromProperty returns early without it.
            // The empty property name asks for a full calculation before the first draw.
            _firstInicializationDone            = true;
            SetModelFromProperty(string.Empty);
            SnowDriftsDrawingChanged();
        }


        /// <summary>
        /// The snow dialog supplies no combination data. Callers must accept a null here.
        /// </summary>
        public override CombinationsAndLoadCases GetCombinationData() {
            return null;
        }

        /// <summary>
        /// Intentionally empty; snow loads have no combination settings to apply.
        /// </summary>
        public override void CombinationSettings() {
        }

        /// <summary>
        /// The snow dialog does not take check results; calling this throws.
        /// </summary>
        public override void SetResults(ICheckResults results) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This view model creates no project items; calling this throws.
        /// </summary>
        protected override ProjectItemBase CreateProjectItem() {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reacts to a property change. It first applies rules that may set further properties,
        /// then recalculates and redraws. The option-list properties return at once so they never
        /// trigger work.
        /// </summary>
        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(SelectBoxItems) ||
                e.PropertyName == nameof(AtticBoxItems) ||
                e.PropertyName == nameof(AtticShapeBoxItems)) {
                return;
            }

            if (e.PropertyName == nameof(SnowTypeLoading)) {
                // Switching to constant snow removes pages 3, 2 and 1 in descending order, so each
                // index is still valid when removed. Switching away re-adds them only when one
                // page remains, restoring Ids 1 to 3.
                if (SnowTypeLoading == SnowTypeLoading.ConstantSnow && NavigatorViewModel.Count > 1) {
                    NavigatorViewModel.RemoveAt(3);
                    NavigatorViewModel.RemoveAt(2);
                    NavigatorViewModel.RemoveAt(1);
                } else if (NavigatorViewModel.Count < 2) {
                    NavigatorViewModel.Add(
                        new NavigatorItemViewModel {
                                                       Id                  = 1
                                                     , Header              = Resources.Properties.Resources.SM_TypeOfSituation
                                                     , IsEnabled           = true
                                                     , Page                = new TypeOfSituationNavigatorViewModel()
                                                   });
                    NavigatorViewModel.Add(
                        new NavigatorItemViewModel {
                                                       Id                  = 2
                                                     , Header              = Resources.Properties.Resources.SM_DriftsSituation
                                                     , IsEnabled           = true
                                                     , Page                = new DriftsSituationNavigatorViewModel()
                                                   });
                    NavigatorViewModel.Add(
                        new NavigatorItemViewModel {
                                                       Id                  = 3
                                                     , Header              = Resources.Properties.Resources.SM_Drift
                                                     , IsEnabled           = true
                                                     , Page                = new DriftNavigatorViewModel()
                                                   });
                }
            }

            // Either input of the Sk lookup changing re-derives Sk.
            if (e.PropertyName == nameof(Altitude) || e.PropertyName == nameof(Region) ) {
                UpdateSk();
            }

            if (e.PropertyName == nameof(RegionAcc) ) {
                UpdateCesl();
            }

            // Turning the canopy on caps an existing Width_b2 at 5 in every situation. Later edits
            // of Width_b2 are capped only for a connected building.
            if (e.PropertyName == nameof(IsCanopyAcc2) && IsCanopyAcc2) {
                if (Width_b2 > 5) {
                    Width_b2 = 5;
                }
              
            }
            if (e.PropertyName == nameof(Width_b2) && IsCanopyAcc2) {
                if (Width_b2 > 5) {
                    if (DiftsSituation == DiftsSituation.ConnectedBulding) {
                        Width_b2 = 5;
                    }
                }
            }

            // The ridge cannot sit closer than 2 to the edge. For an obstruction with a Duopich
            // shape, the barrier follows one unit inside the ridge.
            if (e.PropertyName == nameof(PositionOfRidge_1)) {
                if (PositionOfRidge_1 < 2) {
                    PositionOfRidge_1 = 2;
                }
                if (AtticType == AtticTypes.Obstruction) {
                    if (AtticShapeType == AtticShapeTypes.Duopich) {
                        PositionOfBarrier = PositionOfRidge_1 - 1.0;
                    }
                }
            }  

            // The range depends on the type. An obstruction of height 3 drops to 1.0, while an
            // attic keeps heights between 0.2 and 5.
            if (e.PropertyName == nameof(HeightOfAttic) ||
                e.PropertyName == nameof(AtticType)) {
                if (AtticType == AtticTypes.Obstruction) {
                    if (HeightOfAttic > 1) {
                        HeightOfAttic = 1.0;
                    }
                } 
                if (AtticType == AtticTypes.Attic) {
                    if (HeightOfAttic > 5) {
                        HeightOfAttic = 5.0;
                    }
                    if (HeightOfAttic < 0.2) {
                        HeightOfAttic = 0.2;
                    }
                }


            }

            // Keeps the barrier at least one unit inside the ridge for a Duopich shape, or inside
            // the width for a flat one. Width_b1 of 20 caps it at 19.
            if (e.PropertyName == nameof(PositionOfBarrier) ||
                e.PropertyName == nameof(AtticShapeType)) {
                if (AtticShapeType == AtticShapeTypes.Duopich) {
                    if (PositionOfBarrier > PositionOfRidge_1 - 1.0) {
                        PositionOfBarrier = PositionOfRidge_1 - 1.0;
                    }
                }
                if (AtticShapeType == AtticShapeTypes.FlatRoof) {
                    if (PositionOfBarrier > Width_b1 - 1.0) {
                        PositionOfBarrier = Width_b1 - 1.0;
                    }
                }
            }

            // When case 1 turns off while drawn, drawing moves to case 2 if that is on. The second
            // check moves drawing from an off case 2 to case 1.
            if (e.PropertyName == nameof(IsSnowLoadAcc1)) {
                if (!IsSnowLoadAcc1) {
                    if (AccidentalDriftsDrawing == AccidentalDriftsDrawing.Acc1) {
                        if (IsSnowLoadAcc2) {
                            AccidentalDriftsDrawing = AccidentalDriftsDrawing.Acc2;
                        }
                    }
                }
                if (!IsSnowLoadAcc2 && AccidentalDriftsDrawing == AccidentalDriftsDrawing.Acc2) {
                    if (IsSnowLoadAcc1) {
                        AccidentalDriftsDrawing = AccidentalDriftsDrawing.Acc1;
                    }
                }

                // Turning case 1 on without drift data opens the rules dialog. Any accidental case
                // on locks the availability switch, and it unlocks only when both are off.
                if (IsSnowLoadAcc1 && !ExDriftsData) {
                    ShowDetailRules();
                }

                if (IsSnowLoadAcc1) {
                    IsSnowLoadAccidentalAvailableEnabled = false;
                }
                if (!IsSnowLoadAcc2 && !IsSnowLoadAcc1) {
                    IsSnowLoadAccidentalAvailableEnabled = true;
                }
            }

            // Under parallel snow, case 2 does not keep a Duopich attic shape, so turning it on
            // switches the shape to flat. The following checks mirror the case 1 handling for
            // drawing, the rules dialog and the lock.
            if (e.PropertyName == nameof(IsSnowLoadAcc2)) {
                if (IsSnowLoadAcc2) {
                    if (SnowTypeLoading == SnowTypeLoading.ParallelSnow) {
                        if (AtticShapeType == AtticShapeTypes.Duopich) {
                            AtticShapeType = AtticShapeTypes.FlatRoof;
                        }
                    }
                }
                if (!IsSnowLoadAcc2)
                {
                    if (AccidentalDriftsDrawing == AccidentalDriftsDrawing.Acc2) {
                        if (IsSnowLoadAcc1) {
                            AccidentalDriftsDrawing = AccidentalDriftsDrawing.Acc1;
                        }
                    }
                } 
                if (!IsSnowLoadAcc1) {
                    if (AccidentalDriftsDrawing == AccidentalDriftsDrawing.Acc1) {
                        if (IsSnowLoadAcc2) {
                            AccidentalDriftsDrawing = AccidentalDriftsDrawing.Acc2;
                        }
                    }
                }
                if (IsSnowLoadAcc2) {
                    if (!ExDriftsData) {
                        ShowDetailRules();
                    }
                }

                if (IsSnowLoadAcc2) {
                    IsSnowLoadAccidentalAvailableEnabled = false;
                }
                if (!IsSnowLoadAcc2) {
                    if (!IsSnowLoadAcc1) {
                        IsSnowLoadAccidentalAvailableEnabled = true;
                    }
                }
            }

            // Any situation change discards the previous geometry and restores defaults: widths
            // 20, h1 5, h2 7, ridges 10 and b1_s 10. Each assignment notifies in turn.
            if (e.PropertyName == nameof(DiftsSituation)) {
                Width_b1            = 20;
                Width_b2            = 20;
                HeightComb_h1       = 5;
                HeightComb_h2       = 7;
                PositionOfRidge_1   = 10;
                PositionOfRidge_2   = 10;
                WidthOfStructure_b1_s = 10;

            }

            // Recalculates for calculation inputs, and for any property at all while no results
            // exist yet.
            if (SnowLoadResults == null || IsCalculationProperty(e.PropertyName))
            {
                SetModelFromProperty(e.PropertyName);
            }
            // The scenes are redrawn after every handled change once setup is done, even when no
            // recalculation ran.
            if (_firstInicializationDone)
            {
                SnowDriftsDrawingChanged();
            }
        }

        /// <summary>
        /// Names of the inputs that trigger recalculation. RegionAcc is not among them; Cesl is,
        /// and UpdateCesl sets it. ExDriftsData, SelectedIndex and AccidentalDriftsDrawing are also
        /// absent.
        /// </summary>
        private bool IsCalculationProperty(string property) {
            if (property == nameof(SnowTypeLoading) ||
                property == nameof(Region) ||
                property == nameof(DiftsSituation) ||
                property == nameof(HeightOfAttic) ||
                property == nameof(SelectedRoofType) ||
                property == nameof(RoofAngle) ||
                property == nameof(Sk) ||
                property == nameof(Ce) ||
                property == nameof(Ct) ||
                property == nameof(mi_i) ||
                property == nameof(HeightOfStructure) ||
                property == nameof(Width_b1) ||
                property == nameof(Region) ||
                property == nameof(Width_b1) ||
                property == nameof(Width_b2) ||
                property == nameof(HeightComb_h1) ||
                property == nameof(HeightComb_h2) ||
                property == nameof(PositionOfRidge_1) ||
                property == nameof(PositionOfRidge_2) ||
                property == nameof(WidthOfStructure_b1_s) ||
                property == nameof(Altitude) ||
                property == nameof(IsCanopyAcc2) ||
                property == nameof(Cesl) ||
                property == nameof(IsSnowLoadAcc1) ||
                property == nameof(IsSnowLoadAcc2) ||
                property == nameof(AtticType) ||
                property == nameof(AtticShapeType) ||
                property == nameof(PositionOfBarrier) ||
                property == nameof(FirstPurlinDistance) ||
                property == nameof(SelectedMultispanRoofs)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Never blocks navigation.
        /// </summary>
        private bool CanNextPrevStepCommand(int step) {
            return true;
        }

        /// <summary>
        /// Moves by the offset and clamps the result to the page range. A target page that is not
        /// visible is skipped by retrying with the offset grown by one in the same direction. From
        /// page 1 with offset +1 and page 2 hidden, the retry uses +2 and lands on page 3.
        /// </summary>
        private void OnNextPrevStepCommand(int step) {
            int idx = NavigatorViewModel.IndexOf(CurrentNavigatorViewModel);

            idx += step;

            if (idx < 0) {
                idx = 0;
            }
            if (idx >= NavigatorViewModel.Count) {
                idx = NavigatorViewModel.Count - 1;
            }

            if (NavigatorViewModel[idx].IsVisible != Visibility.Visible) {
                OnNextPrevStepCommand(step > 0 ? step + 1 : step - 1);
                return;
            }

            CurrentNavigatorViewModel = NavigatorViewModel[idx];
        }

        /// <summary>
        /// Action types up to CheckRuction need a valid form; later types are always allowed.
        /// </summary>
        protected virtual bool CanAction(ActionType obj) {
            if (obj <= ActionType.CheckRuction) {
                return !HasError;
            }
            return true;
        }

        /// <summary>
        /// Has no effect for this dialog.
        /// </summary>
        protected virtual void OnAction(ActionType obj) {
        }


        /// <summary>
        /// Does nothing before setup finishes. It copies the fields into the model, replaces the
        /// three result sets according to SnowTypeLoading and loads the model back through
        /// SetModel, which refreshes every binding. The property name is passed to the service so
        /// it knows which input changed.
        /// </summary>
        private void SetModelFromProperty(string property) {
            if (!_firstInicializationDone) {
                return;
            }
            SnowLoad calculationModel           = GetModel();
               
            // Constant snow computes a uniform load. Both accidental cases use Sk times Cesl with
            // the same mi_i, Ce and Ct, so they always come out equal.
            if (SnowTypeLoading == SnowTypeLoading.ConstantSnow){
                calculationModel.SnowLoadResults    = _calculationService
                                                        .CalculateUniformLoad(
                                                                    Sk, 
                                                                    mi_i, 
                                                                    Ce, 
                                                                    Ct);

                calculationModel.SnowLoadResultsAcc_1 = _calculationService
                                                        .CalculateUniformLoad(
                                                                    Sk * Cesl,
                                                                    mi_i,
                                                                    Ce,
                                                                    Ct);

                calculationModel.SnowLoadResultsAcc_2 = _calculationService
                                                        .CalculateUniformLoad(
                                                                    Sk * Cesl,
                                                                    mi_i,
                                                                    Ce,
                                                                    Ct);

                SetModel(calculationModel);
                // Constant snow has no accidental drift option. Clearing the flag re-raises every
                // property, and this runs on every constant-snow recalculation.
                IsSnowLoadAccidentalAvailable = false;

            }
            // Parallel snow always computes all three cases, whatever the flags. Each later call
            // receives calculationModel already holding the results assigned before it.
            if (SnowTypeLoading == SnowTypeLoading.ParallelSnow){
                calculationModel.SnowLoadResults = _calculationService.
                                                        CalculateParallelSituation(
                                                                    SnowCombinationType.Permanent, 
                                                                    calculationModel, 
                                                                    property);
                calculationModel.SnowLoadResultsAcc_1 = _calculationService.
                                                        CalculateParallelSituation(
                                                                    SnowCombinationType.Accidental_1, 
                                                                    calculationModel, 
                                                                    property);
                calculationModel.SnowLoadResultsAcc_2 = _calculationService.
                                                        CalculateParallelSituation(
                                                                    SnowCombinationType.Accidental_2, 
                                                                    calculationModel, 
                                                                    property);
                SetModel(calculationModel);
            }
            if (SnowTypeLoading == SnowTypeLoading.PerpendicularSnow){
                // Perpendicular snow clears both accidental results and fills each only when its
                // case is on, so an off case reads null afterwards.
                calculationModel.SnowLoadResults = _calculationService.
                                                        CalculatePerpendicularSituation(
                                                                   SnowCombinationType.Permanent,
                                                                    calculationModel,
                                                                    LoadWidth,
                                                                    property);
                calculationModel.SnowLoadResultsAcc_1 = null;
                calculationModel.SnowLoadResultsAcc_2 = null;
                if (IsSnowLoadAcc1) {
                    calculationModel.SnowLoadResultsAcc_1 = _calculationService.
                                                                    CalculatePerpendicularSituation(
                                                                               SnowCombinationType.Accidental_1,
                                                                                calculationModel,
                                                                                LoadWidth,
                                                                                property);
                }

                if (IsSnowLoadAcc2)
                {
                    calculationModel.SnowLoadResultsAcc_2 = _calculationService.
                                                                    CalculatePerpendicularSituation(
                                                                               SnowCombinationType.Accidental_2,
                                                                                calculationModel,
                                                                                LoadWidth,
                                                                                property);
                }
                // Pairs the permanent and accidental results per purlin for the results table,
                // replacing the previous pairing.
                snowLoadResultsPermAcc                 = new SnowLoadResultsPermAcc(this, calculationModel.SnowLoadResults, calculationModel.SnowLoadResultsAcc_1, calculationModel.SnowLoadResultsAcc_2);
                // With no selection and at least one purlin, the first purlin is selected. An
                // index within 1 to the purlin count marks the matching entry. With 4 purlins and
                // index 0 the first is marked; index 6 marks none.
                if (calculationModel.SelectedIndex < 1)
                {
                    if (snowLoadResultsPermAcc.PurlinsSnowResult.Count > 0) {
                        calculationModel.SelectedIndex = 1;
                    }
                }

                if (calculationModel.SelectedIndex > 0)
                {
                    if (calculationModel.SelectedIndex < snowLoadResultsPermAcc.PurlinsSnowResult.Count + 1 ) {
                        snowLoadResultsPermAcc.PurlinsSnowResult[calculationModel.SelectedIndex - 1].Selected = true;
                    }
                }
                // Raised by literal name rather than nameof.
                RaisePropertyChanged("ExtraResults");

                // Loading the model back also re-applies the updated SelectedIndex.
                SetModel(calculationModel);
            }    
        }

        /// <summary>
        /// Private, with its own notifying setter, so replacing the pairing refreshes the public
        /// purlin list.
        /// </summary>
        private SnowLoadResultsPermAcc snowLoadResultsPermAcc {
            get { return _snowLoadResultsPermAcc; }
            set {
                if (Equals(_snowLoadResultsPermAcc, value)) { return; }
                _snowLoadResultsPermAcc = value;
                RaisePropertyChanged(nameof(SnowLoadResultsPermAccRes));
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Builds the pairing from the current results on first read, for example after a model
        /// loaded without perpendicular recalculation. Later reads reuse it until recalculation
        /// replaces it.
        /// </summary>
        public List<SnowLoadResultsPermAcc.PurlinSnowResultPermAcc> SnowLoadResultsPermAccRes {
            get {
                if (snowLoadResultsPermAcc == null) {
                    snowLoadResultsPermAcc =  new SnowLoadResultsPermAcc(this, SnowLoadResults, SnowLoadResultsAcc_1, SnowLoadResultsAcc_2);
                }
                return snowLoadResultsPermAcc.PurlinsSnowResult;
            }
        }

       
        /// <summary>
        /// The apply button follows the validation state kept by the base class.
        /// </summary>
        public bool CanApply {
            get { return !HasError; }
        }

        /// <summary>
        /// Registers a correcting action per input and triggers the one for the changed property.
        /// Out-of-range values are clamped by assigning through the setters rather than being
        /// reported.
        /// </summary>
        protected override PropertyError ValidateProperty(string propertyName, int index = -1) {
            ViewModelBase.Validator.GetEmpty()
                         .AddAction(() => HeightOfStructure, () => {
                             if (HeightOfStructure < 0) {
                                 HeightOfStructure = 0;
                             }
                         })
                         .AddAction(() => Width_b1, () => {
                             if (Width_b1 > 150) {
                                 Width_b1 = 150;
                             }
                             if (Width_b1 < 0) {
                                 Width_b1 = 0;
                             }
                         })
                         .AddAction(() => Width_b2, () => {
                             if (Width_b2 > 150) {
                                 Width_b2 = 150;
                             }
                             if (Width_b2 < 0) {
                                 Width_b2 = 0;
                             }
                         })
                         .AddAction(() => PositionOfRidge_1, () => {
                             if (PositionOfRidge_1 > Width_b1) {
                                 PositionOfRidge_1 = Width_b1;
                             }
                         })
                         .AddAction(() => PositionOfRidge_2, () => {
                             if (PositionOfRidge_2 > Width_b2) {
                                 PositionOfRidge_2 = Width_b2;
                             }
                         })
                         .AddAction(() => WidthOfStructure_b1_s, () => {
                             if (WidthOfStructure_b1_s > Width_b1) {
                                 WidthOfStructure_b1_s = Width_b1;
                             }
                         })
                         .AddAction(() => HeightComb_h2, () => {
                             if (HeightComb_h2 < 0) {
                                 HeightComb_h2 = 0;
                             }
                         })
                         .AddAction(() => HeightComb_h1, () => {
                             if (HeightComb_h1 < 0) {
                                 HeightComb_h1 = 0;
                             }
                         })
                         .AddAction(() => FirstPurlinDistance, () => {
                             if (FirstPurlinDistance < 0) {
                                 FirstPurlinDistance = 0;
                             }
                             if (FirstPurlinDistance > LoadWidth) {
                                 FirstPurlinDistance = LoadWidth;
                             }
                         })
                         .AddAction(() => HeightOfAttic, () => {
                             if (HeightOfAttic < 0.2) {
                                 HeightOfAttic = 0.2;
                             }
                             if (HeightOfAttic > 5) {
                                 HeightOfAttic = 5;
                             }
                         })
                         .AddAction(() => Sk, () => {
                             // No error is shown for a low Sk value; it is raised straight to 500.
                             if (Sk < 500) {
                                 Sk = 500;
                             }
                         })
                         .TriggerActionOnProperty(propertyName);

            // Always returns null, so no property error reaches the view from here.
            return null;
        }

        /// <summary>
        /// Off for constant snow, which has a single page, and on the first page, Id 0.
        /// </summary>
        public bool PrevStepEnabled {
            get {
                if (SnowTypeLoading == SnowTypeLoading.ConstantSnow) {
                    return false;
                }
                if (CurrentNavigatorViewModel.Id == 0) {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Off for constant snow and on the last page, Id 3.
        /// </summary>
        public bool NextStepEnabled
        {
            get
            {
                if (SnowTypeLoading == SnowTypeLoading.ConstantSnow)
                {
                    return false;
                }
                if (CurrentNavigatorViewModel.Id == 3) {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the accidental result chosen by AccidentalDriftsDrawing, which may be null when
        /// that case was not calculated. Any other drawing value gives null.
        /// </summary>
        public SnowLoadResults SnowLoadResultsAcc {
            get {
                switch (AccidentalDriftsDrawing) {
                    case AccidentalDriftsDrawing.Acc1:
                         return SnowLoadResultsAcc_1;
                    case AccidentalDriftsDrawing.Acc2:
                         return SnowLoadResultsAcc_2;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Besides its own and the dependent visibility, a change re-raises every property.
        /// </summary>
        public bool IsSnowLoadAccidentalAvailable {
            get {
                return _IsSnowLoadAccidentalAvailable;
            }
            set {
                if (_IsSnowLoadAccidentalAvailable == value) {
                    return;
                }
                _IsSnowLoadAccidentalAvailable = value;
                RaisePropertyChanged(nameof(SnowTypeLoadingConstantInverse));
                RaisePropertyChanged();
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// A change re-raises every property, the same as the availability flag.
        /// </summary>
        public bool IsSnowLoadAccidentalAvailableEnabled
        {
            get
            {
                return _IsSnowLoadAccidentalAvailableEnabled;
            }
            set
            {
                if (_IsSnowLoadAccidentalAvailableEnabled == value) {
                    return;
                }

                _IsSnowLoadAccidentalAvailableEnabled = value;
                RaisePropertyChanged(nameof(IsSnowLoadAccidentalAvailableEnabled));
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// The accidental availability control appears only for the Cz and Pl country codes.
        /// </summary>
        public Visibility IsSnowLoadAccidentalAvailableVisibile {
            get {
                if (CountryCode == CountryCode.Cz || CountryCode == CountryCode.Pl) {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The altitude field appears only for the Sk and Pl country codes. In other countries
        /// Altitude still feeds UpdateSk with whatever value it holds.
        /// </summary>
        public Visibility AltitudeVisible {
            get {
                if (CountryCode == CountryCode.Sk || CountryCode == CountryCode.Pl) {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Page visibilities keyed by loading type: constant, and constant inverse, which also
        /// needs the availability flag.
        /// </summary>
        public Visibility SnowTypeLoadingConstant {
            get {
                if (SnowTypeLoading == SnowTypeLoading.ConstantSnow) {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        public Visibility SnowTypeLoadingConstantInverse {
            get {
                if (SnowTypeLoading != SnowTypeLoading.ConstantSnow && IsSnowLoadAccidentalAvailable) {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows the accidental constant-snow results only when constant snow has at least one
        /// accidental case on.
        /// </summary>
        public Visibility SnowTypeLoadingConstantAccidental {
            get
            {
                if (SnowTypeLoading == SnowTypeLoading.ConstantSnow ) {
                    if (IsSnowLoadAcc1 || IsSnowLoadAcc2) {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each of these shows the input group for a single loading type.
        /// </summary>
        public Visibility SnowTypeLoadingParalelSnow {
            get {
                if (SnowTypeLoading == SnowTypeLoading.ParallelSnow) {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility SnowTypeLoadingPerpendicularSnow {
            get {
                if (SnowTypeLoading == SnowTypeLoading.PerpendicularSnow)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each situation flag shows its own input group.
        /// </summary>
        public Visibility DiftsSituationConnectedBulding {
            get {
                if (DiftsSituation == DiftsSituation.ConnectedBulding) {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility DiftsSituationMultispanRoofs {
            get {
                if (DiftsSituation == DiftsSituation.MultispanRoofs) {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The attic inputs split by loading type. Both are hidden for constant snow even when the
        /// situation is attic.
        /// </summary>
        public Visibility DiftsSituationAtticPerpendicularSnow {
            get {
                if (DiftsSituation == DiftsSituation.Attic) {
                    if (SnowTypeLoading == SnowTypeLoading.PerpendicularSnow) {
                        return Visibility.Visible;
                    }
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility DiftsSituationAtticParallelSnow {
            get {
                if (DiftsSituation == DiftsSituation.Attic) {
                    if (SnowTypeLoading == SnowTypeLoading.ParallelSnow) {
                        return Visibility.Visible;
                    }
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hidden only for flat roofs.
        /// </summary>
        public Visibility RoofAngleVisibility {
            get {
                if (SelectedRoofType != RoofTypes.FlatRoof) {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Visible for Duopich only.
        /// </summary>
        public Visibility WidthOfStructure_b1_sVisibility {
            get {
                if (SelectedRoofType == RoofTypes.Duopich) {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Always visible.
        /// </summary>
        public Visibility SnowTypeAccidentalSnow
        {
            get
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Visible when case 2 is on with a Duopich attic shape. Under parallel snow
        /// OnPropertyChanged switches that shape away, so it shows in practice for other loadings.
        /// </summary>
        public Visibility IsSnowLoadAcc2_Saddle {
            get {
                if (IsSnowLoadAcc2) {
                    if (AtticShapeType == AtticShapeTypes.Duopich) {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }    

        /// <summary>
        /// Rebuilds or re-raises the scenes for the current situation and loading.
        /// Connected-building scenes are built here. Attic and multispan scenes only need raising,
        /// because their getters rebuild on every read.
        /// </summary>
        private void SnowDriftsDrawingChanged() {
            if (DiftsSituation == DiftsSituation.ConnectedBulding) {
                _ConnectedBuldingScene2D     = SceneLookup.GetConnectedScene(this);
                RaisePropertiesChanged(nameof(Scene2DConnectedBulding));
            } 
            if (DiftsSituation == DiftsSituation.Attic) {
                RaisePropertiesChanged(nameof(Scene2DAttic));     
            }
            if (DiftsSituation == DiftsSituation.MultispanRoofs) {
                RaisePropertiesChanged(nameof(Scene2DMultispanRoofs));
            }

            // Perpendicular snow draws the permanent case plus the case chosen by
            // AccidentalDriftsDrawing. The parallel and constant path draws all three cases.
            if (SnowTypeLoading == SnowTypeLoading.PerpendicularSnow) {
                _SnowDriftsScene2DP                  = SceneLookup.GetSnowDriftsScenePerpendicular(this, SnowCombinationType.Permanent);
                RaisePropertiesChanged( nameof(Scene2DSnowDriftsPerpendicular));
                if (AccidentalDriftsDrawing == AccidentalDriftsDrawing.Acc1) {
                    _SnowDriftsScene2DPAcc           = SceneLookup.GetSnowDriftsScenePerpendicular(this, SnowCombinationType.Accidental_1);
                    RaisePropertiesChanged(nameof(Scene2DSnowDriftsPerpendicularAcc));
                }
                if (AccidentalDriftsDrawing == AccidentalDriftsDrawing.Acc2) {
                    _SnowDriftsScene2DPAcc           = SceneLookup.GetSnowDriftsScenePerpendicular(this, SnowCombinationType.Accidental_2);
                    RaisePropertiesChanged( nameof(Scene2DSnowDriftsPerpendicularAcc));
                    return;
                }
            } else {
                _SnowDriftsScene2D        = SceneLookup.GetSnowDriftsScene(this, SnowCombinationType.Permanent);
                RaisePropertiesChanged(nameof(Scene2DSnowDrifts));
                _SnowDriftsScene2DAcc1    = SceneLookup.GetSnowDriftsScene(this, SnowCombinationType.Accidental_1);
                RaisePropertiesChanged(nameof(Scene2DSnowDriftsAcc1));
                _SnowDriftsScene2DAcc2    = SceneLookup.GetSnowDriftsScene(this, SnowCombinationType.Accidental_2);
                RaisePropertiesChanged(nameof(Scene2DSnowDriftsAcc2));
            }
        }


        /// <summary>
        /// Built once on first read and reused; the icon getters below do the same.
        /// </summary>
        public ConstantSnowScene2D Scene2DConstantSnow {
            get {
                if (_constantSnowScene == null) {
                    _constantSnowScene                  = new ConstantSnowScene2D();
                }
                return _constantSnowScene;
            }
        }

        public ParalellSnowScene2DIcon Scene2DParalellSnowIcon {
            get {
                if (_paralellSnowScene2D == null) {
                    _paralellSnowScene2D                = new ParalellSnowScene2DIcon();
                }
                return _paralellSnowScene2D;
            }
        }

        public PerpendicularSnowScene2DIcon PerpendicularSnowScene2DIcon {
            get {
                if (_PerpendicularSnowScene2D == null) {
                    _PerpendicularSnowScene2D           = new PerpendicularSnowScene2DIcon();
                }
                return _PerpendicularSnowScene2D;
            }
        }

        /// <summary>
        /// Returns the scene last built by SnowDriftsDrawingChanged. It stays null until a
        /// connected-building situation has been drawn.
        /// </summary>
        public ConnectedBuldingScene2D  Scene2DConnectedBulding {
            get {
                return _ConnectedBuldingScene2D;
            }   
        }

        /// <summary>
        /// Builds a new scene from the current state on every read, so raising the property is
        /// enough to redraw it.
        /// </summary>
        public AtticScene2D Scene2DAttic {
            get {
               _AtticScene2D                            = SceneLookup.GetAtticScene(this);
                return _AtticScene2D;
            }
        }

        public MultispanRoofsScene2D Scene2DMultispanRoofs {
            get {
               _MultispanRoofsScene2D                   = SceneLookup.GetMultispanRoofsScene(this);
                return _MultispanRoofsScene2D;
            }
        }

        /// <summary>
        /// Creates a new icon instance on every read.
        /// </summary>
        public ConnectedBuildingSnowScene2DIcon SceneConnectedBuildingSnow2DIcon {
            get {
                _ConnectedBuildingSnowScene2DIcon        = new ConnectedBuildingSnowScene2DIcon();
                return _ConnectedBuildingSnowScene2DIcon;
            }
        }

        public AtticSnowScene2DIcon AtticSnowScene2DIcon {
            get {
                _AtticSnowScene2DIcon                    = new AtticSnowScene2DIcon();
                return _AtticSnowScene2DIcon;
            }
        }

        public MultispanRoofsSnowScene2DIcon Scene2DMultispanRoofsSnowIcon {
            get {
                _MultispanRoofsSnowScene2DIcon           = new MultispanRoofsSnowScene2DIcon();
                return _MultispanRoofsSnowScene2DIcon;
            }
        }

        /// <summary>
        /// These return the scenes cached by SnowDriftsDrawingChanged. A perpendicular accidental
        /// scene keeps its last value when no case is drawn.
        /// </summary>
        public SnowDriftsScene2D Scene2DSnowDrifts { get { return _SnowDriftsScene2D;} }

        public SnowDriftsScene2D Scene2DSnowDriftsAcc1 { get { return _SnowDriftsScene2DAcc1; } }

        public SnowDriftsScene2D Scene2DSnowDriftsAcc2 { get { return _SnowDriftsScene2DAcc2; } }

        public SnowDriftsScene2DPerpendicular Scene2DSnowDriftsPerpendicular { get { return _SnowDriftsScene2DP; } }

        public SnowDriftsScene2DPerpendicular Scene2DSnowDriftsPerpendicularAcc { get { return _SnowDriftsScene2DPAcc ; } }

        /// <summary>
        /// The image path is built from the upper-cased country code with Load before the
        /// extension, as a relative resource URI.
        /// </summary>
        private void ShowWindMapCommandSk() {
            double imageScale = 1.0;
            Image img = new Image {
                Source = new BitmapImage(new Uri($"/Resources/Diagram/ClimaLoads/WindMap{CountryCode.ToString().ToUpper()}Load.png", UriKind.Relative)),
                ClipToBounds = true
            };
            // Each wheel notch adds or removes 0.2 of scale around the cursor. The scale lives in
            // the captured imageScale, so it accumulates: two notches up give 1.4, and one down
            // then gives 1.2.
            img.MouseWheel += delegate (object sender, MouseWheelEventArgs e) {
                var position = e.GetPosition(img);
                var matrix = Matrix.Identity;
                var scale = e.Delta <= 0 ? -0.2 : 0.2;
                imageScale += scale;
                matrix.ScaleAt(imageScale, imageScale, position.X, position.Y);
                img.RenderTransform = new MatrixTransform(matrix);
            };

            // Modal, with only an OK button.
            new DialogWindow(true, false) { Button = MessageBoxButton.OK, Content = img }.ShowDialog();
        }

        /// <summary>
        /// The same viewer as the one above, loading the country's map without the Load suffix.
        /// </summary>
        private void SetShowWindMapCommand() {
            double imageScale = 1.0;
            Image img = new Image{ Source = new BitmapImage(new Uri( $"/Resources/Diagram/ClimaLoads/WindMap{CountryCode.ToString().ToUpper()}.png", UriKind.Relative)),
                                                        ClipToBounds = true};
            img.MouseWheel += delegate (object sender, MouseWheelEventArgs e) {
                var position        = e.GetPosition(img);
                var matrix          = Matrix.Identity;
                var scale           = e.Delta <= 0 ? -0.2 : 0.2;
                imageScale          += scale;
                matrix.ScaleAt(imageScale, imageScale, position.X, position.Y);
                img.RenderTransform = new MatrixTransform(matrix);
            };

            new DialogWindow(true, false) { Button = MessageBoxButton.OK, Content = img }.ShowDialog();
          
        }

        /// <summary>
        /// Selects the case a calculation or scene is built for: the permanent case or one of the
        /// two accidental ones.
        /// </summary>
        public enum SnowCombinationType {
            Permanent = 0,
            Accidental_1 = 1,
            Accidental_2 = 2,
        }

    }
}
