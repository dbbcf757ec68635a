namespace Pelvilor.Resources.Properties {
    using System;
    
    
    public partial class Resources {
        
        public static string CommandLineArgs_DevelopmentMode {
            get {
                return ResourceManager.GetString("CommandLineArgs_DevelopmentMode", resourceCulture);
            }
        }
        
        public static string SM_AccSituation {
            get {
                return ResourceManager.GetString("SM_AccSituation", resourceCulture);
            }
        }
        
        public static string SM_AccSnow {
            get {
                return ResourceManager.GetString("SM_AccSnow", resourceCulture);
            }
        }
        
        public static string SM_AccSnowLoad {
            get {
                return ResourceManager.GetString("SM_AccSnowLoad", resourceCulture);
            }
        }
        
        public static string SM_Altitude {
            get {
                return ResourceManager.GetString("SM_Altitude", resourceCulture);
            }
        }
        
        public static string SM_AngleOfRoofConnectedBuilding {
            get {
                return ResourceManager.GetString("SM_AngleOfRoofConnectedBuilding", resourceCulture);
            }
        }
        
        public static string SM_AtikaPrekazka {
            get {
                return ResourceManager.GetString("SM_AtikaPrekazka", resourceCulture);
            }
        }
        
        public static string SM_Attic {
            get {
                return ResourceManager.GetString("SM_Attic", resourceCulture);
            }
        }
        
        public static string SM_ATTIC2 {
            get {
                return ResourceManager.GetString("SM_ATTIC2", resourceCulture);
            }
        }
        
        public static string SM_Barrier {
            get {
                return ResourceManager.GetString("SM_Barrier", resourceCulture);
            }
        }
        
        public static string SM_BasicData {
            get {
                return ResourceManager.GetString("SM_BasicData", resourceCulture);
            }
        }
        
        public static string SM_BasicInput {
            get {
                return ResourceManager.GetString("SM_BasicInput", resourceCulture);
            }
        }
        
        public static string SM_Cannopy {
            get {
                return ResourceManager.GetString("SM_Cannopy", resourceCulture);
            }
        }
        
        public static string SM_CoeffAcciednatalLoad {
            get {
                return ResourceManager.GetString("SM_CoeffAcciednatalLoad", resourceCulture);
            }
        }
        
        public static string SM_ConnectedBuilding {
            get {
                return ResourceManager.GetString("SM_ConnectedBuilding", resourceCulture);
            }
        }
        
        public static string SM_Counter {
            get {
                return ResourceManager.GetString("SM_Counter", resourceCulture);
            }
        }
        
        public static string SM_Dimensions {
            get {
                return ResourceManager.GetString("SM_Dimensions", resourceCulture);
            }
        }
        
        public static string SM_Dist {
            get {
                return ResourceManager.GetString("SM_Dist", resourceCulture);
            }
        }
        
        public static string SM_DistTT {
            get {
                return ResourceManager.GetString("SM_DistTT", resourceCulture);
            }
        }
        
        public static string SM_Drift {
            get {
                return ResourceManager.GetString("SM_Drift", resourceCulture);
            }
        }
        
        public static string SM_DriftsSituation {
            get {
                return ResourceManager.GetString("SM_DriftsSituation", resourceCulture);
            }
        }
        
        public static string SM_ExposureCoefficient {
            get {
                return ResourceManager.GetString("SM_ExposureCoefficient", resourceCulture);
            }
        }
        
        public static string SM_FirstPurlinDistance {
            get {
                return ResourceManager.GetString("SM_FirstPurlinDistance", resourceCulture);
            }
        }
        
        public static string SM_FlatRoof {
            get {
                return ResourceManager.GetString("SM_FlatRoof", resourceCulture);
            }
        }
        
        public static string SM_Height_h {
            get {
                return ResourceManager.GetString("SM_Height_h", resourceCulture);
            }
        }
        
        public static string SM_HeightOfRidge {
            get {
                return ResourceManager.GetString("SM_HeightOfRidge", resourceCulture);
            }
        }
        
        public static string SM_HeightOfRidgeTT {
            get {
                return ResourceManager.GetString("SM_HeightOfRidgeTT", resourceCulture);
            }
        }
        
        public static string SM_Kolmo_NaNavej {
            get {
                return ResourceManager.GetString("SM_Kolmo_NaNavej", resourceCulture);
            }
        }
        
        public static string SM_LengthOfSnowDrifts {
            get {
                return ResourceManager.GetString("SM_LengthOfSnowDrifts", resourceCulture);
            }
        }
        
        public static string SM_MapOfSnowZones {
            get {
                return ResourceManager.GetString("SM_MapOfSnowZones", resourceCulture);
            }
        }
        
        public static string SM_MultispanRoofs {
            get {
                return ResourceManager.GetString("SM_MultispanRoofs", resourceCulture);
            }
        }
        
        public static string SM_OBJECT_1 {
            get {
                return ResourceManager.GetString("SM_OBJECT_1", resourceCulture);
            }
        }
        
        public static string SM_OBJECT_2 {
            get {
                return ResourceManager.GetString("SM_OBJECT_2", resourceCulture);
            }
        }
        
        public static string SM_Ozn {
            get {
                return ResourceManager.GetString("SM_Ozn", resourceCulture);
            }
        }
        
        public static string SM_PermanentSituation {
            get {
                return ResourceManager.GetString("SM_PermanentSituation", resourceCulture);
            }
        }
        
        public static string SM_PositionOfBarrier {
            get {
                return ResourceManager.GetString("SM_PositionOfBarrier", resourceCulture);
            }
        }
        
        public static string SM_PositionOfRidge {
            get {
                return ResourceManager.GetString("SM_PositionOfRidge", resourceCulture);
            }
        }
        
        public static string SM_PositionOfRidge_1 {
            get {
                return ResourceManager.GetString("SM_PositionOfRidge_1", resourceCulture);
            }
        }
        
        public static string SM_PositionOfRidge_2 {
            get {
                return ResourceManager.GetString("SM_PositionOfRidge_2", resourceCulture);
            }
        }
        
        public static string SM_PositionOfRidgeTT {
            get {
                return ResourceManager.GetString("SM_PositionOfRidgeTT", resourceCulture);
            }
        }
        
        public static string SM_PrilehlaStavba {
            get {
                return ResourceManager.GetString("SM_PrilehlaStavba", resourceCulture);
            }
        }
        
        public static string SM_Purlins {
            get {
                return ResourceManager.GetString("SM_Purlins", resourceCulture);
            }
        }
        
        public static string SM_RoofShape {
            get {
                return ResourceManager.GetString("SM_RoofShape", resourceCulture);
            }
        }
        
        public static string SM_RovnbezneSNaveji {
            get {
                return ResourceManager.GetString("SM_RovnbezneSNaveji", resourceCulture);
            }
        }
        
        public static string SM_RovnomernySnih {
            get {
                return ResourceManager.GetString("SM_RovnomernySnih", resourceCulture);
            }
        }
        
        public static string SM_Saddle {
            get {
                return ResourceManager.GetString("SM_Saddle", resourceCulture);
            }
        }
        
        public static string SM_ShapeCoeff {
            get {
                return ResourceManager.GetString("SM_ShapeCoeff", resourceCulture);
            }
        }
        
        public static string SM_ShapeOfRoof {
            get {
                return ResourceManager.GetString("SM_ShapeOfRoof", resourceCulture);
            }
        }
        
        public static string SM_SnowDrifts {
            get {
                return ResourceManager.GetString("SM_SnowDrifts", resourceCulture);
            }
        }
        
        public static string SM_SNOWDRIFTS_Upper {
            get {
                return ResourceManager.GetString("SM_SNOWDRIFTS_Upper", resourceCulture);
            }
        }
        
        public static string SM_SnowLoad {
            get {
                return ResourceManager.GetString("SM_SnowLoad", resourceCulture);
            }
        }
        
        public static string SM_SnowLoad_s {
            get {
                return ResourceManager.GetString("SM_SnowLoad_s", resourceCulture);
            }
        }
        
        public static string SM_SnowLoad_s1 {
            get {
                return ResourceManager.GetString("SM_SnowLoad_s1", resourceCulture);
            }
        }
        
        public static string SM_SnowLoad_sTT {
            get {
                return ResourceManager.GetString("SM_SnowLoad_sTT", resourceCulture);
            }
        }
        
        public static string SM_SnowLoad1 {
            get {
                return ResourceManager.GetString("SM_SnowLoad1", resourceCulture);
            }
        }
        
        public static string SM_SnowSlats {
            get {
                return ResourceManager.GetString("SM_SnowSlats", resourceCulture);
            }
        }
        
        public static string SM_SnowZone {
            get {
                return ResourceManager.GetString("SM_SnowZone", resourceCulture);
            }
        }
        
        public static string SM_Space {
            get {
                return ResourceManager.GetString("SM_Space", resourceCulture);
            }
        }
        
        public static string SM_ThermalCoefficient {
            get {
                return ResourceManager.GetString("SM_ThermalCoefficient", resourceCulture);
            }
        }
        
        public static string SM_Type {
            get {
                return ResourceManager.GetString("SM_Type", resourceCulture);
            }
        }
        
        public static string SM_TypeOfSituation {
            get {
                return ResourceManager.GetString("SM_TypeOfSituation", resourceCulture);
            }
        }
        
        public static string SM_UzlabiHaly {
            get {
                return ResourceManager.GetString("SM_UzlabiHaly", resourceCulture);
            }
        }
        
        public static string SM_VYBER_SITUACE {
            get {
                return ResourceManager.GetString("SM_VYBER_SITUACE", resourceCulture);
            }
        }
        
        public static string SM_WeightOfSnow {
            get {
                return ResourceManager.GetString("SM_WeightOfSnow", resourceCulture);
            }
        }
        
        public static string SM_Width {
            get {
                return ResourceManager.GetString("SM_Width", resourceCulture);
            }
        }
        
        public static string SM_Width_b {
            get {
                return ResourceManager.GetString("SM_Width_b", resourceCulture);
            }
        }
        
        public static string SM_WidthOfConectedBuilding {
            get {
                return ResourceManager.GetString("SM_WidthOfConectedBuilding", resourceCulture);
            }
        }
        
        public static string SM_WidthOfConectedBuildingTT {
            get {
                return ResourceManager.GetString("SM_WidthOfConectedBuildingTT", resourceCulture);
            }
        }
        
        public static string SM_WidthTT {
            get {
                return ResourceManager.GetString("SM_WidthTT", resourceCulture);
            }
        }
        
        public static string Snow {
            get {
                return ResourceManager.GetString("Snow", resourceCulture);
            }
        }
        
        public static string SnowAccumulationModule {
            get {
                return ResourceManager.GetString("SnowAccumulationModule", resourceCulture);
            }
        }
        
        public static string SP_DiameterOfBolts {
            get {
                return ResourceManager.GetString("SP_DiameterOfBolts", resourceCulture);
            }
        }
        
        public static string SP_DiameterOfBoltsd1 {
            get {
                return ResourceManager.GetString("SP_DiameterOfBoltsd1", resourceCulture);
            }
        }
        
        public static string SP_DiameterOfBoltsds {
            get {
                return ResourceManager.GetString("SP_DiameterOfBoltsds", resourceCulture);
            }
        }
        
        public static string SP_Distance {
            get {
                return ResourceManager.GetString("SP_Distance", resourceCulture);
            }
        }
        
        public static string SP_DistanceOfBoltsCk {
            get {
                return ResourceManager.GetString("SP_DistanceOfBoltsCk", resourceCulture);
            }
        }
        
        public static string SP_DistanceOfBoltsCk1 {
            get {
                return ResourceManager.GetString("SP_DistanceOfBoltsCk1", resourceCulture);
            }
        }
        
        public static string SP_DistanceOfBoltsCk2 {
            get {
                return ResourceManager.GetString("SP_DistanceOfBoltsCk2", resourceCulture);
            }
        }
        
        public static string SP_Ecc {
            get {
                return ResourceManager.GetString("SP_Ecc", resourceCulture);
            }
        }
        
        public static string SP_Ect {
            get {
                return ResourceManager.GetString("SP_Ect", resourceCulture);
            }
        }
        
        public static string SP_JadroPanelu {
            get {
                return ResourceManager.GetString("SP_JadroPanelu", resourceCulture);
            }
        }
        
        public static string SP_NumberOfBolts {
            get {
                return ResourceManager.GetString("SP_NumberOfBolts", resourceCulture);
            }
        }
        
        public static string SP_PanelsMV {
            get {
                return ResourceManager.GetString("SP_PanelsMV", resourceCulture);
            }
        }
        
        public static string SP_PanelsMVTT {
            get {
                return ResourceManager.GetString("SP_PanelsMVTT", resourceCulture);
            }
        }
        
        public static string SP_PanelsPUR_PIR {
            get {
                return ResourceManager.GetString("SP_PanelsPUR_PIR", resourceCulture);
            }
        }
        
        public static string SP_PanelsPUR_PIRTT {
            get {
                return ResourceManager.GetString("SP_PanelsPUR_PIRTT", resourceCulture);
            }
        }
        
        public static string SP_PevnostOceli {
            get {
                return ResourceManager.GetString("SP_PevnostOceli", resourceCulture);
            }
        }
        
        public static string SP_RotTuhost {
            get {
                return ResourceManager.GetString("SP_RotTuhost", resourceCulture);
            }
        }
        
        public static string SP_RotTuhostMin {
            get {
                return ResourceManager.GetString("SP_RotTuhostMin", resourceCulture);
            }
        }
        
        public static string SP_SandwichPanelChapter {
            get {
                return ResourceManager.GetString("SP_SandwichPanelChapter", resourceCulture);
            }
        }
        
        public static string SP_SmykovaTuhostS {
            get {
                return ResourceManager.GetString("SP_SmykovaTuhostS", resourceCulture);
            }
        }
        
        public static string SP_ThickenssOfPlate {
            get {
                return ResourceManager.GetString("SP_ThickenssOfPlate", resourceCulture);
            }
        }
        
        public static string SP_thickness {
            get {
                return ResourceManager.GetString("SP_thickness", resourceCulture);
            }
        }
        
        public static string SP_ThicknessOfPanel {
            get {
                return ResourceManager.GetString("SP_ThicknessOfPanel", resourceCulture);
            }
        }
        
        public static string SP_ThicknessOfPlate {
            get {
                return ResourceManager.GetString("SP_ThicknessOfPlate", resourceCulture);
            }
        }
        
        public static string SP_TitleMW {
            get {
                return ResourceManager.GetString("SP_TitleMW", resourceCulture);
            }
        }
        
        public static string SP_TitlePIR_PUR {
            get {
                return ResourceManager.GetString("SP_TitlePIR_PUR", resourceCulture);
            }
        }
        
        public static string SP_TuhostS {
            get {
                return ResourceManager.GetString("SP_TuhostS", resourceCulture);
            }
        }
        
        public static string SP_TuhostSmin {
            get {
                return ResourceManager.GetString("SP_TuhostSmin", resourceCulture);
            }
        }
        
        public static string SP_typ {
            get {
                return ResourceManager.GetString("SP_typ", resourceCulture);
            }
        }
        
        public static string SP_VnitrniPlech {
            get {
                return ResourceManager.GetString("SP_VnitrniPlech", resourceCulture);
            }
        }
        
        public static string SP_WaveMore30 {
            get {
                return ResourceManager.GetString("SP_WaveMore30", resourceCulture);
            }
        }
        
        public static string SP_WidthOfpanel {
            get {
                return ResourceManager.GetString("SP_WidthOfpanel", resourceCulture);
            }
        }
        
        public static string SP_YieldStrenghtOfConnectedPlate {
            get {
                return ResourceManager.GetString("SP_YieldStrenghtOfConnectedPlate", resourceCulture);
            }
        }
        
        public static string Span {
            get {
                return ResourceManager.GetString("Span", resourceCulture);
            }
        }
        
        public static string SR_AddAll {
            get {
                return ResourceManager.GetString("SR_AddAll", resourceCulture);
            }
        }
        
        public static string SR_BayCountTT {
            get {
                return ResourceManager.GetString("SR_BayCountTT", resourceCulture);
            }
        }
        
        public static string SR_BayLength {
            get {
                return ResourceManager.GetString("SR_BayLength", resourceCulture);
            }
        }
        
        public static string SR_BayLengthTT {
            get {
                return ResourceManager.GetString("SR_BayLengthTT", resourceCulture);
            }
        }
        
        public static string SR_Centres {
            get {
                return ResourceManager.GetString("SR_Centres", resourceCulture);
            }
        }
        
        public static string SR_CladdingEditor {
            get {
                return ResourceManager.GetString("SR_CladdingEditor", resourceCulture);
            }
        }
        
        public static string SR_CladdingRules {
            get {
                return ResourceManager.GetString("SR_CladdingRules", resourceCulture);
            }
        }
        
        public static string SR_CladdingRuleStiffenersAboveHoleSelfBearing {
            get {
                return ResourceManager.GetString("SR_CladdingRuleStiffenersAboveHoleSelfBearing", resourceCulture);
            }
        }
        
        public static string SR_CladdingRuleStiffenersAboveHoleSuspended {
            get {
                return ResourceManager.GetString("SR_CladdingRuleStiffenersAboveHoleSuspended", resourceCulture);
            }
        }
        
        public static string SR_CladdingRuleStiffenersSelfBearing {
            get {
                return ResourceManager.GetString("SR_CladdingRuleStiffenersSelfBearing", resourceCulture);
            }
        }
        
        public static string SR_CladdingRuleStiffenersSuspended {
            get {
                return ResourceManager.GetString("SR_CladdingRuleStiffenersSuspended", resourceCulture);
            }
        }
        
        public static string SR_CladdingRulesTT {
            get {
                return ResourceManager.GetString("SR_CladdingRulesTT", resourceCulture);
            }
        }
        
        public static string SR_CladdingScheme {
            get {
                return ResourceManager.GetString("SR_CladdingScheme", resourceCulture);
            }
        }
        
        public static string SR_CladdingTypeTT {
            get {
                return ResourceManager.GetString("SR_CladdingTypeTT", resourceCulture);
            }
        }
        
        public static string SR_CladdingWeightTT {
            get {
                return ResourceManager.GetString("SR_CladdingWeightTT", resourceCulture);
            }
        }
        
        public static string SR_CombiDescrTableContent {
            get {
                return ResourceManager.GetString("SR_CombiDescrTableContent", resourceCulture);
            }
        }
        
        public static string SR_ConnectToEavesBeam {
            get {
                return ResourceManager.GetString("SR_ConnectToEavesBeam", resourceCulture);
            }
        }
        
        public static string SR_ContBeamWeight {
            get {
                return ResourceManager.GetString("SR_ContBeamWeight", resourceCulture);
            }
        }
        
        public static string SR_DeflectionLimitTT {
            get {
                return ResourceManager.GetString("SR_DeflectionLimitTT", resourceCulture);
            }
        }
        
        public static string SR_EavesBeam {
            get {
                return ResourceManager.GetString("SR_EavesBeam", resourceCulture);
            }
        }
        
        public static string SR_EavesBeamShort {
            get {
                return ResourceManager.GetString("SR_EavesBeamShort", resourceCulture);
            }
        }
        
        public static string SR_Err1 {
            get {
                return ResourceManager.GetString("SR_Err1", resourceCulture);
            }
        }
        
        public static string SR_Err2 {
            get {
                return ResourceManager.GetString("SR_Err2", resourceCulture);
            }
        }
        
        public static string SR_Err3 {
            get {
                return ResourceManager.GetString("SR_Err3", resourceCulture);
            }
        }
        
        public static string SR_GeomAndLoadTableHeader {
            get {
                return ResourceManager.GetString("SR_GeomAndLoadTableHeader", resourceCulture);
            }
        }
        
        public static string SR_GeometryHeader {
            get {
                return ResourceManager.GetString("SR_GeometryHeader", resourceCulture);
            }
        }
        
        public static string SR_GeometryHeaderAndLoads {
            get {
                return ResourceManager.GetString("SR_GeometryHeaderAndLoads", resourceCulture);
            }
        }
        
        public static string SR_HoleInWallMessage {
            get {
                return ResourceManager.GetString("SR_HoleInWallMessage", resourceCulture);
            }
        }
        
        public static string SR_InvalidStiffenersAngle {
            get {
                return ResourceManager.GetString("SR_InvalidStiffenersAngle", resourceCulture);
            }
        }
        
        public static string SR_InvalidStrutCount {
            get {
                return ResourceManager.GetString("SR_InvalidStrutCount", resourceCulture);
            }
        }
        
        public static string SR_Item {
            get {
                return ResourceManager.GetString("SR_Item", resourceCulture);
            }
        }
        
        public static string SR_LoadWidthTT {
            get {
                return ResourceManager.GetString("SR_LoadWidthTT", resourceCulture);
            }
        }
        
        public static string SR_LtbBendingcapacity {
            get {
                return ResourceManager.GetString("SR_LtbBendingcapacity", resourceCulture);
            }
        }
        
        public static string SR_NMInteraction {
            get {
                return ResourceManager.GetString("SR_NMInteraction", resourceCulture);
            }
        }
        
        public static string SR_NonStandardCladding {
            get {
                return ResourceManager.GetString("SR_NonStandardCladding", resourceCulture);
            }
        }
        
        public static string SR_NonStandardCladdingSelfBearing {
            get {
                return ResourceManager.GetString("SR_NonStandardCladdingSelfBearing", resourceCulture);
            }
        }
        
        public static string SR_NonStandardCladdingSelfBearingWithHoles {
            get {
                return ResourceManager.GetString("SR_NonStandardCladdingSelfBearingWithHoles", resourceCulture);
            }
        }
        
        public static string SR_NonTypedStiffeners {
            get {
                return ResourceManager.GetString("SR_NonTypedStiffeners", resourceCulture);
            }
        }
        
        public static string SR_NormalForceTT {
            get {
                return ResourceManager.GetString("SR_NormalForceTT", resourceCulture);
            }
        }
        
        public static string SR_Note3 {
            get {
                return ResourceManager.GetString("SR_Note3", resourceCulture);
            }
        }
        
        public static string SR_Note4 {
            get {
                return ResourceManager.GetString("SR_Note4", resourceCulture);
            }
        }
        
        public static string SR_Note5 {
            get {
                return ResourceManager.GetString("SR_Note5", resourceCulture);
            }
        }
        
        public static string SR_NumberOfSideRailsSpan {
            get {
                return ResourceManager.GetString("SR_NumberOfSideRailsSpan", resourceCulture);
            }
        }
        
        public static string SR_NumberOfSideRailsWeightGroupsOverLimit {
            get {
                return ResourceManager.GetString("SR_NumberOfSideRailsWeightGroupsOverLimit", resourceCulture);
            }
        }
        
        public static string SR_NumberOfSpansTT {
            get {
                return ResourceManager.GetString("SR_NumberOfSpansTT", resourceCulture);
            }
        }
        
        public static string SR_OuterFlange {
            get {
                return ResourceManager.GetString("SR_OuterFlange", resourceCulture);
            }
        }
        
        public static string SR_PurlinStabilityNonRestrainedTT {
            get {
                return ResourceManager.GetString("SR_PurlinStabilityNonRestrainedTT", resourceCulture);
            }
        }
        
        public static string SR_PurlinStabilityRestrainedTT {
            get {
                return ResourceManager.GetString("SR_PurlinStabilityRestrainedTT", resourceCulture);
            }
        }
        
        public static string SR_PurlinStabilityTT {
            get {
                return ResourceManager.GetString("SR_PurlinStabilityTT", resourceCulture);
            }
        }
        
        public static string SR_ReportHeader {
            get {
                return ResourceManager.GetString("SR_ReportHeader", resourceCulture);
            }
        }
        
        public static string SR_RowHeightOutOfRange {
            get {
                return ResourceManager.GetString("SR_RowHeightOutOfRange", resourceCulture);
            }
        }
        
        public static string SR_SelfbearingCladdingNotice {
            get {
                return ResourceManager.GetString("SR_SelfbearingCladdingNotice", resourceCulture);
            }
        }
        
        public static string SR_SideRail {
            get {
                return ResourceManager.GetString("SR_SideRail", resourceCulture);
            }
        }
        
        public static string SR_SideRailsGroupNameShort {
            get {
                return ResourceManager.GetString("SR_SideRailsGroupNameShort", resourceCulture);
            }
        }
        
        public static string SR_StiffenerAngleError {
            get {
                return ResourceManager.GetString("SR_StiffenerAngleError", resourceCulture);
            }
        }
        
        public static string SR_StiffenersRequiredEverywhere {
            get {
                return ResourceManager.GetString("SR_StiffenersRequiredEverywhere", resourceCulture);
            }
        }
        
        public static string SR_StiffenersRequiredEverywhereSelfBearing {
            get {
                return ResourceManager.GetString("SR_StiffenersRequiredEverywhereSelfBearing", resourceCulture);
            }
        }
        
        public static string SR_StiffenersRequiredEverywhereSelfBearingWithHoles {
            get {
                return ResourceManager.GetString("SR_StiffenersRequiredEverywhereSelfBearingWithHoles", resourceCulture);
            }
        }
        
        public static string SR_StrutCount {
            get {
                return ResourceManager.GetString("SR_StrutCount", resourceCulture);
            }
        }
        
        public static string SR_StrutCountTT {
            get {
                return ResourceManager.GetString("SR_StrutCountTT", resourceCulture);
            }
        }
        
        public static string SR_TotalWeightOfWall {
            get {
                return ResourceManager.GetString("SR_TotalWeightOfWall", resourceCulture);
            }
        }
        
        public static string SR_TotalWeightUM {
            get {
                return ResourceManager.GetString("SR_TotalWeightUM", resourceCulture);
            }
        }
        
        public static string SR_TotalWeightWall {
            get {
                return ResourceManager.GetString("SR_TotalWeightWall", resourceCulture);
            }
        }
        
        public static string SR_UserCombinationIsNotUsed {
            get {
                return ResourceManager.GetString("SR_UserCombinationIsNotUsed", resourceCulture);
            }
        }
        
        public static string SR_Wall {
            get {
                return ResourceManager.GetString("SR_Wall", resourceCulture);
            }
        }
        
        public static string SR_WallCladdingSelfBearingTT {
            get {
                return ResourceManager.GetString("SR_WallCladdingSelfBearingTT", resourceCulture);
            }
        }
        
        public static string SR_WallCladdingSuspendedTT {
            get {
                return ResourceManager.GetString("SR_WallCladdingSuspendedTT", resourceCulture);
            }
        }
        
        public static string SR_WallGeomAndLoadTableHeader {
            get {
                return ResourceManager.GetString("SR_WallGeomAndLoadTableHeader", resourceCulture);
            }
        }
        
        public static string SR_WallGeometryHeader {
            get {
                return ResourceManager.GetString("SR_WallGeometryHeader", resourceCulture);
            }
        }
        
        public static string SR_WallGeometryHeaderAndLoads {
            get {
                return ResourceManager.GetString("SR_WallGeometryHeaderAndLoads", resourceCulture);
            }
        }
        
        public static string SR_WallHeight {
            get {
                return ResourceManager.GetString("SR_WallHeight", resourceCulture);
            }
        }
        
        public static string SR_WallHeightOutOfRange {
            get {
                return ResourceManager.GetString("SR_WallHeightOutOfRange", resourceCulture);
            }
        }
        
        public static string SR_WallHeightTT {
            get {
                return ResourceManager.GetString("SR_WallHeightTT", resourceCulture);
            }
        }
        
        public static string SR_WallReportHeader {
            get {
                return ResourceManager.GetString("SR_WallReportHeader", resourceCulture);
            }
        }
        
        public static string SR_WallWidthOutOfRange {
            get {
                return ResourceManager.GetString("SR_WallWidthOutOfRange", resourceCulture);
            }
        }
        
        public static string SR_WindPressureTT {
            get {
                return ResourceManager.GetString("SR_WindPressureTT", resourceCulture);
            }
        }
        
        public static string SR_WindUpliftTT {
            get {
                return ResourceManager.GetString("SR_WindUpliftTT", resourceCulture);
            }
        }
        
        public static string SR_Zone {
            get {
                return ResourceManager.GetString("SR_Zone", resourceCulture);
            }
        }
        
        public static string SRR_SideRail {
            get {
                return ResourceManager.GetString("SRR_SideRail", resourceCulture);
            }
        }
        
        public static string SS_1stBay {
            get {
                return ResourceManager.GetString("SS_1stBay", resourceCulture);
            }
        }
        
        public static string SS_1stBayTT {
            get {
                return ResourceManager.GetString("SS_1stBayTT", resourceCulture);
            }
        }
        
        public static string SS_2ndBay {
            get {
                return ResourceManager.GetString("SS_2ndBay", resourceCulture);
            }
        }
        
        public static string SS_2ndBayTT {
            get {
                return ResourceManager.GetString("SS_2ndBayTT", resourceCulture);
            }
        }
        
        public static string SS_3rdBay {
            get {
                return ResourceManager.GetString("SS_3rdBay", resourceCulture);
            }
        }
        
        public static string SS_3rdBayTT {
            get {
                return ResourceManager.GetString("SS_3rdBayTT", resourceCulture);
            }
        }
        
        public static string SS_Acc1 {
            get {
                return ResourceManager.GetString("SS_Acc1", resourceCulture);
            }
        }
        
        public static string SS_Acc2 {
            get {
                return ResourceManager.GetString("SS_Acc2", resourceCulture);
            }
        }
        
        public static string SS_Accidental1 {
            get {
                return ResourceManager.GetString("SS_Accidental1", resourceCulture);
            }
        }
        
        public static string SS_Accidental2 {
            get {
                return ResourceManager.GetString("SS_Accidental2", resourceCulture);
            }
        }
        
        public static string SS_AccidentalCombiDesr {
            get {
                return ResourceManager.GetString("SS_AccidentalCombiDesr", resourceCulture);
            }
        }
        
        public static string SS_AllBays {
            get {
                return ResourceManager.GetString("SS_AllBays", resourceCulture);
            }
        }
        
        public static string SS_BayLength {
            get {
                return ResourceManager.GetString("SS_BayLength", resourceCulture);
            }
        }
        
        public static string SS_BayLengthTT {
            get {
                return ResourceManager.GetString("SS_BayLengthTT", resourceCulture);
            }
        }
        
        public static string SS_CombiStrutsForReport {
            get {
                return ResourceManager.GetString("SS_CombiStrutsForReport", resourceCulture);
            }
        }
        
        public static string SS_CombiStrutsForReportTT {
            get {
                return ResourceManager.GetString("SS_CombiStrutsForReportTT", resourceCulture);
            }
        }
        
        public static string SS_ContBeamWeight {
            get {
                return ResourceManager.GetString("SS_ContBeamWeight", resourceCulture);
            }
        }
        
        public static string SS_CSN_EN1991 {
            get {
                return ResourceManager.GetString("SS_CSN_EN1991", resourceCulture);
            }
        }
        
        public static string SS_Deflection {
            get {
                return ResourceManager.GetString("SS_Deflection", resourceCulture);
            }
        }
        
        public static string SS_DoubleBendingIsUsed {
            get {
                return ResourceManager.GetString("SS_DoubleBendingIsUsed", resourceCulture);
            }
        }
        
        public static string SS_DoubleProfile {
            get {
                return ResourceManager.GetString("SS_DoubleProfile", resourceCulture);
            }
        }
        
        public static string SS_DoubleProfileTT {
            get {
                return ResourceManager.GetString("SS_DoubleProfileTT", resourceCulture);
            }
        }
        
        public static string SS_DoubleSpanArrangement {
            get {
                return ResourceManager.GetString("SS_DoubleSpanArrangement", resourceCulture);
            }
        }
        
        public static string SS_DoubleSpanArrangementTT {
            get {
                return ResourceManager.GetString("SS_DoubleSpanArrangementTT", resourceCulture);
            }
        }
        
        public static string SS_Drift {
            get {
                return ResourceManager.GetString("SS_Drift", resourceCulture);
            }
        }
        
        public static string SS_EN1991 {
            get {
                return ResourceManager.GetString("SS_EN1991", resourceCulture);
            }
        }
        
        public static string SS_EndBay {
            get {
                return ResourceManager.GetString("SS_EndBay", resourceCulture);
            }
        }
        
        public static string SS_ErrorAngle {
            get {
                return ResourceManager.GetString("SS_ErrorAngle", resourceCulture);
            }
        }
        
        public static string SS_ErrorSelsalix {
            get {
                return ResourceManager.GetString("SS_ErrorSelsalix", resourceCulture);
            }
        }
        
        public static string SS_ExtendedWindErrorMessage {
            get {
                return ResourceManager.GetString("SS_ExtendedWindErrorMessage", resourceCulture);
            }
        }
        
        public static string SS_Fire {
            get {
                return ResourceManager.GetString("SS_Fire", resourceCulture);
            }
        }
        
        public static string SS_InnerBay {
            get {
                return ResourceManager.GetString("SS_InnerBay", resourceCulture);
            }
        }
        
        public static string SS_Length {
            get {
                return ResourceManager.GetString("SS_Length", resourceCulture);
            }
        }
        
        public static string SS_LoadCombinations {
            get {
                return ResourceManager.GetString("SS_LoadCombinations", resourceCulture);
            }
        }
        
        public static string SS_LoadZone {
            get {
                return ResourceManager.GetString("SS_LoadZone", resourceCulture);
            }
        }
        
        public static string VS_I {
            get {
                return ResourceManager.GetString("VS_I", resourceCulture);
            }
        }
        
        public static string VS_II {
            get {
                return ResourceManager.GetString("VS_II", resourceCulture);
            }
        }
        
        public static string VS_III {
            get {
                return ResourceManager.GetString("VS_III", resourceCulture);
            }
        }
        
        public static string VS_IV {
            get {
                return ResourceManager.GetString("VS_IV", resourceCulture);
            }
        }
        
        public static string VS_V {
            get {
                return ResourceManager.GetString("VS_V", resourceCulture);
            }
        }
        
        public static string VS_VI {
            get {
                return ResourceManager.GetString("VS_VI", resourceCulture);
            }
        }
        
        public static string VS_VII {
            get {
                return ResourceManager.GetString("VS_VII", resourceCulture);
            }
        }
        
        public static string VS_VIII {
            get {
                return ResourceManager.GetString("VS_VIII", resourceCulture);
            }
        }
        
        public static string VS_SK_1 {
            get {
                return ResourceManager.GetString("VS_SK_1", resourceCulture);
            }
        }
        
        public static string VS_SK_2 {
            get {
                return ResourceManager.GetString("VS_SK_2", resourceCulture);
            }
        }
        
        public static string VS_SK_3 {
            get {
                return ResourceManager.GetString("VS_SK_3", resourceCulture);
            }
        }
        
        public static string VS_SK_4 {
            get {
                return ResourceManager.GetString("VS_SK_4", resourceCulture);
            }
        }
        
        public static string VS_SK_5 {
            get {
                return ResourceManager.GetString("VS_SK_5", resourceCulture);
            }
        }
        
        public static string SM_AccidentalCodeCZ_Rule {
            get {
                return ResourceManager.GetString("SM_AccidentalCodeCZ_Rule", resourceCulture);
            }
        }
        
        public static string SM_AccidentalCodePL_Rule {
            get {
                return ResourceManager.GetString("SM_AccidentalCodePL_Rule", resourceCulture);
            }
        }
    }
}
