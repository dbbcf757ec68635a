using System.Globalization;
using System.Resources;

namespace ConModeler.Report.HtmlReport.Resources.CodeReferences
{
    /// <summary>
    /// The connection modeller's strings (ConModeler.Report.HtmlReport.Resources.CodeReferences.IS), from IS.resx beside this file.
    /// A key holds its own name, and the few texts formatted with a value hold
    /// the plainest words for their key.
    /// </summary>
    internal static class IS
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.IS", typeof(IS).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string AnchorageSupplementReinforcementShear => ResourceManager.GetString("AnchorageSupplementReinforcementShear", Culture);

        internal static string AnchorageSupplementReinforcementTension => ResourceManager.GetString("AnchorageSupplementReinforcementTension", Culture);

        internal static string BoltAnchorDetailing => ResourceManager.GetString("BoltAnchorDetailing", Culture);

        internal static string BoltBear => ResourceManager.GetString("BoltBear", Culture);

        internal static string BoltInterTensShear => ResourceManager.GetString("BoltInterTensShear", Culture);

        internal static string BoltShear => ResourceManager.GetString("BoltShear", Culture);

        internal static string BoltTension => ResourceManager.GetString("BoltTension", Culture);

        internal static string CrtBlockFrictionCoeff => ResourceManager.GetString("CrtBlockFrictionCoeff", Culture);

        internal static string DetailingBoltEdgeDIst => ResourceManager.GetString("DetailingBoltEdgeDIst", Culture);

        internal static string DetailingDistBetweenBolts => ResourceManager.GetString("DetailingDistBetweenBolts", Culture);

        internal static string PreBoltInterTensShear => ResourceManager.GetString("PreBoltInterTensShear", Culture);

        internal static string PreBoltShear => ResourceManager.GetString("PreBoltShear", Culture);

        internal static string PreBoltTension => ResourceManager.GetString("PreBoltTension", Culture);

        internal static string WeldDetailing => ResourceManager.GetString("WeldDetailing", Culture);
    }
}
