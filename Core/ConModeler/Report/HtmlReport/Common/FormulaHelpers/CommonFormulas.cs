using ConModeler.Report.HtmlReport.Resources;

namespace ConModeler.Report.HtmlReport.Common.FormulaHelpers
{
    /// <summary>
    /// Formula blocks every code's generators share.
    /// </summary>
    public static class CommonFormulas
    {
        /// <summary>
        /// The note of a butt weld: its strength is the strength of the base metal it joins, so no
        /// formula is written for it.
        /// </summary>
        public static string GetButtWeldFormulaInfo()
        {
            return CheckFormulas.Note(Explanations.ButtWeld, Explanations.ButtWeldInfo);
        }
    }
}
