using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.CAN
{
    /// <summary>
    /// The formulas of a concrete block's check by CSA S16: its bearing strength against the average stress under the base plate.
    /// </summary>
    public class ConcreteBlockFormulasCAN : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (ConcreteBlockCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.ConcreteBlockCheck, "A23.3 10.8", "B_r", ctx.CrtBearingStrength, "\\sigma", ctx.AverageStress, ConverterType.Stress, StressUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
