using System.Globalization;
using System.Resources;

namespace ConModeler.Report.HtmlReport.Resources.CodeReferences
{
    /// <summary>
    /// The connection modeller's strings (ConModeler.Report.HtmlReport.Resources.CodeReferences.SNIP), from SNIP.resx beside this file.
    /// A key holds its own name, and the few texts formatted with a value hold
    /// the plainest words for their key.
    /// </summary>
    internal static class SNIP
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.SNIP", typeof(SNIP).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string AnchorageSupplementReinforcementShear => ResourceManager.GetString("AnchorageSupplementReinforcementShear", Culture);

        internal static string AnchorageSupplementReinforcementTension => ResourceManager.GetString("AnchorageSupplementReinforcementTension", Culture);

        internal static string BoltAnchorDetailing => ResourceManager.GetString("BoltAnchorDetailing", Culture);

        internal static string Detailing => ResourceManager.GetString("Detailing", Culture);

        internal static string PreBoltFrictionCoeff => ResourceManager.GetString("PreBoltFrictionCoeff", Culture);

        internal static string PreBoltLoadType => ResourceManager.GetString("PreBoltLoadType", Culture);

        internal static string ServiceFactor => ResourceManager.GetString("ServiceFactor", Culture);

        internal static string WeldDetailing => ResourceManager.GetString("WeldDetailing", Culture);

        internal static string WeldingType => ResourceManager.GetString("WeldingType", Culture);
    }
}
