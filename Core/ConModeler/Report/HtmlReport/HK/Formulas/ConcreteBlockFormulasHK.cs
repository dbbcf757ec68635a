using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.HK.Formulas
{
    /// <summary>
    /// The formulas of a concrete block's check by CoP 2011: its bearing strength against the average stress under the base plate.
    /// </summary>
    public class ConcreteBlockFormulasHK : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (ConcreteBlockCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.ConcreteBlockCheck, "CoP 2011 9.5.4", "0.6 f_{cu}", ctx.CrtBearingStrength, "\\sigma", ctx.AverageStress, ConverterType.Stress, StressUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
