using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.SNIP
{
    /// <summary>
    /// The formulas of a base plate's shear check by SP 16.13330: the resistance of its shear transfer against the shear it carries.
    /// </summary>
    public class BasePlateShearFormulasSNIP : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BasePlateShearCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.BaseShearCheck, "SP 63.13330 8.1.43", "Q_r", ctx.Vr, "Q", ctx.V, ConverterType.Force, ForceUnitStr));
            return texGenerator.GetHtmlContent();
        }
    }
}
