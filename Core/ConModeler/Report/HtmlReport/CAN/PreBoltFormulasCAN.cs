using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.CAN
{
    /// <summary>
    /// The formulas of a preloaded bolt's checks by CSA S16: its tension and slip resistances against their effects, and their interaction.
    /// </summary>
    public class PreBoltFormulasCAN : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.TensionCheck, "CSA S16 13.12.1.3", "T_r", ctx.BoltTensionResistance, "T_f", ctx.BoltTensionForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.SlipCheck, "CSA S16 13.12.2.2", "V_s", ctx.BoltShearResistance, "V_f", ctx.BoltShearForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Interaction(this, Explanations.InteractionCheck, "CSA S16 13.12.1.4", "(V_f/V_r)^2 + (T_f/T_r)^2", ctx.InteractionTensionShear));
            return texGenerator.GetHtmlContent();
        }
    }
}
