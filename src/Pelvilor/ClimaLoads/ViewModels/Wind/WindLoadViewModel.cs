/*
 * Declares the instance state of a partial wind-load view model that derives from
 * ModuleViewModel<WindLoad> and implements IDialogWindowViewModel. The fields fall into groups:
 * view and selection flags, wind calculation objects, WPF Canvas drawing layers, and numeric
 * inputs and results held as doubles. No code runs here, so every field starts at its type's
 * default (false, zero or null) until something assigns it. Only the logger is readonly, and
 * DeltaLength is the one protected member.
 */
using PrideZa.Diagnostics;
using Pelvilor.CalcController.Wind;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class WindLoadViewModel : ModuleViewModel<WindLoad>, IDialogWindowViewModel
    {
        /// <summary>
        /// Because it is readonly, it can be set only in a field initializer or a constructor,
        /// while every other field here can be reassigned at any time.
        /// </summary>
        private readonly IIdeaLogger logger;
        /// <summary>
        /// Typed as IList, so any list implementation can be supplied, and navigatorItem below is a
        /// separate single reference that this declaration does not tie to the list.
        /// </summary>
        private IList<NavigatorItemViewModel> navigatorItems;
        private NavigatorItemViewModel navigatorItem;
        private bool highlightErrors;
        private ViewState viewState;
        private bool isDirty;
        private bool isWindowShown;
        private bool isRoofTypeChanged;
        private bool isTerrainChanged;
        private bool isRegionChanged;
        private bool isShelterEnabled;
        private bool isOverhangEnabled;
        private bool isAticEnabled;
        private bool isGutterEnabled;
        /// <summary>
        /// These five roof-shape flags are independent bools, so nothing in the declarations stops
        /// more than one of them from being true at once.
        /// </summary>
        private bool isSaddleRoof;
        private bool isFlatRoof;
        private bool isRackRoof;
        private bool isCountertop;
        private bool isArchedRoof;
        /// <summary>
        /// The terrain and region item lists start as null rather than empty, so reading them
        /// before they are assigned needs a null check.
        /// </summary>
        private List<ListItemData> terrainItems;
        private List<ListItemData> regionItems;

        //Wind buildings
        public WindCalcBase Calc;
        /// <summary>
        /// These are public fields, not properties, so assigning one runs no code and raises no
        /// change notification or validation.
        /// </summary>
        public WindCalcBase CalcWall;
        public WindCalcRackRoof WindCalcRackRoof;
        public WindCalcSaddleRoof WindCalcSaddleRoof;
        public WindCalcCountertop WindCalcCountertop;
        public WindCalcSaddleShed WindCalcSaddleShed;
        public WindCalcArchedRoof WindCalcArchedRoof;
        public WindCalcRoofTypes windCalcRoofTypes;
        /// <summary>
        /// Unlike the public calculators above, the attic and gutter-overhang calculators are
        /// private and can be reached only from within this class.
        /// </summary>
        private WindCalcAtic aticCalc;
        private WindCalcGrutterOverhang grutterOverhangCalc;
        /// <summary>
        /// As a public double, it starts at 0 and any caller can overwrite it directly.
        /// </summary>
        public double aticTotalHeight;
        //Building layers
        private Canvas canvasModel;
        /// <summary>
        /// Each layer is a WPF Canvas, which places its children at absolute coordinates, and every
        /// one of them is null until a Canvas is assigned.
        /// </summary>
        private Canvas canvasModelRotate;
        private Canvas canvasModelCpi;
        private Canvas canvasModelRotateCpi;
        private Canvas canvasModelW10;
        private Canvas archedRoofCanvas;
        private Canvas atticCanvas;
        private Canvas canvasModelRotateWall;
        private Canvas canvasModelWallCpi;
        private Canvas canvasModelRotateWallCpi;
        private Canvas canvasModelWallW10;
        private Canvas canvasModelWallRotateW10;
        private Canvas canvasRoofSmallModelWithDimension;
        /// <summary>
        /// This is the only string among the drawing layers, and like the Canvas beside it, it
        /// starts null.
        /// </summary>
        private string canvasRoofSmallModelWithDimensionTitle;
        private Canvas canvasRoofFloorplan;
        private Canvas canvasRoofFloorplanRotate;
        private Canvas canvasGrutterOverHangFloorplan;
        private Canvas canvasGrutterOverHangFloorplanBackSide;
        private Canvas canvasGrutterOverHang;
        private Canvas canvasAtic;
        private Canvas canvasSelectedAtic;
        private Canvas canvasAticPlan;
        private Canvas canvasEvlatraLongitudinalPlan;
        private Canvas canvasEvlatraZoneModel1;
        private Canvas canvasEvlatraCrossPlan;
        private Canvas canvasEvlatraZoneModel2;
        private Canvas arrowCanvas;
        private Canvas canvasEvlatraWallZoneModel1;
        private Canvas canvasEvlatraWallCrossPlan;
        private Canvas canvasEvlatraWallZoneModel2;

        /// <summary>
        /// As a const, the value is fixed at compile time and cannot change at run time, and being
        /// protected lets derived view models read it.
        /// </summary>
        protected const double DeltaLength = 0.001;
        private bool applyFlag;
        private IProjectItem projectItem;
        private int selectedIndex;
        private double basicWindSpeed;
        private double roofPitch;
        private double wallHeight;
        private double eaveHeight;
        private double ridgeHeight;
        private double buildingLength;
        private double buildingWidth;
        private double spanLength;
        private double overhangLength;
        private double shelterFactor;
        private TypeTerrain terrainType;
        private RadioButtonsRoofType roofTypeSelection;
        private RadioButtonsMultiSpanRoof multiSpanSelection;
        private bool isMultiSpan;
        private bool isTerrainCategoryVisible;
        private bool isRoofPitchVisible;
        private Terrain currentTerrain;
        private double terrainFactor;
        private double regionFactor;
        private double directionFactor;
        private double topographyFactor;
        private double gustFactor;
        private double peakPressure;
        private double internalPressure;
        private double externalPressure;
        private double netPressure;
        private double dynamicPressure;
        private double velocityPressure;
        private double turbulenceFactor;
        private double exposureFactor;
        private double firstSpanCoefficient;
        private double secondSpanCoefficient;
        private double thirdSpanCoefficient;
        private double pressureCoefficientA;
        private double pressureCoefficientB;
        private double pressureCoefficientC;
        private double pressureCoefficientD;
        private double zoneAreaFactor;
        private double zoneWidth;
        private double zoneLength;
        private double zoneHeight;
        private double windwardCoefficient;
        private double leewardCoefficient;
        private double sideCoefficient;
        private double roofCoefficient;
        private double frictionCoefficient;
        private double correctionFactor;
        private double shapeFactor;
        private double sizeFactor;
        /// <summary>
        /// Keyed by TypeRegion, so it holds at most one WLTRegionResult for each region value, and
        /// it stays null until a dictionary is assigned.
        /// </summary>
        private Dictionary<TypeRegion, WLTRegionResult> regionResults;
        private double altitudeFactor;
        private double topographicFactor;
        private double densityFactor;
        private double gustResponseFactor;
        private double dynamicResponseFactor;
        private double terrainRoughness;
        private double shelterFactorResult;
        private RadioButtonShelterSettings shelterSelection;
        /// <summary>
        /// overhangSelection and gutterOverhangSelection share the type RadioButtonsOverhang but
        /// are separate fields, so setting one leaves the other unchanged.
        /// </summary>
        private RadioButtonsOverhang overhangSelection;
        private RadioButtonsOverhang gutterOverhangSelection;
        private double gutterOverhangLength;
        private GrutterOverhangResult gutterOverhangResult;
        private RadioButtonsAtic atticSelection;
        private double atticHeight;
        private double atticWidth;
        private double atticLength;
        private double atticPitch;
        private EvlatraResult evlatraOutput;
        /// <summary>
        /// zoneType and zoneTypeSecondary are two independent ZoneTypes values.
        /// </summary>
        private ZoneTypes zoneType;
        private ZoneTypes zoneTypeSecondary;
        private RadioButtonZoneData zoneSelection;
        private bool isZoneVisible;
        private bool isShelterVisible;
        private bool isOverhangVisible;
        private bool isAticVisible;
        private bool isGutterVisible;
        private bool isCalculated;
        private bool isValid;
        private bool isExported;
        private BuildingGroup buildingGroup;
        private double buildingGroupUserValue;
        private MeteorologicalParameter meteorologicalParameter;
        private BuildingClass buildingClass;
        private bool isOpenBuilding;
        /// <summary>
        /// Roof, gable and wall each have their own factor, velocity and pressure fields, so a
        /// value stored for one element is never shared with another through these fields.
        /// </summary>
        private double factorS20Roof;
        private double factorS290Roof;
        private double eaveOverhang;
        private double charakteristicVelocityVk0Roof;
        private double charakteristicVelocityVk90Roof;
        private double dynamicWindPressureq0Roof;
        private double dynamicWindPressureq90Roof;
        private double factorS20Gable;
        private double factorS290Gable;
        private double factorS3Gable;
        private double charakteristicVelocityVk0Gable;
        private double charakteristicVelocityVk90Gable;
        private double dynamicWindPressureq0Gable;
        private double dragCoefficient;
        private double factorS20Wall;
        private double factorS290Wall;
        private double factorS3Wall;
        private double charakteristicVelocityVk0Wall;
        private double charakteristicVelocityVk90Wall;
        private double dynamicWindPressureq0Wall;
        private double dynamicWindPressureq90Wall;
        private bool isDynamicAnalysis;
        private string projectNote;
        /// <summary>
        /// projectNote and windModel are references, so both stay null, not empty, until they are
        /// assigned.
        /// </summary>
        private WindModelBR windModel;
    }
}
