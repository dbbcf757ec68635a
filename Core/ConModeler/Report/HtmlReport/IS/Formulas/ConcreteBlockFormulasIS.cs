using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.IS.Formulas
{
    /// <summary>
    /// The formulas of a concrete block's check by IS 800: its bearing strength against the average stress under the base plate.
    /// </summary>
    public class ConcreteBlockFormulasIS : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (ConcreteBlockCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.ConcreteBlockCheck, "IS 456 34.4", "0.45 f_{ck}", ctx.CrtBearingStrength, "\\sigma", ctx.AverageStress, ConverterType.Stress, StressUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
