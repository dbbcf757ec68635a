using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.CAN
{
    /// <summary>
    /// The formulas of a base plate's shear check by CSA S16: the resistance of its shear transfer against the shear it carries.
    /// </summary>
    public class BasePlateShearFormulasCAN : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BasePlateShearCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.BaseShearCheck, "A23.3 10.8", "V_r", ctx.Vr, "V_f", ctx.V, ConverterType.Force, ForceUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
