using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.CHN.Formulas
{
    /// <summary>
    /// The formulas of a concrete block's check by GB 50017: its bearing strength against the average stress under the base plate.
    /// </summary>
    public class ConcreteBlockFormulasCHN : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (ConcreteBlockCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.ConcreteBlockCheck, "GB 50010 6.6", "f_c", ctx.CrtBearingStrength, "\\sigma", ctx.AverageStress, ConverterType.Stress, StressUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
