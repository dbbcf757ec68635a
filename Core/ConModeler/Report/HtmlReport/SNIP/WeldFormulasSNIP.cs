using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.SNIP
{
    /// <summary>
    /// The formulas of a weld's check by SP 16.13330: its design strength against the stress it carries.
    /// </summary>
    public class WeldFormulasSNIP : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (WeldCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.WeldCheck, "SP 16.13330 14.1.16", "R_{wf} \\gamma_c", ctx.Rnd, "\\tau", ctx.Fn, ConverterType.Stress, StressUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
