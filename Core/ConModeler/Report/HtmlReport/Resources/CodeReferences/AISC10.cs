using System.Globalization;
using System.Resources;

namespace ConModeler.Report.HtmlReport.Resources.CodeReferences
{
    /// <summary>
    /// The connection modeller's strings (ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC10), from AISC10.resx beside this file.
    /// A key holds its own name, and the few texts formatted with a value hold
    /// the plainest words for their key.
    /// </summary>
    internal static class AISC10
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC10", typeof(AISC10).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string AnchorBendingASD => ResourceManager.GetString("AnchorBendingASD", Culture);

        internal static string AnchorBendingLRFD => ResourceManager.GetString("AnchorBendingLRFD", Culture);

        internal static string AnchorCompressionASD => ResourceManager.GetString("AnchorCompressionASD", Culture);

        internal static string AnchorCompressionLRFD => ResourceManager.GetString("AnchorCompressionLRFD", Culture);

        internal static string AnchorDetailing => ResourceManager.GetString("AnchorDetailing", Culture);

        internal static string AnchorInteractionASD => ResourceManager.GetString("AnchorInteractionASD", Culture);

        internal static string AnchorInteractionLRFD => ResourceManager.GetString("AnchorInteractionLRFD", Culture);

        internal static string AnchorShearASD => ResourceManager.GetString("AnchorShearASD", Culture);

        internal static string AnchorShearLRFD => ResourceManager.GetString("AnchorShearLRFD", Culture);

        internal static string AnchorTensionASD => ResourceManager.GetString("AnchorTensionASD", Culture);

        internal static string AnchorTensionLRFD => ResourceManager.GetString("AnchorTensionLRFD", Culture);

        internal static string AnchorageSupplementReinforcementShear => ResourceManager.GetString("AnchorageSupplementReinforcementShear", Culture);

        internal static string AnchorageSupplementReinforcementTension => ResourceManager.GetString("AnchorageSupplementReinforcementTension", Culture);

        internal static string BasePlateShearASD => ResourceManager.GetString("BasePlateShearASD", Culture);

        internal static string BasePlateShearLRFD => ResourceManager.GetString("BasePlateShearLRFD", Culture);

        internal static string BoltBearASD => ResourceManager.GetString("BoltBearASD", Culture);

        internal static string BoltBearLRFD => ResourceManager.GetString("BoltBearLRFD", Culture);

        internal static string BoltDetailing => ResourceManager.GetString("BoltDetailing", Culture);

        internal static string BoltInterTensShearLRFD => ResourceManager.GetString("BoltInterTensShearLRFD", Culture);

        internal static string BoltInteractionASD => ResourceManager.GetString("BoltInteractionASD", Culture);

        internal static string BoltShearASD => ResourceManager.GetString("BoltShearASD", Culture);

        internal static string BoltShearLRFD => ResourceManager.GetString("BoltShearLRFD", Culture);

        internal static string BoltTensionASD => ResourceManager.GetString("BoltTensionASD", Culture);

        internal static string BoltTensionLRFD => ResourceManager.GetString("BoltTensionLRFD", Culture);

        internal static string ConcreteBlockASD => ResourceManager.GetString("ConcreteBlockASD", Culture);

        internal static string ConcreteBlockLRFD => ResourceManager.GetString("ConcreteBlockLRFD", Culture);

        internal static string CrackedConcrete => ResourceManager.GetString("CrackedConcrete", Culture);

        internal static string DeformationBoltHole => ResourceManager.GetString("DeformationBoltHole", Culture);

        internal static string DistDiamBetween => ResourceManager.GetString("DistDiamBetween", Culture);

        internal static string DistDiamEdge => ResourceManager.GetString("DistDiamEdge", Culture);

        internal static string InterCheck => ResourceManager.GetString("InterCheck", Culture);

        internal static string PreBoltShearASD => ResourceManager.GetString("PreBoltShearASD", Culture);

        internal static string PreBoltShearLRFD => ResourceManager.GetString("PreBoltShearLRFD", Culture);

        internal static string PreBoltTensionASD => ResourceManager.GetString("PreBoltTensionASD", Culture);

        internal static string PreBoltTensionLRFD => ResourceManager.GetString("PreBoltTensionLRFD", Culture);

        internal static string ShearLugBearingLRFD => ResourceManager.GetString("ShearLugBearingLRFD", Culture);

        internal static string ShearLugBreakoutLRFD => ResourceManager.GetString("ShearLugBreakoutLRFD", Culture);

        internal static string WeldASD => ResourceManager.GetString("WeldASD", Culture);

        internal static string WeldBaseMetalASD => ResourceManager.GetString("WeldBaseMetalASD", Culture);

        internal static string WeldBaseMetalLRFD => ResourceManager.GetString("WeldBaseMetalLRFD", Culture);

        internal static string WeldDetailing => ResourceManager.GetString("WeldDetailing", Culture);

        internal static string WeldLRFD => ResourceManager.GetString("WeldLRFD", Culture);
    }
}
