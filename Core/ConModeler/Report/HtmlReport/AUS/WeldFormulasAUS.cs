using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AUS
{
    /// <summary>
    /// The formulas of a weld's check by AS 4100: its design strength against the stress it carries.
    /// </summary>
    public class WeldFormulasAUS : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (WeldCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.WeldCheck, "AS 4100 9.7.3.10", "\\phi v_w", ctx.Rnd, "v^*_w", ctx.Fn, ConverterType.Stress, StressUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
