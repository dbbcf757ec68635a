using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.CHN.Formulas
{
    /// <summary>
    /// The formulas of a bolt's checks by GB 50017: its tension, shear and bearing resistances against their effects, and their interaction.
    /// </summary>
    public class BoltFormulasCHN : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.TensionCheck, "GB 50017 11.4.1", "N^b_t", ctx.BoltTensionResistance, "N_t", ctx.BoltTensionForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.ShearCheck, "GB 50017 11.4.1", "N^b_v", ctx.BoltShearResistance, "N_v", ctx.BoltShearForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.BearCheck, "GB 50017 11.4.1", "N^b_c", ctx.BoltBearingResistance, "N_v", ctx.BoltBearingForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Interaction(this, Explanations.InteractionCheck, "GB 50017 11.4.1", "\\sqrt{(N_v/N^b_v)^2 + (N_t/N^b_t)^2}", ctx.InteractionTensionShear));
            return texGenerator.GetHtmlContent();
        }
    }
}
