using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AUS
{
    /// <summary>
    /// The formulas of a base plate's shear check by AS 4100: the resistance of its shear transfer against the shear it carries.
    /// </summary>
    public class BasePlateShearFormulasAUS : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BasePlateShearCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.BaseShearCheck, "AS 3600 12.6", "\\phi V_r", ctx.Vr, "V^*", ctx.V, ConverterType.Force, ForceUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
