using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Common.FormulaHelpers;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.CAN
{
    /// <summary>
    /// The formulas of an anchor's checks by CSA S16: its tension and shear resistances against their effects, and their interaction.
    /// </summary>
    public class AnchorFormulasCAN : FormulasGenerator
    {
        public override string GetFormulas(IBaseCheckResData results)
        {
            var ctx = (BoltCheckResData)results;
            texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.TensionCheck, "A23.3 Annex D", "T_r", ctx.BoltTensionResistance, "T_f", ctx.BoltTensionForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Resistance(this, Explanations.ShearCheck, "A23.3 Annex D", "V_r", ctx.BoltShearResistance, "V_f", ctx.BoltShearForce, ConverterType.Force, ForceUnitStr));
            texGenerator.AddCalculationDescription(CheckFormulas.Interaction(this, Explanations.InteractionCheck, "CSA S16 13.12.1.4", "(V_f/V_r)^2 + (T_f/T_r)^2", ctx.InteractionTensionShear));
            return texGenerator.GetHtmlContent();
        }
    }
}
