using System.Globalization;
using System.Resources;

namespace ConModeler.Report.HtmlReport.Resources.CodeReferences
{
    /// <summary>
    /// The connection modeller's strings (ConModeler.Report.HtmlReport.Resources.CodeReferences.HK), from HK.resx beside this file.
    /// A key holds its own name, and the few texts formatted with a value hold
    /// the plainest words for their key.
    /// </summary>
    internal static class HK
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.HK", typeof(HK).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string DetailingDistBetweenBolts => ResourceManager.GetString("DetailingDistBetweenBolts", Culture);

        internal static string MaterialFactor => ResourceManager.GetString("MaterialFactor", Culture);

        internal static string PartSafetyFactCrt => ResourceManager.GetString("PartSafetyFactCrt", Culture);

        internal static string PreBoltFrictionCoeff => ResourceManager.GetString("PreBoltFrictionCoeff", Culture);

        internal static string WeldFilletCheck => ResourceManager.GetString("WeldFilletCheck", Culture);
    }
}
