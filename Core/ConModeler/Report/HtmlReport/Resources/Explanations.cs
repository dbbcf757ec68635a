using System.Globalization;
using System.Resources;

namespace ConModeler.Report.HtmlReport.Resources
{
    /// <summary>
    /// The connection modeller's strings (ConModeler.Report.HtmlReport.Resources.Explanations), from Explanations.resx beside this file.
    /// A key holds its own name, and the few texts formatted with a value hold
    /// the plainest words for their key.
    /// </summary>
    internal static class Explanations
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("ConModeler.Report.HtmlReport.Resources.Explanations", typeof(Explanations).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string AbGross => ResourceManager.GetString("AbGross", Culture);

        internal static string AiscAsdDesignNote => ResourceManager.GetString("AiscAsdDesignNote", Culture);

        internal static string AiscAsdShearLugInfo => ResourceManager.GetString("AiscAsdShearLugInfo", Culture);

        internal static string AnchorCheck => ResourceManager.GetString("AnchorCheck", Culture);

        internal static string AnchorsNotCalculated => ResourceManager.GetString("AnchorsNotCalculated", Culture);

        internal static string BaseMetalCheck => ResourceManager.GetString("BaseMetalCheck", Culture);

        internal static string BaseShearCheck => ResourceManager.GetString("BaseShearCheck", Culture);

        internal static string BearCheck => ResourceManager.GetString("BearCheck", Culture);

        internal static string BendingCheck => ResourceManager.GetString("BendingCheck", Culture);

        internal static string ButtWeld => ResourceManager.GetString("ButtWeld", Culture);

        internal static string ButtWeldInfo => ResourceManager.GetString("ButtWeldInfo", Culture);

        internal static string CompressionCheck => ResourceManager.GetString("CompressionCheck", Culture);

        internal static string CompressiveForce => ResourceManager.GetString("CompressiveForce", Culture);

        internal static string ConcreteBlockCheck => ResourceManager.GetString("ConcreteBlockCheck", Culture);

        internal static string DetailingCheck => ResourceManager.GetString("DetailingCheck", Culture);

        internal static string EcenBearingDistancesInfo => ResourceManager.GetString("EcenBearingDistancesInfo", Culture);

        internal static string FillersReductionFactor => ResourceManager.GetString("FillersReductionFactor", Culture);

        internal static string FillersThickness => ResourceManager.GetString("FillersThickness", Culture);

        internal static string FntCustom => ResourceManager.GetString("FntCustom", Culture);

        internal static string FntMod => ResourceManager.GetString("FntMod", Culture);

        internal static string Fnt_AISC => ResourceManager.GetString("Fnt_AISC", Culture);

        internal static string Fnv => ResourceManager.GetString("Fnv", Culture);

        internal static string FnvCustomThread => ResourceManager.GetString("FnvCustomThread", Culture);

        internal static string FrictionCoeff => ResourceManager.GetString("FrictionCoeff", Culture);

        internal static string Fup_AM => ResourceManager.GetString("Fup_AM", Culture);

        internal static string InterCheck => ResourceManager.GetString("InterCheck", Culture);

        internal static string InteractionCheck => ResourceManager.GetString("InteractionCheck", Culture);

        internal static string NotGreaterOrEqualTo => ResourceManager.GetString("NotGreaterOrEqualTo", Culture);

        internal static string OmegaC => ResourceManager.GetString("OmegaC", Culture);

        internal static string PhiBearingHoles => ResourceManager.GetString("PhiBearingHoles", Culture);

        internal static string PhiC => ResourceManager.GetString("PhiC", Culture);

        internal static string PhiCombo => ResourceManager.GetString("PhiCombo", Culture);

        internal static string PhiTS => ResourceManager.GetString("PhiTS", Culture);

        internal static string ShearCheck => ResourceManager.GetString("ShearCheck", Culture);

        internal static string ShearLugBearingCheck => ResourceManager.GetString("ShearLugBearingCheck", Culture);

        internal static string ShearLugBreakoutCheck => ResourceManager.GetString("ShearLugBreakoutCheck", Culture);

        internal static string SlipCheck => ResourceManager.GetString("SlipCheck", Culture);

        internal static string Table => ResourceManager.GetString("Table", Culture);

        internal static string TearoutDistAISC => ResourceManager.GetString("TearoutDistAISC", Culture);

        internal static string TearoutPlateThickness => ResourceManager.GetString("TearoutPlateThickness", Culture);

        internal static string TensionCheck => ResourceManager.GetString("TensionCheck", Culture);

        internal static string TensionShearCheckFailed => ResourceManager.GetString("TensionShearCheckFailed", Culture);

        internal static string TensionShearNoNeed2Check => ResourceManager.GetString("TensionShearNoNeed2Check", Culture);

        internal static string TheDimension => ResourceManager.GetString("TheDimension", Culture);

        internal static string WeldCheck => ResourceManager.GetString("WeldCheck", Culture);

        internal static string Where => ResourceManager.GetString("Where", Culture);

        internal static string dBolt => ResourceManager.GetString("dBolt", Culture);

        internal static string frv => ResourceManager.GetString("frv", Culture);

        internal static string resx => ResourceManager.GetString("resx", Culture);
    }
}
