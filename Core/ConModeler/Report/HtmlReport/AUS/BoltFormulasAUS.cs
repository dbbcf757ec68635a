using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AUS
{
    /// <summary>
    /// The formulas of a bolt's checks by AS 4100: its tension, shear and bearing resistances against their effects, and their interaction.
    /// </summary>
    public class BoltFormulasAUS : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.TensionCheck, "AS 4100 9.3.2.2", "\\phi N_{tf}", ctx.BoltTensionResistance, "N^*_{tf}", ctx.BoltTensionForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.ShearCheck, "AS 4100 9.3.2.1", "\\phi V_f", ctx.BoltShearResistance, "V^*_f", ctx.BoltShearForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.BearCheck, "AS 4100 9.3.2.4", "\\phi V_b", ctx.BoltBearingResistance, "V^*_b", ctx.BoltBearingForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Interaction(this, Explanations.InteractionCheck, "AS 4100 9.3.2.3", "(N^*_{tf}/\\phi N_{tf})^2 + (V^*_f/\\phi V_f)^2", ctx.InteractionTensionShear));
            return texGenerator.GetHtmlContent();
        }
    }
}
