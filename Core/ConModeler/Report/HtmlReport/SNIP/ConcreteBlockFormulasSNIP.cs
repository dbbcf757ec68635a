using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.SNIP
{
    /// <summary>
    /// The formulas of a concrete block's check by SP 16.13330: its bearing strength against the average stress under the base plate.
    /// </summary>
    public class ConcreteBlockFormulasSNIP : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (ConcreteBlockCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.ConcreteBlockCheck, "SP 63.13330 8.1.43", "R_b", ctx.CrtBearingStrength, "\\sigma", ctx.AverageStress, ConverterType.Stress, StressUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
