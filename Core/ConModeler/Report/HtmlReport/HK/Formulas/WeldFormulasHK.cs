using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.HK.Formulas
{
    /// <summary>
    /// The formulas of a weld's check by CoP 2011: its design strength against the stress it carries.
    /// </summary>
    public class WeldFormulasHK : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (WeldCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.WeldCheck, "CoP 2011 9.2.7.3", "p_w", ctx.Rnd, "f_w", ctx.Fn, ConverterType.Stress, StressUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
