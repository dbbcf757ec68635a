using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelvilor.CalcController.Wind;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.DataModel.ScriptLogging;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    /// <summary>
    /// Members of the wind (EN) view model that its pieces use and no piece holds: the screen's
    /// inputs, canvases and results as notifying properties, and the helpers of the roof-type switch.
    /// </summary>
    public partial class WindLoadViewModel
    {
        private ref double angleAlpha => ref windwardCoefficient;
        private ref double angleAlpha1 => ref leewardCoefficient;
        private ref double angleAlpha2 => ref sideCoefficient;
        private ref double aticPressureA => ref atticHeight;
        private ref double aticPressureB => ref atticWidth;
        private ref double aticPressureC => ref atticLength;
        private ref double aticPressureD => ref atticPitch;
        private ref double cpiInternalPressure => ref shapeFactor;
        private ref double cpiInternalSuction => ref sizeFactor;
        private ref double cpiWallInternalPressure => ref densityFactor;
        private ref double cpiWallInternalSuction => ref gustResponseFactor;
        private ref EvlatraResult evlatra => ref evlatraOutput;
        private ref GrutterOverhangResult grutterOverhang => ref gutterOverhangResult;
        private ref double heightArc => ref roofCoefficient;
        private ref double heightAtic => ref zoneHeight;
        private ref double heightH1 => ref dynamicResponseFactor;
        private ref double heightH2 => ref terrainRoughness;
        private ref double heightWallToArc => ref correctionFactor;
        private ref double lengthB => ref zoneLength;
        private ref double lengthOverhang => ref gutterOverhangLength;
        private ref double lengthWallB => ref topographicFactor;
        private ref double maximumDynamicPressureAtic => ref pressureCoefficientD;
        private ref double maximumDynamicPressureAticWall => ref zoneAreaFactor;
        private ref double maximumDynamicPressureRoof => ref pressureCoefficientA;
        private ref double maximumDynamicPressureShield => ref pressureCoefficientC;
        private ref double maximumDynamicPressureWall => ref pressureCoefficientB;
        private ref double phi => ref shelterFactorResult;
        private ref bool printRoofCpe => ref isZoneVisible;
        private ref bool printRoofCpi => ref isShelterVisible;
        private ref bool printRoofW10 => ref isOverhangVisible;
        private ref double radiusArc => ref frictionCoefficient;
        private ref Dictionary<TypeRegion, WLTRegionResult> regionResults2 => ref regionResults;
        private ref RadioButtonsAtic selectedAtic => ref atticSelection;
        private ref RadioButtonsOverhang selectedRoofOverhang => ref overhangSelection;
        private ref RadioButtonsOverhang selectedWallOverhang => ref gutterOverhangSelection;
        private ref ZoneTypes selectedZoneCross => ref zoneTypeSecondary;
        private ref ZoneTypes selectedZoneLongitudinal => ref zoneType;
        private ref RadioButtonShelterSettings shelterSettings => ref shelterSelection;
        private ref double wideD => ref zoneWidth;
        private ref double wideWallD => ref altitudeFactor;
        private ref RadioButtonZoneData zoneData => ref zoneSelection;
        private bool addedHeightToAtic;
        public bool AddedHeightToAtic { get => addedHeightToAtic; set => Set(ref addedHeightToAtic, value); }
        private bool addedHeightToStructure;
        public bool AddedHeightToStructure { get => addedHeightToStructure; set => Set(ref addedHeightToStructure, value); }
        private double alfaGrad;
        public double AlfaGrad { get => alfaGrad; set => Set(ref alfaGrad, value); }
        private bool allowCpeEdit;
        public bool AllowCpeEdit { get => allowCpeEdit; set => Set(ref allowCpeEdit, value); }
        private bool allowWindCoefficientEdit;
        public bool AllowWindCoefficientEdit { get => allowWindCoefficientEdit; set => Set(ref allowWindCoefficientEdit, value); }
        private bool allowWsupEdit;
        public bool AllowWsupEdit { get => allowWsupEdit; set => Set(ref allowWsupEdit, value); }
        private double angleConversionFactor;
        public double AngleConversionFactor { get => angleConversionFactor; set => Set(ref angleConversionFactor, value); }
        private bool arbitraryZoneLongitudinalsButtonEnabled;
        public bool ArbitraryZoneLongitudinalsButtonEnabled { get => arbitraryZoneLongitudinalsButtonEnabled; set => Set(ref arbitraryZoneLongitudinalsButtonEnabled, value); }
        private double aticHeight;
        public double AticHeight { get => aticHeight; set => Set(ref aticHeight, value); }
        private double aticHight;
        public double AticHight { get => aticHight; set => Set(ref aticHight, value); }
        private double aticWith;
        public double AticWith { get => aticWith; set => Set(ref aticWith, value); }
        private double beamEavesHeight;
        public double BeamEavesHeight { get => beamEavesHeight; set => Set(ref beamEavesHeight, value); }
        private double beamEavesHeight1;
        public double BeamEavesHeight1 { get => beamEavesHeight1; set => Set(ref beamEavesHeight1, value); }
        private double bottomBeamEavesHeight;
        public double BottomBeamEavesHeight { get => bottomBeamEavesHeight; set => Set(ref bottomBeamEavesHeight, value); }
        private double bottomBeamEavesHeight1;
        public double BottomBeamEavesHeight1 { get => bottomBeamEavesHeight1; set => Set(ref bottomBeamEavesHeight1, value); }
        private double bottomBeamEavesHeight2;
        public double BottomBeamEavesHeight2 { get => bottomBeamEavesHeight2; set => Set(ref bottomBeamEavesHeight2, value); }
        private double bottomBeamEavesHeight3;
        public double BottomBeamEavesHeight3 { get => bottomBeamEavesHeight3; set => Set(ref bottomBeamEavesHeight3, value); }
        private double calculatedRefHeightWall;
        public double CalculatedRefHeightWall { get => calculatedRefHeightWall; set => Set(ref calculatedRefHeightWall, value); }
        private Canvas canvasBuildingFromSide;
        public Canvas CanvasBuildingFromSide { get => canvasBuildingFromSide; set => Set(ref canvasBuildingFromSide, value); }
        private Canvas canvasBuildingLongitudinalFromSide;
        public Canvas CanvasBuildingLongitudinalFromSide { get => canvasBuildingLongitudinalFromSide; set => Set(ref canvasBuildingLongitudinalFromSide, value); }
        private Canvas canvasEvlatra;
        public Canvas CanvasEvlatra { get => canvasEvlatra; set => Set(ref canvasEvlatra, value); }
        private Canvas canvasEvlatraCross;
        public Canvas CanvasEvlatraCross { get => canvasEvlatraCross; set => Set(ref canvasEvlatraCross, value); }
        private Canvas canvasEvlatraWall;
        public Canvas CanvasEvlatraWall { get => canvasEvlatraWall; set => Set(ref canvasEvlatraWall, value); }
        private Canvas canvasEvlatraWallCross;
        public Canvas CanvasEvlatraWallCross { get => canvasEvlatraWallCross; set => Set(ref canvasEvlatraWallCross, value); }
        private Canvas canvasGutterOverhang;
        public Canvas CanvasGutterOverhang { get => canvasGutterOverhang; set => Set(ref canvasGutterOverhang, value); }
        private Canvas canvasGutterOverhangBack;
        public Canvas CanvasGutterOverhangBack { get => canvasGutterOverhangBack; set => Set(ref canvasGutterOverhangBack, value); }
        private Canvas canvasGutterOverhangFront;
        public Canvas CanvasGutterOverhangFront { get => canvasGutterOverhangFront; set => Set(ref canvasGutterOverhangFront, value); }
        private Canvas canvasRoofFloorplanWind;
        public Canvas CanvasRoofFloorplanWind { get => canvasRoofFloorplanWind; set => Set(ref canvasRoofFloorplanWind, value); }
        private Canvas canvasRoofFloorplanWind1;
        public Canvas CanvasRoofFloorplanWind1 { get => canvasRoofFloorplanWind1; set => Set(ref canvasRoofFloorplanWind1, value); }
        private Canvas canvasRoofFloorplanWind10;
        public Canvas CanvasRoofFloorplanWind10 { get => canvasRoofFloorplanWind10; set => Set(ref canvasRoofFloorplanWind10, value); }
        private Canvas canvasRoofFloorplanWind11;
        public Canvas CanvasRoofFloorplanWind11 { get => canvasRoofFloorplanWind11; set => Set(ref canvasRoofFloorplanWind11, value); }
        private Canvas canvasRoofFloorplanWind12;
        public Canvas CanvasRoofFloorplanWind12 { get => canvasRoofFloorplanWind12; set => Set(ref canvasRoofFloorplanWind12, value); }
        private Canvas canvasRoofFloorplanWind13;
        public Canvas CanvasRoofFloorplanWind13 { get => canvasRoofFloorplanWind13; set => Set(ref canvasRoofFloorplanWind13, value); }
        private Canvas canvasRoofFloorplanWind2;
        public Canvas CanvasRoofFloorplanWind2 { get => canvasRoofFloorplanWind2; set => Set(ref canvasRoofFloorplanWind2, value); }
        private Canvas canvasRoofFloorplanWind3;
        public Canvas CanvasRoofFloorplanWind3 { get => canvasRoofFloorplanWind3; set => Set(ref canvasRoofFloorplanWind3, value); }
        private Canvas canvasRoofFloorplanWind4;
        public Canvas CanvasRoofFloorplanWind4 { get => canvasRoofFloorplanWind4; set => Set(ref canvasRoofFloorplanWind4, value); }
        private Canvas canvasRoofFloorplanWind5;
        public Canvas CanvasRoofFloorplanWind5 { get => canvasRoofFloorplanWind5; set => Set(ref canvasRoofFloorplanWind5, value); }
        private Canvas canvasRoofFloorplanWind6;
        public Canvas CanvasRoofFloorplanWind6 { get => canvasRoofFloorplanWind6; set => Set(ref canvasRoofFloorplanWind6, value); }
        private Canvas canvasRoofFloorplanWind7;
        public Canvas CanvasRoofFloorplanWind7 { get => canvasRoofFloorplanWind7; set => Set(ref canvasRoofFloorplanWind7, value); }
        private Canvas canvasRoofFloorplanWind8;
        public Canvas CanvasRoofFloorplanWind8 { get => canvasRoofFloorplanWind8; set => Set(ref canvasRoofFloorplanWind8, value); }
        private Canvas canvasRoofFloorplanWind9;
        public Canvas CanvasRoofFloorplanWind9 { get => canvasRoofFloorplanWind9; set => Set(ref canvasRoofFloorplanWind9, value); }
        private Canvas canvasRoofFloorplanWindContent;
        public Canvas CanvasRoofFloorplanWindContent { get => canvasRoofFloorplanWindContent; set => Set(ref canvasRoofFloorplanWindContent, value); }
        private Canvas canvasRoofFloorplanWindRotateContent;
        public Canvas CanvasRoofFloorplanWindRotateContent { get => canvasRoofFloorplanWindRotateContent; set => Set(ref canvasRoofFloorplanWindRotateContent, value); }
        private Canvas canvasSouhrnZat;
        public Canvas CanvasSouhrnZat { get => canvasSouhrnZat; set => Set(ref canvasSouhrnZat, value); }
        private Canvas canvasWindResultCpeWall;
        public Canvas CanvasWindResultCpeWall { get => canvasWindResultCpeWall; set => Set(ref canvasWindResultCpeWall, value); }
        private Canvas canvasWindResultCpi10;
        public Canvas CanvasWindResultCpi10 { get => canvasWindResultCpi10; set => Set(ref canvasWindResultCpi10, value); }
        private Canvas canvasWindResultCpiWall;
        public Canvas CanvasWindResultCpiWall { get => canvasWindResultCpiWall; set => Set(ref canvasWindResultCpiWall, value); }
        private Canvas canvasWindResultRCpeWall;
        public Canvas CanvasWindResultRCpeWall { get => canvasWindResultRCpeWall; set => Set(ref canvasWindResultRCpeWall, value); }
        private Canvas canvasWindResultRCpi10;
        public Canvas CanvasWindResultRCpi10 { get => canvasWindResultRCpi10; set => Set(ref canvasWindResultRCpi10, value); }
        private Canvas canvasWindResultRCpiWall;
        public Canvas CanvasWindResultRCpiWall { get => canvasWindResultRCpiWall; set => Set(ref canvasWindResultRCpiWall, value); }
        private Canvas canvasWindResultRW10;
        public Canvas CanvasWindResultRW10 { get => canvasWindResultRW10; set => Set(ref canvasWindResultRW10, value); }
        private Canvas canvasWindResultRW10Wall;
        public Canvas CanvasWindResultRW10Wall { get => canvasWindResultRW10Wall; set => Set(ref canvasWindResultRW10Wall, value); }
        private Canvas canvasWindResultW10;
        public Canvas CanvasWindResultW10 { get => canvasWindResultW10; set => Set(ref canvasWindResultW10, value); }
        private Canvas canvasWindResultW10Wall;
        public Canvas CanvasWindResultW10Wall { get => canvasWindResultW10Wall; set => Set(ref canvasWindResultW10Wall, value); }
        private Canvas canvasZone;
        public Canvas CanvasZone { get => canvasZone; set => Set(ref canvasZone, value); }
        private Canvas canvasZoneCross;
        public Canvas CanvasZoneCross { get => canvasZoneCross; set => Set(ref canvasZoneCross, value); }
        private double cpeRoof;
        public double CpeRoof { get => cpeRoof; set => Set(ref cpeRoof, value); }
        private bool crossWindCheck;
        public bool CrossWindCheck { get => crossWindCheck; set => Set(ref crossWindCheck, value); }
        private object currentNavigatorViewModelPage;
        public object CurrentNavigatorViewModelPage { get => currentNavigatorViewModelPage; set => Set(ref currentNavigatorViewModelPage, value); }
        private double depth;
        public double Depth { get => depth; set => Set(ref depth, value); }
        private bool dialogResult;
        public bool DialogResult { get => dialogResult; set => Set(ref dialogResult, value); }
        private double eavesHeight;
        public double EavesHeight { get => eavesHeight; set => Set(ref eavesHeight, value); }
        private ZoneTypes eaveZone;
        public ZoneTypes EaveZone { get => eaveZone; set => Set(ref eaveZone, value); }
        private ZoneTypes eaveZoneCross;
        public ZoneTypes EaveZoneCross { get => eaveZoneCross; set => Set(ref eaveZoneCross, value); }
        private ZoneTypes eaveZoneShape;
        public ZoneTypes EaveZoneShape { get => eaveZoneShape; set => Set(ref eaveZoneShape, value); }
        private ZoneTypes eaveZoneShapeCross;
        public ZoneTypes EaveZoneShapeCross { get => eaveZoneShapeCross; set => Set(ref eaveZoneShapeCross, value); }
        private double edgeRidgeBeltWidth;
        public double EdgeRidgeBeltWidth { get => edgeRidgeBeltWidth; set => Set(ref edgeRidgeBeltWidth, value); }
        private RadioButtonZoneData externalPressureMethod;
        public RadioButtonZoneData ExternalPressureMethod { get => externalPressureMethod; set => Set(ref externalPressureMethod, value); }
        private double fixingHeight;
        public double FixingHeight { get => fixingHeight; set => Set(ref fixingHeight, value); }
        private Canvas flatRoofWithDimension;
        public Canvas FlatRoofWithDimension { get => flatRoofWithDimension; set => Set(ref flatRoofWithDimension, value); }
        private Canvas floorPlan;
        public Canvas FloorPlan { get => floorPlan; set => Set(ref floorPlan, value); }
        private Canvas floorPlanCross;
        public Canvas FloorPlanCross { get => floorPlanCross; set => Set(ref floorPlanCross, value); }
        private int floorPlanCrossWindZcp;
        public int FloorPlanCrossWindZcp { get => floorPlanCrossWindZcp; set => Set(ref floorPlanCrossWindZcp, value); }
        private int floorPlanCrossWindZw;
        public int FloorPlanCrossWindZw { get => floorPlanCrossWindZw; set => Set(ref floorPlanCrossWindZw, value); }
        private int floorPlanLongitudinalWindZcp;
        public int FloorPlanLongitudinalWindZcp { get => floorPlanLongitudinalWindZcp; set => Set(ref floorPlanLongitudinalWindZcp, value); }
        private int floorPlanLongitudinalWindZw;
        public int FloorPlanLongitudinalWindZw { get => floorPlanLongitudinalWindZw; set => Set(ref floorPlanLongitudinalWindZw, value); }
        private double frictionForce;
        public double FrictionForce { get => frictionForce; set => Set(ref frictionForce, value); }
        private bool gutterResultCheck;
        public bool GutterResultCheck { get => gutterResultCheck; set => Set(ref gutterResultCheck, value); }
        private bool hasErrorFloorPlanGutterOverhangWith;
        public bool HasErrorFloorPlanGutterOverhangWith { get => hasErrorFloorPlanGutterOverhangWith; set => Set(ref hasErrorFloorPlanGutterOverhangWith, value); }
        private bool hasGutterSelectWall;
        public bool HasGutterSelectWall { get => hasGutterSelectWall; set => Set(ref hasGutterSelectWall, value); }
        private double height;
        public double Height { get => height; set => Set(ref height, value); }
        private double height10;
        public double Height10 { get => height10; set => Set(ref height10, value); }
        private double heightToDepth;
        public double HeightToDepth { get => heightToDepth; set => Set(ref heightToDepth, value); }
        private RadioButtonZoneData indexNavigator;
        public RadioButtonZoneData IndexNavigator { get => indexNavigator; set => Set(ref indexNavigator, value); }
        private bool isChecked;
        public bool IsChecked { get => isChecked; set => Set(ref isChecked, value); }
        private bool isChecked2;
        public bool IsChecked2 { get => isChecked2; set => Set(ref isChecked2, value); }
        private bool isChecked5;
        public bool IsChecked5 { get => isChecked5; set => Set(ref isChecked5, value); }
        private bool isChecked7;
        public bool IsChecked7 { get => isChecked7; set => Set(ref isChecked7, value); }
        private bool isCheckedDragForce;
        public bool IsCheckedDragForce { get => isCheckedDragForce; set => Set(ref isCheckedDragForce, value); }
        private bool isCheckedOne;
        public bool IsCheckedOne { get => isCheckedOne; set => Set(ref isCheckedOne, value); }
        private bool isCheckedThree;
        public bool IsCheckedThree { get => isCheckedThree; set => Set(ref isCheckedThree, value); }
        private bool isCheckedTwo;
        public bool IsCheckedTwo { get => isCheckedTwo; set => Set(ref isCheckedTwo, value); }
        private bool isCheckedWallHorizontal;
        public bool IsCheckedWallHorizontal { get => isCheckedWallHorizontal; set => Set(ref isCheckedWallHorizontal, value); }
        private bool isCheckedWallNegative;
        public bool IsCheckedWallNegative { get => isCheckedWallNegative; set => Set(ref isCheckedWallNegative, value); }
        private bool isCheckedWallPositive;
        public bool IsCheckedWallPositive { get => isCheckedWallPositive; set => Set(ref isCheckedWallPositive, value); }
        private bool isComplete;
        public bool IsComplete { get => isComplete; set => Set(ref isComplete, value); }
        private bool isFrictionForce;
        public bool IsFrictionForce { get => isFrictionForce; set => Set(ref isFrictionForce, value); }
        private bool isHeightToAticVisible;
        public bool IsHeightToAticVisible { get => isHeightToAticVisible; set => Set(ref isHeightToAticVisible, value); }
        private bool isHeightToStructureVisible;
        public bool IsHeightToStructureVisible { get => isHeightToStructureVisible; set => Set(ref isHeightToStructureVisible, value); }
        private bool isHeightToVisible;
        public bool IsHeightToVisible { get => isHeightToVisible; set => Set(ref isHeightToVisible, value); }
        private bool longitudinalWindCheck;
        public bool LongitudinalWindCheck { get => longitudinalWindCheck; set => Set(ref longitudinalWindCheck, value); }
        private bool menuEnabled;
        public bool MenuEnabled { get => menuEnabled; set => Set(ref menuEnabled, value); }
        private Canvas modelEVLATRACrossWallWind;
        public Canvas ModelEVLATRACrossWallWind { get => modelEVLATRACrossWallWind; set => Set(ref modelEVLATRACrossWallWind, value); }
        private Canvas modelEVLATRACrossWind;
        public Canvas ModelEVLATRACrossWind { get => modelEVLATRACrossWind; set => Set(ref modelEVLATRACrossWind, value); }
        private Canvas modelEVLATRALongitudinalWallWind;
        public Canvas ModelEVLATRALongitudinalWallWind { get => modelEVLATRALongitudinalWallWind; set => Set(ref modelEVLATRALongitudinalWallWind, value); }
        private Canvas modelEVLATRALongitudinalWind;
        public Canvas ModelEVLATRALongitudinalWind { get => modelEVLATRALongitudinalWind; set => Set(ref modelEVLATRALongitudinalWind, value); }
        private ICommand navigationCommand;
        public ICommand NavigationCommand { get => navigationCommand; set => Set(ref navigationCommand, value); }
        private ObservableCollection<NavigatorItemViewModel> navigator;
        public ObservableCollection<NavigatorItemViewModel> Navigator { get => navigator; set => Set(ref navigator, value); }
        private ICommand nextPrevStepCommand;
        public ICommand NextPrevStepCommand { get => nextPrevStepCommand; set => Set(ref nextPrevStepCommand, value); }
        private double overhangDepth;
        public double OverhangDepth { get => overhangDepth; set => Set(ref overhangDepth, value); }
        private double overhangHeight;
        public double OverhangHeight { get => overhangHeight; set => Set(ref overhangHeight, value); }
        private double overhangHeight1;
        public double OverhangHeight1 { get => overhangHeight1; set => Set(ref overhangHeight1, value); }
        private RadioButtonsOverhang overhangType;
        public RadioButtonsOverhang OverhangType { get => overhangType; set => Set(ref overhangType, value); }
        private double overhangWith;
        public double OverhangWith { get => overhangWith; set => Set(ref overhangWith, value); }
        private RadioButtonsOverhang overhangWithIndex;
        public RadioButtonsOverhang OverhangWithIndex { get => overhangWithIndex; set => Set(ref overhangWithIndex, value); }
        private double pitch;
        public double Pitch { get => pitch; set => Set(ref pitch, value); }
        private double pitch1;
        public double Pitch1 { get => pitch1; set => Set(ref pitch1, value); }
        private double pitch2;
        public double Pitch2 { get => pitch2; set => Set(ref pitch2, value); }
        private double pitch3;
        public double Pitch3 { get => pitch3; set => Set(ref pitch3, value); }
        private double pitch4;
        public double Pitch4 { get => pitch4; set => Set(ref pitch4, value); }
        private double pitch5;
        public double Pitch5 { get => pitch5; set => Set(ref pitch5, value); }
        private double pitch6;
        public double Pitch6 { get => pitch6; set => Set(ref pitch6, value); }
        private double pitch7;
        public double Pitch7 { get => pitch7; set => Set(ref pitch7, value); }
        private bool radioButtonsEaves;
        public bool RadioButtonsEaves { get => radioButtonsEaves; set => Set(ref radioButtonsEaves, value); }
        private bool radioButtonsRidge;
        public bool RadioButtonsRidge { get => radioButtonsRidge; set => Set(ref radioButtonsRidge, value); }
        private RadioButtonsMultiSpanRoof radioButtonsSpan;
        public RadioButtonsMultiSpanRoof RadioButtonsSpan { get => radioButtonsSpan; set => Set(ref radioButtonsSpan, value); }
        private RadioButtonZoneData radioButtonZoneDataCheck;
        public RadioButtonZoneData RadioButtonZoneDataCheck { get => radioButtonZoneDataCheck; set => Set(ref radioButtonZoneDataCheck, value); }
        private double rectWidth;
        public double RectWidth { get => rectWidth; set => Set(ref rectWidth, value); }
        private double rectWidthCross;
        public double RectWidthCross { get => rectWidthCross; set => Set(ref rectWidthCross, value); }
        private double referenceCoefficient;
        public double ReferenceCoefficient { get => referenceCoefficient; set => Set(ref referenceCoefficient, value); }
        private Dictionary<TypeRegion, WLTRegionResult> resultMap;
        public Dictionary<TypeRegion, WLTRegionResult> ResultMap { get => resultMap; set => Set(ref resultMap, value); }
        public double RidgeHeight { get; set; }
        private double roof10;
        public double Roof10 { get => roof10; set => Set(ref roof10, value); }
        private double roofSlopeDegree;
        public double RoofSlopeDegree { get => roofSlopeDegree; set => Set(ref roofSlopeDegree, value); }
        private double roofSlopePercentage;
        public double RoofSlopePercentage { get => roofSlopePercentage; set => Set(ref roofSlopePercentage, value); }
        private double roofTilt;
        public double RoofTilt { get => roofTilt; set => Set(ref roofTilt, value); }
        private List<ListItemData> selectBoxItems;
        public List<ListItemData> SelectBoxItems { get => selectBoxItems; set => Set(ref selectBoxItems, value); }
        private List<ListItemData> selectBoxLongitudinalItems;
        public List<ListItemData> SelectBoxLongitudinalItems { get => selectBoxLongitudinalItems; set => Set(ref selectBoxLongitudinalItems, value); }
        private int selectedTabIndex;
        public int SelectedTabIndex { get => selectedTabIndex; set => Set(ref selectedTabIndex, value); }
        private Canvas showZone;
        public Canvas ShowZone { get => showZone; set => Set(ref showZone, value); }
        private Canvas showZoneCross;
        public Canvas ShowZoneCross { get => showZoneCross; set => Set(ref showZoneCross, value); }
        private bool showZoneCrossGrid;
        public bool ShowZoneCrossGrid { get => showZoneCrossGrid; set => Set(ref showZoneCrossGrid, value); }
        private Canvas smallLoadView;
        public Canvas SmallLoadView { get => smallLoadView; set => Set(ref smallLoadView, value); }
        private Canvas smallLoadViewRotate;
        public Canvas SmallLoadViewRotate { get => smallLoadViewRotate; set => Set(ref smallLoadViewRotate, value); }
        private Canvas smallModel;
        public Canvas SmallModel { get => smallModel; set => Set(ref smallModel, value); }
        private string smallModelDescription;
        public string SmallModelDescription { get => smallModelDescription; set => Set(ref smallModelDescription, value); }
        private bool standartOrMapsOpening;
        public bool StandartOrMapsOpening { get => standartOrMapsOpening; set => Set(ref standartOrMapsOpening, value); }
        private Type subView;
        public Type SubView { get => subView; set => Set(ref subView, value); }
        private TypeTerrain terrainCategory;
        public TypeTerrain TerrainCategory { get => terrainCategory; set => Set(ref terrainCategory, value); }
        private RadioButtonsMultiSpanRoof typeRoofMultiSpan;
        public RadioButtonsMultiSpanRoof TypeRoofMultiSpan { get => typeRoofMultiSpan; set => Set(ref typeRoofMultiSpan, value); }
        private double verifyCpeRoof;
        public double VerifyCpeRoof { get => verifyCpeRoof; set => Set(ref verifyCpeRoof, value); }
        public ViewState ViewState { get => viewState; set => Set(ref viewState, value); }
        private double voltDistance;
        public double VoltDistance { get => voltDistance; set => Set(ref voltDistance, value); }
        private double voltDistance1;
        public double VoltDistance1 { get => voltDistance1; set => Set(ref voltDistance1, value); }
        private double wall10;
        public double Wall10 { get => wall10; set => Set(ref wall10, value); }
        private double wallBeltWidth;
        public double WallBeltWidth { get => wallBeltWidth; set => Set(ref wallBeltWidth, value); }
        private ViewState width;
        public ViewState Width { get => width; set => Set(ref width, value); }
        private Canvas windLoadViewModelCrossCanvas;
        public Canvas WindLoadViewModelCrossCanvas { get => windLoadViewModelCrossCanvas; set => Set(ref windLoadViewModelCrossCanvas, value); }
        private Canvas windLoadViewModelCrossCanvasEVLATRA;
        public Canvas WindLoadViewModelCrossCanvasEVLATRA { get => windLoadViewModelCrossCanvasEVLATRA; set => Set(ref windLoadViewModelCrossCanvasEVLATRA, value); }
        private Canvas windLoadViewModelCrossCanvasWall;
        public Canvas WindLoadViewModelCrossCanvasWall { get => windLoadViewModelCrossCanvasWall; set => Set(ref windLoadViewModelCrossCanvasWall, value); }
        private ZoneTypes windLoadViewModelCrossOverhang;
        public ZoneTypes WindLoadViewModelCrossOverhang { get => windLoadViewModelCrossOverhang; set => Set(ref windLoadViewModelCrossOverhang, value); }
        private int windLoadViewModelCrossZone;
        public int WindLoadViewModelCrossZone { get => windLoadViewModelCrossZone; set => Set(ref windLoadViewModelCrossZone, value); }
        private Canvas windLoadViewModelLongitudinalCanvas;
        public Canvas WindLoadViewModelLongitudinalCanvas { get => windLoadViewModelLongitudinalCanvas; set => Set(ref windLoadViewModelLongitudinalCanvas, value); }
        private Canvas windLoadViewModelLongitudinalCanvasEVLATRA;
        public Canvas WindLoadViewModelLongitudinalCanvasEVLATRA { get => windLoadViewModelLongitudinalCanvasEVLATRA; set => Set(ref windLoadViewModelLongitudinalCanvasEVLATRA, value); }
        private Canvas windLoadViewModelLongitudinalCanvasWall;
        public Canvas WindLoadViewModelLongitudinalCanvasWall { get => windLoadViewModelLongitudinalCanvasWall; set => Set(ref windLoadViewModelLongitudinalCanvasWall, value); }
        private ZoneTypes windLoadViewModelLongitudinalOverhang;
        public ZoneTypes WindLoadViewModelLongitudinalOverhang { get => windLoadViewModelLongitudinalOverhang; set => Set(ref windLoadViewModelLongitudinalOverhang, value); }
        private ViewState windLoadViewModelLongitudinalZone;
        public ViewState WindLoadViewModelLongitudinalZone { get => windLoadViewModelLongitudinalZone; set => Set(ref windLoadViewModelLongitudinalZone, value); }
        private ICommand windMapCommand;
        public ICommand WindMapCommand { get => windMapCommand; set => Set(ref windMapCommand, value); }
        private bool windResultW10Check;
        public bool WindResultW10Check { get => windResultW10Check; set => Set(ref windResultW10Check, value); }
        private double windSpeed;
        public double WindSpeed { get => windSpeed; set => Set(ref windSpeed, value); }
        private ViewState zone;
        public ViewState Zone { get => zone; set => Set(ref zone, value); }
        private Canvas zoneBuildingFromSide;
        public Canvas ZoneBuildingFromSide { get => zoneBuildingFromSide; set => Set(ref zoneBuildingFromSide, value); }
        private Canvas zoneBuildingLongitudinalFromSide;
        public Canvas ZoneBuildingLongitudinalFromSide { get => zoneBuildingLongitudinalFromSide; set => Set(ref zoneBuildingLongitudinalFromSide, value); }
        private Canvas zoneFloorPlanGutterOverhangModel;
        public Canvas ZoneFloorPlanGutterOverhangModel { get => zoneFloorPlanGutterOverhangModel; set => Set(ref zoneFloorPlanGutterOverhangModel, value); }
        private Canvas zoneFloorPlanGutterOverhangModelCross;
        public Canvas ZoneFloorPlanGutterOverhangModelCross { get => zoneFloorPlanGutterOverhangModelCross; set => Set(ref zoneFloorPlanGutterOverhangModelCross, value); }
        private Canvas zoneFloorPlanWind;
        public Canvas ZoneFloorPlanWind { get => zoneFloorPlanWind; set => Set(ref zoneFloorPlanWind, value); }
        private Canvas zoneFloorPlanWind2;
        public Canvas ZoneFloorPlanWind2 { get => zoneFloorPlanWind2; set => Set(ref zoneFloorPlanWind2, value); }
        private Canvas zoneModel;
        public Canvas ZoneModel { get => zoneModel; set => Set(ref zoneModel, value); }
        private Canvas zoneModelCross;
        public Canvas ZoneModelCross { get => zoneModelCross; set => Set(ref zoneModelCross, value); }
        private double zoneOverHang;
        public double ZoneOverHang { get => zoneOverHang; set => Set(ref zoneOverHang, value); }
        private double zoneOverHang2;
        public double ZoneOverHang2 { get => zoneOverHang2; set => Set(ref zoneOverHang2, value); }
        private double zoneOverhangTrig;
        public double ZoneOverhangTrig { get => zoneOverhangTrig; set => Set(ref zoneOverhangTrig, value); }
        public NavigatorItemViewModel CurrentNavigatorItem { get => navigatorItem; set => Set(ref navigatorItem, value); }
        public List<ZoneTypes> ArbitraryZoneLongitudinals { get; } = new List<ZoneTypes>();
        public EvlatraResult EvlatraResult { get => evlatraOutput; set => Set(ref evlatraOutput, value); }
        public (double ProfileHeight, double ProfileWidth) Module;
        protected override string Title { get; }
        protected override string Subtitle => string.Empty;
        protected override string EventCategory => nameof(WindLoadViewModel);

        private void NotifyPropertyChanged(string propertyName) => RaisePropertyChanged(propertyName);
        private void NotifyOfPropertyChanges<T>(System.Linq.Expressions.Expression<Func<T>> property) => RaiseAllPropertiesChanged();

        /// <summary>
        /// The navigator's pages (the roof-type switch swaps slot 3 for the roof's Cpe diagram).
        /// </summary>
        public IList<NavigatorItemViewModel> GetImages() => Navigator;
        public RadioButtonsRoofType GetRadioButtonsRoofTypeValue() => RoofType;
        public RadioButtonZoneData GetRadioButtonZoneWType() => IndexNavigator;
        public void SetRadioButtonZoneWType(RadioButtonZoneData value) => IndexNavigator = value;
        public void SetRadioButtonsMultiSpanRoofCount(RadioButtonsMultiSpanRoof value) => SpanType = value;
        public RadioButtonsOverhang GetRadioButtonsOverhangValue() => OverhangWithIndex;
        public ViewState GetViewState() => ViewState;
        public ZoneTypes GetSelectBoxLongitudinalSelectedItem() => SelectedZoneLongitudinal;
        public ZoneTypes GetSelectBoxCrossSelectedItem() => SelectedZoneCross;
        public void SetSelectBoxLongitudinalItems(List<ListItemData> items) => SelectBoxLongitudinalItems = items;
        public void SetSelectBoxCrossItems(List<ListItemData> items) => SelectBoxCrossItems = items;
        public void SetSelectBoxLongitudinalSelectedIndex(int index) => SelectedZoneLongitudinal = SelectBoxLongitudinalItems?.Count > index ? (ZoneTypes)SelectBoxLongitudinalItems[index].Value : SelectedZoneLongitudinal;
        public void SetSelectedItem(NavigatorItemViewModel item) => CurrentNavigatorItem = item;
        public void SetFloorPlanUi(Canvas canvas) => ZoneFloorPlanWind = canvas;
        public void SetFloorPlanCrossUi(Canvas canvas) => ZoneFloorPlanWind2 = canvas;
        public void SetFloorPlanForCalc(Canvas canvas) => ZoneModel = canvas;
        public void SetFloorPlanCrossForCalc(Canvas canvas) => ZoneModelCross = canvas;
        public void SetBuildingHeightModel(Canvas canvas) => ModelEVLATRALongitudinalWallWind = canvas;
        public void SetBuildingDepthModel(Canvas canvas) => ModelEVLATRACrossWallWind = canvas;

        /// <summary>
        /// Input switches of the roof-type switch: SetSelectStates turns every roof input off, and
        /// each roof type then turns on the ones it needs.
        /// </summary>
        /// <summary>
        /// Input pages are enabled from the start.
        /// </summary>
        private void SetBuildingInputTabVisibility() => MenuEnabled = true;

        private void SetExecutedState(ActionType action) => IsComplete = action == ActionType.Calculate;

        private void RecordAction(ActionType action) => ScriptLog.Record(action.ToString());

        /// <summary>
        /// US (LRFD) reports leave out the wall, attic and overhang parts; EN reports keep them all.
        /// </summary>
        private int GetLrfdCodeClassification() => CountryCode == CountryCode.US ? 5 : 9;

        private static T FindChild<T>(DependencyObject parent, string name) where T : FrameworkElement =>
            parent == null ? null : FindVisualChildren<T>(parent).FirstOrDefault(child => child.Name == name);

        /// <summary>
        /// The drawings of the screen's pages under the keys the wind report reads them by; a page
        /// not drawn yet gives an empty drawing, which the report leaves out or prints blank.
        /// </summary>
        private Dictionary<string, Canvas> GetReportCanvases() => new Dictionary<string, Canvas>()
        {
            { "RoofCpe", SmallLoadView }, { "RoofCpeSide", SmallLoadViewRotate },
            { "RoofCpi", CanvasWindResultCpi10 }, { "RoofCpiSide", CanvasWindResultRCpi10 },
            { "RoofW10", CanvasWindResultW10 }, { "RoofW10Side", CanvasWindResultRW10 },
            { "WindCpe", CanvasWindResultCpeWall }, { "WindCpeSide", CanvasWindResultRCpeWall },
            { "WindCpi", CanvasWindResultCpiWall }, { "WindCpiSide", CanvasWindResultRCpiWall },
            { "WindW10", CanvasWindResultW10Wall }, { "WindW10Side", CanvasWindResultRW10Wall },
            { "GutterOverhang", CanvasGutterOverhang }, { "GutterOverhangRoofCpe", CanvasGutterOverhangFront },
            { "GutterOverhangWall", CanvasGutterOverhangBack }, { "Atic", CanvasAtic }, { "AticSide", CanvasAticPlan },
        }.ToDictionary(drawing => drawing.Key, drawing => drawing.Value ?? new Canvas());

        // Summary values of the wind report's columns.
        private object GetComplementWall() => WideWallD;
        private object GetKatCategory() => TTerrain;
        private object GetMaxBaseWindSpeed() => BaseWindSpeed;
        private object GetWindRegion() => DefaultBaseWindSpeed;
        private object GetTerainLit() => TTerrain.ToString();
        private object GetWideSize() => WideD;
        private object GetLengthSize() => LengthB;
        private object GetMaxHeightBase() => RefHeightRidge;
        private object GetMaxTerrainCoef() => TerrainRoughnessCoefficientRoof;

        public void SetSelectStates() => isShelterEnabled = isOverhangEnabled = isRoofPitchVisible = isFlatRoof = isMultiSpan = false;
        public void SetBuildingHeight() => isAticEnabled = RoofType == RadioButtonsRoofType.FlatRoofAtic;
        public void SetBuildingHipHeight() => isSaddleRoof = RoofType == RadioButtonsRoofType.SaddleRoof || RoofType == RadioButtonsRoofType.SaddleShed;
        public void SetRoofPitch() => isArchedRoof = RoofType == RadioButtonsRoofType.ArchedRoof;
        public void SetRoofPitchSaddleShed(bool enabled) => isRoofPitchVisible = enabled;
        public void SetRoofPitch2(bool enabled) => isMultiSpan = enabled;
        public void SetShield(bool enabled) => isShelterEnabled = enabled;
        public void SetBuildingDepthFlat(bool enabled) => isFlatRoof = enabled;
        public void SetBuildingOverhang(bool enabled) => isOverhangEnabled = enabled;

        /// <summary>
        /// Disables the navigator page of the given view type (a page the roof type has no use for).
        /// </summary>
        public void SetWallType(Type pageType)
        {
            foreach (var item in Navigator)
                if (item.Page?.GetType() == pageType)
                    item.IsEnabled = false;
        }
    }
}
