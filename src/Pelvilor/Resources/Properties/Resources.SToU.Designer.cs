namespace Pelvilor.Resources.Properties {
    using System;
    
    
    public partial class Resources {
        
        public static string SS_Longitudinal {
            get {
                return ResourceManager.GetString("SS_Longitudinal", resourceCulture);
            }
        }
        
        public static string SS_MaxNormalForceExceededTT {
            get {
                return ResourceManager.GetString("SS_MaxNormalForceExceededTT", resourceCulture);
            }
        }
        
        public static string SS_Next {
            get {
                return ResourceManager.GetString("SS_Next", resourceCulture);
            }
        }
        
        public static string SS_Number_of_zones {
            get {
                return ResourceManager.GetString("SS_Number_of_zones", resourceCulture);
            }
        }
        
        public static string SS_Permanent {
            get {
                return ResourceManager.GetString("SS_Permanent", resourceCulture);
            }
        }
        
        public static string SS_PL_EN1991 {
            get {
                return ResourceManager.GetString("SS_PL_EN1991", resourceCulture);
            }
        }
        
        public static string SS_PointForce {
            get {
                return ResourceManager.GetString("SS_PointForce", resourceCulture);
            }
        }
        
        public static string SS_PointForceReportComment {
            get {
                return ResourceManager.GetString("SS_PointForceReportComment", resourceCulture);
            }
        }
        
        public static string SS_ProfileDepthValidationErr {
            get {
                return ResourceManager.GetString("SS_ProfileDepthValidationErr", resourceCulture);
            }
        }
        
        public static string SS_ProfileDepthValidationErr2 {
            get {
                return ResourceManager.GetString("SS_ProfileDepthValidationErr2", resourceCulture);
            }
        }
        
        public static string SS_ProfileDepthValidationMessage {
            get {
                return ResourceManager.GetString("SS_ProfileDepthValidationMessage", resourceCulture);
            }
        }
        
        public static string SS_ProfileHeight {
            get {
                return ResourceManager.GetString("SS_ProfileHeight", resourceCulture);
            }
        }
        
        public static string SS_ProfileOf3_Bay {
            get {
                return ResourceManager.GetString("SS_ProfileOf3_Bay", resourceCulture);
            }
        }
        
        public static string SS_ProfileOf5_Bay {
            get {
                return ResourceManager.GetString("SS_ProfileOf5_Bay", resourceCulture);
            }
        }
        
        public static string SS_ProfileOptimization {
            get {
                return ResourceManager.GetString("SS_ProfileOptimization", resourceCulture);
            }
        }
        
        public static string SS_ProfileSleeved {
            get {
                return ResourceManager.GetString("SS_ProfileSleeved", resourceCulture);
            }
        }
        
        public static string SS_ProfileSleevedDetail {
            get {
                return ResourceManager.GetString("SS_ProfileSleevedDetail", resourceCulture);
            }
        }
        
        public static string SS_ProfileUtilization {
            get {
                return ResourceManager.GetString("SS_ProfileUtilization", resourceCulture);
            }
        }
        
        public static string SS_ProfileValidationMessage {
            get {
                return ResourceManager.GetString("SS_ProfileValidationMessage", resourceCulture);
            }
        }
        
        public static string SS_ProfileWeight {
            get {
                return ResourceManager.GetString("SS_ProfileWeight", resourceCulture);
            }
        }
        
        public static string SS_ProfileWeightTT {
            get {
                return ResourceManager.GetString("SS_ProfileWeightTT", resourceCulture);
            }
        }
        
        public static string SS_RegularSlope {
            get {
                return ResourceManager.GetString("SS_RegularSlope", resourceCulture);
            }
        }
        
        public static string SS_ResultsInfo {
            get {
                return ResourceManager.GetString("SS_ResultsInfo", resourceCulture);
            }
        }
        
        public static string SS_RoofAngleValidationMessage {
            get {
                return ResourceManager.GetString("SS_RoofAngleValidationMessage", resourceCulture);
            }
        }
        
        public static string SS_RoofType {
            get {
                return ResourceManager.GetString("SS_RoofType", resourceCulture);
            }
        }
        
        public static string SS_RoofTypeTT {
            get {
                return ResourceManager.GetString("SS_RoofTypeTT", resourceCulture);
            }
        }
        
        public static string SS_Situace {
            get {
                return ResourceManager.GetString("SS_Situace", resourceCulture);
            }
        }
        
        public static string SS_SlendernessProblemTT {
            get {
                return ResourceManager.GetString("SS_SlendernessProblemTT", resourceCulture);
            }
        }
        
        public static string SS_Snow {
            get {
                return ResourceManager.GetString("SS_Snow", resourceCulture);
            }
        }
        
        public static string SS_SnowAc {
            get {
                return ResourceManager.GetString("SS_SnowAc", resourceCulture);
            }
        }
        
        public static string SS_SnowAcTT {
            get {
                return ResourceManager.GetString("SS_SnowAcTT", resourceCulture);
            }
        }
        
        public static string SS_SnowDrifts {
            get {
                return ResourceManager.GetString("SS_SnowDrifts", resourceCulture);
            }
        }
        
        public static string SS_SnowLoading {
            get {
                return ResourceManager.GetString("SS_SnowLoading", resourceCulture);
            }
        }
        
        public static string SS_SnowModule {
            get {
                return ResourceManager.GetString("SS_SnowModule", resourceCulture);
            }
        }
        
        public static string SS_SnowModulTT {
            get {
                return ResourceManager.GetString("SS_SnowModulTT", resourceCulture);
            }
        }
        
        public static string SS_Status {
            get {
                return ResourceManager.GetString("SS_Status", resourceCulture);
            }
        }
        
        public static string SS_StatusNotOK {
            get {
                return ResourceManager.GetString("SS_StatusNotOK", resourceCulture);
            }
        }
        
        public static string SS_StatusOK {
            get {
                return ResourceManager.GetString("SS_StatusOK", resourceCulture);
            }
        }
        
        public static string SS_SteepSlope {
            get {
                return ResourceManager.GetString("SS_SteepSlope", resourceCulture);
            }
        }
        
        public static string SS_STN_EN1991 {
            get {
                return ResourceManager.GetString("SS_STN_EN1991", resourceCulture);
            }
        }
        
        public static string SS_Struts0 {
            get {
                return ResourceManager.GetString("SS_Struts0", resourceCulture);
            }
        }
        
        public static string SS_Struts1 {
            get {
                return ResourceManager.GetString("SS_Struts1", resourceCulture);
            }
        }
        
        public static string SS_Struts2 {
            get {
                return ResourceManager.GetString("SS_Struts2", resourceCulture);
            }
        }
        
        public static string SS_Struts3 {
            get {
                return ResourceManager.GetString("SS_Struts3", resourceCulture);
            }
        }
        
        public static string SS_Struts4 {
            get {
                return ResourceManager.GetString("SS_Struts4", resourceCulture);
            }
        }
        
        public static string SS_StrutsCountValidationMessage {
            get {
                return ResourceManager.GetString("SS_StrutsCountValidationMessage", resourceCulture);
            }
        }
        
        public static string SS_Transverse {
            get {
                return ResourceManager.GetString("SS_Transverse", resourceCulture);
            }
        }
        
        public static string SS_UlsPressure {
            get {
                return ResourceManager.GetString("SS_UlsPressure", resourceCulture);
            }
        }
        
        public static string SS_UlsUplift {
            get {
                return ResourceManager.GetString("SS_UlsUplift", resourceCulture);
            }
        }
        
        public static string SS_ValidErr_BayLength {
            get {
                return ResourceManager.GetString("SS_ValidErr_BayLength", resourceCulture);
            }
        }
        
        public static string SS_ValidErr_NumberOfBays {
            get {
                return ResourceManager.GetString("SS_ValidErr_NumberOfBays", resourceCulture);
            }
        }
        
        public static string SS_Variable {
            get {
                return ResourceManager.GetString("SS_Variable", resourceCulture);
            }
        }
        
        public static string SS_WindImportInfo {
            get {
                return ResourceManager.GetString("SS_WindImportInfo", resourceCulture);
            }
        }
        
        public static string SS_WindInputInfo {
            get {
                return ResourceManager.GetString("SS_WindInputInfo", resourceCulture);
            }
        }
        
        public static string SS_WindLoading {
            get {
                return ResourceManager.GetString("SS_WindLoading", resourceCulture);
            }
        }
        
        public static string SS_WindModule {
            get {
                return ResourceManager.GetString("SS_WindModule", resourceCulture);
            }
        }
        
        public static string SS_WindPress {
            get {
                return ResourceManager.GetString("SS_WindPress", resourceCulture);
            }
        }
        
        public static string SS_WindUp {
            get {
                return ResourceManager.GetString("SS_WindUp", resourceCulture);
            }
        }
        
        public static string SS_Zone {
            get {
                return ResourceManager.GetString("SS_Zone", resourceCulture);
            }
        }
        
        public static string SSR_And {
            get {
                return ResourceManager.GetString("SSR_And", resourceCulture);
            }
        }
        
        public static string SSR_Bay {
            get {
                return ResourceManager.GetString("SSR_Bay", resourceCulture);
            }
        }
        
        public static string SSR_BayLength {
            get {
                return ResourceManager.GetString("SSR_BayLength", resourceCulture);
            }
        }
        
        public static string SSR_BendingCapacity {
            get {
                return ResourceManager.GetString("SSR_BendingCapacity", resourceCulture);
            }
        }
        
        public static string SSR_BendShearCapacity {
            get {
                return ResourceManager.GetString("SSR_BendShearCapacity", resourceCulture);
            }
        }
        
        public static string SSR_Centres {
            get {
                return ResourceManager.GetString("SSR_Centres", resourceCulture);
            }
        }
        
        public static string SSR_CharLoads {
            get {
                return ResourceManager.GetString("SSR_CharLoads", resourceCulture);
            }
        }
        
        public static string SSR_CharLoadsInPoint {
            get {
                return ResourceManager.GetString("SSR_CharLoadsInPoint", resourceCulture);
            }
        }
        
        public static string SSR_CharLoadsOnLine {
            get {
                return ResourceManager.GetString("SSR_CharLoadsOnLine", resourceCulture);
            }
        }
        
        public static string SSR_CladdingRulesViolations {
            get {
                return ResourceManager.GetString("SSR_CladdingRulesViolations", resourceCulture);
            }
        }
        
        public static string SSR_CombiDescription {
            get {
                return ResourceManager.GetString("SSR_CombiDescription", resourceCulture);
            }
        }
        
        public static string SSR_ContBeamGeometry {
            get {
                return ResourceManager.GetString("SSR_ContBeamGeometry", resourceCulture);
            }
        }
        
        public static string SSR_ContBeamGeometryAndLoad {
            get {
                return ResourceManager.GetString("SSR_ContBeamGeometryAndLoad", resourceCulture);
            }
        }
        
        public static string SSR_Crit {
            get {
                return ResourceManager.GetString("SSR_Crit", resourceCulture);
            }
        }
        
        public static string SSR_DesignCriteria {
            get {
                return ResourceManager.GetString("SSR_DesignCriteria", resourceCulture);
            }
        }
        
        public static string SSR_DoubleBending {
            get {
                return ResourceManager.GetString("SSR_DoubleBending", resourceCulture);
            }
        }
        
        public static string SSR_Equation {
            get {
                return ResourceManager.GetString("SSR_Equation", resourceCulture);
            }
        }
        
        public static string SSR_ExtImageTitle {
            get {
                return ResourceManager.GetString("SSR_ExtImageTitle", resourceCulture);
            }
        }
        
        public static string SSR_Fire {
            get {
                return ResourceManager.GetString("SSR_Fire", resourceCulture);
            }
        }
        
        public static string SSR_InputData {
            get {
                return ResourceManager.GetString("SSR_InputData", resourceCulture);
            }
        }
        
        public static string SSR_LtbBendingcapacity {
            get {
                return ResourceManager.GetString("SSR_LtbBendingcapacity", resourceCulture);
            }
        }
        
        public static string SSR_SelsalixOverlapInfo {
            get {
                return ResourceManager.GetString("SSR_SelsalixOverlapInfo", resourceCulture);
            }
        }
        
        public static string SSR_Next {
            get {
                return ResourceManager.GetString("SSR_Next", resourceCulture);
            }
        }
        
        public static string SSR_NextBays {
            get {
                return ResourceManager.GetString("SSR_NextBays", resourceCulture);
            }
        }
        
        public static string SSR_NextSystems {
            get {
                return ResourceManager.GetString("SSR_NextSystems", resourceCulture);
            }
        }
        
        public static string SSR_Note3 {
            get {
                return ResourceManager.GetString("SSR_Note3", resourceCulture);
            }
        }
        
        public static string SSR_Note4 {
            get {
                return ResourceManager.GetString("SSR_Note4", resourceCulture);
            }
        }
        
        public static string SSR_Note5 {
            get {
                return ResourceManager.GetString("SSR_Note5", resourceCulture);
            }
        }
        
        public static string SSR_Note6 {
            get {
                return ResourceManager.GetString("SSR_Note6", resourceCulture);
            }
        }
        
        public static string SSR_Note7 {
            get {
                return ResourceManager.GetString("SSR_Note7", resourceCulture);
            }
        }
        
        public static string SSR_Note8 {
            get {
                return ResourceManager.GetString("SSR_Note8", resourceCulture);
            }
        }
        
        public static string SSR_Notes {
            get {
                return ResourceManager.GetString("SSR_Notes", resourceCulture);
            }
        }
        
        public static string SSR_PrintEmailInReport {
            get {
                return ResourceManager.GetString("SSR_PrintEmailInReport", resourceCulture);
            }
        }
        
        public static string SSR_ProfileUtilizationUlsSls {
            get {
                return ResourceManager.GetString("SSR_ProfileUtilizationUlsSls", resourceCulture);
            }
        }
        
        public static string SSR_Ratio {
            get {
                return ResourceManager.GetString("SSR_Ratio", resourceCulture);
            }
        }
        
        public static string SSR_ReportHeader {
            get {
                return ResourceManager.GetString("SSR_ReportHeader", resourceCulture);
            }
        }
        
        public static string SSR_ReportHeaderSameSpan {
            get {
                return ResourceManager.GetString("SSR_ReportHeaderSameSpan", resourceCulture);
            }
        }
        
        public static string SSR_ReportHeaderSimpleBeam {
            get {
                return ResourceManager.GetString("SSR_ReportHeaderSimpleBeam", resourceCulture);
            }
        }
        
        public static string SSR_SelectedProfile {
            get {
                return ResourceManager.GetString("SSR_SelectedProfile", resourceCulture);
            }
        }
        
        public static string SSR_SelectedProfileEndBay {
            get {
                return ResourceManager.GetString("SSR_SelectedProfileEndBay", resourceCulture);
            }
        }
        
        public static string SSR_SelectedProfileEndSystem {
            get {
                return ResourceManager.GetString("SSR_SelectedProfileEndSystem", resourceCulture);
            }
        }
        
        public static string SSR_SelectedProfileInnerBay {
            get {
                return ResourceManager.GetString("SSR_SelectedProfileInnerBay", resourceCulture);
            }
        }
        
        public static string SSR_SelectedProfileInnerSystem {
            get {
                return ResourceManager.GetString("SSR_SelectedProfileInnerSystem", resourceCulture);
            }
        }
        
        public static string SSR_ShearCapacity {
            get {
                return ResourceManager.GetString("SSR_ShearCapacity", resourceCulture);
            }
        }
        
        public static string SSR_SleevedProfile {
            get {
                return ResourceManager.GetString("SSR_SleevedProfile", resourceCulture);
            }
        }
        
        public static string SSR_SleevedProfileInner {
            get {
                return ResourceManager.GetString("SSR_SleevedProfileInner", resourceCulture);
            }
        }
        
        public static string SSR_SleevedProfileOuter {
            get {
                return ResourceManager.GetString("SSR_SleevedProfileOuter", resourceCulture);
            }
        }
        
        public static string SSR_SLS {
            get {
                return ResourceManager.GetString("SSR_SLS", resourceCulture);
            }
        }
        
        public static string SSR_Span {
            get {
                return ResourceManager.GetString("SSR_Span", resourceCulture);
            }
        }
        
        public static string SSR_StrutsType {
            get {
                return ResourceManager.GetString("SSR_StrutsType", resourceCulture);
            }
        }
        
        public static string SSR_System {
            get {
                return ResourceManager.GetString("SSR_System", resourceCulture);
            }
        }
        
        public static string SSR_TransForcesBendingCapacity {
            get {
                return ResourceManager.GetString("SSR_TransForcesBendingCapacity", resourceCulture);
            }
        }
        
        public static string SSR_ULS {
            get {
                return ResourceManager.GetString("SSR_ULS", resourceCulture);
            }
        }
        
        public static string SSR_Utilization {
            get {
                return ResourceManager.GetString("SSR_Utilization", resourceCulture);
            }
        }
        
        public static string SSR_Zone {
            get {
                return ResourceManager.GetString("SSR_Zone", resourceCulture);
            }
        }
        
        public static string StabilityRestriction {
            get {
                return ResourceManager.GetString("StabilityRestriction", resourceCulture);
            }
        }
        
        public static string StandardSituation {
            get {
                return ResourceManager.GetString("StandardSituation", resourceCulture);
            }
        }
        
        public static string Steel {
            get {
                return ResourceManager.GetString("Steel", resourceCulture);
            }
        }
        
        public static string StorageArea {
            get {
                return ResourceManager.GetString("StorageArea", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap STRED_INSET_DOUBLED_PROFILE {
            get {
                object obj = ResourceManager.GetObject("STRED_INSET_DOUBLED_PROFILE", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap STRED_INSET_SINGLE_PROFILE {
            get {
                object obj = ResourceManager.GetObject("STRED_INSET_SINGLE_PROFILE", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap STRED_OVERSAIL_DOUBLED_PROFILE {
            get {
                object obj = ResourceManager.GetObject("STRED_OVERSAIL_DOUBLED_PROFILE", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap STRED_OVERSAIL_SINGLE_PROFILE {
            get {
                object obj = ResourceManager.GetObject("STRED_OVERSAIL_SINGLE_PROFILE", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string StructureInputData {
            get {
                return ResourceManager.GetString("StructureInputData", resourceCulture);
            }
        }
        
        public static string StructureReportHeader {
            get {
                return ResourceManager.GetString("StructureReportHeader", resourceCulture);
            }
        }
        
        public static string Summary {
            get {
                return ResourceManager.GetString("Summary", resourceCulture);
            }
        }
        
        public static string Suplementary {
            get {
                return ResourceManager.GetString("Suplementary", resourceCulture);
            }
        }
        
        public static string Support_Connection {
            get {
                return ResourceManager.GetString("Support_Connection", resourceCulture);
            }
        }
        
        public static string SurfaceTreatment {
            get {
                return ResourceManager.GetString("SurfaceTreatment", resourceCulture);
            }
        }
        
        public static string SurfaceTreatmentGalvanized {
            get {
                return ResourceManager.GetString("SurfaceTreatmentGalvanized", resourceCulture);
            }
        }
        
        public static string SurfaceTreatmentNone {
            get {
                return ResourceManager.GetString("SurfaceTreatmentNone", resourceCulture);
            }
        }
        
        public static string SymetricalStructure {
            get {
                return ResourceManager.GetString("SymetricalStructure", resourceCulture);
            }
        }
        
        public static string System {
            get {
                return ResourceManager.GetString("System", resourceCulture);
            }
        }
        
        public static string TableOfLoadCases {
            get {
                return ResourceManager.GetString("TableOfLoadCases", resourceCulture);
            }
        }
        
        public static string TabTitle_BiaxialBending {
            get {
                return ResourceManager.GetString("TabTitle_BiaxialBending", resourceCulture);
            }
        }
        
        public static string TabTitle_Cantilever {
            get {
                return ResourceManager.GetString("TabTitle_Cantilever", resourceCulture);
            }
        }
        
        public static string TabTitle_EavesPurlin {
            get {
                return ResourceManager.GetString("TabTitle_EavesPurlin", resourceCulture);
            }
        }
        
        public static string TabTitle_MezzanineFloorBeam {
            get {
                return ResourceManager.GetString("TabTitle_MezzanineFloorBeam", resourceCulture);
            }
        }
        
        public static string TabTitle_MezzanineFloorStructure {
            get {
                return ResourceManager.GetString("TabTitle_MezzanineFloorStructure", resourceCulture);
            }
        }
        
        public static string TabTitle_SameSpans {
            get {
                return ResourceManager.GetString("TabTitle_SameSpans", resourceCulture);
            }
        }
        
        public static string TabTitle_SnowAccumulationModule {
            get {
                return ResourceManager.GetString("TabTitle_SnowAccumulationModule", resourceCulture);
            }
        }
        
        public static string TabTitle_VariableSpan {
            get {
                return ResourceManager.GetString("TabTitle_VariableSpan", resourceCulture);
            }
        }
        
        public static string TabTitle_WindModule {
            get {
                return ResourceManager.GetString("TabTitle_WindModule", resourceCulture);
            }
        }
        
        public static string Thickness {
            get {
                return ResourceManager.GetString("Thickness", resourceCulture);
            }
        }
        
        public static string ThicknessShort {
            get {
                return ResourceManager.GetString("ThicknessShort", resourceCulture);
            }
        }
        
        public static string ThreadedRod {
            get {
                return ResourceManager.GetString("ThreadedRod", resourceCulture);
            }
        }
        
        public static string TopFlange {
            get {
                return ResourceManager.GetString("TopFlange", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string UM_SaveTemplateAs {
            get {
                return ResourceManager.GetString("UM_SaveTemplateAs", resourceCulture);
            }
        }
        
        public static string UserCombinationTemplateHeader {
            get {
                return ResourceManager.GetString("UserCombinationTemplateHeader", resourceCulture);
            }
        }
        
        public static string UM_BayLength {
            get {
                return ResourceManager.GetString("UM_BayLength", resourceCulture);
            }
        }
        
        public static string UM_BayLengthTT {
            get {
                return ResourceManager.GetString("UM_BayLengthTT", resourceCulture);
            }
        }
        
        public static string UM_BeamsAreCrossing {
            get {
                return ResourceManager.GetString("UM_BeamsAreCrossing", resourceCulture);
            }
        }
        
        public static string UM_BoltsConnectionCheck {
            get {
                return ResourceManager.GetString("UM_BoltsConnectionCheck", resourceCulture);
            }
        }
        
        public static string UM_BoltsConnectionCheckTT {
            get {
                return ResourceManager.GetString("UM_BoltsConnectionCheckTT", resourceCulture);
            }
        }
        
        public static string UM_BucklingLength {
            get {
                return ResourceManager.GetString("UM_BucklingLength", resourceCulture);
            }
        }
        
        public static string UM_BucklingLengthTT {
            get {
                return ResourceManager.GetString("UM_BucklingLengthTT", resourceCulture);
            }
        }
        
        public static string UM_Cleat {
            get {
                return ResourceManager.GetString("UM_Cleat", resourceCulture);
            }
        }
        
        public static string UM_Column {
            get {
                return ResourceManager.GetString("UM_Column", resourceCulture);
            }
        }
        
        public static string UM_ConnectionAreNotDesigned {
            get {
                return ResourceManager.GetString("UM_ConnectionAreNotDesigned", resourceCulture);
            }
        }
        
        public static string UM_ConnectionDetail {
            get {
                return ResourceManager.GetString("UM_ConnectionDetail", resourceCulture);
            }
        }
        
        public static string UM_ConnectionDetailSideRails {
            get {
                return ResourceManager.GetString("UM_ConnectionDetailSideRails", resourceCulture);
            }
        }
        
        public static string UM_ConnectionOtherPlate8mm {
            get {
                return ResourceManager.GetString("UM_ConnectionOtherPlate8mm", resourceCulture);
            }
        }
        
        public static string UM_ConnectionPlate6mm {
            get {
                return ResourceManager.GetString("UM_ConnectionPlate6mm", resourceCulture);
            }
        }
        
        public static string UM_ConnectionPlate8mm {
            get {
                return ResourceManager.GetString("UM_ConnectionPlate8mm", resourceCulture);
            }
        }
        
        public static string UM_ConnectionPlateAngle5mm {
            get {
                return ResourceManager.GetString("UM_ConnectionPlateAngle5mm", resourceCulture);
            }
        }
        
        public static string UM_Connections {
            get {
                return ResourceManager.GetString("UM_Connections", resourceCulture);
            }
        }
        
        public static string UM_ConnectionsTT {
            get {
                return ResourceManager.GetString("UM_ConnectionsTT", resourceCulture);
            }
        }
        
        public static string UM_ConnectionText {
            get {
                return ResourceManager.GetString("UM_ConnectionText", resourceCulture);
            }
        }
        
        public static string UM_ConnectionWithNotch {
            get {
                return ResourceManager.GetString("UM_ConnectionWithNotch", resourceCulture);
            }
        }
        
        public static string UM_Count {
            get {
                return ResourceManager.GetString("UM_Count", resourceCulture);
            }
        }
        
        public static string UM_Default {
            get {
                return ResourceManager.GetString("UM_Default", resourceCulture);
            }
        }
        
        public static string UM_DeflectionLimitTT {
            get {
                return ResourceManager.GetString("UM_DeflectionLimitTT", resourceCulture);
            }
        }
        
        public static string UM_DeleteTemplate {
            get {
                return ResourceManager.GetString("UM_DeleteTemplate", resourceCulture);
            }
        }
        
        public static string UM_Dimensions {
            get {
                return ResourceManager.GetString("UM_Dimensions", resourceCulture);
            }
        }
        
        public static string UM_DimensionsTT {
            get {
                return ResourceManager.GetString("UM_DimensionsTT", resourceCulture);
            }
        }
        
        public static string UM_Primary {
            get {
                return ResourceManager.GetString("UM_Primary", resourceCulture);
            }
        }
        
        public static string UM_ReverseConnection {
            get {
                return ResourceManager.GetString("UM_ReverseConnection", resourceCulture);
            }
        }
        
        public static string UM_RolledConnection {
            get {
                return ResourceManager.GetString("UM_RolledConnection", resourceCulture);
            }
        }
        
        public static string UM_Secondary {
            get {
                return ResourceManager.GetString("UM_Secondary", resourceCulture);
            }
        }
        
        public static string UM_Single {
            get {
                return ResourceManager.GetString("UM_Single", resourceCulture);
            }
        }
        
        public static string UM_StandardConnection {
            get {
                return ResourceManager.GetString("UM_StandardConnection", resourceCulture);
            }
        }
        
        public static string UM_WarningNotch {
            get {
                return ResourceManager.GetString("UM_WarningNotch", resourceCulture);
            }
        }
        
        public static string UM_Doubled {
            get {
                return ResourceManager.GetString("UM_Doubled", resourceCulture);
            }
        }
        
        public static string UM_DoubleProfileTT {
            get {
                return ResourceManager.GetString("UM_DoubleProfileTT", resourceCulture);
            }
        }
        
        public static string UM_ExcentricityFacade {
            get {
                return ResourceManager.GetString("UM_ExcentricityFacade", resourceCulture);
            }
        }
        
        public static string UM_ExcentricityFacadeTT {
            get {
                return ResourceManager.GetString("UM_ExcentricityFacadeTT", resourceCulture);
            }
        }
        
        public static string UM_ExistFile {
            get {
                return ResourceManager.GetString("UM_ExistFile", resourceCulture);
            }
        }
        
        public static string UM_Facade {
            get {
                return ResourceManager.GetString("UM_Facade", resourceCulture);
            }
        }
        
        public static string UM_FacadeWeight {
            get {
                return ResourceManager.GetString("UM_FacadeWeight", resourceCulture);
            }
        }
        
        public static string UM_FacadeWeightTT {
            get {
                return ResourceManager.GetString("UM_FacadeWeightTT", resourceCulture);
            }
        }
        
        public static string UM_FlangeBothSide {
            get {
                return ResourceManager.GetString("UM_FlangeBothSide", resourceCulture);
            }
        }
        
        public static string UM_FlangeNone {
            get {
                return ResourceManager.GetString("UM_FlangeNone", resourceCulture);
            }
        }
        
        public static string LoadForcesTitle {
            get {
                return ResourceManager.GetString("LoadForcesTitle", resourceCulture);
            }
        }
        
        public static string UM_FlangeOneSide {
            get {
                return ResourceManager.GetString("UM_FlangeOneSide", resourceCulture);
            }
        }
        
        public static string UM_FlangeStabilization {
            get {
                return ResourceManager.GetString("UM_FlangeStabilization", resourceCulture);
            }
        }
        
        public static string UM_FlangeStabilizationTT {
            get {
                return ResourceManager.GetString("UM_FlangeStabilizationTT", resourceCulture);
            }
        }
        
        public static string UM_Floor {
            get {
                return ResourceManager.GetString("UM_Floor", resourceCulture);
            }
        }
        
        public static string UM_General {
            get {
                return ResourceManager.GetString("UM_General", resourceCulture);
            }
        }
        
        public static string UM_HeightOfWall {
            get {
                return ResourceManager.GetString("UM_HeightOfWall", resourceCulture);
            }
        }
        
        public static string UM_HeightOfWallTT {
            get {
                return ResourceManager.GetString("UM_HeightOfWallTT", resourceCulture);
            }
        }
        
        public static string UM_InputLoadsTT {
            get {
                return ResourceManager.GetString("UM_InputLoadsTT", resourceCulture);
            }
        }
        
        public static string UM_InputStrutsTT {
            get {
                return ResourceManager.GetString("UM_InputStrutsTT", resourceCulture);
            }
        }
        
        public static string UM_Inset {
            get {
                return ResourceManager.GetString("UM_Inset", resourceCulture);
            }
        }
        
        public static string UM_InvalidDirections {
            get {
                return ResourceManager.GetString("UM_InvalidDirections", resourceCulture);
            }
        }
        
        public static string UM_InvalidMemberID {
            get {
                return ResourceManager.GetString("UM_InvalidMemberID", resourceCulture);
            }
        }
        
        public static string UM_InvalidNodeID {
            get {
                return ResourceManager.GetString("UM_InvalidNodeID", resourceCulture);
            }
        }
        
        public static string UM_Item {
            get {
                return ResourceManager.GetString("UM_Item", resourceCulture);
            }
        }
        
        public static string UM_Length {
            get {
                return ResourceManager.GetString("UM_Length", resourceCulture);
            }
        }
        
        public static string UM_LengthRes {
            get {
                return ResourceManager.GetString("UM_LengthRes", resourceCulture);
            }
        }
        
        public static string UM_LengthTT {
            get {
                return ResourceManager.GetString("UM_LengthTT", resourceCulture);
            }
        }
        
        public static string UM_Load {
            get {
                return ResourceManager.GetString("UM_Load", resourceCulture);
            }
        }
        
        public static string UM_Load1 {
            get {
                return ResourceManager.GetString("UM_Load1", resourceCulture);
            }
        }
        
        public static string UM_Load2 {
            get {
                return ResourceManager.GetString("UM_Load2", resourceCulture);
            }
        }
        
        public static string UM_LoadArea {
            get {
                return ResourceManager.GetString("UM_LoadArea", resourceCulture);
            }
        }
        
        public static string UM_LoadAreaTT {
            get {
                return ResourceManager.GetString("UM_LoadAreaTT", resourceCulture);
            }
        }
        
        public static string UM_LoadTT {
            get {
                return ResourceManager.GetString("UM_LoadTT", resourceCulture);
            }
        }
        
        public static string UM_LoadWidth {
            get {
                return ResourceManager.GetString("UM_LoadWidth", resourceCulture);
            }
        }
        
        public static string UM_LoadWidthTT {
            get {
                return ResourceManager.GetString("UM_LoadWidthTT", resourceCulture);
            }
        }
        
        public static string UM_LongConnection {
            get {
                return ResourceManager.GetString("UM_LongConnection", resourceCulture);
            }
        }
        
        public static string UM_MemberInput {
            get {
                return ResourceManager.GetString("UM_MemberInput", resourceCulture);
            }
        }
        
        public static string UM_MemberInputTT {
            get {
                return ResourceManager.GetString("UM_MemberInputTT", resourceCulture);
            }
        }
        
        public static string UM_MemberNameTT {
            get {
                return ResourceManager.GetString("UM_MemberNameTT", resourceCulture);
            }
        }
        
        public static string UM_Nedc {
            get {
                return ResourceManager.GetString("UM_Nedc", resourceCulture);
            }
        }
        
        public static string UM_NedcTT {
            get {
                return ResourceManager.GetString("UM_NedcTT", resourceCulture);
            }
        }
        
        public static string UM_Nedt {
            get {
                return ResourceManager.GetString("UM_Nedt", resourceCulture);
            }
        }
        
        public static string UM_NedtTT {
            get {
                return ResourceManager.GetString("UM_NedtTT", resourceCulture);
            }
        }
        
        public static string UM_NonRestrainedTT {
            get {
                return ResourceManager.GetString("UM_NonRestrainedTT", resourceCulture);
            }
        }
        
        public static string UM_NoValues {
            get {
                return ResourceManager.GetString("UM_NoValues", resourceCulture);
            }
        }
        
        public static string UM_NumberBolts2 {
            get {
                return ResourceManager.GetString("UM_NumberBolts2", resourceCulture);
            }
        }
        
        public static string UM_NumberBolts4 {
            get {
                return ResourceManager.GetString("UM_NumberBolts4", resourceCulture);
            }
        }
        
        public static string UM_NumberOfStruts {
            get {
                return ResourceManager.GetString("UM_NumberOfStruts", resourceCulture);
            }
        }
        
        public static string UM_NumberOfStrutsTT {
            get {
                return ResourceManager.GetString("UM_NumberOfStrutsTT", resourceCulture);
            }
        }
        
        public static string UM_NumberRestraintItem {
            get {
                return ResourceManager.GetString("UM_NumberRestraintItem", resourceCulture);
            }
        }
    }
}
