using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.CHN.Formulas
{
    /// <summary>
    /// The formulas of a weld's check by GB 50017: its design strength against the stress it carries.
    /// </summary>
    public class WeldFormulasCHN : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (WeldCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.WeldCheck, "GB 50017 11.2.2", "f^w_f", ctx.Rnd, "\\tau_f", ctx.Fn, ConverterType.Stress, StressUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
