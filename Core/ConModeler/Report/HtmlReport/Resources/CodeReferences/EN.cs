using System.Globalization;
using System.Resources;

namespace ConModeler.Report.HtmlReport.Resources.CodeReferences
{
    /// <summary>
    /// The connection modeller's strings (ConModeler.Report.HtmlReport.Resources.CodeReferences.EN), from EN.resx beside this file.
    /// A key holds its own name, and the few texts formatted with a value hold
    /// the plainest words for their key.
    /// </summary>
    internal static class EN
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("ConModeler.Report.HtmlReport.Resources.CodeReferences.EN", typeof(EN).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string AnchorageSupplementReinforcementShear => ResourceManager.GetString("AnchorageSupplementReinforcementShear", Culture);

        internal static string AnchorageSupplementReinforcementTension => ResourceManager.GetString("AnchorageSupplementReinforcementTension", Culture);

        internal static string BoltAnchorDetailing => ResourceManager.GetString("BoltAnchorDetailing", Culture);

        internal static string BracedSystemStiffness => ResourceManager.GetString("BracedSystemStiffness", Culture);
    }
}
