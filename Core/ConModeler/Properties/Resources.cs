using System.Globalization;
using System.Resources;

namespace ConModeler.Properties
{
    /// <summary>
    /// The connection modeller's strings (ConModeler.Properties.Resources), from Resources.resx beside this file.
    /// A key holds its own name, and the few texts formatted with a value hold
    /// the plainest words for their key.
    /// </summary>
    internal static class Resources
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("ConModeler.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string A => ResourceManager.GetString("A", Culture);

        internal static string ASDfactors => ResourceManager.GetString("ASDfactors", Culture);

        internal static string AbGross => ResourceManager.GetString("AbGross", Culture);

        internal static string AcN => ResourceManager.GetString("AcN", Culture);

        internal static string AcN0 => ResourceManager.GetString("AcN0", Culture);

        internal static string AcV => ResourceManager.GetString("AcV", Culture);

        internal static string AcV0 => ResourceManager.GetString("AcV0", Culture);

        internal static string Aeff => ResourceManager.GetString("Aeff", Culture);

        internal static string Aeff2 => ResourceManager.GetString("Aeff2", Culture);

        internal static string Aeff_IS => ResourceManager.GetString("Aeff_IS", Culture);

        internal static string Ag => ResourceManager.GetString("Ag", Culture);

        internal static string AiscAsdDesignNote => ResourceManager.GetString("AiscAsdDesignNote", Culture);

        internal static string AiscAsdShearLugInfo => ResourceManager.GetString("AiscAsdShearLugInfo", Culture);

        internal static string AllDef => ResourceManager.GetString("AllDef", Culture);

        internal static string AllTemplates => ResourceManager.GetString("AllTemplates", Culture);

        internal static string AllWelds => ResourceManager.GetString("AllWelds", Culture);

        internal static string AllWeldsTT => ResourceManager.GetString("AllWeldsTT", Culture);

        internal static string AlphaCCTT => ResourceManager.GetString("AlphaCCTT", Culture);

        internal static string AlphaM => ResourceManager.GetString("AlphaM", Culture);

        internal static string Alpha_interaction => ResourceManager.GetString("Alpha_interaction", Culture);

        internal static string Analysis => ResourceManager.GetString("Analysis", Culture);

        internal static string AnalysisGNL => ResourceManager.GetString("AnalysisGNL", Culture);

        internal static string AnalysisGNLTT => ResourceManager.GetString("AnalysisGNLTT", Culture);

        internal static string AnalysisType_FireResistance => ResourceManager.GetString("AnalysisType_FireResistance", Culture);

        internal static string AnalysisType_HorizontalTying => ResourceManager.GetString("AnalysisType_HorizontalTying", Culture);

        internal static string AnalysisType_MaxCapacity => ResourceManager.GetString("AnalysisType_MaxCapacity", Culture);

        internal static string AnalysisType_Stiffness => ResourceManager.GetString("AnalysisType_Stiffness", Culture);

        internal static string AnalysisType_StresStrain => ResourceManager.GetString("AnalysisType_StresStrain", Culture);

        internal static string AnalysisType_TotalCapacity => ResourceManager.GetString("AnalysisType_TotalCapacity", Culture);

        internal static string AnchorBendingASD => ResourceManager.GetString("AnchorBendingASD", Culture);

        internal static string AnchorBendingLRFD => ResourceManager.GetString("AnchorBendingLRFD", Culture);

        internal static string AnchorCheck => ResourceManager.GetString("AnchorCheck", Culture);

        internal static string AnchorCompressionASD => ResourceManager.GetString("AnchorCompressionASD", Culture);

        internal static string AnchorCompressionForce => ResourceManager.GetString("AnchorCompressionForce", Culture);

        internal static string AnchorCompressionLRFD => ResourceManager.GetString("AnchorCompressionLRFD", Culture);

        internal static string AnchorDetailing => ResourceManager.GetString("AnchorDetailing", Culture);

        internal static string AnchorInteractionASD => ResourceManager.GetString("AnchorInteractionASD", Culture);

        internal static string AnchorInteractionLRFD => ResourceManager.GetString("AnchorInteractionLRFD", Culture);

        internal static string AnchorLenStiff => ResourceManager.GetString("AnchorLenStiff", Culture);

        internal static string AnchorLenStiffTT => ResourceManager.GetString("AnchorLenStiffTT", Culture);

        internal static string AnchorShearASD => ResourceManager.GetString("AnchorShearASD", Culture);

        internal static string AnchorShearForce => ResourceManager.GetString("AnchorShearForce", Culture);

        internal static string AnchorShearLRFD => ResourceManager.GetString("AnchorShearLRFD", Culture);

        internal static string AnchorShearResistance => ResourceManager.GetString("AnchorShearResistance", Culture);

        internal static string AnchorStiffCalcLength => ResourceManager.GetString("AnchorStiffCalcLength", Culture);

        internal static string AnchorStiffCalcLengthExplanation => ResourceManager.GetString("AnchorStiffCalcLengthExplanation", Culture);

        internal static string AnchorTensionASD => ResourceManager.GetString("AnchorTensionASD", Culture);

        internal static string AnchorTensionForce => ResourceManager.GetString("AnchorTensionForce", Culture);

        internal static string AnchorTensionLRFD => ResourceManager.GetString("AnchorTensionLRFD", Culture);

        internal static string AnchorTensionResistance => ResourceManager.GetString("AnchorTensionResistance", Culture);

        internal static string AnchorageSupplementReinforcementShear => ResourceManager.GetString("AnchorageSupplementReinforcementShear", Culture);

        internal static string AnchorageSupplementReinforcementTension => ResourceManager.GetString("AnchorageSupplementReinforcementTension", Culture);

        internal static string AnchorsNotCalculated => ResourceManager.GetString("AnchorsNotCalculated", Culture);

        internal static string AngleTimb => ResourceManager.GetString("AngleTimb", Culture);

        internal static string ApplyPlasticWeldElements => ResourceManager.GetString("ApplyPlasticWeldElements", Culture);

        internal static string Area1 => ResourceManager.GetString("Area1", Culture);

        internal static string Area2 => ResourceManager.GetString("Area2", Culture);

        internal static string As => ResourceManager.GetString("As", Culture);

        internal static string AverageStress => ResourceManager.GetString("AverageStress", Culture);

        internal static string Avy => ResourceManager.GetString("Avy", Culture);

        internal static string Avz => ResourceManager.GetString("Avz", Culture);

        internal static string BaseMetalCapacityCodeSet => ResourceManager.GetString("BaseMetalCapacityCodeSet", Culture);

        internal static string BaseMetalCheck => ResourceManager.GetString("BaseMetalCheck", Culture);

        internal static string BasePlateShearASD => ResourceManager.GetString("BasePlateShearASD", Culture);

        internal static string BasePlateShearLRFD => ResourceManager.GetString("BasePlateShearLRFD", Culture);

        internal static string BaseShearCheck => ResourceManager.GetString("BaseShearCheck", Culture);

        internal static string BearCheck => ResourceManager.GetString("BearCheck", Culture);

        internal static string BearResistance => ResourceManager.GetString("BearResistance", Culture);

        internal static string BearResistanceFire => ResourceManager.GetString("BearResistanceFire", Culture);

        internal static string BearingArea => ResourceManager.GetString("BearingArea", Culture);

        internal static string BearingFactor => ResourceManager.GetString("BearingFactor", Culture);

        internal static string BendingCheck => ResourceManager.GetString("BendingCheck", Culture);

        internal static string BetaVersion => ResourceManager.GetString("BetaVersion", Culture);

        internal static string BoltAnchorDetailing => ResourceManager.GetString("BoltAnchorDetailing", Culture);

        internal static string BoltAssemblyName => ResourceManager.GetString("BoltAssemblyName", Culture);

        internal static string BoltBear => ResourceManager.GetString("BoltBear", Culture);

        internal static string BoltBearASD => ResourceManager.GetString("BoltBearASD", Culture);

        internal static string BoltBearLRFD => ResourceManager.GetString("BoltBearLRFD", Culture);

        internal static string BoltBearingResistance => ResourceManager.GetString("BoltBearingResistance", Culture);

        internal static string BoltBearingResistanceHK => ResourceManager.GetString("BoltBearingResistanceHK", Culture);

        internal static string BoltBearingResistanceIS => ResourceManager.GetString("BoltBearingResistanceIS", Culture);

        internal static string BoltConPartBearingResistanceHK => ResourceManager.GetString("BoltConPartBearingResistanceHK", Culture);

        internal static string BoltDetailing => ResourceManager.GetString("BoltDetailing", Culture);

        internal static string BoltHoleDeformation => ResourceManager.GetString("BoltHoleDeformation", Culture);

        internal static string BoltHoleDeformation_TT => ResourceManager.GetString("BoltHoleDeformation_TT", Culture);

        internal static string BoltInterTensShear => ResourceManager.GetString("BoltInterTensShear", Culture);

        internal static string BoltInterTensShearLRFD => ResourceManager.GetString("BoltInterTensShearLRFD", Culture);

        internal static string BoltInteractionASD => ResourceManager.GetString("BoltInteractionASD", Culture);

        internal static string BoltMaxGripLength => ResourceManager.GetString("BoltMaxGripLength", Culture);

        internal static string BoltMaxGripLengthTT => ResourceManager.GetString("BoltMaxGripLengthTT", Culture);

        internal static string BoltPreloadedForce => ResourceManager.GetString("BoltPreloadedForce", Culture);

        internal static string BoltPreloadedForceHK => ResourceManager.GetString("BoltPreloadedForceHK", Culture);

        internal static string BoltPunchingResistance => ResourceManager.GetString("BoltPunchingResistance", Culture);

        internal static string BoltShear => ResourceManager.GetString("BoltShear", Culture);

        internal static string BoltShearASD => ResourceManager.GetString("BoltShearASD", Culture);

        internal static string BoltShearForce => ResourceManager.GetString("BoltShearForce", Culture);

        internal static string BoltShearForceHK => ResourceManager.GetString("BoltShearForceHK", Culture);

        internal static string BoltShearForcePre => ResourceManager.GetString("BoltShearForcePre", Culture);

        internal static string BoltShearLRFD => ResourceManager.GetString("BoltShearLRFD", Culture);

        internal static string BoltShearResistance => ResourceManager.GetString("BoltShearResistance", Culture);

        internal static string BoltShearResistanceHK => ResourceManager.GetString("BoltShearResistanceHK", Culture);

        internal static string BoltShearResistanceIS => ResourceManager.GetString("BoltShearResistanceIS", Culture);

        internal static string BoltSlipRes => ResourceManager.GetString("BoltSlipRes", Culture);

        internal static string BoltSlipRes_ASDTT => ResourceManager.GetString("BoltSlipRes_ASDTT", Culture);

        internal static string BoltSlipRes_LRFDTT => ResourceManager.GetString("BoltSlipRes_LRFDTT", Culture);

        internal static string BoltSlipResistance => ResourceManager.GetString("BoltSlipResistance", Culture);

        internal static string BoltSlipResistanceAISC => ResourceManager.GetString("BoltSlipResistanceAISC", Culture);

        internal static string BoltTension => ResourceManager.GetString("BoltTension", Culture);

        internal static string BoltTensionASD => ResourceManager.GetString("BoltTensionASD", Culture);

        internal static string BoltTensionForce => ResourceManager.GetString("BoltTensionForce", Culture);

        internal static string BoltTensionForceHK => ResourceManager.GetString("BoltTensionForceHK", Culture);

        internal static string BoltTensionLRFD => ResourceManager.GetString("BoltTensionLRFD", Culture);

        internal static string BoltTensionResistance => ResourceManager.GetString("BoltTensionResistance", Culture);

        internal static string BoltTensionResistanceAISC => ResourceManager.GetString("BoltTensionResistanceAISC", Culture);

        internal static string BoltTensionResistanceHK => ResourceManager.GetString("BoltTensionResistanceHK", Culture);

        internal static string BoltTensionResistanceIS => ResourceManager.GetString("BoltTensionResistanceIS", Culture);

        internal static string BoltTensionResistanceTr => ResourceManager.GetString("BoltTensionResistanceTr", Culture);

        internal static string Bolt_Fib => ResourceManager.GetString("Bolt_Fib", Culture);

        internal static string Bolts => ResourceManager.GetString("Bolts", Culture);

        internal static string BoltsReference => ResourceManager.GetString("BoltsReference", Culture);

        internal static string BracedSystem => ResourceManager.GetString("BracedSystem", Culture);

        internal static string BracedSystemStiffness => ResourceManager.GetString("BracedSystemStiffness", Culture);

        internal static string Buckling => ResourceManager.GetString("Buckling", Culture);

        internal static string BucklingNotCalculated => ResourceManager.GetString("BucklingNotCalculated", Culture);

        internal static string ButtEN => ResourceManager.GetString("ButtEN", Culture);

        internal static string ButtWeld => ResourceManager.GetString("ButtWeld", Culture);

        internal static string ButtWeldInfo => ResourceManager.GetString("ButtWeldInfo", Culture);

        internal static string CISC_A1 => ResourceManager.GetString("CISC_A1", Culture);

        internal static string CISC_A2 => ResourceManager.GetString("CISC_A2", Culture);

        internal static string CISC_BoltTensionForce => ResourceManager.GetString("CISC_BoltTensionForce", Culture);

        internal static string CISC_fpmax => ResourceManager.GetString("CISC_fpmax", Culture);

        internal static string CISC_sigma => ResourceManager.GetString("CISC_sigma", Culture);

        internal static string CPLT_CapPlate => ResourceManager.GetString("CPLT_CapPlate", Culture);

        internal static string CPLT_InsertedPlate => ResourceManager.GetString("CPLT_InsertedPlate", Culture);

        internal static string CPLT_TonguePlate => ResourceManager.GetString("CPLT_TonguePlate", Culture);

        internal static string CSDEFC => ResourceManager.GetString("CSDEFC", Culture);

        internal static string CanotApplyTemplate => ResourceManager.GetString("CanotApplyTemplate", Culture);

        internal static string CheckDetailing => ResourceManager.GetString("CheckDetailing", Culture);

        internal static string CheckDetailingUSTT => ResourceManager.GetString("CheckDetailingUSTT", Culture);

        internal static string CheckDetailing_HK => ResourceManager.GetString("CheckDetailing_HK", Culture);

        internal static string CheckGroup => ResourceManager.GetString("CheckGroup", Culture);

        internal static string CheckStatus => ResourceManager.GetString("CheckStatus", Culture);

        internal static string ClassificationShort => ResourceManager.GetString("ClassificationShort", Culture);

        internal static string CmdName_CutPlate => ResourceManager.GetString("CmdName_CutPlate", Culture);

        internal static string Cmd_BasePlate_FoundBlockOffset => ResourceManager.GetString("Cmd_BasePlate_FoundBlockOffset", Culture);

        internal static string Cmd_Beam_Css => ResourceManager.GetString("Cmd_Beam_Css", Culture);

        internal static string Cmd_Beam_CssTT => ResourceManager.GetString("Cmd_Beam_CssTT", Culture);

        internal static string Cmd_Beam_Offset_ey => ResourceManager.GetString("Cmd_Beam_Offset_ey", Culture);

        internal static string Cmd_Beam_Offset_ey_TT => ResourceManager.GetString("Cmd_Beam_Offset_ey_TT", Culture);

        internal static string Cmd_Beam_Offset_ez => ResourceManager.GetString("Cmd_Beam_Offset_ez", Culture);

        internal static string Cmd_Beam_Offset_ez_TT => ResourceManager.GetString("Cmd_Beam_Offset_ez_TT", Culture);

        internal static string Cmd_CuttingMethod => ResourceManager.GetString("Cmd_CuttingMethod", Culture);

        internal static string Cmd_CuttingMethodTT => ResourceManager.GetString("Cmd_CuttingMethodTT", Culture);

        internal static string Cmd_CuttingObjType => ResourceManager.GetString("Cmd_CuttingObjType", Culture);

        internal static string Cmd_LineSupport_Name => ResourceManager.GetString("Cmd_LineSupport_Name", Culture);

        internal static string Cmd_LineSupport_TT => ResourceManager.GetString("Cmd_LineSupport_TT", Culture);

        internal static string Cmd_PltCut_CuttingPlate => ResourceManager.GetString("Cmd_PltCut_CuttingPlate", Culture);

        internal static string Cmd_PltCut_RemainingPart => ResourceManager.GetString("Cmd_PltCut_RemainingPart", Culture);

        internal static string Cmd_PltCut_RemainingPartTT => ResourceManager.GetString("Cmd_PltCut_RemainingPartTT", Culture);

        internal static string Cmd_Plt_ThicknessTT => ResourceManager.GetString("Cmd_Plt_ThicknessTT", Culture);

        internal static string Cmd_PositionX => ResourceManager.GetString("Cmd_PositionX", Culture);

        internal static string Cmd_PositionY => ResourceManager.GetString("Cmd_PositionY", Culture);

        internal static string Cmd_Stub_Explode => ResourceManager.GetString("Cmd_Stub_Explode", Culture);

        internal static string Cmd_Stub_ExplodeTT => ResourceManager.GetString("Cmd_Stub_ExplodeTT", Culture);

        internal static string Cmd_Stub_IncliBot => ResourceManager.GetString("Cmd_Stub_IncliBot", Culture);

        internal static string Cmd_Stub_IncliBotTT => ResourceManager.GetString("Cmd_Stub_IncliBotTT", Culture);

        internal static string Cmd_Stub_IncliLeft => ResourceManager.GetString("Cmd_Stub_IncliLeft", Culture);

        internal static string Cmd_Stub_IncliLeftTT => ResourceManager.GetString("Cmd_Stub_IncliLeftTT", Culture);

        internal static string Cmd_Stub_IncliRight => ResourceManager.GetString("Cmd_Stub_IncliRight", Culture);

        internal static string Cmd_Stub_IncliRightTT => ResourceManager.GetString("Cmd_Stub_IncliRightTT", Culture);

        internal static string Cmd_Stub_IncliTop => ResourceManager.GetString("Cmd_Stub_IncliTop", Culture);

        internal static string Cmd_Stub_IncliTopTT => ResourceManager.GetString("Cmd_Stub_IncliTopTT", Culture);

        internal static string Cmd_Weld_EdgeBeam => ResourceManager.GetString("Cmd_Weld_EdgeBeam", Culture);

        internal static string Cmd_Weld_EdgeBeamTT => ResourceManager.GetString("Cmd_Weld_EdgeBeamTT", Culture);

        internal static string Cmd_Weld_EdgeInx => ResourceManager.GetString("Cmd_Weld_EdgeInx", Culture);

        internal static string Cmd_Weld_EdgeInxTT => ResourceManager.GetString("Cmd_Weld_EdgeInxTT", Culture);

        internal static string Cmd_Weld_EdgeItemType => ResourceManager.GetString("Cmd_Weld_EdgeItemType", Culture);

        internal static string Cmd_Weld_EdgeItemTypeTT => ResourceManager.GetString("Cmd_Weld_EdgeItemTypeTT", Culture);

        internal static string Cmd_Weld_EdgePlate => ResourceManager.GetString("Cmd_Weld_EdgePlate", Culture);

        internal static string Cmd_Weld_EdgePlateTT => ResourceManager.GetString("Cmd_Weld_EdgePlateTT", Culture);

        internal static string Cmd_Weld_FirstPlate => ResourceManager.GetString("Cmd_Weld_FirstPlate", Culture);

        internal static string Cmd_Weld_SecondPlate => ResourceManager.GetString("Cmd_Weld_SecondPlate", Culture);

        internal static string Cmd_Weld_SurfaceBeam => ResourceManager.GetString("Cmd_Weld_SurfaceBeam", Culture);

        internal static string Cmd_Weld_SurfaceBeamTT => ResourceManager.GetString("Cmd_Weld_SurfaceBeamTT", Culture);

        internal static string Cmd_Weld_SurfaceItemType => ResourceManager.GetString("Cmd_Weld_SurfaceItemType", Culture);

        internal static string Cmd_Weld_SurfacePlate => ResourceManager.GetString("Cmd_Weld_SurfacePlate", Culture);

        internal static string Cmd_Weld_SurfacePlateTT => ResourceManager.GetString("Cmd_Weld_SurfacePlateTT", Culture);

        internal static string Cmd_Weld_SurfacetemTypeTT => ResourceManager.GetString("Cmd_Weld_SurfacetemTypeTT", Culture);

        internal static string CodeSettings => ResourceManager.GetString("CodeSettings", Culture);

        internal static string CombinedTensileShearFactor => ResourceManager.GetString("CombinedTensileShearFactor", Culture);

        internal static string CompForce => ResourceManager.GetString("CompForce", Culture);

        internal static string Component => ResourceManager.GetString("Component", Culture);

        internal static string ComponentShort => ResourceManager.GetString("ComponentShort", Culture);

        internal static string CompressionCheck => ResourceManager.GetString("CompressionCheck", Culture);

        internal static string CompressiveForce => ResourceManager.GetString("CompressiveForce", Culture);

        internal static string Concrete => ResourceManager.GetString("Concrete", Culture);

        internal static string ConcreteBlock => ResourceManager.GetString("ConcreteBlock", Culture);

        internal static string ConcreteBlockASD => ResourceManager.GetString("ConcreteBlockASD", Culture);

        internal static string ConcreteBlockCheck => ResourceManager.GetString("ConcreteBlockCheck", Culture);

        internal static string ConcreteBlockLRFD => ResourceManager.GetString("ConcreteBlockLRFD", Culture);

        internal static string ConcreteBreakoutResistance => ResourceManager.GetString("ConcreteBreakoutResistance", Culture);

        internal static string ConcreteGrade => ResourceManager.GetString("ConcreteGrade", Culture);

        internal static string ConnectionTemplates => ResourceManager.GetString("ConnectionTemplates", Culture);

        internal static string ConnectionType_Welded => ResourceManager.GetString("ConnectionType_Welded", Culture);

        internal static string ConnectorCheckFailed => ResourceManager.GetString("ConnectorCheckFailed", Culture);

        internal static string ContactStress => ResourceManager.GetString("ContactStress", Culture);

        internal static string CoordSystem => ResourceManager.GetString("CoordSystem", Culture);

        internal static string CrackedConcrete => ResourceManager.GetString("CrackedConcrete", Culture);

        internal static string CrackedConcreteTT => ResourceManager.GetString("CrackedConcreteTT", Culture);

        internal static string CritElemLengthCaptionTT => ResourceManager.GetString("CritElemLengthCaptionTT", Culture);

        internal static string CrtBearResW_IS => ResourceManager.GetString("CrtBearResW_IS", Culture);

        internal static string CrtBearingStrength => ResourceManager.GetString("CrtBearingStrength", Culture);

        internal static string CrtBlockCompressionCheck => ResourceManager.GetString("CrtBlockCompressionCheck", Culture);

        internal static string CrtBlockFrictionCoeff => ResourceManager.GetString("CrtBlockFrictionCoeff", Culture);

        internal static string CrtCompCheckIS => ResourceManager.GetString("CrtCompCheckIS", Culture);

        internal static string Css => ResourceManager.GetString("Css", Culture);

        internal static string CssSize => ResourceManager.GetString("CssSize", Culture);

        internal static string CutCmd_CutBy => ResourceManager.GetString("CutCmd_CutBy", Culture);

        internal static string CutCmd_CutByTT => ResourceManager.GetString("CutCmd_CutByTT", Culture);

        internal static string CutCmd_OffsetTT => ResourceManager.GetString("CutCmd_OffsetTT", Culture);

        internal static string DG_hef => ResourceManager.GetString("DG_hef", Culture);

        internal static string DeformationBoltHole => ResourceManager.GetString("DeformationBoltHole", Culture);

        internal static string DesignCode => ResourceManager.GetString("DesignCode", Culture);

        internal static string DesignData => ResourceManager.GetString("DesignData", Culture);

        internal static string DesignStrengthFilletWeld => ResourceManager.GetString("DesignStrengthFilletWeld", Culture);

        internal static string DetailResultFor => ResourceManager.GetString("DetailResultFor", Culture);

        internal static string Detailing => ResourceManager.GetString("Detailing", Culture);

        internal static string DetailingBoltEdgeDIst => ResourceManager.GetString("DetailingBoltEdgeDIst", Culture);

        internal static string DetailingCheck => ResourceManager.GetString("DetailingCheck", Culture);

        internal static string DetailingDistBetweenBolts => ResourceManager.GetString("DetailingDistBetweenBolts", Culture);

        internal static string DevelopedFillers => ResourceManager.GetString("DevelopedFillers", Culture);

        internal static string DevelopedFillersTT => ResourceManager.GetString("DevelopedFillersTT", Culture);

        internal static string DiscreteSpacing => ResourceManager.GetString("DiscreteSpacing", Culture);

        internal static string DiscreteSpacing_TT => ResourceManager.GetString("DiscreteSpacing_TT", Culture);

        internal static string DissItem => ResourceManager.GetString("DissItem", Culture);

        internal static string DissMatOverstrengthFactor => ResourceManager.GetString("DissMatOverstrengthFactor", Culture);

        internal static string Diss_ApplyStrainHardening => ResourceManager.GetString("Diss_ApplyStrainHardening", Culture);

        internal static string Diss_ApplyStrainHardeningTT => ResourceManager.GetString("Diss_ApplyStrainHardeningTT", Culture);

        internal static string Diss_CprUserDefined => ResourceManager.GetString("Diss_CprUserDefined", Culture);

        internal static string Diss_StrainHardeningFactor => ResourceManager.GetString("Diss_StrainHardeningFactor", Culture);

        internal static string DistDiamBetween => ResourceManager.GetString("DistDiamBetween", Culture);

        internal static string DistDiamEdge => ResourceManager.GetString("DistDiamEdge", Culture);

        internal static string DistanceDiameterBetween => ResourceManager.GetString("DistanceDiameterBetween", Culture);

        internal static string DistanceDiameterBetweenAISC => ResourceManager.GetString("DistanceDiameterBetweenAISC", Culture);

        internal static string DistanceDiameterBetweenAISC_TT => ResourceManager.GetString("DistanceDiameterBetweenAISC_TT", Culture);

        internal static string DistanceDiameterBetweenAUS => ResourceManager.GetString("DistanceDiameterBetweenAUS", Culture);

        internal static string DistanceDiameterBetweenBP => ResourceManager.GetString("DistanceDiameterBetweenBP", Culture);

        internal static string DistanceDiameterBetweenBP_TT => ResourceManager.GetString("DistanceDiameterBetweenBP_TT", Culture);

        internal static string DistanceDiameterEdge => ResourceManager.GetString("DistanceDiameterEdge", Culture);

        internal static string DistanceDiameterEdgeAISC => ResourceManager.GetString("DistanceDiameterEdgeAISC", Culture);

        internal static string DistanceDiameterEdgeAUS => ResourceManager.GetString("DistanceDiameterEdgeAUS", Culture);

        internal static string DistanceDiameterEdgeTT => ResourceManager.GetString("DistanceDiameterEdgeTT", Culture);

        internal static string EcenBearingDistancesInfo => ResourceManager.GetString("EcenBearingDistancesInfo", Culture);

        internal static string Edge => ResourceManager.GetString("Edge", Culture);

        internal static string EdgeFailRes => ResourceManager.GetString("EdgeFailRes", Culture);

        internal static string EffAreaOffset => ResourceManager.GetString("EffAreaOffset", Culture);

        internal static string EffectiveAreaStressCoeffAISC => ResourceManager.GetString("EffectiveAreaStressCoeffAISC", Culture);

        internal static string EffectiveAreaStressCoeffAISC_TT => ResourceManager.GetString("EffectiveAreaStressCoeffAISC_TT", Culture);

        internal static string ElasticCaption => ResourceManager.GetString("ElasticCaption", Culture);

        internal static string Electrode => ResourceManager.GetString("Electrode", Culture);

        internal static string EquilibriumNO => ResourceManager.GetString("EquilibriumNO", Culture);

        internal static string EquilibriumYes => ResourceManager.GetString("EquilibriumYes", Culture);

        internal static string EquivalentStress => ResourceManager.GetString("EquivalentStress", Culture);

        internal static string Explanation => ResourceManager.GetString("Explanation", Culture);

        internal static string FactShearForceIS => ResourceManager.GetString("FactShearForceIS", Culture);

        internal static string FactTensForceIS => ResourceManager.GetString("FactTensForceIS", Culture);

        internal static string Factor => ResourceManager.GetString("Factor", Culture);

        internal static string Fic => ResourceManager.GetString("Fic", Culture);

        internal static string FillersReductionFactor => ResourceManager.GetString("FillersReductionFactor", Culture);

        internal static string FillersThickness => ResourceManager.GetString("FillersThickness", Culture);

        internal static string FilletWeld => ResourceManager.GetString("FilletWeld", Culture);

        internal static string FilletWeldCheckHK => ResourceManager.GetString("FilletWeldCheckHK", Culture);

        internal static string FilletWeldContact => ResourceManager.GetString("FilletWeldContact", Culture);

        internal static string FilletWelds => ResourceManager.GetString("FilletWelds", Culture);

        internal static string FireTemperature => ResourceManager.GetString("FireTemperature", Culture);

        internal static string FntCustom => ResourceManager.GetString("FntCustom", Culture);

        internal static string FntMod => ResourceManager.GetString("FntMod", Culture);

        internal static string Fnt_AISC => ResourceManager.GetString("Fnt_AISC", Culture);

        internal static string Fnv => ResourceManager.GetString("Fnv", Culture);

        internal static string FnvCustomThread => ResourceManager.GetString("FnvCustomThread", Culture);

        internal static string ForceResultant => ResourceManager.GetString("ForceResultant", Culture);

        internal static string FrictCoeff => ResourceManager.GetString("FrictCoeff", Culture);

        internal static string FrictionCoeff => ResourceManager.GetString("FrictionCoeff", Culture);

        internal static string FrictionCoeffAUS => ResourceManager.GetString("FrictionCoeffAUS", Culture);

        internal static string FrictionCoeffTT => ResourceManager.GetString("FrictionCoeffTT", Culture);

        internal static string FrictionCoefficientPbolt => ResourceManager.GetString("FrictionCoefficientPbolt", Culture);

        internal static string FrictionCoefficientPboltAUS => ResourceManager.GetString("FrictionCoefficientPboltAUS", Culture);

        internal static string FrictionCoefficientPboltIS => ResourceManager.GetString("FrictionCoefficientPboltIS", Culture);

        internal static string FrictionCoefficientPboltSNIP => ResourceManager.GetString("FrictionCoefficientPboltSNIP", Culture);

        internal static string FrictionCoefficientPbolt_HK => ResourceManager.GetString("FrictionCoefficientPbolt_HK", Culture);

        internal static string FullMemberLength_TT => ResourceManager.GetString("FullMemberLength_TT", Culture);

        internal static string FullPlateLength => ResourceManager.GetString("FullPlateLength", Culture);

        internal static string Fup_AM => ResourceManager.GetString("Fup_AM", Culture);

        internal static string Fy => ResourceManager.GetString("Fy", Culture);

        internal static string FyDesign => ResourceManager.GetString("FyDesign", Culture);

        internal static string FyFEM => ResourceManager.GetString("FyFEM", Culture);

        internal static string GenPlate_LocJointRxTT => ResourceManager.GetString("GenPlate_LocJointRxTT", Culture);

        internal static string GenPlate_LocJointXTT => ResourceManager.GetString("GenPlate_LocJointXTT", Culture);

        internal static string GenPlate_LocMemberLocationTT => ResourceManager.GetString("GenPlate_LocMemberLocationTT", Culture);

        internal static string GenPlate_LocMemberLocationTT2 => ResourceManager.GetString("GenPlate_LocMemberLocationTT2", Culture);

        internal static string GenPlate_LocMemberTT => ResourceManager.GetString("GenPlate_LocMemberTT", Culture);

        internal static string GenPlate_LocPitch => ResourceManager.GetString("GenPlate_LocPitch", Culture);

        internal static string GenPlate_LocPitchTT => ResourceManager.GetString("GenPlate_LocPitchTT", Culture);

        internal static string GenPlate_LocPlateLocationTT => ResourceManager.GetString("GenPlate_LocPlateLocationTT", Culture);

        internal static string GenPlate_LocPlateTT => ResourceManager.GetString("GenPlate_LocPlateTT", Culture);

        internal static string GenPlate_LocRotation => ResourceManager.GetString("GenPlate_LocRotation", Culture);

        internal static string GenPlate_LocRotationTT => ResourceManager.GetString("GenPlate_LocRotationTT", Culture);

        internal static string GenPlate_LocXpositionTT => ResourceManager.GetString("GenPlate_LocXpositionTT", Culture);

        internal static string GenPlate_LocYpositionTT => ResourceManager.GetString("GenPlate_LocYpositionTT", Culture);

        internal static string GenPlate_PlateEdgeInxTT => ResourceManager.GetString("GenPlate_PlateEdgeInxTT", Culture);

        internal static string GenPlate_RelatedTo => ResourceManager.GetString("GenPlate_RelatedTo", Culture);

        internal static string GenPlate_RelatedToTT => ResourceManager.GetString("GenPlate_RelatedToTT", Culture);

        internal static string GenPlate_Shape => ResourceManager.GetString("GenPlate_Shape", Culture);

        internal static string GenPlate_ShapeCircR => ResourceManager.GetString("GenPlate_ShapeCircR", Culture);

        internal static string GenPlate_ShapeCircRTT => ResourceManager.GetString("GenPlate_ShapeCircRTT", Culture);

        internal static string GenPlate_ShapeRectB1 => ResourceManager.GetString("GenPlate_ShapeRectB1", Culture);

        internal static string GenPlate_ShapeRectB1TT => ResourceManager.GetString("GenPlate_ShapeRectB1TT", Culture);

        internal static string GenPlate_ShapeRectB2 => ResourceManager.GetString("GenPlate_ShapeRectB2", Culture);

        internal static string GenPlate_ShapeRectB2TT => ResourceManager.GetString("GenPlate_ShapeRectB2TT", Culture);

        internal static string GenPlate_ShapeRectH1 => ResourceManager.GetString("GenPlate_ShapeRectH1", Culture);

        internal static string GenPlate_ShapeRectH1TT => ResourceManager.GetString("GenPlate_ShapeRectH1TT", Culture);

        internal static string GenPlate_ShapeRectH2 => ResourceManager.GetString("GenPlate_ShapeRectH2", Culture);

        internal static string GenPlate_ShapeRectH2TT => ResourceManager.GetString("GenPlate_ShapeRectH2TT", Culture);

        internal static string GenPlate_ShapeTT => ResourceManager.GetString("GenPlate_ShapeTT", Culture);

        internal static string GenType_LocMemberTypeTT => ResourceManager.GetString("GenType_LocMemberTypeTT", Culture);

        internal static string GenType_LocPlateTypeTT => ResourceManager.GetString("GenType_LocPlateTypeTT", Culture);

        internal static string GradeCaption => ResourceManager.GetString("GradeCaption", Culture);

        internal static string GreaterOrEqualZero => ResourceManager.GetString("GreaterOrEqualZero", Culture);

        internal static string InterCheck => ResourceManager.GetString("InterCheck", Culture);

        internal static string InteractionCheck => ResourceManager.GetString("InteractionCheck", Culture);

        internal static string InteractionTensionShear => ResourceManager.GetString("InteractionTensionShear", Culture);

        internal static string InvalidLcsData => ResourceManager.GetString("InvalidLcsData", Culture);

        internal static string InvalidStringFormat => ResourceManager.GetString("InvalidStringFormat", Culture);

        internal static string IsSymmetricalCaption => ResourceManager.GetString("IsSymmetricalCaption", Culture);

        internal static string IsSymmetricalCaptionTT => ResourceManager.GetString("IsSymmetricalCaptionTT", Culture);

        internal static string Item => ResourceManager.GetString("Item", Culture);

        internal static string Items => ResourceManager.GetString("Items", Culture);

        internal static string ItemsTT => ResourceManager.GetString("ItemsTT", Culture);

        internal static string Iteration => ResourceManager.GetString("Iteration", Culture);

        internal static string JointFactorBeta => ResourceManager.GetString("JointFactorBeta", Culture);

        internal static string LRFDfactors => ResourceManager.GetString("LRFDfactors", Culture);

        internal static string LateralRestraint => ResourceManager.GetString("LateralRestraint", Culture);

        internal static string LateralRestraintStiffness => ResourceManager.GetString("LateralRestraintStiffness", Culture);

        internal static string LateralRestraintStiffness_TT => ResourceManager.GetString("LateralRestraintStiffness_TT", Culture);

        internal static string LateralRestraint_TT => ResourceManager.GetString("LateralRestraint_TT", Culture);

        internal static string LegSize => ResourceManager.GetString("LegSize", Culture);

        internal static string LegSizeCaptionTT => ResourceManager.GetString("LegSizeCaptionTT", Culture);

        internal static string Length => ResourceManager.GetString("Length", Culture);

        internal static string LeverArm => ResourceManager.GetString("LeverArm", Culture);

        internal static string LimitDeformation => ResourceManager.GetString("LimitDeformation", Culture);

        internal static string LimitDeformationCheck => ResourceManager.GetString("LimitDeformationCheck", Culture);

        internal static string LimitDeformationTT => ResourceManager.GetString("LimitDeformationTT", Culture);

        internal static string LimitPlasticStrain => ResourceManager.GetString("LimitPlasticStrain", Culture);

        internal static string LineSupportType_TT => ResourceManager.GetString("LineSupportType_TT", Culture);

        internal static string Load => ResourceManager.GetString("Load", Culture);

        internal static string LoadCase => ResourceManager.GetString("LoadCase", Culture);

        internal static string LoadEffects => ResourceManager.GetString("LoadEffects", Culture);

        internal static string Loads => ResourceManager.GetString("Loads", Culture);

        internal static string LocDeformation => ResourceManager.GetString("LocDeformation", Culture);

        internal static string LocalDefCheckCIDECT => ResourceManager.GetString("LocalDefCheckCIDECT", Culture);

        internal static string LocalDefLimitCIDECT => ResourceManager.GetString("LocalDefLimitCIDECT", Culture);

        internal static string LocationCaption => ResourceManager.GetString("LocationCaption", Culture);

        internal static string MatFactorGammaM1_HK => ResourceManager.GetString("MatFactorGammaM1_HK", Culture);

        internal static string MatFactorGammaM2_HK => ResourceManager.GetString("MatFactorGammaM2_HK", Culture);

        internal static string MaterialCaption => ResourceManager.GetString("MaterialCaption", Culture);

        internal static string MaterialDegradation => ResourceManager.GetString("MaterialDegradation", Culture);

        internal static string MaterialFactor => ResourceManager.GetString("MaterialFactor", Culture);

        internal static string MaterialFyFactor => ResourceManager.GetString("MaterialFyFactor", Culture);

        internal static string MaterialFyFactorAsdTT => ResourceManager.GetString("MaterialFyFactorAsdTT", Culture);

        internal static string MaterialFyFactorLRFD => ResourceManager.GetString("MaterialFyFactorLRFD", Culture);

        internal static string MaterialFyFactorLRFDTT => ResourceManager.GetString("MaterialFyFactorLRFDTT", Culture);

        internal static string MaxElementStress => ResourceManager.GetString("MaxElementStress", Culture);

        internal static string MaxEquivalentStress => ResourceManager.GetString("MaxEquivalentStress", Culture);

        internal static string MaxForceElement => ResourceManager.GetString("MaxForceElement", Culture);

        internal static string MaxStrain => ResourceManager.GetString("MaxStrain", Culture);

        internal static string MaxStrainPlastic => ResourceManager.GetString("MaxStrainPlastic", Culture);

        internal static string MaxStress => ResourceManager.GetString("MaxStress", Culture);

        internal static string Member => ResourceManager.GetString("Member", Culture);

        internal static string MemberOrPlate => ResourceManager.GetString("MemberOrPlate", Culture);

        internal static string MjRd => ResourceManager.GetString("MjRd", Culture);

        internal static string ModifiedItemCaption => ResourceManager.GetString("ModifiedItemCaption", Culture);

        internal static string Mrks => ResourceManager.GetString("Mrks", Culture);

        internal static string NRkc0 => ResourceManager.GetString("NRkc0", Culture);

        internal static string NRkc_cp => ResourceManager.GetString("NRkc_cp", Culture);

        internal static string Name => ResourceManager.GetString("Name", Culture);

        internal static string NegativeValue => ResourceManager.GetString("NegativeValue", Culture);

        internal static string Node => ResourceManager.GetString("Node", Culture);

        internal static string NonlinearAnalysis => ResourceManager.GetString("NonlinearAnalysis", Culture);

        internal static string NormalStress => ResourceManager.GetString("NormalStress", Culture);

        internal static string NotGreaterOrEqualTo => ResourceManager.GetString("NotGreaterOrEqualTo", Culture);

        internal static string NotSpecifiedCaption => ResourceManager.GetString("NotSpecifiedCaption", Culture);

        internal static string NrdcWarn => ResourceManager.GetString("NrdcWarn", Culture);

        internal static string Nsd => ResourceManager.GetString("Nsd", Culture);

        internal static string NumSurf => ResourceManager.GetString("NumSurf", Culture);

        internal static string Nweld_SNIP => ResourceManager.GetString("Nweld_SNIP", Culture);

        internal static string OffsetC_IS => ResourceManager.GetString("OffsetC_IS", Culture);

        internal static string OffsetCaption => ResourceManager.GetString("OffsetCaption", Culture);

        internal static string OmegaC => ResourceManager.GetString("OmegaC", Culture);

        internal static string OptimalCheckLevel => ResourceManager.GetString("OptimalCheckLevel", Culture);

        internal static string PartSafetyFactCrt => ResourceManager.GetString("PartSafetyFactCrt", Culture);

        internal static string PartSafetyFactCrtGammaM_HK => ResourceManager.GetString("PartSafetyFactCrtGammaM_HK", Culture);

        internal static string PartType_Beam => ResourceManager.GetString("PartType_Beam", Culture);

        internal static string PartType_Plate => ResourceManager.GetString("PartType_Plate", Culture);

        internal static string PartType_PlateOfBeam => ResourceManager.GetString("PartType_PlateOfBeam", Culture);

        internal static string PartType_WorkPlane => ResourceManager.GetString("PartType_WorkPlane", Culture);

        internal static string PhiBearingHoles => ResourceManager.GetString("PhiBearingHoles", Culture);

        internal static string PhiC => ResourceManager.GetString("PhiC", Culture);

        internal static string PhiCombo => ResourceManager.GetString("PhiCombo", Culture);

        internal static string PhiTS => ResourceManager.GetString("PhiTS", Culture);

        internal static string PlasticRecommended => ResourceManager.GetString("PlasticRecommended", Culture);

        internal static string PlasticStrain => ResourceManager.GetString("PlasticStrain", Culture);

        internal static string PlasticStrainTT => ResourceManager.GetString("PlasticStrainTT", Culture);

        internal static string PlateCaption => ResourceManager.GetString("PlateCaption", Culture);

        internal static string PlateTh => ResourceManager.GetString("PlateTh", Culture);

        internal static string Plates => ResourceManager.GetString("Plates", Culture);

        internal static string PolygonCaption => ResourceManager.GetString("PolygonCaption", Culture);

        internal static string Position => ResourceManager.GetString("Position", Culture);

        internal static string PreBoltFrictionCoeff => ResourceManager.GetString("PreBoltFrictionCoeff", Culture);

        internal static string PreBoltInterTensShear => ResourceManager.GetString("PreBoltInterTensShear", Culture);

        internal static string PreBoltLoadType => ResourceManager.GetString("PreBoltLoadType", Culture);

        internal static string PreBoltShear => ResourceManager.GetString("PreBoltShear", Culture);

        internal static string PreBoltShearASD => ResourceManager.GetString("PreBoltShearASD", Culture);

        internal static string PreBoltShearLRFD => ResourceManager.GetString("PreBoltShearLRFD", Culture);

        internal static string PreBoltSlipResHK => ResourceManager.GetString("PreBoltSlipResHK", Culture);

        internal static string PreBoltTension => ResourceManager.GetString("PreBoltTension", Culture);

        internal static string PreBoltTensionASD => ResourceManager.GetString("PreBoltTensionASD", Culture);

        internal static string PreBoltTensionLRFD => ResourceManager.GetString("PreBoltTensionLRFD", Culture);

        internal static string PreloadForce => ResourceManager.GetString("PreloadForce", Culture);

        internal static string PreloadedBoltsLoadTypeSNIP => ResourceManager.GetString("PreloadedBoltsLoadTypeSNIP", Culture);

        internal static string PreloadedForceIS => ResourceManager.GetString("PreloadedForceIS", Culture);

        internal static string PropertiesCaption => ResourceManager.GetString("PropertiesCaption", Culture);

        internal static string PryoutRes => ResourceManager.GetString("PryoutRes", Culture);

        internal static string PsiAlpha => ResourceManager.GetString("PsiAlpha", Culture);

        internal static string PsiEcN => ResourceManager.GetString("PsiEcN", Culture);

        internal static string PsiReN => ResourceManager.GetString("PsiReN", Culture);

        internal static string PsiReV => ResourceManager.GetString("PsiReV", Culture);

        internal static string PsiSN => ResourceManager.GetString("PsiSN", Culture);

        internal static string PsiecV => ResourceManager.GetString("PsiecV", Culture);

        internal static string PsihV => ResourceManager.GetString("PsihV", Culture);

        internal static string PsisV => ResourceManager.GetString("PsisV", Culture);

        internal static string PullOutHeader => ResourceManager.GetString("PullOutHeader", Culture);

        internal static string PunchCheck => ResourceManager.GetString("PunchCheck", Culture);

        internal static string PunchResistance => ResourceManager.GetString("PunchResistance", Culture);

        internal static string PunchResistanceFire => ResourceManager.GetString("PunchResistanceFire", Culture);

        internal static string Reducingfactor => ResourceManager.GetString("Reducingfactor", Culture);

        internal static string ReductionFactorShear => ResourceManager.GetString("ReductionFactorShear", Culture);

        internal static string ReductionFactorShearTT => ResourceManager.GetString("ReductionFactorShearTT", Culture);

        internal static string ReductionFactorTension => ResourceManager.GetString("ReductionFactorTension", Culture);

        internal static string ReductionFactorTensionTT => ResourceManager.GetString("ReductionFactorTensionTT", Culture);

        internal static string Reference => ResourceManager.GetString("Reference", Culture);

        internal static string Resistance => ResourceManager.GetString("Resistance", Culture);

        internal static string ResultPictures => ResourceManager.GetString("ResultPictures", Culture);

        internal static string Rotdef => ResourceManager.GetString("Rotdef", Culture);

        internal static string SafetyFactor => ResourceManager.GetString("SafetyFactor", Culture);

        internal static string SafetyFactorFire => ResourceManager.GetString("SafetyFactorFire", Culture);

        internal static string SafetyFactorHt => ResourceManager.GetString("SafetyFactorHt", Culture);

        internal static string Sdef => ResourceManager.GetString("Sdef", Culture);

        internal static string ServiceFactor => ResourceManager.GetString("ServiceFactor", Culture);

        internal static string ServiceFactorSNIP => ResourceManager.GetString("ServiceFactorSNIP", Culture);

        internal static string ShapeCaption => ResourceManager.GetString("ShapeCaption", Culture);

        internal static string ShearCheck => ResourceManager.GetString("ShearCheck", Culture);

        internal static string ShearForce => ResourceManager.GetString("ShearForce", Culture);

        internal static string ShearLugBearingCheck => ResourceManager.GetString("ShearLugBearingCheck", Culture);

        internal static string ShearLugBearingLRFD => ResourceManager.GetString("ShearLugBearingLRFD", Culture);

        internal static string ShearLugBreakoutCheck => ResourceManager.GetString("ShearLugBreakoutCheck", Culture);

        internal static string ShearLugBreakoutLRFD => ResourceManager.GetString("ShearLugBreakoutLRFD", Culture);

        internal static string ShearLugCheck => ResourceManager.GetString("ShearLugCheck", Culture);

        internal static string ShearResistance => ResourceManager.GetString("ShearResistance", Culture);

        internal static string ShearResistanceFire => ResourceManager.GetString("ShearResistanceFire", Culture);

        internal static string ShearStress => ResourceManager.GetString("ShearStress", Culture);

        internal static string SigmaC_IS => ResourceManager.GetString("SigmaC_IS", Culture);

        internal static string SigmaLim => ResourceManager.GetString("SigmaLim", Culture);

        internal static string Singularity => ResourceManager.GetString("Singularity", Culture);

        internal static string SingularityModel => ResourceManager.GetString("SingularityModel", Culture);

        internal static string Sjini => ResourceManager.GetString("Sjini", Culture);

        internal static string Sjp => ResourceManager.GetString("Sjp", Culture);

        internal static string Sjr => ResourceManager.GetString("Sjr", Culture);

        internal static string Sjs => ResourceManager.GetString("Sjs", Culture);

        internal static string Slip => ResourceManager.GetString("Slip", Culture);

        internal static string SlipCheck => ResourceManager.GetString("SlipCheck", Culture);

        internal static string SlipFact => ResourceManager.GetString("SlipFact", Culture);

        internal static string SlipResistanceCoeff => ResourceManager.GetString("SlipResistanceCoeff", Culture);

        internal static string SlipResistanceVs => ResourceManager.GetString("SlipResistanceVs", Culture);

        internal static string Status => ResourceManager.GetString("Status", Culture);

        internal static string SteelPlates => ResourceManager.GetString("SteelPlates", Culture);

        internal static string SteelPlatesReference => ResourceManager.GetString("SteelPlatesReference", Culture);

        internal static string StiffWarning => ResourceManager.GetString("StiffWarning", Culture);

        internal static string StiffnesBending => ResourceManager.GetString("StiffnesBending", Culture);

        internal static string StiffnessAxial => ResourceManager.GetString("StiffnessAxial", Culture);

        internal static string StiffnessDiagram => ResourceManager.GetString("StiffnessDiagram", Culture);

        internal static string StiffnessFrameBraced => ResourceManager.GetString("StiffnessFrameBraced", Culture);

        internal static string StiffnessFrameBracedIS => ResourceManager.GetString("StiffnessFrameBracedIS", Culture);

        internal static string StiffnessFrameBracedTT => ResourceManager.GetString("StiffnessFrameBracedTT", Culture);

        internal static string StopAtLimitStrain => ResourceManager.GetString("StopAtLimitStrain", Culture);

        internal static string Structural_Fi => ResourceManager.GetString("Structural_Fi", Culture);

        internal static string StudentVersion => ResourceManager.GetString("StudentVersion", Culture);

        internal static string Summary => ResourceManager.GetString("Summary", Culture);

        internal static string Support => ResourceManager.GetString("Support", Culture);

        internal static string SupportLength => ResourceManager.GetString("SupportLength", Culture);

        internal static string SupportLength_TT => ResourceManager.GetString("SupportLength_TT", Culture);

        internal static string SupportXposition => ResourceManager.GetString("SupportXposition", Culture);

        internal static string SupportXposition_TT => ResourceManager.GetString("SupportXposition_TT", Culture);

        internal static string Table => ResourceManager.GetString("Table", Culture);

        internal static string TearoutDistAISC => ResourceManager.GetString("TearoutDistAISC", Culture);

        internal static string TearoutPlateThickness => ResourceManager.GetString("TearoutPlateThickness", Culture);

        internal static string TensileShearFactor => ResourceManager.GetString("TensileShearFactor", Culture);

        internal static string Tension => ResourceManager.GetString("Tension", Culture);

        internal static string TensionBreakout => ResourceManager.GetString("TensionBreakout", Culture);

        internal static string TensionCheck => ResourceManager.GetString("TensionCheck", Culture);

        internal static string TensionResistance => ResourceManager.GetString("TensionResistance", Culture);

        internal static string TensionResistanceFire => ResourceManager.GetString("TensionResistanceFire", Culture);

        internal static string TensionShearCheckFailed => ResourceManager.GetString("TensionShearCheckFailed", Culture);

        internal static string TensionShearNoNeed2Check => ResourceManager.GetString("TensionShearNoNeed2Check", Culture);

        internal static string TheDimension => ResourceManager.GetString("TheDimension", Culture);

        internal static string Thickness => ResourceManager.GetString("Thickness", Culture);

        internal static string ThicknessCaption => ResourceManager.GetString("ThicknessCaption", Culture);

        internal static string ThroatThicknessWeld => ResourceManager.GetString("ThroatThicknessWeld", Culture);

        internal static string ThroatThicknessWeldHK => ResourceManager.GetString("ThroatThicknessWeldHK", Culture);

        internal static string TorsionalRestraint => ResourceManager.GetString("TorsionalRestraint", Culture);

        internal static string TorsionalRestraintStiffness => ResourceManager.GetString("TorsionalRestraintStiffness", Culture);

        internal static string TorsionalRestraintStiffness_TT => ResourceManager.GetString("TorsionalRestraintStiffness_TT", Culture);

        internal static string TorsionalRestraint_TT => ResourceManager.GetString("TorsionalRestraint_TT", Culture);

        internal static string TrialVersion => ResourceManager.GetString("TrialVersion", Culture);

        internal static string Type => ResourceManager.GetString("Type", Culture);

        internal static string TypeCaption => ResourceManager.GetString("TypeCaption", Culture);

        internal static string UnCrackedConcrete => ResourceManager.GetString("UnCrackedConcrete", Culture);

        internal static string Unit => ResourceManager.GetString("Unit", Culture);

        internal static string UnityCheckShear => ResourceManager.GetString("UnityCheckShear", Culture);

        internal static string UnityCheckShearMax => ResourceManager.GetString("UnityCheckShearMax", Culture);

        internal static string UnityCheckStress => ResourceManager.GetString("UnityCheckStress", Culture);

        internal static string UnityCheckTension => ResourceManager.GetString("UnityCheckTension", Culture);

        internal static string UtilShear => ResourceManager.GetString("UtilShear", Culture);

        internal static string UtilStress => ResourceManager.GetString("UtilStress", Culture);

        internal static string UtilTension => ResourceManager.GetString("UtilTension", Culture);

        internal static string UtilTensionShear => ResourceManager.GetString("UtilTensionShear", Culture);

        internal static string Utilization => ResourceManager.GetString("Utilization", Culture);

        internal static string UtilizationBaseMetal => ResourceManager.GetString("UtilizationBaseMetal", Culture);

        internal static string UtilizationShear => ResourceManager.GetString("UtilizationShear", Culture);

        internal static string UtilizationTens => ResourceManager.GetString("UtilizationTens", Culture);

        internal static string UtilizationTensShear => ResourceManager.GetString("UtilizationTensShear", Culture);

        internal static string UtilizationTensShearIS => ResourceManager.GetString("UtilizationTensShearIS", Culture);

        internal static string UtilizationTensShearUTTS => ResourceManager.GetString("UtilizationTensShearUTTS", Culture);

        internal static string UtilizationWeldMetal => ResourceManager.GetString("UtilizationWeldMetal", Culture);

        internal static string VRkc0 => ResourceManager.GetString("VRkc0", Culture);

        internal static string Value => ResourceManager.GetString("Value", Culture);

        internal static string ValueLessThan => ResourceManager.GetString("ValueLessThan", Culture);

        internal static string VecSumStressFromAllDir => ResourceManager.GetString("VecSumStressFromAllDir", Culture);

        internal static string WarnCheckLevel => ResourceManager.GetString("WarnCheckLevel", Culture);

        internal static string WarnPlasticStrain => ResourceManager.GetString("WarnPlasticStrain", Culture);

        internal static string WeldASD => ResourceManager.GetString("WeldASD", Culture);

        internal static string WeldBaseMetal => ResourceManager.GetString("WeldBaseMetal", Culture);

        internal static string WeldBaseMetalASD => ResourceManager.GetString("WeldBaseMetalASD", Culture);

        internal static string WeldBaseMetalLRFD => ResourceManager.GetString("WeldBaseMetalLRFD", Culture);

        internal static string WeldCaption => ResourceManager.GetString("WeldCaption", Culture);

        internal static string WeldCheck => ResourceManager.GetString("WeldCheck", Culture);

        internal static string WeldDesignStrength => ResourceManager.GetString("WeldDesignStrength", Culture);

        internal static string WeldDetailing => ResourceManager.GetString("WeldDetailing", Culture);

        internal static string WeldEquivalentStressResistance => ResourceManager.GetString("WeldEquivalentStressResistance", Culture);

        internal static string WeldEquivalentStressResistanceFire => ResourceManager.GetString("WeldEquivalentStressResistanceFire", Culture);

        internal static string WeldFilletCheck => ResourceManager.GetString("WeldFilletCheck", Culture);

        internal static string WeldForceElem => ResourceManager.GetString("WeldForceElem", Culture);

        internal static string WeldFuw => ResourceManager.GetString("WeldFuw", Culture);

        internal static string WeldIntensity => ResourceManager.GetString("WeldIntensity", Culture);

        internal static string WeldLRFD => ResourceManager.GetString("WeldLRFD", Culture);

        internal static string WeldL_SNIP => ResourceManager.GetString("WeldL_SNIP", Culture);

        internal static string WeldLength => ResourceManager.GetString("WeldLength", Culture);

        internal static string WeldLengthElem => ResourceManager.GetString("WeldLengthElem", Culture);

        internal static string WeldLengthHK => ResourceManager.GetString("WeldLengthHK", Culture);

        internal static string WeldLwe_SNIP => ResourceManager.GetString("WeldLwe_SNIP", Culture);

        internal static string WeldPlacement => ResourceManager.GetString("WeldPlacement", Culture);

        internal static string WeldPlacement_TT => ResourceManager.GetString("WeldPlacement_TT", Culture);

        internal static string WeldResVw => ResourceManager.GetString("WeldResVw", Culture);

        internal static string WeldResistance => ResourceManager.GetString("WeldResistance", Culture);

        internal static string WeldSigmaPerpendicularResistance => ResourceManager.GetString("WeldSigmaPerpendicularResistance", Culture);

        internal static string WeldSigmaPerpendicularResistanceFire => ResourceManager.GetString("WeldSigmaPerpendicularResistanceFire", Culture);

        internal static string WeldSizeTTT => ResourceManager.GetString("WeldSizeTTT", Culture);

        internal static string WeldStress => ResourceManager.GetString("WeldStress", Culture);

        internal static string WeldType_Automatic => ResourceManager.GetString("WeldType_Automatic", Culture);

        internal static string WeldType_AutomaticAndMachine => ResourceManager.GetString("WeldType_AutomaticAndMachine", Culture);

        internal static string WeldType_Manual => ResourceManager.GetString("WeldType_Manual", Culture);

        internal static string WeldType_ManualSmallRodDiam => ResourceManager.GetString("WeldType_ManualSmallRodDiam", Culture);

        internal static string WeldUnitForceVw => ResourceManager.GetString("WeldUnitForceVw", Culture);

        internal static string Weld_Fiw => ResourceManager.GetString("Weld_Fiw", Culture);

        internal static string WeldingType => ResourceManager.GetString("WeldingType", Culture);

        internal static string WeldingTypeSNIP => ResourceManager.GetString("WeldingTypeSNIP", Culture);

        internal static string Welds => ResourceManager.GetString("Welds", Culture);

        internal static string WeldsReference => ResourceManager.GetString("WeldsReference", Culture);

        internal static string Where => ResourceManager.GetString("Where", Culture);

        internal static string Xu => ResourceManager.GetString("Xu", Culture);

        internal static string bearingFactorAlphaB => ResourceManager.GetString("bearingFactorAlphaB", Culture);

        internal static string betaN => ResourceManager.GetString("betaN", Culture);

        internal static string betaV => ResourceManager.GetString("betaV", Culture);

        internal static string betaW => ResourceManager.GetString("betaW", Culture);

        internal static string bolt_diam => ResourceManager.GetString("bolt_diam", Culture);

        internal static string d0 => ResourceManager.GetString("d0", Culture);

        internal static string dBolt => ResourceManager.GetString("dBolt", Culture);

        internal static string d_m => ResourceManager.GetString("d_m", Culture);

        internal static string e1bearingEN => ResourceManager.GetString("e1bearingEN", Culture);

        internal static string e2bearingEN => ResourceManager.GetString("e2bearingEN", Culture);

        internal static string f_u => ResourceManager.GetString("f_u", Culture);

        internal static string f_ub => ResourceManager.GetString("f_ub", Culture);

        internal static string fck => ResourceManager.GetString("fck", Culture);

        internal static string frv => ResourceManager.GetString("frv", Culture);

        internal static string fuk => ResourceManager.GetString("fuk", Culture);

        internal static string fy => ResourceManager.GetString("fy", Culture);

        internal static string k_1 => ResourceManager.GetString("k_1", Culture);

        internal static string k_factor => ResourceManager.GetString("k_factor", Culture);

        internal static string k_j => ResourceManager.GetString("k_j", Culture);

        internal static string k_s => ResourceManager.GetString("k_s", Culture);

        internal static string k_t => ResourceManager.GetString("k_t", Culture);

        internal static string kbTheta => ResourceManager.GetString("kbTheta", Culture);

        internal static string kwTheta => ResourceManager.GetString("kwTheta", Culture);

        internal static string p1bearingEN => ResourceManager.GetString("p1bearingEN", Culture);

        internal static string p2bearingEN => ResourceManager.GetString("p2bearingEN", Culture);

        internal static string resx => ResourceManager.GetString("resx", Culture);

        internal static string weldLegSize => ResourceManager.GetString("weldLegSize", Culture);
    }
}
